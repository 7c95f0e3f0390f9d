/*
 * Attaches this object's ConfigurableJoint to a body tagged "Joint" when a trigger touches it, and
 * releases it through RomoveJoint. Both paths play the shared attach particle at this position and
 * record or clear the attached joint on GameManager1. They also move the RCC camera out (distance
 * 9, height 6) on attach and back (6, 3.2) on release. The jointed flag blocks a second attach
 * until RomoveJoint clears it.
 */
using UnityEngine;
using System.Collections;


public class Joint : MonoBehaviour
{
	public GameObject parkingSpot;
	bool jointed;
	ParticleSystem attatchEffect;
	// Use this for initialization
	void Start ()
	{
		jointed = false;
	}
	public void  RomoveJoint()
	{
	    GameManager1.Instance.attachedJoint = null;
        GameManager1.Instance.CheckForExtraObjectsAttached();
		ChangeCameraProperties (6,3.2f);
		attatchEffect = GameManager1.Instance.otherObjects.attatchEffect;
		jointed = false;
		ConfigurableJoint joint = GetComponent<ConfigurableJoint>();
		attatchEffect.transform.position = transform.position;
		// Stopping first makes Play restart the effect from its beginning if an earlier attach or
		// release is still playing.
		if (attatchEffect.isPlaying)
			attatchEffect.Stop ();
		attatchEffect.Play ();
		joint.connectedBody = null;
		joint.autoConfigureConnectedAnchor = true;
		joint.axis = Vector3.zero;
	}
	void OnTriggerEnter(Collider other)
	{
        if (other.gameObject.CompareTag("Joint")  && !jointed)
		{



            GameManager.Instance.GetObjective();
            GameManager1.Instance.attachedJoint = this;
            ChangeCameraProperties(9, 6);
			attatchEffect = GameManager1.Instance.otherObjects.attatchEffect;

			jointed = true;
			ConfigurableJoint joint = GetComponent<ConfigurableJoint>();
			joint.autoConfigureConnectedAnchor = false;
			attatchEffect.transform.position = transform.position;
					if (attatchEffect.isPlaying)
				attatchEffect.Stop ();
			attatchEffect.Play ();
			joint.connectedBody = other.transform.GetComponentInParent<Rigidbody>();
			// A manual anchor is required here because autoConfigureConnectedAnchor was turned off
			// a few lines above.
			joint.connectedAnchor = other.transform.localPosition;
			joint.axis = Vector3.zero;

			// StopTractor undoes this after one second, holding the vehicle still while the link
			// forms.
			GameManager.Instance.player.GetComponent<Rigidbody>().isKinematic = true;
			StartCoroutine (StopTractor ());
		}



	}
	void ChangeCameraProperties(float distance, float height)
	{

		RCC_Camera cam = GameManager1.Instance.otherObjects.RccCamera;
		cam.distance= distance;
		cam.height= height;
	}
	IEnumerator StopTractor ()
	{

		yield return new WaitForSeconds (1);
		GameManager.Instance.player.GetComponent<Rigidbody>().isKinematic = false;
	}
}
