/*
 * Shows the title screen. On start it loads an ad, shows it and loads another. It then draws a
 * background with a play button and a button that opens a web page, until Escape sets isExit. That
 * swaps in a quit-confirmation panel whose second button returns to the menu.
 */
using UnityEngine;

  
public class mainMenu : MonoBehaviour {
    
    public GUISkin skin ;
    public Texture bg ;
    public Texture exit;
      bool isExit = false;
	
	// Use this for initialization
	public  void StartApptInitialize()
    {
        StartAppWrapper.loadAd();
    }
     public  void ShowStartApp()
    {
        StartAppWrapper.showAd();
        // Loads another ad right after showing one, so one is ready for the next show call.
        StartAppWrapper.loadAd();
    }
	void Start () {
    StartApptInitialize();
        ShowStartApp();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape only opens the panel; the panel's second button closes it.
            isExit = true;
        }
	}
	
	void OnGUI()
    {
        GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height) , bg);

        if (!isExit)
        {
        if (GUI.Button (new Rect (Screen.width * 0.6f, Screen.height * 0.43f, Screen.width * 0.2f, Screen.height * 0.2f),"" , skin.customStyles[0]))
        {
            // Loads the scene at build index 1.
            Application.LoadLevel(1) ;
        }
        if (GUI.Button (new Rect (Screen.width * 0.6f, Screen.height * 0.67f, Screen.width * 0.2f, Screen.height * 0.2f),"" , skin.customStyles[1]))
        {
             Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game&hl=en");
        }
        }

        if (isExit)
        {
        GUI.DrawTexture(new Rect(Screen.width * 0.15f, Screen.height * 0.04f, Screen.width * 0.7f, Screen.height * 0.9f),exit);
        if (GUI.Button (new Rect (Screen.width * 0.25f, Screen.height * 0.5f, Screen.width * 0.2f, Screen.height * 0.2f),"" , skin.customStyles[2]))
        {
            Application.Quit();
        }
        if (GUI.Button (new Rect (Screen.width * 0.55f, Screen.height * 0.5f, Screen.width * 0.2f, Screen.height * 0.2f),"" , skin.customStyles[3]))
        {
            isExit = false;
        }
        }
    }
}
