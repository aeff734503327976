/*
 * While Everyplay is recording, evUpdate swaps the button's normal and hover sprites between
 * UI_BTN_BG and UI_BTN_BG_On every 0.5 s, so the button blinks.
 */
using UnityEngine;
using System.Collections;

public class MenuEveryShareButton : MonoBehaviour {
	private bool UpdateState = true;
	public IEnumerator evUpdate() 
	{
		Debug.Log("Update");
		while(UpdateState == true)
		{
			yield return new WaitForSeconds(0.5f);

			if(Everyplay.IsRecording() == true)
			{
				if(GetComponent<UIButton>().hoverSprite == "UI_BTN_BG")
				{
					GetComponent<UIButton>().normalSprite= "UI_BTN_BG_On";
					GetComponent<UIButton>().hoverSprite= "UI_BTN_BG_On";
				}
				
				else if(GetComponent<UIButton>().hoverSprite == "UI_BTN_BG_On")
				{
					GetComponent<UIButton>().normalSprite= "UI_BTN_BG";
					GetComponent<UIButton>().hoverSprite= "UI_BTN_BG";
				}
			}
			else
			{
				// The loop stops only once recording is off and the On sprite has been put back;
				// if the sprite is already plain, it keeps polling.
				if(GetComponent<UIButton>().hoverSprite == "UI_BTN_BG_On")
				{
					GetComponent<UIButton>().normalSprite= "UI_BTN_BG";
					GetComponent<UIButton>().hoverSprite= "UI_BTN_BG";
					
					UpdateState = false;
				}
			}
		}
	}
}
