/*
 * Closes the credits panel: plays the close sound, returns to the title music, hides Credit and
 * clears CreditState.
 */
using UnityEngine;

public class MenuCloseCredit : MonoBehaviour {
    public GameObject Credit;

    public void CloseCredit() {
        SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_CLOSETAP);
        SoundManager.Shared.PlayBGMSound(SoundManager.eBGM.E_BGM_MAINTITLE);
        Credit.SetActive(false);
        UserManager.Shared.CreditState = false;
    }
}
