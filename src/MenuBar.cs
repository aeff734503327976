using UnityEngine;

public class MenuBar : MonoBehaviour {
	public static MenuBar Instance
	{
		get;
		private set;
	}
	
	void Awake()
	{
		// A duplicate is destroyed, yet Instance is still set to it on the next line.
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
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
