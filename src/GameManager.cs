using UnityEngine;

/// <summary>
/// Holds the farm scene's tractor, the level being played and the objective panel.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance;
	public GameObject player;
	public GameObject objectivePanel;
	public int index;
	public bool timeReady;
	/// <summary>
	/// Whether a tool is at work.
	/// </summary>
	public bool toolWorking;

	void Awake ()
	{
		Instance = this;
		index = PlayerPrefs.GetInt ("Level");
	}
	public void GetObjective ()
	{
		objectivePanel.SetActive (true);
	}
	public void SetBool (bool value)
	{
		toolWorking = value;
	}
}
