/*
 * Runs a donut sprite up the screen. Once it drops below y = 0 during E_GAME_NORMAL, it plays a
 * sound and climbs faster and faster, and it is destroyed above y = 30. Any collider overlapping
 * it sets HighScored, and leaving clears it.
 */
using UnityEngine;

public class InGameDonut : MonoBehaviour {

    public bool HighScored;     // 해당 도넛 점수 
    public bool Run;            // 달리기
    public InGameState gameState;
    public float ThisVec; // 현재 위치값
    public float distance;  // 위로 이동하는 거리
    public bool PlayRunSound;

    public bool FirstSound;
    public ParticleSystem _Dust;
    public Animator DonutAni;

    float _totalTime = 0f;

    // Use this for initialization
    void Start () {
        FirstSound = false;
        PlayRunSound = false;
        HighScored = false;
        Run = false;
        ThisVec = 0f;
        distance = 0f;
        DonutAni.Play("Run");
        _Dust.Pause();
	}
	
	// Update is called once per frame
	void Update () {
        _totalTime += Time.deltaTime;
        // The 0.001-second limit lets Update work on almost every frame.
        if(_totalTime < 0.001)
        {
            return;
        }

        // Destroy takes effect at the end of the frame, so the rest of this Update still runs.
        if(transform.position.y > 30.0f)
        {
            Destroy(gameObject);
        }

        _totalTime = 0f;
        if ( transform.position.y < 0.0f && Run == false && gameState.eGameState == InGameState.GameState.E_GAME_NORMAL)
        {
            SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_DONUTRUN);
            Run = true;
            DonutAni.Play("Run");
            ThisVec = transform.position.y;
        }

        if ( Run == true )
        {
            // distance grows on every frame and is added to the climb on every frame, so speed
            // depends on frame count. At 60 frames per second, after one second each frame adds
            // about 0.017 + 0.1.
            distance += (0.1f * Time.deltaTime);
            ThisVec += 1f * Time.deltaTime + distance;
            gameObject.transform.position =  new Vector3( transform.position.x, ThisVec, transform.position.z);
        }
	}

    public void EventDustActive()
    {
        _Dust.Play();
    }

    public void EventDustDisable()
    {
        _Dust.Stop();
    }

    public void EventSound()
    {

        SoundManager.Shared.PlaySFXSound(SoundManager.eSFX.E_SFX_DONUTRUN);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // No tag check, so any collider counts, and one exit clears the flag even if another
        // collider still overlaps.
        HighScored = true;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        HighScored = false;
    }
}
