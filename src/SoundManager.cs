using UnityEngine;

public class SoundManager : MonoBehaviour {

    public AudioSource SFX_Source, BGM_Source;

    public AudioClip[] BGM_Sound;
    public AudioClip[] SFX_Sound;

    public bool SFXState, BGMState;
    public bool isPlayingDuckDown;

    public GameObject BGMSprite, SFXSprite;

    public enum eBGM
    {
        E_BGM_MAINTITLE,
        E_BGM_ALCHOL,
        E_BGM_CREDIT
    }

    public enum eSFX
    {
        E_SFX_TAP,
        E_SFX_DIE,
        E_SFX_COIN,
        E_SFX_DOUBLE,
        E_SFX_FEAT1,
        E_SFX_FEAT2,
        E_SFX_IRISIN,
        E_SFX_IRISOUT,
        E_SFX_NEWRECORD,
        E_SFX_POPUP,
        E_SFX_CLOSETAP,
        E_SFX_FUP,
        E_SFX_DONUTRUN,
        E_SFX_START,
        E_SFX_TAPS,
        E_SFX_USECOIN,
        E_SFX_OKNEW,
        E_SFX_BONUSGET
    }

	//SoundManager Instance

	//싱글톤 패턴 원리,비결
	private static SoundManager _shared = null;

	public static SoundManager Shared
	{
		get
		{
			return _shared;
		}
	}



	// Use this for initialization
	void Awake () 
    {
		//static SoundManager 저장되어있는 주소값을 갖는다
		_shared = this;
        // _shared is set unconditionally, so the newest instance wins. The calls below need
        // GameDataManager.Shared to be set already. Unity does not order Awake calls across
        // objects unless a script execution order is set.
        PlayBGMSound(eBGM.E_BGM_MAINTITLE);
        //늘 처음에 읽기위해서 대입시켜준다

        SFXState = GameDataManager.Shared.isEnableSFX();
        BGMState = GameDataManager.Shared.isEnableBGM();

        // These calls write the loaded switches back and save them on every start.
        SetVolSFXSound(SFXState);
        SetVolBGMSound(BGMState);

        // Each sprite is shown when its sound is off.
        BGMSprite.SetActive(!BGMState);
        SFXSprite.SetActive(!SFXState);

        isPlayingDuckDown = false;
	}

    //템포 높이기
    public void IncreasePitchBGM()
    {
        // The pitch has no cap. Starting from 1.0, ten calls give 1.2.
        BGM_Source.pitch += 0.02f;
    }

    //GameDataManager dataManager, 저장되는 타입이 다른 하나하나 다른 세개의 시스템이 서로 통신할 수 있는 지점 생김.
    //각각 시스템 중재하는 사람이 필요하다 , 양 쪽 다 중계시키는 희소한 객체(?) 즉 data Manager 같은 시스템이 필요한 것


    //<Summary>
    //SFX 사운드 활성화
    //<Summary>
    public void SetVolSFXSound(bool enable)
    {
        GameDataManager.Shared.SetEnableSFX(enable);
        SFXState = enable;
        SFXSprite.SetActive(!SFXState);
        if (enable)
        {
            // Muting sets the volume to zero; clips still play.
            SFX_Source.volume = 1.0f;
        }
        else if (!enable)
        {
            SFX_Source.volume = 0.0f;
        }
    }

    //<Summary>
    //BGM 사운드 활성화
    //<Summary>
    public void SetVolBGMSound(bool enable)
    {
        GameDataManager.Shared.SetEnableBGM(enable);
        BGMState = enable;
        BGMSprite.SetActive(!BGMState);

        if (enable)
        {
            BGM_Source.volume = 1.0f;
        }
        else if (!enable)
        {
            BGM_Source.volume = 0.0f;
        }
    }

    //<Summary>
    //게임 효과음 재생
    //<Summary>
    public void PlaySFXSound(eSFX index)
    {
        // The enum value is used as the array index, so the clip arrays must follow the enum
        // order.
        SFX_Source.PlayOneShot(SFX_Sound[(int)index]);
    }

    //<Summary>
    //배경음 게임 재생
    //<Summary>
    public void PlayBGMSound(eBGM index)
    {
        BGM_Source.clip = BGM_Sound[(int)index];
        BGM_Source.Play();
    }


}
