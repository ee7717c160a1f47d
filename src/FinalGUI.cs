/*
 * Draws one "Back to Title" button, centered horizontally and 100 pixels above the screen bottom,
 * which loads the scene at build index beginning_index when clicked.
 */
using UnityEngine;

public class FinalGUI : MonoBehaviour {

  public GUISkin UI;

  private float buttonY;
  private float buttonH;
  private float buttonW;

  public int beginning_index = 0;

  // Use this for initialization
  void Start () {

    buttonY = Screen.height - 100;
    buttonH = 40;
    buttonW = 200;

    // Start resets this to 0, so any value set in the inspector is overwritten.
    beginning_index = 0;
  }
  
  // Update is called once per frame
  void Update () {
  
  }

  void OnGUI() {
    GUI.skin = UI;
    if(GUI.Button(new Rect((Screen.width / 2) - (buttonW * 0.5f),buttonY,buttonW,buttonH), "Back to Title")) {
      Application.LoadLevel(beginning_index);
    }
  }


}
