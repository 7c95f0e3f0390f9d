/*
 * Toggles tool buttons, particles and panels as colliders enter and leave this zone. On entry the
 * first tool button shows only for colliders not tagged Player, Joint or Trolley. Any exit hides
 * every listed button and particle and calls GameManager.SetBool(false).
 */
using UnityEngine;
 

using UnityEngine.SceneManagement;
public class ParticleControl : MonoBehaviour
{
	public GameObject[] particleToOff;
	public GameObject particle;
  public GameObject harvesterText;
	public GameObject[] toolButton;
	public GameObject ProgressPanel;
	/// <summary>
	/// Copied from GameManager.index in Start; the cultivator branch runs only while this is 1 and
	/// then increments it, so it fires once.
	/// </summary>
	int count;
	// Use this for initialization
	void Start ()
	{
		count = GameManager.Instance.index;
		}
	
	void OnTriggerEnter(Collider other)
	{

		if (other.gameObject.tag == "Player" || other.gameObject.tag == "Joint" || other.gameObject.tag == "Trolley")
		{
			print (other.gameObject.name);
			toolButton[0].SetActive(false);
		}
		else
		{
			toolButton[0].SetActive(true);
		}
	

		if (other.gameObject.tag == "Cultivator" && count==1)
		{
			// Freezes the player while the progress panel is open; Go clears the flag again.
			GameManager.Instance.player.GetComponentInParent<Rigidbody>().isKinematic = true;
            ProgressPanel.SetActive(true);
		    count++;
        }
	if (other.gameObject.tag == "Harvester")
		{
			harvesterText.SetActive (true);
		}
	}

	void OnTriggerExit(Collider other)
	{
		particle.SetActive (false);
		toolButton[0].SetActive(false);
		toolButton[1].SetActive(false);
		for (int i = 0; i < particleToOff.Length; i++)
		{
			particleToOff[i].SetActive(false);
		}
		GameManager.Instance.SetBool(false);


		if (other.gameObject.name == "Sprayer" && other.gameObject.tag == "Machine")
		{
			// Only a Machine-tagged object named exactly "Sprayer" loses its first child's
			// visibility on exit.
			other.gameObject.transform.GetChild (0).gameObject.SetActive (false );
		}
	}
public void Go ()
	{
		GameManager.Instance.player.GetComponentInParent<Rigidbody>().isKinematic = false;
	}
}
