using UnityEngine;

[RequireComponent (typeof(CharacterController))]
public class PlayerControls : MonoBehaviour {
	
	protected CharacterController control;
	
	protected Vector3 Move = Vector3.zero;									/// The local variable which stores the movement values
	public float moveSpeed = 10.0f;
	public float unitPerAnimationSpeed = 0.2f;								/// To be used in dynamic animation speed.
	protected float animationSpeed = 1.0f;
	public string idleAnimationName;										/// name of the idle animation
	public string walkAnimationName;										/// name of the walk animation
	
	protected string[] animations = new string[2];
	protected GameObject mainCamera;
	
	private float playerModelDirection;
	private string playerState;
	private bool attackFinish;
	private bool finishAnimationPlayed;
	private int comboCounter;
	private bool readyForNextInput;
	private AnimationState ComboAnimation;
	protected string[] attackAnimations = new string[9];

	private bool dashActionPerformed;										/// for dash. flag set to true on first frame of dash. Does its magic. Then turns to false in update;
	protected string[] dashAnimations = new string[3];						/// for dash. Changes during this period of time to allow for faster movement during this time.
	private Vector3 DashDirection; //this is the direction that the user wants to move during the dash
	public float attackAnimationSpeed = 2.0f;								// Tunable Attack Animation Speed
	public float dashValue = 5;
	public float dashAnimationSpeed = 1.0f;			
	private AnimationState DashAnimation;
	
	private bool isAttacking;
	void Start () {
		mainCamera = GameObject.Find("Main Camera");
		
		/// Assign attack animation names
		animations[0] = "idle";
		animations[1] = "walkloop";
        attackAnimations[0] = "attack1start"; 
        attackAnimations[1] = "attack1hit"; 
        attackAnimations[2] = "attack1finish";
        attackAnimations[3] = "attack2start"; 
        attackAnimations[4] = "attack2hit"; 
        attackAnimations[5] = "attack2finish";
        attackAnimations[6] = "attack3start"; 
        attackAnimations[7] = "attack3hit"; 
        attackAnimations[8] = "attack3finish";
		dashAnimations[0] = "dashstart" ; 
        dashAnimations[1] = "dashloop"; 
        dashAnimations[2] = "dashfinish";
		/// Assign dash animation names
                
		//sets the interval for the animation time per unit of movement speed. 
		animationSpeed = moveSpeed * unitPerAnimationSpeed;
		
		control = (CharacterController)GetComponent("CharacterController");
		if (!control) {
			Debug.LogError("control in " + name + "not found");															
		}
		
		playerState = "IDLE";
		comboCounter = 0;
	}
	
	// rotate the transform to face in the z direction 'direction" given as input
	private void FaceDirection(Vector3 direction) {
		// The y part is cleared so the hero never tilts. A straight up or down direction
		// normalizes to zero.
		direction.y = 0.0f; // only rotate about the y axis
		transform.forward = direction.normalized; 
	}
	
	// Update is called once per frame
	void Update (){
		
		///////////////////////////////////////////////////////////
		/// For fixing the turning of the character
		if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0){
			// Facing copies the camera's heading, not its pitch, whenever the hero may walk, so the
			// first frame of input already turns into world space by the camera.
			if (playerState != "ATTACKING" && playerState != "DASH"){
				FaceDirection(mainCamera.transform.forward);
			}
		}
		///////////////////////////////////////////////////////////
		
		Move = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		Move.Normalize(); // So that the diagonal movement is the same as moving along the direction of the axis
		Move = transform.TransformDirection(Move);
		
		// If there is movement then the player steps into a MOVING state if it is not attacking or dashing 
		if (Move != Vector3.zero && playerState != "ATTACKING" && playerState != "DASH"){
			
			// Set the state to MOVING
			playerState = "MOVING";
			// The player has a moving state
			Move *= moveSpeed;
			// Move has unit length times moveSpeed, so the default speed is 10 units per second.
			control.Move(Move * Time.deltaTime);
			// Play the walk animation
			animation.Play(animations[1]);
			
			// Ensure that the player's model is facing the correct direction
			// Use angle between vectors to direct player in specific directions
			// Calculate the angle difference and rotate in the respective directions.
			animationSpeed = moveSpeed * unitPerAnimationSpeed;
			animation[animations[1]].speed = animationSpeed;
			playerModelDirection = Vector3.Angle(transform.forward, Move);
			if (Input.GetAxis("Horizontal") >= 0){
				transform.Rotate(Vector3.up*(playerModelDirection));
			}else{
				transform.Rotate(Vector3.down*(playerModelDirection));
			}
			
			// If there is no movement input then the player is "IDLE"
			if (Move == Vector3.zero){
				playerState = "IDLE";
			}
			
			// Checks for dash-----------------------------
			
			
			if(Input.GetKey(KeyCode.LeftShift))
			{
				// Any frame of moving with Shift held starts a dash. There is no cooldown in this
				// script.
				playerState = "DASH";
				// Assign dash input
				DashAnimation = animation.PlayQueued(dashAnimations[0], QueueMode.PlayNow);
  				DashAnimation.speed = dashAnimationSpeed;
				// Only the start and finish clips are queued. The DASH branch moves only while
				// start or loop plays, so no motion happens during the finish clip.
				DashAnimation = animation.PlayQueued(dashAnimations[2], QueueMode.CompleteOthers);
  				DashAnimation.speed = dashAnimationSpeed;
				//current direction of player movement
				DashDirection = Move;
			}
		}

		// If there is no input and the player is not attacking or dashing then the player is [IDLE]
		else if (Move == Vector3.zero && playerState != "ATTACKING" && playerState != "DASH"){
			
			// Set the state to IDLE
			playerState = "IDLE";
			// The ANIMATION is to DISPLAY the idle/walk animation. In this case
			animation.Play(animations[0]);
			
			// If there is an attack input the player's state will change to "ATTACKING"
			if(Input.GetButton("Fire1"))
			{
				playerState = "ATTACKING";
				// The player has an attacking state and a chaining animation subgroup
				// Start by playing the Starter Animation
				ComboAnimation = animation.PlayQueued(attackAnimations[0], QueueMode.PlayNow);
  				ComboAnimation.speed = attackAnimationSpeed;
				//adds the "hit" animation into the queue to play after the "start"
				ComboAnimation = animation.PlayQueued(attackAnimations[1], QueueMode.CompleteOthers);
  				ComboAnimation.speed = attackAnimationSpeed;
				attackFinish = false;
				finishAnimationPlayed = false;
				comboCounter = 1;
			}
		}
		
		// If PlayerState is ATTACKING
		else if(playerState == "ATTACKING")
		{
			// Steps two and three use attackAnimationSpeed for both clips.
			if(Input.GetButtonDown("Fire1") && comboCounter < 3)
			{
				if(comboCounter == 1)
				{
					if(animation.IsPlaying(attackAnimations[0]) ||
	   					animation.IsPlaying(attackAnimations[1]))
					{
						ComboAnimation = animation.PlayQueued(attackAnimations[3], QueueMode.CompleteOthers);
  						ComboAnimation.speed = attackAnimationSpeed;
						ComboAnimation = animation.PlayQueued(attackAnimations[4], QueueMode.CompleteOthers);
  						ComboAnimation.speed = attackAnimationSpeed;
						comboCounter++;
					}
				}
				else if(comboCounter == 2)
				{  
					if(animation.IsPlaying(attackAnimations[3]) ||
	   					animation.IsPlaying(attackAnimations[4]))
					{
						ComboAnimation = animation.PlayQueued(attackAnimations[6], QueueMode.CompleteOthers);
  						ComboAnimation.speed = attackAnimationSpeed;
						ComboAnimation = animation.PlayQueued(attackAnimations[7], QueueMode.CompleteOthers);
  						ComboAnimation.speed = attackAnimationSpeed;
						comboCounter++;
					}
				}
			}
			// All three clips must play at once for isAttacking to be set true. The second and
			// third are queued behind the first, so in this code it stays false.
			if(animation.IsPlaying(attackAnimations[1]) && animation.IsPlaying(attackAnimations[3]) &&
				animation.IsPlaying(attackAnimations[5]))
			{
				isAttacking = true;
			}
			else
			{
				isAttacking = false;	
			}
			
			// Once the attack animations have finished, this statement will be set to "True"
			if (!animation.IsPlaying(attackAnimations[0]) && 
				!animation.IsPlaying(attackAnimations[1]) && 
				!animation.IsPlaying(attackAnimations[3]) && 
				!animation.IsPlaying(attackAnimations[4]) &&
				!animation.IsPlaying(attackAnimations[6]) && 
				!animation.IsPlaying(attackAnimations[7]) && !attackFinish){
				attackFinish = true;	
			}
			else if(attackFinish && !finishAnimationPlayed){
				if(comboCounter == 1)
				{
					animation.PlayQueued(attackAnimations[2], QueueMode.CompleteOthers);
				}else if(comboCounter == 2)
				{
					animation.PlayQueued(attackAnimations[5], QueueMode.CompleteOthers);
				}else if(comboCounter == 3)
				{
					animation.PlayQueued(attackAnimations[8], QueueMode.CompleteOthers);
				}
				finishAnimationPlayed = true;
			}
			else if(attackFinish && !animation.IsPlaying(attackAnimations[2]) && 
				!animation.IsPlaying(attackAnimations[5]) && 
				!animation.IsPlaying(attackAnimations[8]) && finishAnimationPlayed){
				playerState = "IDLE";
				comboCounter = 0;
			}
			
		}
		
		//here for dash otherwise will go to else clause
		else if( playerState == "DASH")
		{
			if(animation.IsPlaying(dashAnimations[0]) || 
				animation.IsPlaying(dashAnimations[1])){
					// Dash speed is DashDirection times dashValue, where DashDirection already
					// includes moveSpeed. With the defaults, 10 times 5 gives 50 units per second.
					control.Move(DashDirection*dashValue * Time.deltaTime);
			}
			
			if(!animation.IsPlaying(dashAnimations[0]) && 
				!animation.IsPlaying(dashAnimations[1]) &&
				!animation.IsPlaying(dashAnimations[2])){
				// The dash returns to MOVING, not IDLE. The next frame's input then resets the
				// state to MOVING or IDLE.
				playerState = "MOVING";
			}			
		}
		else{
			// Any state string not handled above turns the script off. State is only ever set by
			// this class.
			Debug.LogError("Unrecognized state. Disable script");
			this.enabled = false;
		}
	}
}
