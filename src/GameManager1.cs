using UnityEngine;

/// <summary>
/// Holds the joint an implement is attached through and the shared scene objects.
/// </summary>
public class GameManager1 : MonoBehaviour
{
	public static GameManager1 Instance;
	public Joint attachedJoint;
	public OtherObjects otherObjects;

	void Awake ()
	{
		Instance = this;
	}
	/// <summary>
	/// Shows the attach button only while an implement is attached.
	/// </summary>
	public void CheckForExtraObjectsAttached ()
	{
		otherObjects.attachButton.SetActive (attachedJoint != null);
	}
}
