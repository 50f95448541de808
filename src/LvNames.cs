/*
 * Exposes three public string arrays, one per world, for Unity serialization.
 */
using UnityEngine;

public class LvNames : MonoBehaviour {

    public string[] world1;
    public string[] world2;
    public string[] world3;
}
