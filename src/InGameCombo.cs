using UnityEngine;

/// <summary>
/// Plays the combo animation once each time ComboState is set, then clears the flag.
/// </summary>
public class InGameCombo : MonoBehaviour {
    public bool ComboState;
    public Animator _Ani;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(ComboState)
        {
            _Ani.Rebind();  // 에니메이션 초기화
            _Ani.Play("ComboAni");

            ComboState = false;
        }
	}
}
