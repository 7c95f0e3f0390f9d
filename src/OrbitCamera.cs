using UnityEngine;

public class OrbitCamera : MonoBehaviour
{

    public Camera camera;
/// <summary>
/// Holds the last value passed to CameraSwitch.
/// </summary>
bool orbiting;
    public float perspectiveZoomSpeed = 0.5f;     
    public float orthoZoomSpeed = 0.5f;       

    void Start()
    {
    camera = Camera.main;
    }
    /// <summary>
    /// Pinch zoom: fingers moving apart give a negative difference, which narrows the view or
    /// shrinks the orthographic size.
    /// </summary>
    void Update()
    {
        // If there are two touches on the device...
        if (Input.touchCount == 2)
        {
            // Store both touches.
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            // Find the position in the previous frame of each touch.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            // Find the magnitude of the vector (the distance) between the touches in each frame.
            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Find the difference in the distances between each frame.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

            // If the camera is orthographic...
            if (camera.orthographic)
            {
                // ... change the orthographic size based on the change in distance between the touches.
                camera.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;

                // Make sure the orthographic size never drops below zero.
                camera.orthographicSize = Mathf.Max(camera.orthographicSize, 0.1f);
            }
            else
            {
                // Otherwise change the field of view based on the change in distance between the touches.
                camera.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;

                // Clamp the field of view to make sure it's between 60 and 90.
                camera.fieldOfView = 	Mathf.Clamp(camera.fieldOfView, 60f, 90f);
            }
        }
    }

	/// <summary>
	/// Ignored during a two-finger pinch so zooming does not also toggle the camera mode. true
	/// enables the orbit camera, false the follow camera.
	/// </summary>
	public void CameraSwitch(bool orbit)
	{
		if (Input.touchCount != 2)
		{
			orbiting = orbit;
			if (orbiting)
			{
				camera.GetComponent<RCC_Camera>().enabled = false;
				camera.GetComponent<RCC_CameraOrbit>().enabled = true;
			}
			if (!orbiting)
			{
				camera.GetComponent<RCC_Camera>().enabled = true;
				camera.GetComponent<RCC_CameraOrbit>().enabled = false;
			}

		}

		
	}  
	/// <summary>
	/// Hands control from the intro camera to the follow camera and starts the level timer.
	/// </summary>
	public void Go()
	{
		camera.GetComponent<RCC_Camera>().enabled = true;
		camera.GetComponent<CameraMoveAround>().enabled = false;
			
		GameManager.Instance.timeReady = true;
	}










}
