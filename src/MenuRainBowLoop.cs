/*
 * Scrolls two sets of three objects in opposite directions at Speed units per second. When an
 * object leaves its range, it is put back at a fixed restart point. Loop1 and Loop2 each need at
 * least three entries.
 */
using UnityEngine;

public class MenuRainBowLoop : MonoBehaviour {

	public GameObject[]Loop1;
	public GameObject[]Loop2;
	public float Speed;

	// Update is called once per frame
	void Update () {
		for (int i = 0; i < 3; i++) {
			Loop1[i].transform.localPosition += Vector3.left * Time.deltaTime * Speed;
			if(Loop1[i].transform.localPosition.x < -530.0f)
			{
				Loop1[i].transform.localPosition = new Vector3(1050,545,0);
			}
		}
		for (int i = 0; i < 3; i++) {
			Loop2[i].transform.localPosition += Vector3.right * Time.deltaTime * Speed;
			if(Loop2[i].transform.localPosition.x > 1050.0f)
			{
				Loop2[i].transform.localPosition = new Vector3(-510,-545,0);
			}
		}
	}
}
