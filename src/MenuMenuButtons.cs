/*
 * Expands and collapses the menu buttons. While ButtonState is set, one button becomes active
 * every 0.1 s in eButtons order; when it is cleared, GPGS is hidden and the shown buttons are
 * deactivated.
 */
using UnityEngine;

public class MenuMenuButtons : MonoBehaviour
{
	public enum eButtons
	{
		E_OPTION=0,
		E_GOOGLEPLAY,
		E_FACEBOOK,
		E_MOREGAMES,
		
		E_LENGTH,
	};
	
	public GameObject[] Buttons;
	public bool[] state;
	public bool ButtonState;
	public GameObject GPGS;

	int Buttonindex;
	float currentTime;

	void Start ()
	{
		ButtonState = false;
		currentTime = 0.0f;
		Buttonindex = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(ButtonState == true)
		{
			currentTime += Time.deltaTime;
			
			if(currentTime > 0.1f && Buttonindex < (int)eButtons.E_LENGTH)
			{
				// The Google Play button is reset to the plain UI_BTN_BG sprite each time it is
				// revealed.
				if(Buttonindex == (int)eButtons.E_GOOGLEPLAY)
				{
					Buttons[Buttonindex].GetComponent<UIButton>().hoverSprite="UI_BTN_BG";
					Buttons[Buttonindex].GetComponent<UIButton>().normalSprite="UI_BTN_BG";
				}

				Buttons[Buttonindex].SetActive(true);
				state[Buttonindex]=true;
				Buttonindex++;
				currentTime=0.0f;			
			}

		}
		
		else
		{
			Buttonindex=0;
			currentTime=0.0f;

			// This runs every frame while the menu is collapsed, so GPGS is deactivated again on
			// each of those frames.
			GPGS.SetActive(false);
			
			foreach(var a in state)
			{
				if(a == true)
				{
					state[Buttonindex]=false;
					Buttons[Buttonindex].SetActive(false);
					Buttonindex++;
				}
			}
		}
	}
}
