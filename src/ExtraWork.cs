/*
 * Keeps exactly one object from Farmers active, starting with the first and switching on
 * ChangeFormer, which also stores the chosen index.
 */
using UnityEngine;

public class ExtraWork: MonoBehaviour {
    public GameObject [] Farmers;

    void Start () {
        HideFarmers ();
        // Assumes Farmers is non-empty, since element zero is always shown at start.
        Farmers[0].SetActive (true);
    }
    void HideFarmers() {
        for (int i = 0; i< Farmers.Length; i++) {
            Farmers[i].SetActive (false);
        }
    }
    public void ChangeFormer(int index) {
        HideFarmers ();
        Farmers[index].SetActive (true);
        PlayerPrefs.SetInt ("ExtraWork", index);
    }
}
