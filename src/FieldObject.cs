using UnityEngine;

/// <summary>
/// The field's progress, shared by all its parts; OnGoingLevel clears it for a new level.
/// </summary>
public class FieldObject : MonoBehaviour
{
	public static int count;
	public static float fill;
}
