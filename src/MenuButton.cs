/*
 * Runs a menu or in-game button's action on click, chosen by the name of the GameObject this
 * component sits on, so one script serves many buttons. Start caches scene objects by name, but
 * only for the names whose actions use them. Other branches look objects up with GameObject.Find
 * at click time. Actions change shared state in UserManager, MenuBar, InGameState and the sound
 * and data managers, and move menu parts by setting MenuTapped.toMove targets.
 */
using UnityEngine;
using System.Collections.Generic; 

public class MenuButton : MonoBehaviour {
	
	public GameObject cat;
	private GameObject gameState;
	private GameObject logo;
	private GameObject Button;
	private GameObject Iris;
	private GameObject gameObj;
	public  GameObject Credit;
	public  GameObject Option;
	public  GameObject ThankPopUp;
	public  bool OptionState;
	public  int ContinueCount;
	
	public  GameObject GPGS;
	
	//REC
	public 	UISprite Camerab;
	private UISprite REC;
	
	public AndroidBackKey BackKeyState;
	//Particle
	private ParticleSystem _Particle;
	
	private bool Pressed;
	public float GetTickCount;
	
	private MenuMenuButtons _MenuButtons;
	private MenuEveryPlayButtons _EveryButtons;

	// Use this for initialization
	void Start () {
		// Resets the per-button flags, then caches only the objects this button's name will use in
		// OnClick; for other names those fields stay null.
		ContinueCount = 2;
		GetTickCount = 0f;
		Pressed = true;
		OptionState = false;
		
		
		gameState = GameObject.Find("GameState");
		// BackKeyState is read at the top of every OnClick, so each MenuButton needs an
		// EventSystem object with AndroidBackKey in the scene.
		BackKeyState = GameObject.Find("EventSystem").GetComponent<AndroidBackKey>();
		if(this.name == "CloseBtn")
		{
			Debug.Log ("adasd");
		}
		else if(this.name == "ReStart")
		{
			Iris = GameObject.Find("IRIS");
		}
		else if(this.name == "Start")
		{
			Button = GameObject.Find ("Buttons");
			logo = GameObject.Find ("Logo");
			// The Start branch of OnClick and UserStartFast use these cached components, together
			// with gameObj, logo and Button, without null checks.
			_MenuButtons= GameObject.Find ("MenuButtons").GetComponent<MenuMenuButtons> ();
			_EveryButtons = GameObject.Find ("EveryPlayButtons").GetComponent<MenuEveryPlayButtons> ();
			 
			
			gameObj = GameObject.Find ("GameInfoObj");
			
		}
		else if (this.name == "RECButton")
		{
			REC = GameObject.Find("RECSprite").GetComponent<UISprite>();
		}
		else if(this.name == "OptionButton")
		{
			Option.GetComponent<Animator> ().StopPlayback();			
		}
	}
	


	void OnClick()
	{
		// Normal handling runs only while neither the credits flag nor the back-key pause flag is
		// set; otherwise only the quit dialog's Yes and No names below respond.
		if (UserManager.Shared.CreditState == false && BackKeyState.TimeScaleState == false) {	
			// This first chain only picks the click sound, and each name hits at most one branch.
			// ContinueBtn gets the coin sound only when the continue is affordable, using the same
			// price lookup as its action below; otherwise it falls through to the tap sound when
			// no option panel is open.
			if (this.name == "ContinueBtn" && UserManager.Shared.CoinCount >= UserManager.Shared.ContinuedValue[ UserManager.Shared.ContinuedCount - UserManager.Shared.isContinued ]) 
			{	
				SoundManager.Shared.PlaySFXSound (SoundManager.eSFX.E_SFX_USECOIN);
			}
			else if (this.name == "CloseBtn"  || this.name == "OptionBackButton") 
			{
				
				SoundManager.Shared.PlaySFXSound (SoundManager.eSFX.E_SFX_CLOSETAP);
			} 
			else if (this.name == "Start" && gameState.GetComponent<InGameState> ().eGameState == InGameState.GameState.E_GAME_MENU && UserManager.Shared.isOption == false) 
			{					
				SoundManager.Shared.PlaySFXSound (SoundManager.eSFX.E_SFX_START);
			} else if (this.name == "ReStart") {
				SoundManager.Shared.PlaySFXSound (SoundManager.eSFX.E_SFX_OKNEW);
			}
			else if(UserManager.Shared.isOption == false)
			{
				SoundManager.Shared.PlaySFXSound (SoundManager.eSFX.E_SFX_TAP);
			}
			
			
			// Second chain performs the action for the button's name.
			if (this.name == "Start") 
			{	
				if (gameState.GetComponent<InGameState> ().eGameState == InGameState.GameState.E_GAME_MENU && MenuBar.Instance.isOption == false) {					
					// Leaving E_GAME_MENU, plus the collider disabled below, keeps a second tap
					// from starting play again.
					gameState.GetComponent<InGameState>().eGameState = InGameState.GameState.E_GAME_INTRO;
					
					
					// MenuTapped moves each object toward its toMove target: the game info goes to
					// 323, the logo to 500, and the start button and the button row to -600.
					gameObj.GetComponent<MenuTapped>().toMove = 323f;
					logo.GetComponent<MenuTapped>().toMove = 500f;
					
					
					this.GetComponent<MenuTapped>().toMove = -600f;
					Button.GetComponent<MenuTapped>().toMove = -600f;
					
					// Collapses both pop-out button groups as play begins.
					_MenuButtons.ButtonState = false;
					_EveryButtons.ButtonState = false;
					
					MenuBar.Instance.GameStarted = true;
					GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if( this.name == "ReStart") 
			{	 
				// From RecordScene the fade to ResultScene uses 0.5/0.5 timings. Elsewhere the
				// coins are saved first, m_Fading is cleared, and a 0.2/0.2 fade runs.
				if(Application.loadedLevelName == "RecordScene")
				{
					GameObject.Find("MenuAutoFade").GetComponent<MenuAutoFade>().LoadLevel ("ResultScene",0.5f,0.5f,Color.black);
				}else
				{
					GameDataManager.Shared.SetCoin (UserManager.Shared.GetCoin());
					
					
					GameObject.Find("MenuAutoFade").GetComponent<MenuAutoFade>().m_Fading = false;
					
					GameObject.Find("MenuAutoFade").GetComponent<MenuAutoFade>().LoadLevel ("ResultScene",0.2f,0.2f,Color.black);
				}
			}
			
			else if (this.name == "OptionButton") 
			{
				
				// Opens the option panel, moves the logo, start button and button row with the
				// same targets as a Start tap, and sets isOption in both UserManager and MenuBar.
				// The Start action checks MenuBar's flag and the click sound checks UserManager's,
				// so both flags change together.
				Option.SetActive(true);
				
				GameObject.Find("Buttons").GetComponent<MenuTapped>().toMove = -600f;
				GameObject.Find("Logo").GetComponent<MenuTapped>().toMove = 500f;
				GameObject.Find("Start").GetComponent<MenuTapped>().toMove = -600f;

				GameObject.Find("MenuButtons").GetComponent<MenuMenuButtons>().ButtonState = false;
				GameObject.Find("EveryPlayButtons").GetComponent<MenuEveryPlayButtons>().ButtonState = false;
				
				UserManager.Shared.isOption = true;
				MenuBar.Instance.isOption = true;
				SoundManager.Shared.PlaySFXSound (SoundManager.eSFX.E_SFX_POPUP);
				
				// Rebind resets the Animator so InBoxOpen starts from its first frame on each
				// opening.
				Option.GetComponent<Animator> ().Rebind();
				Option.GetComponent<Animator> ().Play ("InBoxOpen");
			}
			else if(this.name == "OptionBackButton")
			{
				// Undoes OptionButton: clears both isOption flags and sends the three menu parts
				// back to fixed targets before hiding the panel.
				MenuBar.Instance.isOption = false;
				UserManager.Shared.isOption = false;
				GameObject.Find("Buttons").GetComponent<MenuTapped>().toMove = -310.7f;
				GameObject.Find("Logo").GetComponent<MenuTapped>().toMove = -3.9f;
				GameObject.Find("Start").GetComponent<MenuTapped>().toMove =-65.8f;
				
				Option.GetComponent<Animator> ().Rebind();
				Option.SetActive(false);

				GameObject.Find("MenuButtons").GetComponent<MenuMenuButtons>().ButtonState = false;
				GameObject.Find("EveryPlayButtons").GetComponent<MenuEveryPlayButtons>().ButtonState = false;
			}									
			else if (this.name == "CloseBtn") 
			{
				// E_GAME_FISH is one of the states for which MenuCropIRIS in TestScene opens its
				// clip to 6000.
				gameState.GetComponent<InGameState>().eGameState = InGameState.GameState.E_GAME_FISH;
			} else if (this.name == "AD") {
				
				if(MenuAdsTimer.Shared.AdsEnable)
				{
					UnityAds.Shared.CheckReadyAd();	
				}
			} else if (this.name == "RECButton") {
				
				// Toggles Everyplay recording and mirrors it in EveryRECState, which
				// EveryShareButton reads to choose between uploading and showing Everyplay.
				if(Everyplay.IsRecording() == false)
				{
					Everyplay.StartRecording();
					UserManager.Shared.EveryRECState = true;
				}else{
					
					Everyplay.StopRecording ();
					UserManager.Shared.EveryRECState = false;
				}
				
				
			}  else if(this.name == "EveryShareButton")
			{
				if(UserManager.Shared.EveryRECState == true)
				{
					EveryPlayManager.Shared.UploadEveryplay();
				}else if(UserManager.Shared.EveryRECState == false)
				{
					Everyplay.Show();
				}
			}
			else if (this.name == "FacebookButton") 
			{
				Application.OpenURL ("https://www.facebook.com/examplegamestudio");
				
				// The same score sum (game plus bonus score) and the death count from
				// GameDataManager are sent with this event and with the MoreGames event.
				int totalScore = UserManager.Shared.GameScore + UserManager.Shared.BonusScore;
				var parameters = new Dictionary<string, object>();
				parameters["Score"] = totalScore;
				parameters["PlayTime"] = GameDataManager.Shared.GetDeadCount();
				UnityEngine.Analytics.Analytics.CustomEvent("FanPage", parameters);
				
				
			}else if (this.name == "FacebookSButton") 
			{
				
				FBManager.Shared.CallFBFeed();
				
			}
			else if (this.name == "StreamButton") 
			{
				
				Everyplay.Show();
			}
			else if (this.name == "MoreGamesButton") 
			{
				
				PHManager.Shared.SendContentMoreGames();
				
				
				int totalScore = UserManager.Shared.GameScore + UserManager.Shared.BonusScore;
				var parameters = new Dictionary<string, object>();
				parameters["Score"] = totalScore;
				parameters["PlayTime"] = GameDataManager.Shared.GetDeadCount();
				UnityEngine.Analytics.Analytics.CustomEvent("MoreGames", parameters);
				
			}else if (this.name == "MusicButton")
			{
				// Music and effects buttons each flip their current volume state.
				if(SoundManager.Shared.BGMState)
				{
					SoundManager.Shared.SetVolBGMSound(false);
				}else{
					SoundManager.Shared.SetVolBGMSound(true);
				}
			}else if(this.name == "SoundButton")
			{
				if(SoundManager.Shared.SFXState)
				{
					SoundManager.Shared.SetVolSFXSound(false);
				}else
				{
					SoundManager.Shared.SetVolSFXSound(true);
				}
			} else if (this.name == "GooglePlayButton") 
			{
				// The GPGS panel's visibility and this button's normal and hover sprites switch
				// together, so the _On sprite marks an open panel.
				if(GPGS.activeInHierarchy == true)
				{
					GPGS.SetActive(false);
					this.GetComponent<UIButton>().hoverSprite = "UI_BTN_BG";
					this.GetComponent<UIButton>().normalSprite = "UI_BTN_BG";
				}else{
					GPGS.SetActive(true);
					this.GetComponent<UIButton>().hoverSprite = "UI_BTN_BG_On";
					this.GetComponent<UIButton>().normalSprite = "UI_BTN_BG_On";
				}
				
			} 
			else if (this.name == "ContinueBtn") 
			{	
				// The price is ContinuedValue[ContinuedCount - isContinued]; for example, with
				// ContinuedCount 2 and isContinued 1 it reads entry 1. Raising ContinuedCount
				// after paying moves the next continue to the following entry. With too few coins
				// this branch does nothing.
				if(UserManager.Shared.CoinCount >= UserManager.Shared.ContinuedValue[ UserManager.Shared.ContinuedCount - UserManager.Shared.isContinued ])
				{
					UserManager.Shared.CoinCount -= UserManager.Shared.ContinuedValue[ UserManager.Shared.ContinuedCount - UserManager.Shared.isContinued ];
					GameDataManager.Shared.SetCoin (UserManager.Shared.GetCoin());
					
					UserManager.Shared.ContinuedCount ++;
					// Resumes the run: marks the cat as continued, hides the Continue popup,
					// returns to E_GAME_NORMAL and restarts CatRun, then restores music and
					// effects volumes from the saved settings.
					GameObject.Find("Cat").GetComponent<InGameCat>().isCon = true;
					
					
					GameObject.Find("Continue").SetActive(false);
					
					gameState.GetComponent<InGameState>().eGameState = InGameState.GameState.E_GAME_NORMAL;	
					
					
					GameObject.Find("CatAni").GetComponent<Animator> ().Play("CatRun");
					
					SoundManager.Shared.SetVolBGMSound(GameDataManager.Shared.isEnableBGM());
					SoundManager.Shared.SetVolSFXSound(GameDataManager.Shared.isEnableSFX());
					
					
					var parameters = new Dictionary<string, object>();
					parameters["Score"] = UserManager.Shared.GameScore;
					UnityEngine.Analytics.Analytics.CustomEvent("Continue", parameters);
					
					
				}
			} else if( this.name == "GoStart") 
			{	 
				// GoStart and ToMain both set gameEnd on the iris, which closes it and loads
				// LoadScene once the clip is nearly shut; only GoStart also sets UserRestart.
				GameDataManager.Shared.UserRestart = true;
				SoundManager.Shared.PlaySFXSound (SoundManager.eSFX.E_SFX_IRISOUT);
				GameObject.Find("IRIS").GetComponent<MenuCropIRIS>().gameEnd = true;
			} else if (this.name == "Resume") 
			{
				// Hides the pause popup and returns play to E_GAME_NORMAL.
				GameObject.Find("Paused").SetActive(false);
				GameObject.Find("GameState").GetComponent<InGameState>().eGameState = InGameState.GameState.E_GAME_NORMAL;
			}	
			else if(this.name == "CameraButton")
			{
				// FaceCamStart is called on every tap, while the sprite flips between its On and
				// Off names; the sprite name is the only state this branch reads.
				EveryPlayManager.Shared.FaceCamStart();
				
				if(Camerab.spriteName == "UI_BTN_EveryPlay_Camera_Off")
				{
					
					
					
					Camerab.spriteName = "UI_BTN_EveryPlay_Camera_On";
				}else{
					
					Camerab.spriteName = "UI_BTN_EveryPlay_Camera_Off";
				}
			}
			else if(this.name == "TwitterButton")
			{
				Debug.Log ("TwitterRun");
				TwitterManager.Shared.TwitterPostScreenShot();
			}
			else if(this.name == "YesButton")
			{
				// In the rating popup, Yes and No both clear RateState and save
				// SetEnableRate(true). Yes also opens the rating page and shows ThankPopUp. No and
				// Remind go to E_GAME_OVER with ShowRate set, and Remind leaves SetEnableRate
				// untouched.
				UserManager.Shared.RateState = false;
				UserManager.Shared.ThanksState = true;
				Application.OpenURL ("http://studio.example/redirect.php?game=donutcat");
				GameDataManager.Shared.SetEnableRate (true);
				GameObject.Find("RatePopUp").SetActive(false);
				ThankPopUp.SetActive(true);
			}
			else if(this.name == "RemindButton")
			{
				UserManager.Shared.RateState = false;
				GameObject.Find("RatePopUp").SetActive(false);
				
				GameObject.Find("GameState").GetComponent<InGameState>().eGameState = InGameState.GameState.E_GAME_OVER;
				GameObject.Find("GameState").GetComponent<InGameState>().ShowRate = true;
				
				
			}
			else if(this.name == "NoButton")
			{
				UserManager.Shared.RateState = false;
				GameDataManager.Shared.SetEnableRate (true);
				GameObject.Find("RatePopUp").SetActive(false);
				
				GameObject.Find("GameState").GetComponent<InGameState>().eGameState = InGameState.GameState.E_GAME_OVER;
				GameObject.Find("GameState").GetComponent<InGameState>().ShowRate = true;
				
			}
			else if(this.name == "ToMain")
			{
				SoundManager.Shared.PlaySFXSound (SoundManager.eSFX.E_SFX_IRISOUT);
				GameObject.Find("IRIS").GetComponent<MenuCropIRIS>().gameEnd = true;
				
			}
			else if(this.name == "LeaderB")
			{
				GPGSMgr.Shared.ShowLeaderboard();
			}
			else if(this.name == "AchivementB")
			{
				GPGSMgr.Shared.ShowAchievement();
			}
			else if(this.name == "CreditButton")
			{
				// Setting CreditState blocks the normal branch of OnClick for every MenuButton
				// until the flag is cleared.
				Credit.SetActive(true);
				UserManager.Shared.CreditState = true;
				SoundManager.Shared.PlayBGMSound (SoundManager.eBGM.E_BGM_CREDIT);
			} 
			else if(this.name == "OKThxButton")
			{
				UserManager.Shared.ThanksState = false;
				GameObject.Find("ThankPopUp").SetActive(false);
				
				GameObject.Find("GameState").GetComponent<InGameState>().eGameState = InGameState.GameState.E_GAME_OVER;
				GameObject.Find("GameState").GetComponent<InGameState>().ShowRate = true;
				
			}		
		}else if(this.name == "Yes")
		{
			// Reached only while the credits flag or the back-key pause flag is set: Yes quits the
			// application and No calls AndroidBackKey.SetTime.
			Debug.Log("Yes");
			Application.Quit();
		}else if(this.name == "No")
		{
			BackKeyState.SetTime();
		}
	}
	
	/// <summary>
	/// Starts play without the Start animation. The game info moves to 323 as on a Start tap, but
	/// the logo and this button are deactivated at once and the game state is not changed here. It
	/// relies on fields cached in Start, so it only works on the object named Start.
	/// </summary>
	public void UserStartFast()
	{
		gameObj.GetComponent<MenuTapped>().toMove = 323f;
		
		logo.SetActive(false);
		
		this.gameObject.SetActive(false);
		
		
		Button.GetComponent<MenuTapped>().toMove = -600f;
		
		
		_MenuButtons.ButtonState = false;
		_EveryButtons.ButtonState = false;
		
		MenuBar.Instance.GameStarted = true;
		
	}
	
	/// <summary>
	/// On every object except Start, successive calls alternate between ButtonOverAni and
	/// ButtonClickAni, tracked by Pressed. Pressed starts true, so the first call plays the over
	/// animation, and Rebind makes each clip start from its beginning.
	/// </summary>
	void OnPress()
	{
		if(this.name != "Start")
		{
			if(Pressed == true)
			{				
				Pressed = false;
				
				this.GetComponent<Animator>().Rebind();	
				
				this.GetComponent<Animator>().Play("ButtonOverAni");	

			}				
			
			else if(Pressed == false)
			{				
				
				this.GetComponent<Animator>().Rebind();	
				
				this.GetComponent<Animator>().Play("ButtonClickAni");
				
				Pressed = true;
			}
		}
	}
}
