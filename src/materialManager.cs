using UnityEngine;

public class materialManager : MonoBehaviour {

    public float grayscale;
    public Material mt;

	// Use this for initialization
	void Start () {
        grayscale = 0;
        mt = Resources.Load("Shader/Grayscale", typeof(Material)) as Material;
	}
	
	// Update is called once per frame
	void Update () {
        // The float is set on the loaded material asset itself, so every renderer using it changes
        // together.
        mt.SetFloat("_EffectAmount", grayscale);
	}
}
