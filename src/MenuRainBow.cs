using UnityEngine;

public class MenuRainBow : MonoBehaviour {

	public float Vec3x;
	// Use this for initialization
	void Start () {
		Vec3x =  transform.localPosition.x;
	}
	
	// Update is called once per frame
	void Update () {
		Vec3x -= 100.0f * Time.deltaTime;
		transform.localPosition = new Vector3 (Vec3x, transform.localPosition.y, transform.localPosition.z);
		// Past x -122 the strip wraps to x 444.7, looping the strip sideways.
		if (Vec3x < -122.0f)
			Vec3x = 444.7f;
	}
}
