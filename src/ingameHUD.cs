/*
 * Draws the player's HUD. Update copies health, ammo and weapon from the player's
 * characterController and sizes the health bar, while OnGUI draws the frame, bar, weapon marker
 * and text. hitEnemy and targetEnemy tint the crosshair, which Update fades back to white over one
 * second, and the Display methods set the single warning line.
 */
using UnityEngine;

public class ingameHUD : MonoBehaviour {

	private float screenHeight;
	private float screenWidth;
    private float newWidth;
    private float hudWidth;
    private int playerHealth;
    private int playerAmmo;
    private int playerMaxHealth;
    private int playerMaxAmmo;
    private int playerWeapon;
	private float hitTimer;
	private float targetTimer;

	public Texture healthImage;
	public Texture hudImage;
    public Texture hudWeapon;
	public Texture scrollBack;
    public GUITexture crossHair;
    public GUIText warningMessage;
    
	public GameObject playerObj;
    public GameObject prefabSpawn;

	// Use this for initialization
	void Start () {
		// Read once, so the HUD keeps the layout of the starting resolution.
		screenHeight = Screen.height;
		screenWidth = Screen.width;

		hitTimer = 0.0f;

        playerMaxHealth = playerObj.GetComponent<characterController>().pMaxHealth;
        playerMaxAmmo = playerObj.GetComponent<characterController>().pMaxAmmo;

        // Require at least one enemy or else we never win.
        Instantiate(prefabSpawn);

        DisplayNothing();
	}
	
	private void Update () {
        playerHealth = playerObj.GetComponent<characterController>().pCurrHealth;
        playerAmmo = playerObj.GetComponent<characterController>().pCurrAmmo;
        playerWeapon = playerObj.GetComponent<characterController>().pCurrWeapon;

		// The bar spans hudImage.width − 150 pixels at full health. A 484-pixel image and 50 of
		// 100 health give 167, and negative health is clamped to an empty bar.
		newWidth = ((hudImage.width - 150) * ((float)playerHealth / playerMaxHealth));
		if (newWidth <= 0.0f)
		{
			newWidth = 0.0f;
		}

		// Green follows hitTimer and blue follows targetTimer, each rising to 1 within a second. A
		// hit starts red, a target starts yellow, and both fade to white.
		if (hitTimer < 1.0f || targetTimer < 1.0f) 
		{
			hitTimer = (hitTimer < 1.0f) ? hitTimer + Time.deltaTime : 1.0f;
			targetTimer = (targetTimer < 1.0f) ? targetTimer + Time.deltaTime : 1.0f;
			crossHair.color = new Color(1.0f, hitTimer, targetTimer, 1.0f);
		}
	}

	private void OnGUI() {
		Rect hudRect = new Rect ((screenWidth - hudImage.width) / 2, screenHeight - hudImage.height - 50, 484, 80);
        
        // Weapon slots sit 58 pixels apart, starting 112 pixels into the frame. playerWeapon 0–4
        // picks them in this order, and any other value shows the first slot.
        Rect hudRectSEMI = new Rect(hudRect.xMin + 112, hudRect.yMin + 38, 28, 5);
        Rect hudRectLASE = new Rect(hudRect.xMin + 170, hudRect.yMin + 38, 28, 5);
        Rect hudRectGAUS = new Rect(hudRect.xMin + 228, hudRect.yMin + 38, 28, 5);
        Rect hudRectGREN = new Rect(hudRect.xMin + 286, hudRect.yMin + 38, 28, 5);
        Rect hudRectFISH = new Rect(hudRect.xMin + 344, hudRect.yMin + 38, 28, 5);


        Rect hudRectAmmo = new Rect(hudRect.xMin + 436, hudRect.yMin + 20, 200, 100);
        Rect hudRectHealth = new Rect(hudRect.xMin + 10, hudRect.yMin + 30, 200, 100);
        
        // Uses the same x as hudRect.xMin plus 61, so the bar stays aligned inside the frame.
        Rect healthRect = new Rect((screenWidth - hudImage.width)/ 2 + 61,hudRect.yMin + 48, newWidth, 18);

		GUI.DrawTexture (hudRect, hudImage);
        GUI.DrawTexture(healthRect, healthImage, ScaleMode.StretchToFill);
        switch (playerWeapon)
        {
            
            case 0: GUI.DrawTexture(hudRectSEMI, hudWeapon);
                    break;
            case 1: GUI.DrawTexture(hudRectLASE, hudWeapon);
                    break;
            case 2: GUI.DrawTexture(hudRectGAUS, hudWeapon);
                    break;
            case 3: GUI.DrawTexture(hudRectGREN, hudWeapon);
                    break;
            case 4: GUI.DrawTexture(hudRectFISH, hudWeapon);
                    break;
            default:GUI.DrawTexture(hudRectSEMI, hudWeapon);
                    break;
        }

        GUI.Label(hudRectAmmo, "Ammo\n  " + playerAmmo + "\n  " + playerMaxAmmo);
        GUI.Label(hudRectHealth, "Health\n" + playerHealth + "%");
	}
	
	public void hitEnemy()
	{
		hitTimer = 0.0f;
		targetTimer = 0.0f;
		// Resets both timers, so both colour channels restart from zero.
		crossHair.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
	}

	public void targetEnemy()
	{
		targetTimer = 0.0f;
		crossHair.color = new Color(1.0f, 1.0f, 0.0f, 1.0f);
	}

    public void DisplayPaused()
    {
        warningMessage.text = "PAUSED\nPress ENTER to return to the main menu";
    }

    public void DisplayDead()
    {
        warningMessage.text = "You died!\nPress ENTER to return to the main menu";
    }

    public void DisplayWin()
    {
        warningMessage.text = "You won!";
    }

    public void DisplayNoAmmo()
    {
        warningMessage.text = "OUT OF AMMO";
    }

    public void DisplayNothing()
    {
        warningMessage.text = string.Empty;
    }
}
