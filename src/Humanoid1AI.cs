/*
 * Drives one melee enemy through a per-frame state machine. It walks in from its spawn until its z
 * reaches 140, then moves to random points near the player, circles the player while waiting, and
 * now and then closes in to swing. Each Update first asks whether one of the player's three strike
 * hitboxes has newly caught it, which forces HIT and costs one health. It then checks for death
 * and runs at most one state branch before Unit.Update, which destroys the object once isDead is
 * set. Start must find the player object; if it cannot, the script disables itself before Update
 * can read player.
 */
using UnityEngine;

public class Humanoid1AI : Unit {

    // string containing animation names

    private string[] idleAnimation = new string[2];
    private string parryAnimation;
    private string[] attackAnimation = new string[3];
    private string[] flinchAnimation = new string[2];
    private string[] walkAnimation = new string[3];
    private string[] deathAnimation = new string[2];
    private string[] strafeLeftAnimation = new string[3];
    private string[] strafeRightAnimation = new string[3];

    public float idleAnimationSpeed = 1f;
    public float attackAnimationSpeed = 1f;
    public float parryAnimationSpeed = 1f;
    public float flinchAnimationSpeed = 1f;
    public float walkAnimationSpeed = 1f;
    public float deathAnimationSpeed = 1f;
    public float strafeLeftAnimationSpeed = 1f;
    public float strafeRightAnimationSpeed = 1f;

    protected GameObject player;
    protected Transform playerPosition;
    protected Player playerScript;

    // string containing name of player GameObject
    private string playerGameObjectName = "character_hero";

    /// <summary>
    /// Target of the WAIT roll: (int)Random.Range(1f, 400f) truncates to an integer mostly from 1
    /// to 399, so matching 10 enters ATTACK on roughly one WAIT frame in 400.
    /// </summary>
    private int attackNum = 10;
    /// <summary>
    /// Chooses the circling direction in WAIT: true turns around the player about Vector3.up, false
    /// about Vector3.down.
    /// </summary>
    private bool strafeRight = true;

    /* COMBO FLAGS */
    private bool attackAnimationPlayed;
    /// <summary>
    /// Each flag is set when that player strike damages this enemy, so a strike counts once though
    /// its clip spans many frames; HIT clears it when the clip stops.
    /// </summary>
    private bool attack1hit;
    private bool attack2hit;
    private bool attack3hit;

    private AIState state;
    /// <summary>
    /// Set once health reaches zero; it blocks further flinches and damage and keeps the death clip
    /// from restarting.
    /// </summary>
    private bool deadPlayed;

    public enum AIState
    {
        MOVING  = 1,     // moving to or away from player to keep a 10 unit distance
        WAIT    = 2,    // idle animation
        ATTACK  = 3,    // attack player
        HIT     = 4,     // stun lock when player hits
        DEAD    = 5,     // character is dead, dead animation playing
        START   = 6 // character is starting
    };

    /// <summary>
    /// Center (0, 4) with half sizes 4 and 4, so the player is struck when its local x lies
    /// strictly between -4 and 4 and its local z strictly between 0 and 8, in front of this enemy.
    /// </summary>
    public HitBox enemyHitBox = new HitBox(0f, 4f, 8f, 8f);

    /// <summary>
    /// Allows one damaging contact per swing; cleared whenever a new swing is queued.
    /// </summary>
    private bool hitPlayer;

    private Vector3 moveDestination;

    /// <summary>
    /// Fixed world point the enemy faces while in START.
    /// </summary>
    private Vector3 gatePos = new Vector3(5f, 0f, -120f);

    // finds the distance between two 3D space vectors
    private float find_distance(Vector3 point1, Vector3 point2)
    {
        float distance = Mathf.Sqrt(Mathf.Pow(point1.x - point2.x, 2f) + Mathf.Pow(point1.y - point2.y, 2f) + Mathf.Pow(point1.z - point2.z, 2f));
        return distance;
    }

    // finds difference between two vectors and normalizes
    private Vector3 find_directional_vector(Vector3 point1, Vector3 point2)
    {
        Vector3 target_vector;
        target_vector.x = point2.x - point1.x;
        target_vector.y = point2.y - point1.y;
        target_vector.z = point2.z - point1.z;
        // For identical points the difference is near zero and Unity's Normalize gives the zero
        // vector.
        target_vector.Normalize();
        return target_vector;
    }

    private Vector3 generate_pos()
    {
        float x, z;
        Vector3 generatedPoint;
        // Picks a ground point within 12 of the player in x and 0 to 12 ahead in world z; player
        // at (10, 0, -50) gives x in [-2, 22], z in [-50, -38], at most about 17 away, so it
        // starts inside the 20 range.
        x = player.transform.position.x + Random.Range(-12f, 12f);
        z = player.transform.position.z + Random.Range(0f, 12f);
        generatedPoint = new Vector3(x, 0f, z);
        return generatedPoint;
    }

    // Called when the script object is instantiated
    public override void Start()
    {
        // gets player object and find player script in that object
        player = GameObject.Find(playerGameObjectName);
        // A missing player disables the script and ends Start here.
        if (!player)
        {
            Debug.LogError("In Start() of " + name + " player GameObject " + playerGameObjectName + " not found");
            enabled = false;
            return;
        }
        playerPosition = player.GetComponent<Transform>();
        playerScript = player.GetComponent<Player>();

        // Runs after the player lookup, so the enemy is counted only once the lookup succeeded.
        base.Start();

        //animation setup
        idleAnimation[0] = "idle1";
        idleAnimation[1] = "idle2";

        attackAnimation[0] = "attackstart";
        attackAnimation[1] = "attackhit";
        attackAnimation[2] = "attackfinish";

        parryAnimation = "attackParry";

        flinchAnimation[0] = "flinchfront";
        flinchAnimation[1] = "flinchback";

        walkAnimation[0] = "walkstart";
        walkAnimation[1] = "walkloop";
        walkAnimation[2] = "walkstop";

        deathAnimation[0] = "deathstart";
        deathAnimation[1] = "deathloop";

        strafeLeftAnimation[0] = "shiftleftstart";
        strafeLeftAnimation[1] = "shiftleftloop";
        strafeLeftAnimation[2] = "shiftleftstop";

        strafeRightAnimation[0] = "shiftrightstart";
        strafeRightAnimation[1] = "shiftrightloop";
        strafeRightAnimation[2] = "shiftrightstop";

        // setup aggro and attack ranges and speed
        maxAggressiveRange = 20f;
        minAggressiveRange = 10f;
        speed = 5f;
        attackRange = 5f;

        // Degrees per second passed to RotateAround while circling in WAIT.
        aiStrafingSpeed = 8f;

        health = 3;

        state = AIState.START;
    }

    /// <summary>
    /// Reports at most one newly landed strike per frame, checked in order 1, 2, 3; each needs its
    /// flag clear, the player clip of that name playing and the player's matching hitbox containing
    /// this enemy's position.
    /// </summary>
    private bool player_is_attacking(){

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

    // Called once per frame
    public override void Update()
    {

        // find distance between player and itself by creating vector3 between the two
        float distance = find_distance(player.transform.position, transform.position);

        // player_is_attacking is evaluated first, so strike flags are still set after death even
        // though no damage follows; a hit interrupts any state, START included.
        if (player_is_attacking() && !deadPlayed){
            animation.Stop();
            animation.Play(flinchAnimation[0]);
            state = AIState.HIT;
            health--;
        }

        // if dead, play death animation and exit loop
        if (!deadPlayed && health <= 0)
        {
            state = AIState.DEAD;
            animation.Play(deathAnimation[0]);
            deadPlayed = true;
        }


        if (state == AIState.MOVING)
        {
            // Measures how far the destination is from the player, not from this enemy.
            float distanceToMoveTo = find_distance(player.transform.position, moveDestination);

            // Walks only while more than 20 from the player; within 20 it switches to WAIT, and
            // the walk loop keeps playing this frame either way.
            if (distance > maxAggressiveRange)
            {
                transform.LookAt(moveDestination);
                // Cancels the pitch and roll LookAt added so the body stays upright and forward
                // stays level.
                transform.Rotate(-transform.eulerAngles.x, 0, -transform.eulerAngles.z);
				// control is on this same GameObject, so this moves this transform along its own
				// facing.
				control.transform.Translate(Vector3.forward * speed * Time.deltaTime);
            }
            else
            {
                state = AIState.WAIT;
            }
            
            animation.Play(walkAnimation[1]);
            animation[walkAnimation[1]].speed = speed * walkAnimationSpeed;

            // A destination that has fallen more than 20 behind a moving player is replaced.
            if (distanceToMoveTo > maxAggressiveRange)
            {
                moveDestination = generate_pos();
            }
        }
        else if (state == AIState.START)
        {
            Vector3 direction = new Vector3(0f, 0f, 1f);
            transform.LookAt(gatePos);
            // Walks forward while z is above 140; facing a gate at z = -120 makes z fall, and a
            // spawn at or below 140 enters MOVING at once.
            if (transform.position.z > 140f)
            {
                control.transform.Translate(direction * speed * Time.deltaTime);
            }
            else
            {
                state = AIState.MOVING;
                moveDestination = generate_pos();
            }
            animation.Play(walkAnimation[1]);
            animation[walkAnimation[1]].speed = speed * walkAnimationSpeed;
        }
        else if (state == AIState.WAIT)
        {

			transform.LookAt(player.transform.position);
            transform.Rotate(-transform.eulerAngles.x, 0, -transform.eulerAngles.z);

            if (strafeRight)
            {
                // RotateAround moves the position as well as the facing, orbiting the player at 8
                // degrees per second at the current radius.
                transform.RotateAround(player.transform.position, Vector3.up, aiStrafingSpeed * Time.deltaTime);
                animation.Play(strafeRightAnimation[1]);
            }
            else
            {
                transform.RotateAround(player.transform.position, Vector3.down, aiStrafingSpeed * Time.deltaTime);
                animation.Play(strafeLeftAnimation[1]);
            }

            // A player farther than 20 sends the enemy back to MOVING with a new destination.
            if (distance > maxAggressiveRange)
            {
                state = AIState.MOVING;
                moveDestination = generate_pos();
            }
            else if ((int)Random.Range(1f, 400f) == attackNum)
            {
                // roll in percentage and set to ATTACK state
                state = AIState.ATTACK;
                attackAnimationPlayed = false;
            }
            
        }
        else if (state == AIState.ATTACK)
        {

            if (!hitPlayer && animation.IsPlaying(attackAnimation[1]))
            {
                if (enemyHitBox.check_hit(transform, player.transform.position)){
                    hitPlayer = true;
                    playerScript.isHit = true;
                }

            }

            // Queues the swing once per ATTACK entry: start plays now, then hit and finish follow
            // in turn.
            if (distance <= attackRange && !attackAnimationPlayed)
            {
                animation.PlayQueued(attackAnimation[0],QueueMode.PlayNow);
                animation.PlayQueued(attackAnimation[1],QueueMode.CompleteOthers);
                animation.PlayQueued(attackAnimation[2],QueueMode.CompleteOthers);
                attackAnimationPlayed = true;
                hitPlayer = false;
            }

            // Checked before the approach, so a player beyond 20 ends the attack.
            if (distance > maxAggressiveRange)
            {
                state = AIState.MOVING;
                moveDestination = generate_pos();
            }
            else if (distance >= attackRange && !attackAnimationPlayed)
            {
                transform.LookAt(player.transform.position);
                transform.Rotate(-transform.eulerAngles.x, 0, -transform.eulerAngles.z);
				control.transform.Translate(Vector3.forward * speed * Time.deltaTime);
                animation.Play(walkAnimation[1]);
                animation[walkAnimation[1]].speed = speed * walkAnimationSpeed;
            }
            else if (attackAnimationPlayed && distance <= maxAggressiveRange && !animation.IsPlaying(attackAnimation[0]) && !animation.IsPlaying(attackAnimation[1]) && !animation.IsPlaying(attackAnimation[2]))
            {
                state = AIState.WAIT;
            }
        }
        else if (state == AIState.HIT)
        {
            if (!player.animation.IsPlaying("attack1hit")){
                attack1hit = false;
            }

            if (!player.animation.IsPlaying("attack2hit")){
                attack2hit = false;
            }

            if (!player.animation.IsPlaying("attack3hit")){
                attack3hit = false;
            }
            // The stun holds until the flinch ends and no strike that hit this enemy still plays,
            // so each strike's flag is cleared before the enemy leaves HIT.
            if (!animation.IsPlaying(flinchAnimation[0]) && !attack1hit && !attack2hit && !attack3hit)
            {
                state = AIState.WAIT;
            }
        }
        else if (state == AIState.DEAD)
        {
            // When the death clip ends, isDead is set and base.Update below destroys the object in
            // the same frame.
            if (!animation.IsPlaying(deathAnimation[0]))
            {
                isDead = true;
            }
        }
        // Runs last so a death completed this frame is destroyed at once.
        base.Update();
    }

    public class HitBox{
        // Vector4 is an X, Y, W, L where X,Y defines the center of the hit box and
        // W and L represents the distance from the center to the edge of the hitbox.
        private Vector4 hitBox;


        /// <summary>
        /// The constructor keeps half sizes, width in w and length in z: HitBox(0, 4, 8, 8) stores
        /// w = 4, z = 4.
        /// </summary>
        public HitBox(float inputX, float inputY, float inputW, float inputL){
            hitBox.x = inputX;
            hitBox.y = inputY;
            hitBox.w = inputW / 2;
            hitBox.z = inputL / 2;
        }

        public Vector4 return_hitBox(){
            return hitBox;
        }
        
        /// <summary>
        /// Converts targetPosition into the first argument's local space, which includes its
        /// rotation and scale, and tests open intervals on local x and z while ignoring local y;
        /// for enemyHitBox that transform is this enemy's own.
        /// </summary>
        public bool check_hit(Transform playerPos, Vector3 targetPosition){
            Vector3 localCoordinates = playerPos.InverseTransformPoint(targetPosition);
            if ((localCoordinates.x > hitBox.x - hitBox.w && localCoordinates.x < hitBox.x + hitBox.w) && (localCoordinates.z > hitBox.y - hitBox.z && localCoordinates.z < hitBox.y + hitBox.z))
            {
                return true;
            }   
            return false;
        }
    }
}
