/*
 * Draws the in-game overlay on each GUI pass. It shows a full-screen hit texture for
 * hitedTextureShowRation seconds after hitedtime, then button rows for the success, pause and
 * attack states, then on-screen zoom and fire buttons that write Global.isZoom and Global.isFire.
 * Update lets the N key drive isFire as well. hitedtime is static, so enemies can set it without a
 * reference to this component.
 */
using UnityEngine;

public class mainGame : MonoBehaviour {


  public float hitedTextureShowRation = 0.5f;
    public float hitedTextureShowRation1 = 0.5f;
    public Texture2D bg;
    public Texture2D pause;
    public Texture2D Playerhited;
    public Texture2D Sucess;
    public GUISkin skin;

   /// <summary>
   /// Starts at -2 so that, with the 0.5 s window, the hit texture stays hidden at load: -2 + 0.5
   /// &gt;= 0 is false.
   /// </summary>
   public static float  hitedtime = -2f;

	// Use this for initialization
     void Start()
     {

        }

    void OnGUI()
    {
        
      // Example: a hit stamped at 10.0 s with a 0.5 s window keeps the overlay drawn until 10.5 s.
      if (hitedtime+hitedTextureShowRation >= Time.time )
       {
        GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height) , Playerhited);
       }
       
     if (Global.isSucess)
     {
        // Buttons are placed in fractions of the screen, each a fifth as wide and tall, so the
        // layout scales with resolution. skin.customStyles needs at least seven styles, because
        // index 6 is used below.
        if (GUI.Button (new Rect (Screen.width * 0.2f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.2f),"" , skin.customStyles[0]))
        {
        }
        if (GUI.Button (new Rect (Screen.width * 0.4f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.2f),"" , skin.customStyles[1]))
        {
        }
     }

     if (Global.isPause)
     {
      if (GUI.Button (new Rect (Screen.width * 0.2f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.2f),"" , skin.customStyles[2])){
        }
        if (GUI.Button (new Rect (Screen.width * 0.4f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.2f),"" , skin.customStyles[0]))
        {
           
        }
        if (GUI.Button (new Rect (Screen.width * 0.6f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.2f),"" , skin.customStyles[3]))
        {
        }
     }
     
     if (Global.attack)
     {
         if (GUI.Button (new Rect (Screen.width * 0.2f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.2f),"" , skin.customStyles[0])){
        }
        if (GUI.Button (new Rect (Screen.width * 0.4f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.2f),"" , skin.customStyles[3]))
        {
        }
     }
    
    
    if (GUI.Button(new Rect(Screen.width * 0.01f, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height * 0.3f), "", skin.customStyles[6])) 
    {
     
    }

    // GUI.RepeatButton is true while the button is held, so isZoom stays set as long as it is held.
    if (GUI.RepeatButton(new Rect(Screen.width * 0.8f, Screen.height * 0.4f, Screen.width * 0.18f, Screen.height * 0.2f), "",skin.customStyles[4])) 
        {
          Global.isZoom = true;
        }
        else
        {

            Global.isZoom = false;
        }

    // Fire, like zoom, stays set while its button is held.
    if (GUI.RepeatButton(new Rect(Screen.width * 0.8f, Screen.height * 0.8f, Screen.width * 0.18f, Screen.height * 0.2f), "",skin.customStyles[5])) 
        {
         Global.isFire = true;
        }
        else
        {

            Global.isFire = false;
        }


    }
    
     void Update()
     {    
        // Holding N keeps isFire true each frame; releasing it sets it false.
        if(Input.GetKey(KeyCode.N))
        {
            print("B");
             Global.isFire =true;
        }
        else if (Input.GetKeyUp(KeyCode.N))
        {
             // Runs only on the frame N is released; on later frames without N, neither branch
             // touches isFire.
             Global.isFire = false;
        }

    }
}
