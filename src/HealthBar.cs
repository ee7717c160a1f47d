using UnityEngine;

/// <summary>
/// Draws the health, mana and overdrive bars, greys out skills that current mana can't pay for, and
/// toggles pause on escape.
/// </summary>
public class HealthBar : MonoBehaviour {

  //image for the health bar
  public Texture2D healthBackground;
  public Texture2D healthFrame;
  public Texture2D healthFill;
  public Texture2D manaFill;

  public Texture2D overFrame;
  public Texture2D overFill;
  public Texture2D overBackground;


  //for showing uses of each skill
  public Texture2D abilityFrame;
  public Texture2D grayscale;
  //first slot is the T
  public Texture2D skill1;
  //second slot is the E
  public Texture2D skill2;
  //third slot is the Q
  public Texture2D skill3;
  //fourth slot is the R
  public Texture2D skill4;

  public Texture2D over_skill;


  //widths and sizes of the image
  private float skillW;
  private float skillY; //the height is simply the second number, as this item should be a square
  private float skillX1;
  private float skillX2;
  private float skillX3;
  private float skillX4;
  private float skillX5;
  private float skill_size;

  //skill usage limits
  private float limit1; //T
  private float limit2; //E
  private float limit3; //Q
  private float limit4; //R
  
  public GUISkin UI;
    
  private float healthFrameW;
  private float healthFrameH;
  private float healthBackgroundX;
  private float healthBackgroundY;
  private float healthBackgroundH;
  private float healthBackgroundW;
  private float healthFillX;
  private float healthFillY;
  private float healthFillH;
  private float manaFillX;
  private float manaFillY;
  private float manaFillH;

  private float overFrameWidth;
  private float overFrameHeight;
  private float overBackX;
  private float overBackY;
    private float overBackH;
    private float overBackW;
  private float overFillX;
  private float overFillY;
  private float overFillH;

  public int ending_index = 2;

  //these variables are used for placement in the GUI
  private float abilityW;
  private float abilityH;
  private float abilityY;
  
  private float healthBarWidth;
  public static float maxHP;
  public float curHP;
  
  private float manaBarWidth;
  public float curMana;
  private float maxMana;

  private float overBarWidth;
  public float curOver;
  private float maxOver;

  public bool overdrive;

  //variable to keep track of the menu functionality
  private bool paused;

  //allow skills to be used
  public bool use_skill1;
  public bool use_skill2;
  public bool use_skill3;
  public bool use_skill4;

  public int enemies_killed;
  
  // Use this for initialization
  void Start () {
    //set variables
    maxHP = 100;
    curHP = maxHP;
    healthBarWidth = 350;
    
    maxMana = 100;
    curMana = 0;
    manaBarWidth = 275;

    maxOver = 100;
    curOver = 0;
    overBarWidth = 586;
    

    healthFrameW = 391;
    healthFrameH = 95;
    healthBackgroundX = 28;
    healthBackgroundY = 15;
    healthBackgroundH = 70;
    healthBackgroundW = 359;
    healthFillX = 30;
    healthFillY = 20;
    healthFillH = 30;
    manaFillX = 55;
    manaFillY = 65;
    manaFillH = 16;

    overFrameWidth = 613;
    overFrameHeight = 15;
    overFillX = 23;
    overFillY = 0;
    overFillH = 15;
    overBackX = 0;
    overBackY = 0;
    overBackW = 613;
    overBackH = 15;

    abilityW = 612f;
    abilityH = 115f;
    abilityY = 13f;


    //sizing for the bars
    skill_size = 124f;
    skillW = 102f;
    skillY = 20f;

    //placement
    skillX1 = 8f;
    // Slots sit one skill_size apart: X = 8, 132, 256, 380, 504.
    skillX2 = skillX1 + skill_size;
    skillX3 = skillX2 + skill_size;
    skillX4 = skillX3 + skill_size;
    skillX5 = skillX4 + skill_size;


   //set usage limits
    limit1 = 40f;
    limit2 = 5f;
    limit3 = 30f;
    limit4 = 80f;

    //not paused yet
    paused = false;


   //can use all skills from start
    use_skill1 = true;
    use_skill2 = true;
    use_skill3 = true;
    use_skill4 = true;


    enemies_killed = 0;
  }


  void KilledEnemy() {
    enemies_killed++;
  }

  //handles pausing and updates skill availability
  void Update() {

   //only pays attention to the escape button
   if(Input.GetKeyDown("escape")) {
     //if he is paused, unpause
     if(paused) {
       unpause();
     }
     //otherwise pause
     else {
       pause();
     }
   }
 
   //updates the current skill usages
    checkSkills();
  }


  //update usage of skills based on mana bar
  public void checkSkills() {
    //skill 1
    if(curMana >= limit1) {
      use_skill1 = true;
    }
    else {
      use_skill1 = false;
    }

    //skill 2
    if(curMana >= limit2) {
      use_skill2 = true;
    }
    else {
      use_skill2 = false;
    }

    //skill 3
    if(curMana >= limit3) {
      use_skill3 = true;
    }
    else {
      use_skill3 = false;
    }

    //skill 4
    if(curMana >= limit4) {
      use_skill4 = true;
    }
    else {
      use_skill4 = false;
    }
  }

  //alter the health of the character
  public void adjustHealth(float change) {
      // Kept within 0 to maxHP; reaching zero triggers nothing here.
      curHP += change;

      if (curHP < 0)
          curHP = 0;

      if (curHP > maxHP)
          curHP = maxHP;
  }

  //alter the mana of the character
  public void adjustMana(float change) {
    // Kept within 0 to maxMana, so checkSkills never sees negative mana from this path.
    curMana += change;
    if (curMana < 0)
        curMana = 0;
    if (curMana > maxMana)
        curMana = maxMana;
  }

  //alter the overdrive meter
  public void adjustOver(float change) {
      curOver += change;

      if (curOver < 0)
          curOver = 0;

      // overdrive is true only while the meter sits at maxOver; any change that leaves it below
      // clears it again.
      if (curOver >= maxOver) {
          curOver = maxOver;
          overdrive = true;
      } else
          overdrive = false;
  }

  //pause the game in a reduced version
  void pause() {
    // Freezes deltaTime-driven motion, but OnGUI and Update still run, so the Paused button and
    // escape can resume.
    Time.timeScale = 0;
    paused = true;
  }

  //unpause the game
  void unpause() {
    Time.timeScale = 1f;
    paused = false;
  }

  void OnGUI() {

    //if the game is not paused, the health and skill bars are showing
    if(!paused) {

      //width of the health and mana bars is based on the amount of variable they have
      float hpWidth = healthBarWidth * (curHP / maxHP);
      float manaWidth = manaBarWidth * (curMana / maxMana);
      float overWidth = overBarWidth * (curOver / maxOver);    

      //used to draw the health bar of the player
      GUI.BeginGroup(new Rect(20,20,400,100));
        //uses the background of the GUI
        GUI.DrawTexture(new Rect(healthBackgroundX,healthBackgroundY,healthBackgroundW,healthBackgroundH),healthBackground);
        //the state of the health dictates the width of the healthBarFill
        GUI.DrawTexture(new Rect(healthFillX,healthFillY,hpWidth,healthFillH),healthFill);
        //the state of the mana dictates the width of the manaBarFill
        GUI.DrawTexture(new Rect(manaFillX,manaFillY,manaWidth,manaFillH),manaFill);
        //draws the HP bar's outline
        GUI.DrawTexture(new Rect(0,0,healthFrameW,healthFrameH),healthFrame);
      GUI.EndGroup();


      //used to draw the skills of the player and the overdrive meter
      GUI.BeginGroup(new Rect((Screen.width / 2) - 311,Screen.height - 135,overFrameWidth,140f));
        //draws the background image of the overdrive meter
        GUI.DrawTexture(new Rect(overBackX,overBackY,overBackW,overBackH),overBackground);
        //the state of the overdrive dictates the width of the overdrive fill
        GUI.DrawTexture(new Rect(overFillX,overFillY,overWidth,overFillH),overFill);
        //draws the overdrive meter's outline
        GUI.DrawTexture(new Rect(0,0,overFrameWidth,overFrameHeight),overFrame);

        //draw the skills
        //skill 1
        GUI.DrawTexture(new Rect(skillX1,skillY,skillW,skillW),skill1);
        //cover the image if it is not usable
        if(!use_skill1) {
          GUI.DrawTexture(new Rect(skillX1,skillY,skillW,skillW),grayscale);
        }
        //skill 2
        GUI.DrawTexture(new Rect(skillX2,skillY,skillW,skillW),skill2);
        if(!use_skill2) {
          GUI.DrawTexture(new Rect(skillX2,skillY,skillW,skillW),grayscale);
        }
        //skill 3
        GUI.DrawTexture(new Rect(skillX3,skillY,skillW,skillW),skill3);
        if(!use_skill3) {
          GUI.DrawTexture(new Rect(skillX3,skillY,skillW,skillW),grayscale);
        }
        //skill 4
        GUI.DrawTexture(new Rect(skillX4,skillY,skillW,skillW),skill4);
        if(!use_skill4) {
          GUI.DrawTexture(new Rect(skillX4,skillY,skillW,skillW),grayscale);
        }

        //draw the ability frame last
        GUI.DrawTexture(new Rect(0,abilityY,abilityW,abilityH),abilityFrame);
        
      GUI.EndGroup();
    }

    else {
      GUI.skin = UI;

      // Covers the whole screen with the grayscale texture, dimming the play view behind the
      // button.
      GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),grayscale);

      // Clicking resumes just as escape does.
      if(GUI.Button(new Rect(Screen.width/2 - 100, Screen.height/2 - 20,200,40),"Paused")) {
        unpause();
      }

    }

  }  
  
}
