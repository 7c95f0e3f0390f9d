/*
 * Shows the park button while a Player-tagged collider is inside this trigger and hides it on
 * exit.
 */
using UnityEngine;
public class ParkingPoint : MonoBehaviour
{
	public GameObject parkButton;
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			parkButton.SetActive(true);
		} 
	} 
	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			parkButton.SetActive(false);
		} 
	}
}
