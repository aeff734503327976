/*
 * Deactivates its own object when it enters a 2D trigger tagged screenOusideBottom.
 */
using UnityEngine;

public class backgroundBottom : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("screenOusideBottom")) {
            gameObject.SetActive(false);
        }
    }
}
