using UnityEngine;

/// <summary>
/// Title screen: spins a gear behind the logo and shows Start, Options and Exit; Options swaps in a
/// single Go Back button.
/// </summary>
public class RotatingGear : MonoBehaviour {
 
  //texture to be rotated
  public Texture2D gear;
  //size the image
  private Vector2 size = new Vector2(422,419);
  //angle the image is currently set at
  private float angle;
  //speed of the rotation
  private float speed = 30f;
  //position of the image on the screen
  private Vector2 pos;
  //placement of the image based on the position
  private Rect rect;
  //where the rotation will occur
  private Vector2 pivot;

  //used for the logo
  public Texture2D logo;
  private float logoX;
  private float logoY;
  private float logoW;
  private float logoH;
  
  //used to properly space the gear
  private float gearW;
  private float gearH;
  //distance relative to the logo
  private float gearY_placement;
 
  //used to properly scale the gear and logo
  private float scale;

  //used to place the buttons
  private float buttonY;
  private float buttonH;
  private float buttonW;

  //build index of the level loaded by the start button
  public int game_index = 1; 

  //keeps track of game state
  private bool options;

  //GUI visuals
  public GUISkin UI;
 
  // Use this for initialization
  void Start () {

    // With scale 0.75 the gear is 316.5 x 314.25, the logo 525.75 x 449.25, logoY is 75 and the
    // gear centre sits at y 247.5.
    scale = 0.75f;

    //initialize the image size
    gearW = 422 * scale;
    gearH = 419 * scale;

    logoW = 701 * scale;
    logoH = 599 * scale;
    logoX = (Screen.width / 2f) - (logoW / 2) + (gearW * 0.25f);
    logoY = 100.0f * scale;

    gearY_placement = 230f * scale + logoY;

    //initialize the angle, always going to start at zero
    angle = 0.0f;
    //speed can be edited here or in the inspector
    speed = 30f;
 
    //relative size and position
    size = new Vector2(gearW,gearH); //image is originally 422 and 419        
    pos = new Vector2(logoX + (gearW * 0.25f),gearY_placement);


    //would like to initially update the items at run time
    UpdateSettings();

    //position the buttons
    buttonY = Screen.height - 200;
    buttonH = 40;
    buttonW = 200;

    options = false;
  }
 
  void UpdateSettings () {
    //these are used to position the items
    size = new Vector2(gearW,gearH);
    pos = new Vector2(logoX, gearY_placement);

    // The rect is centred on pos, so pivot equals pos and the gear spins about its own centre.
    rect = new Rect (pos.x - size.x * 0.5f, pos.y - size.y * 0.5f, size.x, size.y);
    pivot = new Vector2( rect.xMin + (rect.width * 0.5f), rect.yMin + (rect.height * 0.5f));
  }
 
  // Update is called once per frame
  void Update () {
    //increase angle
    angle += speed * Time.deltaTime;

    //if a full rotation is done, reset the angle to 0
    if(angle >= 360) {
      // Wraps after a full turn to keep the angle small; 0 and 360 draw the same orientation.
      angle = 0;
    }
  }
 
  void OnGUI () {

    //if options are not open, display the rotating gear
    if(!options) {

      //only do static, otherwise running out of the game the resolution will change the gear's position
      if(Application.isEditor) {
        // In builds the rect and pivot keep the values set in Start.
        UpdateSettings ();
      }
 
      // Save the current matrix
      Matrix4x4 matrixBackup = GUI.matrix;
 
      // Rotate the gear
      GUIUtility.RotateAroundPivot(angle,pivot);
      GUI.DrawTexture(rect, gear);
 
      // Restore the matrix
      GUI.matrix = matrixBackup;

      //Draw the logo
      GUI.DrawTexture(new Rect(logoX,logoY,logoW,logoH), logo);

      //draw buttons
      GUI.BeginGroup(new Rect((Screen.width / 2) - (buttonW * 1.5f), buttonY, buttonW * 3.0f, 80f));
      GUI.skin = UI;
      if(GUI.Button(new Rect(0,0,buttonW,buttonH), "Start")) {
        Application.LoadLevel(game_index);
      }

      if(GUI.Button(new Rect(buttonW,0,buttonW,buttonH), "Options")) {
        options = true;
      }

      if (GUI.Button(new Rect(buttonW * 2, 0, buttonW, buttonH), "Exit")) {
        Application.Quit();
      }

      GUI.EndGroup();

    }

    //otherwise the options screen is showing
    else {
      GUI.skin = UI;
      if (GUI.Button(new Rect(Screen.width / 2 - (buttonW * 0.5f), Screen.height /2 - (buttonH * 0.5f), buttonW, buttonH), "Go Back")) {
        options = false;
      }
    }
  }
  
}
