/*
 * Holds a label object and a distance value, with no behaviour of its own.
 */
using UnityEngine;

public class InGameRotate : MonoBehaviour {

    public GameObject ComboLabel;
    public float distance;
}
