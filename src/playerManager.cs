using UnityEngine;

public class playerManager : MonoBehaviour {
	//State Instance

	//MonoBehavior는 Component를 상속받아서 Start, Update 함수를 가질 수 있다
	//싱글톤 패턴 원리,비결

	//클래스 형태로 객체를 만들수 있고 그 안에 동작과 정보의 입력, 출력까지 정의 되어있음. 
	//Define가능, state라는 data type 이 만들어 짐


    //싱글톤 가장 중요
    //이 클래스를 쓰려면 먼저 이 클래스를 만들어 두어야 한다.
    private static playerManager _shared = null;
	public static playerManager Shared
	{
		get
		{
			return _shared;
		}
	}
    //인스턴스를 static 멤버변수로 갖게 한다.
    //_shared 단축명을 만들어 길게 쓰지 않아도 되게 하고, 외부에서 수정하지 못하게 한다.

    //playerManager의 Shared라는 static의 property이다 즉, 읽기 전용이니까 set이 필요 없다.

	public enum States
	{
		Idle,
        Ready,
        ReadyForStart,
		Run,
		Hit,
		Dead
	}

    public States _currentState;

    public States currentState
    {
        get
        {
            return _currentState;
        }
        set
        {
            // Every assignment through the property runs the exit hook for the old state, then the
            // enter hook for the new one.
            onExitState(_currentState);
            _currentState = value;
            onEnterState(_currentState);
        }

    }

	void Awake ()
	{
		//static 이라는 state상태의 value에 값이 지정되있지 않은 케이스가  발생할 수 있으므로 대입시켜준다
		_shared = this;
		// Each new instance overwrites _shared. DontDestroyOnLoad on a component keeps its whole
		// GameObject across scene loads.
		DontDestroyOnLoad(_shared);
	}

	// Use this for initialization
	void Start()
	{
		//_currentState이라는 State타입 변수에 Ready라는 값
        _currentState = States.Ready;

	}



    public GameObject playerObject;
    public Animator playerAnimator;

	void Update ()
	{
		////하나의 main 함수로 만족 할 수 없으니 switch로 다양한 루트시키기
		////현재 상태 체크하기위은 항상 _currentState로 시작해야 한다.
        
		switch(_currentState)
		{
		case States.Idle:
			break;
        case States.Ready:
            // While Ready, the player drifts right at one unit per second.
            Vector3 moveVector = Vector3.right * Time.deltaTime;
            playerObject.transform.position += moveVector;
			break;
        case States.ReadyForStart:
            break;
		case States.Run:
			break;
		case States.Hit:
			break;

		case States.Dead:
			break;
		}

	}

    void OnTriggerEnter2D(Collider2D other)
    {
        switch (_currentState)
        {
            case States.Idle:
                break;
            case States.Ready:
                // Only the Ready state reacts to a trigger, by firing "StartingPoint" on
                // playerObject's animator.
                playerObject.GetComponent<Animator>().SetTrigger("StartingPoint");
                break;
            case States.ReadyForStart:
                break;
            case States.Run:
                break;
            case States.Hit:
                break;

            case States.Dead:
                break;
        }
    }

	//state 머신도 메세지 받을 수 있는 오브젝트.
	void onEnterState(States newState)
	{

	}

	void onExitState(States previousState)
	{

	}
}
