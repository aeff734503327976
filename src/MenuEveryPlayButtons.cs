/*
 * Mirrors Everyplay's face-cam and recording state on two sprites every frame. While ButtonState
 * is set, it reveals the buttons one at a time; clearing ButtonState hides them again.
 */
using UnityEngine;

public class MenuEveryPlayButtons : MonoBehaviour
{
	public enum eButtons
	{
		E_REC = 0,
		E_CAMERA,
		E_STREAM,

		E_LENGTH,
	};

	/// <summary>
	/// Buttons and state are indexed by eButtons and need at least E_LENGTH entries.
	/// </summary>
	public GameObject[] Buttons;
	public bool[] state;
	public bool ButtonState;

	public UISprite Session;
	public UISprite REC;	
	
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
		if(Everyplay.FaceCamIsSessionRunning() == true)
		{
			Session.spriteName = "UI_BTN_EveryPlay_Camera_On";
		}
		else
		{
			Session.spriteName = "UI_BTN_EveryPlay_Camera_Off";
		}

		if(Everyplay.IsRecording() == true)
		{
			REC.spriteName = "UI_BTN_EveryPlay_REC_On";
		}
		else
		{
			REC.spriteName = "UI_BTN_EveryPlay_REC_Off";
		}

		if(ButtonState == true)
		{
			currentTime += Time.deltaTime;
			
			// One reveal per 0.1 s until all E_LENGTH buttons are active.
			if(currentTime > 0.1f && Buttonindex < (int)eButtons.E_LENGTH)
			{
				Buttons[Buttonindex].SetActive(true);
				state[Buttonindex]=true;
				Buttonindex++;
				currentTime=0.0f;
			}
		}
		else
		{
			// Buttons are revealed in index order, so the true entries in state form a run
			// starting at 0. Counting them with Buttonindex hides exactly those buttons.
			Buttonindex=0;
			currentTime=0.0f;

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
