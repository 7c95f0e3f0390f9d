using UnityEngine;

public class LoadingWork : MonoBehaviour
{
 
     /// <summary>
     /// Must be assigned in the Inspector, or Start throws a null reference.
     /// </summary>
     public GameObject Loading;
    // Start is called before the first frame update
    void Start()
    {
        Loading.SetActive(false);
    }


   
}
