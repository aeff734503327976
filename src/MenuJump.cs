/*
 * Bobs the object vertically around its starting height, but only while the GameState object is in
 * the menu state and MenuBar's options are closed.
 */
using UnityEngine;

public class MenuJump : MonoBehaviour {

	public float rot;
	
	public static float interval = 5.0f;
	public float speed ;
	
	float originY;
	
	// Use this for initialization
	void Start () {
		originY = transform.position.y;
		speed = 5.0f;
	}
	
	// Update is called once per frame
	void Update () {	
		if(GameObject.Find("GameState").GetComponent<InGameState>().eGameState == InGameState.GameState.E_GAME_MENU 
		   && !MenuBar.Instance.isOption)
		{
			// The offset is multiplied by Time.deltaTime, so at 60 fps the swing is about 5 ×
			// 0.0167 ≈ 0.083 units, and rot advances 5 degrees per frame.
			float Vec3y = originY + interval * Mathf.Sin(rot)*Time.deltaTime;
			
			transform.position = new Vector3(transform.position.x, Vec3y, transform.position.z);
			
			rot += speed * Mathf.Deg2Rad;
		}
	}
}
