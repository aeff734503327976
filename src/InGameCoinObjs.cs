/*
 * Holds a placement flag, cleared on Start, and moves its object to a world position that a caller
 * supplies.
 */
using UnityEngine;

public class InGameCoinObjs : MonoBehaviour {
    public bool isPlaced;
	
	// Use this for initialization
	void Start () {
        isPlaced = false;
    }

    public void SetObjVector3(Vector3 toVec) {
        transform.position = toVec;
    }
}
