/*
 * Plays a bonus animation on the left or right side. The BonusInfo value indexes both the object
 * array and the animator array, so their order must follow the enum. Rebind resets the animator,
 * so the clip restarts from the beginning even mid-play. Shared holds the last instance to run
 * Awake.
 */
using UnityEngine;

[System.Serializable]
public class InGameBonus : MonoBehaviour {

    public enum BonusInfo
    {
        E_BONUS_500 = 0,
        E_BONUS_100,
        E_BONUS_10,
        E_BONUS_DOUBLE,
        
    }

    //Ani<스프라이트 or 필요한것들> + 속도<Frame>
    public GameObject[] Left;
    public GameObject[] Right;

    public Animator[] LeftAni;
    public Animator[] RightAni;


    public static InGameBonus Shared = null;
    void Awake()
    {        
        Shared = this;
    }


    public void LeftAniPlay(BonusInfo eInfo)
    {
        Left[(int)eInfo].SetActive(true); // 스프라이트 추가
        LeftAni[(int)eInfo].Rebind();
        LeftAni[(int)eInfo].Play("Bonus");
    }

    public void RightAniPlay(BonusInfo eInfo)
    {
        Right[(int)eInfo].SetActive(true);
        RightAni[(int)eInfo].Rebind();
        RightAni[(int)eInfo].Play("Bonus");
    }
}
