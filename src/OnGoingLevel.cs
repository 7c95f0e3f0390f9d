/*
 * Handles in-level menu actions: advancing, skipping a level and earning coins. Next and SkipYes
 * store "Level" as the value read in Start plus one, zero FieldObject's static count and fill,
 * then reload FarmScene. SkipYes also marks the first level cleared and raises "unlock". EarnCoins
 * adds 100 to TotalEarning after an optional rewarded ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OnGoingLevel : MonoBehaviour
{
	public GameObject waterer;
	public GameObject SkipLevelPanel,EancoinsPanel;
public Image imageLoading;
	private int levelIndex;
private FieldObject obj;
	// Use this for initialization
	void Start()
	{
	// Read once here, so repeated Next or SkipYes calls in one scene all write the same next
	// level.
	levelIndex = PlayerPrefs.GetInt ("Level");
		

}
	public void Next()
	{
LoadingImage();
			PlayerPrefs.SetInt ("Level", levelIndex + 1);
	     StartCoroutine(LoadAds());

	// These counters are static, so they keep their values across the scene reload unless zeroed
	// here.
	FieldObject.count = 0;
	FieldObject.fill = 0;
}
	IEnumerator LoadAds()
	{
		

		yield return null;
	
		SceneManager.LoadScene("FarmScene");
		if(PlayerPrefs.GetInt("isAdsoff")==0)
		{
			AdsHandler.Instance.LoadAd();
		}
		StopCoroutine(LoadAds());
	}

	public void SkipLevelFun()
	{
		SkipLevelPanel.SetActive (true);
	}
	public void SkipYes()
	{
		PlayerPrefs.SetInt("FirstLevelCleared",1);
		if (PlayerPrefs.GetInt("isAdsoff") == 0)
		{
			UnityAdsHelper.ShowAd("rewardedVideo");
		}

		SkipLevelPanel.SetActive (false );
		LoadingImage ();
			PlayerPrefs.SetInt ("Level", levelIndex + 1);

		// Keeps "unlock" from passing 20: with unlock 7 a skip stores 8, while at 20 it stays 20.
		if(PlayerPrefs.GetInt("unlock") != 20)
		{
			PlayerPrefs.SetInt("unlock", PlayerPrefs.GetInt("unlock") + 1);
		}
		FieldObject.count = 0;
		FieldObject.fill = 0;
	
		SceneManager.LoadScene ("FarmScene");
	}
	public void  LoadingImage()
	{	 imageLoading.gameObject.SetActive(true);
	}
    public void Okay()
    {
        GameManager.Instance.player.GetComponentInParent<Rigidbody>().isKinematic = false;
        GameManager.Instance.GetObjective();
    }
	public void WatererOff ()
	{
		waterer.SetActive (false);
	}
	public void Detach()
	{
		GameManager.Instance.player.GetComponentInParent <Rigidbody>().isKinematic = false;
	}
	public void EarnCoins()
	{
		if (PlayerPrefs.GetInt("isAdsoff") == 0)
		{
			UnityAdsHelper.ShowAd("rewardedVideo");
		}
		PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning")+100);
		EancoinsPanel.SetActive(true);
	}
}
