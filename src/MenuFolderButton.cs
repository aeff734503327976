/*
 * Toggles which of two pop-out button groups is open. A click on the object named MenuButton flips
 * MenuMenuButtons.ButtonState, and a click on EveryPlayButton flips
 * MenuEveryPlayButtons.ButtonState, using components cached in Start.
 */
using UnityEngine;

public class MenuFolderButton : MonoBehaviour {
	
	MenuMenuButtons menuButtons;
	MenuEveryPlayButtons everyButtons;
	
	// Use this for initialization
	void Start () {
		
		// Both groups are found by object name once, so they must exist when this Start runs.
		menuButtons = GameObject.Find("MenuButtons").GetComponent<MenuMenuButtons>();
		everyButtons = GameObject.Find("EveryPlayButtons").GetComponent<MenuEveryPlayButtons>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){

		if(this.name == "MenuButton")
		
		{
			
			if(menuButtons.ButtonState == false)
			{
				menuButtons.ButtonState = true;
			}else if(menuButtons.ButtonState == true)
			{
				menuButtons.ButtonState = false;
			}
			
		} else if(this.name == "EveryPlayButton")
		{
			if(everyButtons.ButtonState == false)
			{
				everyButtons.ButtonState = true;
			}else if(everyButtons.ButtonState == true)
			{
				everyButtons.ButtonState = false;
			}
		}
		
	}
}
