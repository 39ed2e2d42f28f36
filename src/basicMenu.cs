/*
 * Runs a main menu as a small state machine: menuFunction holds the screen to draw, OnGUI calls
 * it, and each screen's buttons or keys load a scene, quit, or swap menuFunction to another
 * screen. Update pushes the volume slider value into the global listener volume and scales the
 * looping music by bgmBaseValue. Layout is built from fractions of the screen size captured once
 * in Start, so a resolution change after that keeps the old layout.
 */
using UnityEngine;

public class basicMenu : MonoBehaviour {
	
	public GUIStyle buttonStyle;
	public GUIStyle titleStyle;
	public GUIStyle blockStyle;
	public GUIStyle subTitleStyle;
	public GUIStyle categoryStyle;
	public AudioClip beep;
	public AudioClip boop;
	public AudioClip metal1;
	public float audioLevel;
	public int newLevel = 2;
	public int creditScene = 3;
	public Vector2 scrollPosition = Vector2.zero;
	public float bgmBaseValue = 0.1f;
	
	private delegate void OBJMenuMain();
	/// <summary>
	/// The screen drawn by OnGUI. Start sets it to mainMenu, and each handler replaces it so the
	/// new screen is drawn on the next OnGUI call.
	/// </summary>
	private OBJMenuMain menuFunction;
	private float screenHeight;
	private float screenWidth;
	private float menuBtnHeight;
	private float menuBtnWidth;
	private int quitFrame;

	// Use this for initialization
	void Start () {
		audio.PlayOneShot(metal1);
		audio.loop = true;
		screenHeight = Screen.height;
		screenWidth  = Screen.width;
		// Buttons are sized from the cached screen: at 1920x1080 a button is 288x108, and the left
		// column sits at (1920-288)*0.1 = 163.2.
		menuBtnHeight = screenHeight * 0.1f;
		menuBtnWidth  = screenWidth * 0.15f;
		menuFunction = new OBJMenuMain(mainMenu);
	}
	
	// Update is called once per frame
	void Update () {
		AudioListener.volume = audioLevel;
		// Music level is the base value times the slider, e.g. 0.1 * 0.5 = 0.05, on top of the
		// global listener volume set above.
		audio.volume = (bgmBaseValue*audioLevel);
	}
	
	void OnGUI()
	{
		menuFunction();
	}
	
	void mainMenu()
	{
		GUI.Label(new Rect(screenWidth*0.1f,screenHeight*0.05f,screenWidth*0.5f,screenHeight*0.1f),
					"And Carry a Big Stick", titleStyle);
		// Each main menu entry answers to its button or to a number key, 1 to 4 in the order
		// listed.
		if (GUI.Button(new Rect ((screenWidth-menuBtnWidth)*0.1f,screenHeight*0.2f,menuBtnWidth,menuBtnHeight),
			"Play",buttonStyle) || Input.GetKeyDown(KeyCode.Alpha1))
		{
			audio.PlayOneShot(beep);
            Application.LoadLevel(newLevel);
		}
		if (GUI.Button(new Rect ((screenWidth-menuBtnWidth)*0.1f,screenHeight*0.3f,menuBtnWidth,menuBtnHeight),
			"Briefing",buttonStyle) || Input.GetKeyDown(KeyCode.Alpha2))
		{
			audio.PlayOneShot(beep);
			menuFunction = new OBJMenuMain(howToPlay);
		}
		
		if (GUI.Button(new Rect ((screenWidth-menuBtnWidth)*0.1f,screenHeight*0.4f,menuBtnWidth,menuBtnHeight),
			"Options",buttonStyle) || Input.GetKeyDown(KeyCode.Alpha3))
		{
			audio.PlayOneShot(beep);
			menuFunction = new OBJMenuMain(options);
		}
		
		if (GUI.Button(new Rect ((screenWidth-menuBtnWidth)*0.1f,screenHeight*0.5f,menuBtnWidth,menuBtnHeight),
			"Credits",buttonStyle) || Input.GetKeyDown(KeyCode.Alpha4))
		{
			audio.PlayOneShot(beep);
			Application.LoadLevel(creditScene);
		}
		// Escape opens the quit prompt and Escape again, in a later frame, confirms it, so a double press quits.
		if (GUI.Button(new Rect ((screenWidth-menuBtnWidth)*0.1f,screenHeight*0.8f,menuBtnWidth,menuBtnHeight),
			"Exit",buttonStyle) || Input.GetKeyDown(KeyCode.Escape))
		{
			audio.PlayOneShot(beep);
			quitFrame = Time.frameCount;
			menuFunction = new OBJMenuMain(quit);
		}
	}
	
	void howToPlay()
	{
		string controls = "W - forward\nA - left\nS - backward\nD - right\nSpace - jump\nLeft Ctrl - fire" +
		"\nShift - sprint\nLeft Mouse - fire\n1 - semi-automatic rifle\n2 - laser rifle\n3 - gauss rifle" +
		"\n4 - grenades\n5 - FF3K\nEscape - pause/back";
		string briefing = "You are Theodore Roosevelt, and you're on a mission to stop a time-travelling robot army" +
		" from conquering the world from their communist Russian stronghold. During your aquatic journey, your" +
		" vessel happens across the H.M.S. Titanic in distress, and you decide to render aid. Swiftly " +
		"discovering that something is amiss, you resolve to make your way to the cargo hold to investigate " +
		"the source of the robots, and thwart whatever fiendish plot they are concocting.";
		GUI.Label(new Rect(screenWidth*0.1f,screenHeight*0.05f,screenWidth*0.5f,screenHeight*0.1f),
					"Briefing & Default Controls", subTitleStyle);
		
		// The 600x600 viewport scrolls a 450x500 content area. scrollPosition is kept in a field
		// so the scroll offset survives between OnGUI calls.
		scrollPosition = GUI.BeginScrollView( new Rect((screenWidth*0.25f),screenHeight*0.15f,600, 600),
			scrollPosition, new Rect(0, 0, 450, 500));
		GUI.Label(new Rect(0,0,400,400),briefing + "\n\n" + controls, blockStyle);
		GUI.EndScrollView();
		if (GUI.Button(new Rect ((screenWidth-menuBtnWidth)*0.1f,screenHeight*0.8f,menuBtnWidth,menuBtnHeight),
			"Back",buttonStyle) || Input.GetKeyDown(KeyCode.Backspace))
		{
			audio.PlayOneShot(boop);
			menuFunction = new OBJMenuMain(mainMenu);
		}
	}
	
	void options()
	{
		GUI.Label(new Rect(screenWidth*0.1f,screenHeight*0.05f,screenWidth*0.5f,screenHeight*0.1f),
					"Options", subTitleStyle);
		GUI.Label(new Rect(screenWidth*0.1f,screenHeight*0.15f,screenWidth*0.5f,screenHeight*0.1f),
					"Volume", categoryStyle);
		// The slider writes straight into audioLevel, which Update applies every frame; Default
		// restores full volume, 1.
		audioLevel = GUI.HorizontalSlider(new Rect(screenWidth*0.1f, screenHeight*0.25f,675,25),
			audioLevel,0f,1f);
		if (GUI.Button(new Rect ((screenWidth-menuBtnWidth)*0.1f,screenHeight*0.8f,menuBtnWidth,menuBtnHeight),
			"Back",buttonStyle) || Input.GetKeyDown(KeyCode.Backspace))
		{
			audio.PlayOneShot(boop);
			menuFunction = new OBJMenuMain(mainMenu);
		}
		if (GUI.Button(new Rect ((screenWidth*0.9f)-menuBtnWidth,screenHeight*0.8f,menuBtnWidth,menuBtnHeight),
			"Default",buttonStyle))
		{
			audioLevel = 1f;
		}
	}
	
	void resume()
	{
		if (GUI.Button(new Rect ((screenWidth-menuBtnWidth)*0.1f,screenHeight*0.8f,menuBtnWidth,menuBtnHeight),
			"Back",buttonStyle))
		{
			audio.PlayOneShot(boop);
		}
	}
	
	void quit()
	{
		GUI.Label(new Rect(screenWidth*0.2f,screenHeight*0.4f,screenWidth*0.5f,screenHeight*0.1f),
					"Are You Sure you want to Quit?", subTitleStyle);
		if (GUI.Button(new Rect ((screenWidth-menuBtnWidth)*0.4f,screenHeight*0.5f,menuBtnWidth,menuBtnHeight),
			"Yes",buttonStyle) || (Input.GetKeyDown(KeyCode.Escape) && Time.frameCount != quitFrame))
		{
			audio.PlayOneShot(boop);
			Application.Quit();
		}
		// Backspace is the back key on every sub-screen, returning to mainMenu.
		if (GUI.Button(new Rect ((screenWidth-menuBtnWidth)*0.6f,screenHeight*0.5f,menuBtnWidth,menuBtnHeight),
			"No",buttonStyle) || Input.GetKeyDown(KeyCode.Backspace))
		{
			audio.PlayOneShot(boop);
			menuFunction = new OBJMenuMain(mainMenu);
		}	
	}
}
