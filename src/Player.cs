using UnityEngine;

public class Player : MonoBehaviour
{
	
	/// <summary>
	/// Values start at 1 and count up, so MOVE is 2 and DEATH is 9.
	/// </summary>
	public enum playerState {IDLE = 1, MOVE, ATTACK, FLINCH, HEAL, SLAM, SHOOT, DASH, DEATH};	//This just represents an enum of the playerstates
																		//Useful for making comparisons and clear code
	
	protected CharacterController control;								// Makes a CharacterController We'll reference this later
	protected GameObject playerCamera;									// The Player's Camera, will be useful for doing math later
	protected HealthBar playerGUI;
	private float dashTracker;
	
	// Animation "Locals"
	protected string idle;
	protected string[] flinch = new string[2];
	protected string[] heal = new string[2];
	protected string[] slam = new string[3];
	protected string[] shoot = new string[2];
	protected string[] attack = new string[9];
	protected string parry;
	protected string[] strongAttack = new string[2];
	protected string[] dash = new string[3];
	protected string[] walk = new string[3];
	protected string[] death = new string[2];
	public float attackAnimationSpeed = 2.0f;							// Tunable Attack Animation Speed
	/// <summary>
	/// Arguments are centre x, centre forward offset, full width, full length, all in the hero's
	/// local units.
	/// </summary>
	public PlayerHitBox attack1HB = new PlayerHitBox(3.0f, 5.0f, 6.0f, 8.0f);
	public PlayerHitBox attack2HB = new PlayerHitBox(0.0f, 5.0f, 8.0f, 8.0f);
	public PlayerHitBox attack3HB = new PlayerHitBox(0.0f, 5.0f, 4.0f, 8.0f);
	
	
	public class PlayerHitBox
	{
		// Private Local Variables for HitBox
		private Vector4 hitBox;
		public PlayerHitBox(float inputX, float inputY, float inputW, float inputL)
		{
			hitBox.x = inputX;
			hitBox.y = inputY;
			// Half extents are stored, so w holds half the width and z holds half the length. For
			// attack1HB, 6 and 8 become 3 and 4.
			hitBox.w = inputW/2;
			hitBox.z = inputL/2;
		}
		public Vector4 return_hitBox()
		{
			return hitBox;
		}
		public bool check_hit(Transform playerPos, Vector3 targetPosition)
		{
			//Function to Check if HitBox Collides With any object in space
			//It take takes the transform of the player, and the target position
			//It then compares the local transform of the target object and sees if it
			//falls in the hit box
			Vector3 tempPosition = playerPos.InverseTransformPoint(targetPosition);
			// Target is tested in the hero's local space, so the box turns with the hero. Local x
			// is checked against x plus or minus half the width, and local z against y plus or
			// minus half the length. For attack1HB that means x in (0, 6) and z in (1, 9), open at
			// both ends.
			if(tempPosition.x > hitBox.x - hitBox.w && tempPosition.x < hitBox.x + hitBox.w 
			   && tempPosition.z > hitBox.y - hitBox.z && tempPosition.z < hitBox.y + hitBox.z)
			{
				return true;
			}
			return false;
		}
	}
	
	public struct HitBox
	{
		public float mostBottom;
		public float mostLeft;
		public float width;
		public float length;
	}
	
	private Vector3 movementVector = new Vector3(0, 0 ,0);
	
	private float dashCD = 1.0f;
	
	private Player.playerState curState;
	private bool attackFinish;
	private bool finishAnimationPlayed;
	private int comboCounter;
	private bool readyForNextInput;
	private AnimationState ComboAnimation;
	private Quaternion lastDirection;
	
	//functions for outside calls
	public bool isHit;
	private bool isDead;
	
	void Start ()
	{
		// Get the Character Controller
		control = (CharacterController)GetComponent("CharacterController");
		//Get the Main Camera For Player
		playerCamera = GameObject.Find("Main Camera");
		
		/*
			Labeling all the Player's animations. These are the string names of the keyframes.
		*/
		idle = "idle";
		flinch[0] = "flinchfront"; 	flinch[1] = "flinchback";
		heal[0] = "healcast"; 		heal[1] = "healback";
		slam[0] = "slamstart";		slam[1] = "slamcast"; 	slam[2] = "slamfinish";
		shoot[0] = "shootloop"; 	shoot[1] = "shootend";
		attack[0] = "attack1start"; attack[1] = "attack1hit"; attack[2] = "attack1finish";
		attack[3] = "attack2start"; attack[4] = "attack2hit"; attack[5] = "attack2finish";
		attack[6] = "attack3start"; attack[7] = "attack3hit"; attack[8] = "attack3finish";
		parry = "parry";
		strongAttack[0] = "strongattackstart" ; strongAttack[1] = "strongattackfinish";
		dash[0] = "dashstart" ; dash[1] = "dashloop"; dash[2] = "dashfinish";
		walk[0] = "walkstart"; walk[1] = "walkloop"; walk[2] = "walkend";
		death[0] = "deathstart"; death[1] = "deathloop";
		
		// Set the PlayerState to idle
		curState = Player.playerState.IDLE;
		comboCounter = 0;
		lastDirection = GetComponent<Transform>().rotation;
		playerGUI = GameObject.Find("GUI").GetComponent<HealthBar>();
	}
	
	void Update (){
		
		// Death is checked before a hit, so a frame with zero health and a pending hit never
		// flinches. isDead then blocks both branches for good.
		if(!isDead && playerGUI.curHP <= 0.0f) {
			curState = Player.playerState.DEATH;
			isDead = true;
			// PlayNow cuts whatever is playing, and CompleteOthers holds the loop until the start
			// clip has ended.
			GetComponent<Animation>().PlayQueued(death[0], QueueMode.PlayNow);
			GetComponent<Animation>().PlayQueued(death[1], QueueMode.CompleteOthers);
		}
		
		else if(!isDead && isHit){
			// Stopping all clips first means a queued attack or dash clip cannot play after the
			// flinch. The state switch below drops the combo or dash logic.
			GetComponent<Animation>().Stop();
			GetComponent<Animation>().Play(flinch[0]);
			curState = Player.playerState.FLINCH;
			isHit = false;
			// Each pending hit costs 10 health, taken once per frame, because isHit is cleared
			// above. Hits that arrive during the same frame count as one.
			playerGUI.adjustHealth(-10.0f);
			Debug.Log("playerHit");
		}
		
		//It checks the current state of the player and runs a different function depending on
		//the state
		if(curState == Player.playerState.IDLE) {
			
			// Normalize keeps diagonal input at the same length as one axis. A zero vector stays
			// zero, which the MOVE test below relies on.
			movementVector = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			movementVector.Normalize();
			
			// Check if Fire1 is pressed for attack
			if(Input.GetButton("Fire1"))
			{
				curState = Player.playerState.ATTACK;
				// The start and hit clips are queued back to back. The ATTACK branch treats the
				// combo step as over once neither is playing.
				ComboAnimation = GetComponent<Animation>().PlayQueued(attack[0], QueueMode.PlayNow);
  				ComboAnimation.speed = 2;
				ComboAnimation = GetComponent<Animation>().PlayQueued(attack[1], QueueMode.CompleteOthers);
  				ComboAnimation.speed = 2;
				attackFinish = false;
				finishAnimationPlayed = false;
				comboCounter = 1;
			}
			
			// If wasd is pressed then move
			else if(movementVector != Vector3.zero ) 
			{
				curState = Player.playerState.MOVE;
			}
			
			// Else still play idle animation
			else {
				GetComponent<Animation>().Play(idle);	
			}
		}
		
		else if(curState == Player.playerState.MOVE){

			// Facing snaps to the camera's heading first, without its pitch, so the input turned
			// into world space below is camera-relative and level. The later branches then restore
			// or replace this facing.
			GetComponent<Transform>().rotation = Quaternion.Euler(0, playerCamera.GetComponent<Transform>().eulerAngles.y, 0);
			movementVector = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			movementVector.Normalize();
			movementVector = GetComponent<Transform>().TransformDirection(movementVector);
			//End of camera controls
			
			// Check if Fire1 is pressed for attack
			if(Input.GetButton("Fire1"))
			{
				// lastDirection undoes the camera snap so the attack keeps the last walking
				// facing. Before any walking frame it is the facing at start.
				GetComponent<Transform>().rotation = lastDirection;
				curState = Player.playerState.ATTACK;
				ComboAnimation = GetComponent<Animation>().PlayQueued(attack[0], QueueMode.PlayNow);
  				ComboAnimation.speed = 2;
				ComboAnimation = GetComponent<Animation>().PlayQueued(attack[1], QueueMode.CompleteOthers);
  				ComboAnimation.speed = 4;
				attackFinish = false;
				finishAnimationPlayed = false;
				comboCounter = 1;
			}
			
			////////////////////////////////////////////////////////
			//This bit of code turns the character if they stop pressing
			else if(movementVector == Vector3.zero ) {
				curState = Player.playerState.IDLE;
				GetComponent<Transform>().rotation = lastDirection;
			}
			//////////////////////////////////////////////////////
			
			// Dash
			else if(Input.GetKey(KeyCode.LeftShift) && dashTracker < Time.time)
			{
				// The dash reuses the world-space movementVector from this frame, before the speed
				// scale of 14, so the dash speed comes only from the factor of 80.
				GetComponent<Transform>().rotation = lastDirection;
				var DashAnimation = GetComponent<Animation>().PlayQueued(dash[0], QueueMode.PlayNow);
 				DashAnimation.speed = 1.5f;
				curState = Player.playerState.DASH;
			}
			
			else{
				movementVector *= 14;
				GetComponent<Animation>().Play(walk[1]);
				GetComponent<Animation>()[walk[1]].speed = 2;
				//Turn the Character
				control.Move(movementVector * Time.deltaTime);
				// Vector3.Angle is unsigned (0 to 180), so the sign is taken from the horizontal
				// input. Zero horizontal input turns to the right.
				float theta = Vector3.Angle(GetComponent<Transform>().forward, movementVector);
				if(Input.GetAxis("Horizontal") >= 0){
					GetComponent<Transform>().Rotate(Vector3.up*(theta));
				}
				else{
					GetComponent<Transform>().Rotate(Vector3.down*(theta));
				}
				lastDirection = GetComponent<Transform>().rotation;
			}
		}
		else if(curState == Player.playerState.DASH)
		{
			// This bit of code handles updating the Character's movement for a
			// Dash Accordingly
			if(GetComponent<Animation>().IsPlaying(dash[0]) || 
				GetComponent<Animation>().IsPlaying(dash[2])){
					// Movement applies only during the start and finish clips. Nothing here queues
					// a loop or finish clip, so the dash only moves while dashstart plays.
					control.Move(movementVector*80*Time.deltaTime);
			}
			// Changes the Player State back to Idle if animation conditions met.
			// This is done as there isn't a need for hyperfast movements to be maintained
			// after we get off a dash
			if(!GetComponent<Animation>().IsPlaying(dash[0]) && 
				!GetComponent<Animation>().IsPlaying(dash[1]) &&
				!GetComponent<Animation>().IsPlaying(dash[2])){
				curState = Player.playerState.IDLE;
				// The cooldown starts when the dash ends, not when it begins. The next dash is
				// allowed once Time.time passes this value, 1 second later.
				dashTracker = Time.time + dashCD;
			}
		}
		else if(curState == Player.playerState.ATTACK)
		{
			// This section handles Combo
			if(Input.GetButtonDown("Fire1") && comboCounter < 3)
			{
				if(comboCounter == 1)
				{
					if(GetComponent<Animation>().IsPlaying(attack[0]) ||
	   					GetComponent<Animation>().IsPlaying(attack[1]))
					{
						// CompleteOthers lines the next step up behind the current clips, so the
						// hit window runs on without a break.
						ComboAnimation = GetComponent<Animation>().PlayQueued(attack[3], QueueMode.CompleteOthers);
  						ComboAnimation.speed = 2;
						ComboAnimation = GetComponent<Animation>().PlayQueued(attack[4], QueueMode.CompleteOthers);
  						ComboAnimation.speed = 4;
						comboCounter++;
					}
				}
				else if(comboCounter == 2)
				{  
					if(GetComponent<Animation>().IsPlaying(attack[3]) ||
	   					GetComponent<Animation>().IsPlaying(attack[4]))
					{
						ComboAnimation = GetComponent<Animation>().PlayQueued(attack[6], QueueMode.CompleteOthers);
  						ComboAnimation.speed = 1.5f;
						ComboAnimation = GetComponent<Animation>().PlayQueued(attack[7], QueueMode.CompleteOthers);
						ComboAnimation.speed = 4;
						comboCounter++;
					}
				}
			}
			
			// And This Section handles the Attack Animation State
			
			//------------------
			//This is to determine if the attack animations have finished
			if (!GetComponent<Animation>().IsPlaying(attack[0]) && 
				!GetComponent<Animation>().IsPlaying(attack[1]) && 
				!GetComponent<Animation>().IsPlaying(attack[3]) && 
				!GetComponent<Animation>().IsPlaying(attack[4]) &&
				!GetComponent<Animation>().IsPlaying(attack[6]) && 
				!GetComponent<Animation>().IsPlaying(attack[7]) && !attackFinish){
				attackFinish = true;	
			}
			
			//------------------
			else if(attackFinish && !finishAnimationPlayed){
				if(comboCounter == 1)
				{
					GetComponent<Animation>().PlayQueued(attack[2], QueueMode.CompleteOthers);
				}else if(comboCounter == 2)
				{
					GetComponent<Animation>().PlayQueued(attack[5], QueueMode.CompleteOthers);
				}else if(comboCounter == 3)
				{
					GetComponent<Animation>().PlayQueued(attack[8], QueueMode.CompleteOthers);
				}
				finishAnimationPlayed = true;
			}
			
			else if(attackFinish && !GetComponent<Animation>().IsPlaying(attack[2]) && 
				!GetComponent<Animation>().IsPlaying(attack[5]) && 
				!GetComponent<Animation>().IsPlaying(attack[8]) && finishAnimationPlayed){	
				curState = Player.playerState.IDLE;
				comboCounter = 0;
			}
		}
		
		// Handle Flinch State
		else if(curState == Player.playerState.FLINCH) {
			//Play the Attack Flinch, wait for animation to finish
			if(!GetComponent<Animation>().IsPlaying(flinch[0])){
				curState = Player.playerState.IDLE;
			}
		}
		
		// Handle DEATH State
		else if(curState == Player.playerState.DEATH) {
			if (!GetComponent<Animation>().IsPlaying(death[0]) &&
				!GetComponent<Animation>().IsPlaying(death[1])){
				// Level index 2 comes from the build settings order. It loads only once both death
				// clips have stopped.
				Application.LoadLevel(2);
			}
		}
	}
	
}
