/*
 * Plays a one-shot pop-out: after MenuBar reports a click, the object eases its scale toward 1.2,
 * then toward 0, with z scale fixed at 0.
 */
using UnityEngine;

public class MenuCrop : MonoBehaviour {
	
	public bool buttonstate;

	public enum ClickedState{ NONE, SCALEUP, SCALEDOWN};
	ClickedState CState;
	
	float currentSize = 1.0f;
	
	float toSize = 1.0f;

	void Start () 
	{
		CState = ClickedState.NONE;
	}
	
	void Update () 
	{
		if(MenuBar.Instance.buttonclicked && CState == ClickedState.NONE)
		{
			toSize = 1.2f;
			CState = ClickedState.SCALEUP;
		}

		else if(CState == ClickedState.SCALEUP && currentSize > 1.19f)
		{
			toSize = 0.0f;
			CState = ClickedState.SCALEDOWN;
		}
		// SmoothStep with t 0.15 gives an effective factor of about 0.06, so scale moves about 6%
		// of the remaining gap per frame and never quite reaches 1.2, hence the 1.19 threshold.
		currentSize = Mathf.SmoothStep (transform.localScale.x, toSize, 0.15f);
		transform.localScale = new Vector3(currentSize, currentSize, 0.0f);
	}
}
