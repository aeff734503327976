/*
 * Shows an ad button in one of two looks driven by MenuAdsTimer.Shared: ready (ShowAds shown, full
 * alpha, a distinct pressed sprite) or cooling down (minute and second labels shown, panel dimmed
 * to 0.7). OnEnable applies the current look at once, then UpdateAdsCon re-reads AdsEnable every
 * 0.1 s and calls ActiveAD or CoolDownAD, so the button follows the shared timer as it counts
 * down.
 */
using UnityEngine;
using System.Collections;

public class MenuAdsController : MonoBehaviour {

	public UIPanel Button;
	public GameObject Min;
	public GameObject Sec;

	public GameObject ShowAds;
	public GameObject Times;

	public UILabel MinLabel;
	public UILabel SecLabel;

	public UIButton AD;

	private bool UpdateState = true;

	void OnEnable()
	{
		// Sets the look immediately so the button is right before the first 0.1 s poll; the two
		// branches match CoolDownAD and ActiveAD except for the label text.
		if(MenuAdsTimer.Shared.AdsEnable == false)
		{
			Min.SetActive(true);
			Sec.SetActive(true);
			ShowAds.SetActive(false);
			Times.SetActive(true);

			AD.normalSprite= "UI_BTN_BG9";
			AD.hoverSprite = "UI_BTN_BG9";
			AD.pressedSprite = "UI_BTN_BG9";
			
			Button.alpha = 0.7f;
		}
		
		else
		{
			Min.SetActive(false);
			Sec.SetActive(false);
			ShowAds.SetActive(true);
			Times.SetActive(false);

			AD.normalSprite= "UI_BTN_BG8";
			AD.hoverSprite = "UI_BTN_BG8";
			AD.pressedSprite = "UI_BTN_BG7_On";
			
			Button.alpha = 1.0f;
		}

		StartCoroutine(UpdateAdsCon());
	}

	private IEnumerator UpdateAdsCon() 
	{
		// UpdateState is never cleared here, so this poll runs while the button is shown.
		while(UpdateState == true)
		{
			yield return new WaitForSeconds(0.1f);
		
			if(MenuAdsTimer.Shared.AdsEnable == true)
			{
				ActiveAD();
			}

			else
			{
				CoolDownAD();
			}
		}
		
		yield return null;
	}

	private void ActiveAD()
	{
		Min.SetActive(false);
		Sec.SetActive(false);
		ShowAds.SetActive(true);
		Times.SetActive(false);

		AD.normalSprite= "UI_BTN_BG8";
		AD.hoverSprite = "UI_BTN_BG8";
		AD.pressedSprite = "UI_BTN_BG7_On";
		
		Button.alpha = 1.0f;
	}

	private void CoolDownAD()
	{
		Min.SetActive(true);
		Sec.SetActive(true);
		ShowAds.SetActive(false);
		Times.SetActive(true);

		AD.normalSprite= "UI_BTN_BG9";
		AD.hoverSprite = "UI_BTN_BG9";
		AD.pressedSprite = "UI_BTN_BG9";

		Button.alpha = 0.7f;

		// Minute always gets a leading zero: with a 3:00 cooldown, 3 shows as "03".
		MinLabel.text = "0" + MenuAdsTimer.Shared.Minute.ToString();

		// Seconds below 10 are zero-padded: 7 shows "07", while 12 shows "12".
		if(MenuAdsTimer.Shared.Second >= 10)
		{
			SecLabel.text = MenuAdsTimer.Shared.Second.ToString();
		}

		else
		{
			SecLabel.text = "0" + MenuAdsTimer.Shared.Second.ToString();
		}
	}
}
