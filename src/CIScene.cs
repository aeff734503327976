using UnityEngine;


/// <summary>
/// Five seconds of accumulated frame time, or any touch beginning this frame, loads LoadScene.
/// </summary>
public class CIScene : MonoBehaviour {

	private float currentTime; 
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		currentTime += Time.deltaTime;
		
		if( currentTime > 5 )
		{
			Application.LoadLevel( "LoadScene" );
		}

		int touchesCount = Input.touchCount;
		for(int i=0; i<touchesCount; i++)
		{
			if(Input.GetTouch(i).phase == TouchPhase.Began)
			{
				Application.LoadLevel( "LoadScene" );
			}
		}
	}
}
