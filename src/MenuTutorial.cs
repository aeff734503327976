/*
 * Shows the tutorial animation, then destroys the object and drops it from the shared scroll list
 * below y -1.3.
 */
using UnityEngine;

public class MenuTutorial : MonoBehaviour {

	void Start () 
	{
			GetComponent<Animator>().Play("TutorialShow");
	}
	
	// Update is called once per frame
	void Update () {
			if (transform.position.y < -1.3f) {
					Destroy (gameObject);
					scrollManager._shared.objectsForScroll.Remove (gameObject);
			}
	}
}
