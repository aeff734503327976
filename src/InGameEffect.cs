using UnityEngine;

/// <summary>
/// EffectState clears itself once the effect has scrolled below y = -10.
/// </summary>
public class InGameEffect : MonoBehaviour {
    public bool EffectState;
    public Animator _animator;

	// Use this for initialization
	void Start () {
        EffectState = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(EffectState)
        {
            if (transform.position.y < -10.0f)
                EffectState = false;
        }
	}
}
