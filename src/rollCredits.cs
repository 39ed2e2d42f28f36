using UnityEngine;

public class rollCredits : MonoBehaviour
{
	// Declare audio
	public AudioClip[] BGMs;

	// Declare overflow credit names
	public GUIText titleGUIText;

	// Declare Scrolling Stuff
	public float scrollDelay = 10.0f;
	public float pauseDelay = 5.0f;
	public float fadeDelay = 2.0f;

	// Declare Timers
	private float scrollTimer = -1.0f;
	private float pauseTimer;
	private float fadeTimer;
	
	// Declare Counter
	private int currentCredit;
	public int menuLevel = 1;
	
	// Declare Credits Strings
	private string[] credits;
	private string[] titles;
	private float creditOffsetY;
	private float creditOffsetX;
	
	private void Start ()
	{		
		// Assign timers
		fadeTimer = fadeDelay;
		// GUIText positions are normalised viewport coordinates, so this is top centre.
		transform.position = new Vector3(0.5f, 1.0f, 0.0f);
		
		// Create Credits List
		credits = new string[4];
		titles = new string[4];

		credits[0] = "Alex Carter";
		titles[0] = "\tProject Manager\n\tLead Designer\n\tLevel Designer\n\tLead AI Developer\n\tAssociate Programmer\n\tMini-Sam\n\tCarries the Big Stick";
		credits[1] = "Jordan Blake\n";
		titles[1] = "\tLead Programmer\n\tUI Scripter\n\tMoose Enthusiast\n\tCloset Maverick";
		credits[2] = "Riley Quinn\n";
		titles[2] = "\tLead Modeler\n\tAssociate Programmer\n\tBest Spellur\n\tKnow-it-all";
		credits[3] = "Morgan Ellis\n";
		titles[3] = "\tLead UI Designer\n\tSound Engineer\n\tAssociate Artist\n\tAssociate Programmer\n\tMystery Division\n\tScience Infection Patient Zero\n\tNatural Beauty";
		// Apply default string
		guiText.text = credits[0];
		titleGUIText.text = titles[0];
		
		// Calculate Y offset based on rect size of text;
		calcCreditOffset();
		
		// Make sure time scale is set to normal
		if (Time.timeScale != 1.0f)
		{
			Time.timeScale = 1.0f;
		}		

		// BGMs must not be empty or this indexes past the end.
		audio.clip = BGMs[Random.Range(0, BGMs.Length)];
		audio.Play();
	}
	
	private void Update () 
	{
		// Constantly move credit
		transform.position = new Vector3(0.5f + creditOffsetX, (0.5f + creditOffsetY) * scrollTimer / scrollDelay, 0.0f);
		titleGUIText.transform.position = new Vector3(0.5f + creditOffsetX, ((0.5f + creditOffsetY) * scrollTimer / scrollDelay) - 0.1f, 0.0f);
		
		// Incrementally Scroll Credits
		if (scrollTimer > scrollDelay)
		{
			// Only scroll once pause timer goes
			if (pauseTimer > pauseDelay)
			{
				// Fade out
				guiText.color = new Color(1.0f, 1.0f, 1.0f, fadeTimer / fadeDelay);		
				titleGUIText.color = guiText.color;
					
				// Fade out audio
				if ((currentCredit + 1) == credits.Length)
				{
					audio.volume = fadeTimer / fadeDelay;
				}
				
				// Once fade timer reaches 0, swap out text and refresh to pause state
				if (fadeTimer < 0.0f)
				{
					currentCredit ++;
					scrollTimer = -1.0f;
					pauseTimer = 0.0f;
					fadeTimer = fadeDelay;
					
					// If we loop entire credits, reset to start
					if (currentCredit >= credits.Length)
					{
						currentCredit = 0;
						Screen.lockCursor = false;
						Time.timeScale = 0.0f;
						Application.LoadLevel(menuLevel);
					}			
					
					// Swap out text & recalculate offset values
					guiText.text = credits[currentCredit];
					titleGUIText.text = titles[currentCredit];
					calcCreditOffset();
					
					// Extra calculation to put us back immediately to start correctly
					transform.position = new Vector3(0.5f + creditOffsetX, (0.5f + creditOffsetY) * scrollTimer / scrollDelay, 0.0f);
					titleGUIText.transform.position = new Vector3(0.5f + creditOffsetX, ((0.5f + creditOffsetY) * scrollTimer / scrollDelay) - 0.1f, 0.0f);

					// Fade back in
					guiText.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);	
					titleGUIText.color = guiText.color;
				}
				else
				{
					fadeTimer -= Time.deltaTime;
				}
			}
			else
			{
				pauseTimer += Time.deltaTime;
			}
		}
		else
		{
			scrollTimer += Time.deltaTime;
		}
	}
	
	private void calcCreditOffset()
	{
		// Get the rect associated with our text
		Rect tempRect = guiText.GetScreenRect();

		// from our rect, find the half height, then divide by the screen height due to rect using pixel coordinates
		// vs. our position being normalized. Then add a little something so that we start slightly to the right/up off screen
		creditOffsetY = (tempRect.height / 2.0f) / Screen.height + (Random.Range(0f,1f) * 0.25f);
		creditOffsetX = Random.Range(-1f,1f) * 0.25f;
	}
}
