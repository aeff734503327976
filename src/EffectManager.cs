/*
 * Keeps a fixed pool of fever effect objects with a busy flag per slot. ActiveFeverEffect claims
 * the first free slot, moves its object to the given point and restarts its animation. Update
 * frees a slot once its object has fallen below y = -10.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public GameObject[]	FeverEffect;
    public bool[] bEffect;	
    private int		AniIndex;
    private bool    isActived;
    void Start(){
        AniIndex = 0;
        isActived = false;
        for(int i = 0; i < FeverEffect.Length; i++)
        {
            bEffect[i] = false;
        }
        
    }
	
	// Update is called once per frame
	void Update () {
        for(int i = 0;i < FeverEffect.Length;i++)
        {
            if (bEffect[i])
            {
                if(FeverEffect[i].transform.position.y < -10.0f)
                {
                    Debug.Log(i.ToString() + "ActiveFalse");
                    bEffect[i] = false;
                }
            }
        }
	}

    public int ActiveFeverEffect(Vector3 nVector) //이펙트 만들기
    {
        // Checks slots 0 to 8 in order. A slot is reused only after Update has cleared its flag.
        for(int i = 0; i < 9; i++)
        {
            if(bEffect[i] == false)
            {
                bEffect[i]  = true;
                FeverEffect[i].transform.position = new Vector3(nVector.x ,nVector.y ,nVector.z);
                FeverEffect[i].GetComponent<InGameEffect>()._animator.Rebind();
                FeverEffect[i].GetComponent<InGameEffect>()._animator.Play("GetEffect");
                FeverEffect[i].GetComponent<InGameEffect>()._animator.Play("GetEffect");
                isActived = true;
                return 0;
            }
        }
        return 0;
    }
}
