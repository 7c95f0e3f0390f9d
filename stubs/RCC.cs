// Stand-in for the vehicle-camera asset: the follow camera with its distance and height, its
// orbit mode, and the intro camera that circles the farm. No camera moves here; the scripts only
// set these values and switch the cameras on and off.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public float distance = 6, height = 3.2f;
}

public class RCC_CameraOrbit : MonoBehaviour { }

public class CameraMoveAround : MonoBehaviour { }
