using UnityEngine;

//needs to be attached to gameobject enemy_drone_1

public class EnemyDrone1 : Unit {

    private string[] idleAnimation = { "idle" };
    private string[] moveAnimation = {"movestart","move","movestop"};
    private string[] flinchAnimation = { "flinch" };
    private string[] attackAnimation = { "attackstart", "attackhit", "attackend" };
	private string[] blockAnimation = {"blockstart","block","blockstop"};
    private string[] retreatAnimation = { "retreatstart", "retreatloop", "retreatstop" };
    private string[] deathAnimation = {"death","deathstill"};
    
    private const float idleAnimationSpeed = 1f;
    private const float moveAnimationSpeed = 1f;
    private const float flinchAnimationSpeed = 1f;
    private const float rangedAnimationSpeed = 1f;
    private const float blockAnimationSpeed = 1f;
    private const float retreatAnimationSpeed = 1f;
    private const float deathAnimationSpeed = 1f;

    protected GameObject player;
    protected Transform playerPosition;
    protected Player playerScript;

    // string containing name of player GameObject
    private string playerGameObjectName = "character_hero";

    private State state;

	private float initialY;

    private Vector3 targetPosition;
	private Vector3 targetDirection;
	private float initialDistance;

	public GameObject thruster1, thruster2, thruster3;

    public HitBox enemyHitBox = new HitBox(0f, 3f, 6f, 6f);

    private bool hitPlayer;

    /* COMBO FLAGS */
    private bool attackAnimationPlayed;
    private bool attack1hit;
    private bool attack2hit;
    private bool attack3hit;

    private bool isDying;

    // describes the next states for the drone to be in
    public enum State
    {
        START = 0, // initial state
        IDLE = 1, // state where enemy passively waits
        RANGED_ATTACK = 2, // attack state where enemy actively attacks player using ranged attack
        MELEE_ATTACK = 3, // attack state where enemy actively attacks player using melee attack
        HIT = 4, // stun state; enemy submits to player attack
        DEATH = 5 // death state; enemy plays its death animation and is then destroyed
    };

    public void start_action(){
		// Descent stops once the drone is at or below 0.4 units high; the thrusters are switched
		// off only on that transition.
		if (transform.position.y > 0.4f) {
			Vector3 descentDirection = targetDirection;
			// Vertical component shrinks as the drone drops: at y = initialY it is
			// (-2/initialDistance)*initialY*sqrt(0.01), and it grows toward
			// (-2/initialDistance)*initialY near the ground, so the path steepens while
			// descending. initialDistance of zero would divide by zero here.
			descentDirection.y = (-2/initialDistance)*(Mathf.Sqrt(initialY*(initialY-(0.99f*transform.position.y))));
			descentDirection.Normalize();
			// Step length is scaled by (initialY/3)*(1 - 2.818^(-y/initialY)), so the drone slows
			// as it nears the ground; at y = initialY the factor is about (initialY/3)*0.63.
			transform.position += speed * descentDirection * Time.deltaTime * ((initialY/3f)*(1f - Mathf.Pow(2.818f, -1f*((transform.position.y)/initialY))));
		} else {
			// The state changes before the thrusters are disabled, so start_action runs its else
			// branch only once.
			state = State.IDLE;
			remove_thrusters ();
		}
    }

	private void remove_thrusters(){
		thruster1.SetActive (false);
		thruster2.SetActive (false);
		thruster3.SetActive (false);
	}
	
	// handles logic for the idle state
    public void idle_action(float distance){
        animation.Play(idleAnimation[0]);
        Vector3 playerTarget = player.transform.position - transform.position;

        transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(playerTarget), Time.deltaTime * 150);

        // if player is in aggro range, go towards player
        if (distance <= minAggressiveRange) {
            transform.LookAt(player.transform.position);
            // Cancels pitch and roll left by LookAt so the drone stays level and Translate stays
            // horizontal.
            transform.Rotate(-transform.eulerAngles.x, 0, -transform.eulerAngles.z);
			// Moves backwards along the flattened facing, so inside minAggressiveRange the drone
			// backs away from the player instead of closing in.
			control.transform.Translate(-1*Vector3.forward * speed * Time.deltaTime);
            animation.Play(moveAnimation[1]);
            animation[moveAnimation[1]].speed = speed * moveAnimationSpeed;
        }

        // roll for attack!
        if ((distance < maxAggressiveRange) && Random.Range(1, 200) == 10)
        {
            state = State.MELEE_ATTACK;
        }
        else if ((distance > maxAggressiveRange) && Random.Range(1, 400) == 10)
        {
            state = State.RANGED_ATTACK;
        }
        
    }

    public void ranged_action()
    {
        // The ranged state does nothing yet and falls straight back to idle on the next frame.
        state = State.IDLE;
    }

    public void melee_action(float distance)
    {

        // Damage is dealt at most once per attack, only while the "attackhit" clip plays;
        // hitPlayer is reset when a new attack starts.
        if (!hitPlayer && animation.IsPlaying(attackAnimation[1]))
        {
            if (enemyHitBox.check_hit(transform, player.transform.position)){
                hitPlayer = true;
                playerScript.isHit = true;
            }

        }
        
        if (distance <= attackRange && !attackAnimationPlayed){
            // PlayNow starts the wind-up at once; CompleteOthers queues the hit and recovery clips
            // so they follow in order.
            animation.PlayQueued(attackAnimation[0],QueueMode.PlayNow);
            animation.PlayQueued(attackAnimation[1],QueueMode.CompleteOthers);
            animation.PlayQueued(attackAnimation[2],QueueMode.CompleteOthers);
            attackAnimationPlayed = true;
            hitPlayer = false;
        }
        else if (distance >= attackRange  && !attackAnimationPlayed){
            transform.LookAt(player.transform.position);
            transform.Rotate(-transform.eulerAngles.x, 0, -transform.eulerAngles.z);
			control.transform.Translate(Vector3.forward * speed * Time.deltaTime);
            animation.Play(moveAnimation[1]);
            animation[moveAnimation[1]].speed = speed * moveAnimationSpeed;
        }
        else if (attackAnimationPlayed && distance <= minAggressiveRange && !animation.IsPlaying(attackAnimation[0]) && !animation.IsPlaying(attackAnimation[1]) && !animation.IsPlaying(attackAnimation[2])){
            transform.LookAt(player.transform.position);
            transform.Rotate(-transform.eulerAngles.x, 0, -transform.eulerAngles.z);

            // Turns the drone away from the player so forward translation retreats after an
            // attack.
            transform.Rotate(Vector3.up * 180f);
			control.transform.Translate(Vector3.forward * speed * Time.deltaTime);
            animation.Play(moveAnimation[1]);
            animation[moveAnimation[1]].speed = speed * moveAnimationSpeed;
        }
        else if (distance >= minAggressiveRange && !animation.IsPlaying(attackAnimation[0]) && !animation.IsPlaying(attackAnimation[1]) && !animation.IsPlaying(attackAnimation[2]))
        {
            state = State.IDLE;
            attackAnimationPlayed = false;
            // Undoes the 180 degree turn from the retreat branch; this assumes that branch ran,
            // otherwise the drone ends up facing away.
            transform.Rotate(Vector3.up * 180f);
        }
    }

    public void hit_action(){

        // Each combo flag is cleared only once the player's matching hit clip has ended, so one
        // swing can count as only one hit.
        if (!player.animation.IsPlaying("attack1hit")){
            attack1hit = false;
        }

        if (!player.animation.IsPlaying("attack2hit")){
            attack2hit = false;
        }

        if (!player.animation.IsPlaying("attack3hit")){
            attack3hit = false;
        }
        // Returns to idle once the flinch clip ends and no strike that hit the drone still plays;
        // a new hit during the flinch restarts it through Update.
        if (!animation.IsPlaying(flinchAnimation[0]) && !attack1hit && !attack2hit && !attack3hit){
            state = State.IDLE;
        }
    }

	// handles death logic, once death animation is over destroy the object
	public void death_action(){
		// isDead is read by Unit.Update, which destroys the object on the following frame.
		if (!animation.IsPlaying (deathAnimation [0])) {
			isDead = true;
		}
	}

	// sets the target posiion of the drone
	private void setTargetPosition(){

		// Target is a random ground point in a fixed world rectangle; y is set to 0 so descent
		// aims at ground level.
		float xEpsilon = Random.Range(-33f, 45f);

		float zEpsilon = Random.Range(31f, 110f);

		targetPosition = new Vector3 (xEpsilon, 0.0f, zEpsilon);

		initialY = transform.position.y;

		targetDirection = find_difference_vector (transform.position, targetPosition);

		// Flattened before taking the magnitude so initialDistance is the horizontal distance
		// only.
		targetDirection.y = 0f;

		initialDistance = targetDirection.magnitude;
		
		targetDirection.Normalize ();
		Debug.Log ("Target position is (x, y, z) : (" + targetPosition.x + ", " + targetPosition.y + ", " + targetPosition.z + ")" +
			"; initialY is : " + initialY + "; initialDistance is : " + initialDistance + 
			";targetDirection is (x, y, z) : (" + targetDirection.x + ", " + targetDirection.y + ", " + targetDirection.z + ");");

		
		// A target straight below the start gives a zero direction, and LookRotation of zero logs
		// a warning.
		transform.rotation = Quaternion.LookRotation(targetDirection);

	}

	// finds distance between two vectors (x,y,z)
	private float find_distance(Vector3 point1, Vector3 point2){
		float distance = Mathf.Sqrt (Mathf.Pow (point1.x - point2.x, 2f) + Mathf.Pow (point1.y - point2.y, 2f) + Mathf.Pow (point1.z - point2.z, 2f));
		return distance;
	}

	// points from point1 to point2, returns the direction vector*
	private Vector3 find_difference_vector(Vector3 point1, Vector3 point2){
		Vector3 target_vector;
		target_vector.x = point2.x - point1.x;
		target_vector.y = point2.y - point1.y;
		target_vector.z = point2.z - point1.z;
		return target_vector;
	}

    // finds the player game object and grabs player script
    private void findPlayer()
    {

        player = GameObject.Find(playerGameObjectName);
        if (!player)
        {
             Debug.LogError("In Start() of " + name + " player GameObject " + playerGameObjectName + " not found");
             // Disables the script and skips the GetComponent calls below.
             enabled = false;
             return;
        }

        playerPosition = player.GetComponent<Transform>();
        playerScript = player.GetComponent<Player>();
        
    }

    // Called when the script object is instantiated
    public override void Start()
    {
        // Unit.Start must run first to set control and count this enemy.
        base.Start();

        // setup aggro and attack ranges, setting for unit and CharacterController script birthed
        maxAggressiveRange = 35f;
        minAggressiveRange = 20f;
        speed = 4f;
        health = 2;
        attackRange = 5f;
        aiStrafingSpeed = 0f;

		findPlayer ();
		setTargetPosition ();
		
		state = State.START;
		
    }

    // Called once per frame
    public override void Update()
    {
        base.Update();

		// find distance between player and drone by creating vector3 between the two
		float distance = find_distance(player.transform.position, transform.position);

        // Hits are ignored while dying, so health cannot be lowered past the death trigger.
        if (player_is_attacking() && !isDying){
            animation.Stop();
            animation.Play(flinchAnimation[0]);
            state = State.HIT;
            health--;
        }



        // Checked after the hit handling, so a killing blow goes straight to DEATH in the same
        // frame instead of HIT.
        if (!isDying && health <= 0){
            state = State.DEATH;
            animation.Play(deathAnimation[0]);
            isDying = true;
        }

		switch (state) {
		case State.START:
			start_action ();
			break;
		case State.IDLE:
			idle_action (distance);
			break;
		case State.RANGED_ATTACK:
            ranged_action();
			break;
		case State.MELEE_ATTACK:
            melee_action(distance);
			break;
		case State.HIT:
            hit_action();
			break;
		case State.DEATH:
            death_action();
			break;
		}

    }

	public class HitBox{
		// Vector4 is an X, Y, W, L where X,Y defines the center of the hit box and
		// W and L represents the distance from the center to the edge of the hitbox.
		private Vector4 hitBox;
		
		
		public HitBox(float inputX, float inputY, float inputW, float inputL){
			hitBox.x = inputX;
			hitBox.y = inputY;
			// Width and length are stored as half-extents; the length half goes in z because y
			// holds the centre's forward offset.
			hitBox.w = inputW / 2;
			hitBox.z = inputL / 2;
		}
		
		public Vector4 return_hitBox(){
			return hitBox;
		}
		
		public bool check_hit(Transform playerPos, Vector3 targetPosition){
            // Converts the target into this transform's local space, so x is sideways and z is
            // forward from the attacker.
            Vector3 localCoordinates = playerPos.InverseTransformPoint(targetPosition);
			// Bounds are strict, so a point exactly on an edge misses; local y (height) is
			// ignored.
			if ((localCoordinates.x > hitBox.x - hitBox.w && localCoordinates.x < hitBox.x + hitBox.w) && (localCoordinates.z > hitBox.y - hitBox.z && localCoordinates.z < hitBox.y + hitBox.z))
			{
                return true;
			}	
			return false;
		}
	}

    /*Returns whether or not the player is attacking*/
    public bool player_is_attacking()
    {

        // Drones cannot be hit while descending.
        if (state == State.START)
        {
            return false;
        }

        /* checks HitBoxes in each attack */
        if (!attack1hit && player.animation.IsPlaying("attack1hit") && playerScript.attack1HB.check_hit(playerPosition, transform.position)){
            attack1hit = true;
            Debug.Log("combo1Hit");
            return true;
        }

        if (!attack2hit && player.animation.IsPlaying("attack2hit") && playerScript.attack2HB.check_hit(playerPosition, transform.position)){
            attack2hit = true;
            Debug.Log("combo2Hit");
            return true;
        }

        if (!attack3hit && player.animation.IsPlaying("attack3hit") && playerScript.attack3HB.check_hit(playerPosition, transform.position)){
            attack3hit = true;
            Debug.Log("combo3Hit");
            return true;
        }

        return false;
    }
}
