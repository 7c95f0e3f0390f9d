/*
 * Labels an object with one of four machine kinds, set in the Inspector.
 */
using UnityEngine;

public class Machine : MonoBehaviour
{


    public MachineType machine;
    public enum MachineType
    {
        Cultivator, Seeder, Sprayer, Waterer
    }
}
