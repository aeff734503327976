/*
 * Keeps the first instance alive across scene loads, destroys duplicates, and cancels local
 * notification 1 on every wake.
 */
using UnityEngine;

public class SDKManager : MonoBehaviour {

	private static SDKManager instance = null;

	void Awake() {
		if (instance == null) {
			DontDestroyOnLoad (this.gameObject);
			instance = this;
		} else if (instance != this) {
			Destroy (this.gameObject);
		}
		LocalNotification.CancelNotification(1);
	}
}
