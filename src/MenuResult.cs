/*
 * Activates the ShowObj entries one by one, one every half second, then sets LerpState once all of
 * them are active.
 */
using UnityEngine;

public class MenuResult : MonoBehaviour {

	public GameObject[]ShowObj;
	public int Index;
	public bool LerpState;
	private float RTime;

	void Start () {
		LerpState = false;
		Index = 0;
		RTime = 0;
	}

	void Update () 
	{
		RTime += Time.deltaTime;
		if (RTime > 0.5f && Index < ShowObj.Length) {
				ShowObj[Index++].SetActive (true);
				RTime = 0;
		}
		else if (Index == ShowObj.Length) {
				LerpState = true;
		}
	}
}
