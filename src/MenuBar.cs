using UnityEngine;

public class MenuBar : MonoBehaviour {
	public static MenuBar Instance
	{
		get;
		private set;
	}
	
	void Awake()
	{
		// A duplicate is destroyed and leaves Instance as it was.
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}	
		
		Instance = this;
	}

	public bool buttonclicked;
	public bool GameStarted;
	public bool isOption;


	void Start () 
	{
		buttonclicked = false;		
		GameStarted = false;
		isOption = false;
	}
	
	void Update () 
	{
	
	}
}
