using UnityEngine;

public class Lvl1Boss : MonoBehaviour {
	// hit box for the boss to look at the player
	public class HitBox 
	{
		// Vector4(x, y, w, l)
		private Vector4 hitBox;
		
		public HitBox(float inputX, float inputY, float inputW, float inputL)
		{
			hitBox.x = inputX;
			hitBox.y = inputY;
			// The stored half sizes make each box centred on (x, y), so a width of 14 reaches 7
			// either side; the half length goes in z because Vector4 has no separate slot for it.
			hitBox.w = inputW/2;
			hitBox.z = inputL/2;
		}
		
		public Vector4 return_hitBox()
		{
			return hitBox;
		}
		
		/// <summary>
		/// Tests the target in the local space of the given transform, using local x against the
		/// box x and local z against the box y; height is ignored and the edges themselves count as
		/// a miss.
		/// </summary>
		public bool check_hit(Transform playerPos, Vector3 targetPosition)
		{
			Vector3 adjustedPos = playerPos.InverseTransformPoint(targetPosition);
			
			if(adjustedPos.x > (hitBox.x - hitBox.w) && adjustedPos.x < (hitBox.x + hitBox.w)
			&& adjustedPos.z > (hitBox.y - hitBox.z) && adjustedPos.z < (hitBox.y + hitBox.z))
			{
				return true;
			}
			
			return false;
		}
	}

    enum BossStage
    {
        STAGE1 = 0,
        STAGE2 = 1,
        STAGE3 = 2
    }

    enum BossState
    {
        MOVING = 0,
        IDLE = 1,
        START = 2,
        SWIPE = 3,
        FLAME = 4,
        ARCBARRAGE = 5,
        CHARGE = 6,
        JUMP = 7,
        AIMFIRE = 8,
        FRONTBARRAGE = 9,
        DEATH = 10
    }
    
    // hp
    private int hp = 50000;
    private int[] attackTriggerRange;

    private static CharacterController charControl;

    // attack animation
    private string[] charge = new string[3];
    private string[] arcBarrage = new string[2];
    private string[] frontBarrage = new string[2];
    private string[] leftSwipe = new string[2];
    private string[] rightSwipe = new string[2];
    private string[] flame = new string[2];
    private string[] aimFire = new string[3];
    private string[] jump = new string[3];
    private string[] walk = new string[3];
    private string[] disable = new string[2];
    private string[] spawn = new string[2];
    private string idle;
    public float animationRate = 0.1f;
    private string death;
    
    // projectiles
    public GameObject arcBarrageMarker;
    public GameObject landExplosion;
    public GameObject aimFireProjectile;

    // player object
    private GameObject player;
    //player script
    private Player playerScript;
    
    // starting pos
    public bool start = false;
    private float startHeight = 200f;
    private float gravity = -150f;

    // encapsulating all hit boxes inside the boss's script
    private HitBox bossLookBox = new HitBox(0f, 5f, 10f, 10f);
    private HitBox rightSwipe1 = new HitBox(7f, 5f, 14f, 10f);
    private HitBox rightSwipe2 = new HitBox(5f, 7f, 10f, 14f);
    private HitBox leftSwipe1 = new HitBox(-7f, 5f, 14f, 10f);
    private HitBox leftSwipe2 = new HitBox(-5f, 7f, 10f, 14f);
    
    // movement vect
    private Vector3 movementVect = new Vector3(0, 0, 0);

    // state
    private BossState state;

    // chance for each attack to occur, used for binding time related chances or other chances
    
    private AttackChance meleeSwipeChance;
    private AttackChance flamethrowChance;
    private AttackChance arcBarrageChance;
    private AttackChance jumpBackChance;
    private AttackChance frontBarrageChance;
    private AttackChance chargeChance;
    private ArcBarrageData arcBarrageData;
    private JumpData jumpData;
    private AimFireData aimFireData;
    private ChargeData chargeData;
	private bool hit;

    // function to float a number based on a check value and the range of the float.
    // lower range gives greater existence of the check value
    bool random_number_checker(AttackChance attack)
    {
        // Random.Range with floats can return the maximum, and the cast truncates, so with range
        // 50 and check 15 the chance per call is about 1 in 50; a check at or above the range can
        // never match.
        if(attack.check == (int) Random.Range(0F, attack.range))
        {
            return true;
        }

        return false;
    }

    // find directional transform vector from point 1 to point 2
    Vector3 find_directional_vector(Vector3 point1, Vector3 point2)
    {
        Vector3 tVect;

        tVect.x = point2.x - point1.x;
        tVect.y = point2.y - point1.y;
        tVect.z = point2.z - point1.z;
        
        tVect.Normalize();

        return tVect;
    }

    // find distance between two points
    float find_distance(Vector3 point1, Vector3 point2)
    {
        // Same result as Vector3.Distance; kept as a full 3D distance, so height differences count
        // toward attack ranges.
        float distance = Mathf.Sqrt(Mathf.Pow((point1.x - point2.x), 2) + Mathf.Pow((point1.y - point2.y), 2) + Mathf.Pow((point1.z - point2.z), 2));

        return distance;
    }

    // given a vector, and a grid distance, will spit out a random from -grid dist to grid dist in an x, z grid.
    Vector3 generate_random_coord(Vector3 center, float gridDist)
    {
        Vector3 tVect;
        // Height is fixed at zero here, and callers that need a different height set it
        // afterwards.
        tVect.y = 0;
        
        tVect.x = center.x + Random.Range(-gridDist, gridDist);
        tVect.z = center.z + Random.Range(-gridDist, gridDist);

        return tVect;
    }

	// Use this for initialization
	void Start () {
        charControl = GetComponent<CharacterController>();
        // set animation
        // showing player's general idea, doesn't mean hit box is facing them though
        idle = "idle";

        // charge attack
        charge[0] = "chargestart";
        charge[1] = "chargeloop";
        charge[2] = "chargeend";

        // arc Barrage attack
        arcBarrage[0] = "arcbarrageaim";
        arcBarrage[1] = "arcbarragefire";

        // front barrage attack
        frontBarrage[0] = "frontbarrageaim";
        // Both front barrage slots hold the same clip name, so the queued clip replays the aim
        // clip.
        frontBarrage[1] = "frontbarrageaim";

        // left swipe attack
        leftSwipe[0] = "leftswipeaim";
        leftSwipe[1] = "leftswipefire";

        // right swipe attack
        rightSwipe[0] = "Rightswipeaim";
        rightSwipe[1] = "Rightswipefire";

        // flame attack
        flame[0] = "flamestart";
        flame[1] = "flamefinish";

        // aim fire attack
        aimFire[0] = "armaim";
        aimFire[1] = "armfireloop";
        aimFire[2] = "armfireend";

        // jump attack
        jump[0] = "jumpbackstart";
        jump[1] = "jumpbackloop";
        jump[2] = "jumpbackdown";

        // walk animation
        walk[0] = "walkstart";
        walk[1] = "walkloop";
        walk[2] = "walkstop";

        // stage 2 disable animation
        disable[0] = "disablestart";
        disable[1] = "disableloop";

        // start game spawn animation
        spawn[0] = "spawnstart";
        spawn[1] = "spawnend";

        // death
        death = "death";

        // starting distance
        start = false;

        // initialize settings
        player = GameObject.Find("character_hero");
        playerScript = player.GetComponent<Player>();
        state = BossState.MOVING;
        
        // chance to do each attacks
        // initialize the different attack settings
        // melee swipe
        meleeSwipeChance.range = 50f;
        // With a range of 50 this fires on roughly one frame in 50 while idle, far more often than
        // the ranged attacks with ranges of 700 to 1500.
        meleeSwipeChance.check = 15;
        
        // flamethrower chance
        flamethrowChance.check = 15;
        flamethrowChance.range = 700f;

        // Arc barrage
        arcBarrageChance.check = 15;
        arcBarrageChance.range = 1000f;
        arcBarrageData.fireCount = 4;
        arcBarrageData.fireTracker = 0;
        arcBarrageData.timeBetweenShot = 0.5f;
        arcBarrageData.range = 20f;
        
        // jump back
        jumpBackChance.check = 15;
        jumpBackChance.range = 700;
        jumpData.distance = 40f;
        jumpData.jumpSpeed = 20f;
        jumpData.jumpDone = false;

        // aim Fire
        aimFireData.fireCount = 3;
        aimFireData.fireTracker = 0;
        aimFireData.timeBetweenShot = 0.3f;

        // front barrage
        frontBarrageChance.check = 15;
        frontBarrageChance.range = 1500;
        
        //charge
        chargeData.chargeDistance = 0;
        chargeData.chargeSpeed = 20;
        chargeData.direction = new Vector3(0, 0, 0);
	}

    // resets movement vector
    public void resetMovement()
    {
        movementVect = new Vector3(0, 0, 0);
    }

    // adds to movement vector
    public void addVector(Vector3 adder)
    {
        movementVect += adder;
    }

    // to tranform the boss and have her face the player according to her current movement vector
    // used for all moving attacks or move frames
    public void applyMovement(float speed, string walkAnimation, float gravity)
    {
        // reset transform to always face forward
        transform.rotation = Quaternion.identity;

        movementVect.Normalize();
        // Flattened copy taken before scaling, used only to turn the boss toward the direction of
        // travel.
        Vector3 tempV = new Vector3(movementVect.x, 0, movementVect.z);
        movementVect = transform.TransformDirection(movementVect);
        movementVect *= speed;
        animation.Play(walkAnimation);
        // Callers pass gravity as a negative number, so adding it pulls down; with -9.8 the
        // vertical speed is -9.8 times deltaTime before Move scales it by deltaTime again.
        movementVect.y += gravity * Time.deltaTime;
        
        charControl.Move(movementVect * Time.deltaTime);

        // rotate
        float angle = Vector3.Angle(transform.forward, tempV);
        
        // Vector3.Angle is unsigned, so the sign of x picks which way to turn; with forward along
        // +z this gives the yaw toward tempV.
        if (tempV.x >= 0) {
            transform.Rotate(Vector3.up * angle);
        } else {
            transform.Rotate(Vector3.down * angle);
        }
    }

    // the swipe attack of the boss
    public void swipe_attack_start()
    {
        Vector3 playerPosInBossView;
        
        playerPosInBossView = transform.InverseTransformPoint(player.transform.position);
        state = BossState.SWIPE;

        // The player's side in the boss's local frame picks the swipe; exactly zero goes to the
        // left swipe.
        if (playerPosInBossView.x > 0)
        {
            animation.Play(rightSwipe[0]);
            animation.PlayQueued(rightSwipe[1], QueueMode.CompleteOthers);
        }
        else if (playerPosInBossView.x <= 0)
        {
            animation.Play(leftSwipe[0]);
            animation.PlayQueued(leftSwipe[1], QueueMode.CompleteOthers);
        }
    }

    // the swipe attack of the boss
    public void swipe_attack_end()
    {
        // The state only leaves SWIPE once all four swipe clips have stopped; the hit tests below
        // still run in that same frame.
        if (!animation.IsPlaying(rightSwipe[0]) && !animation.IsPlaying(rightSwipe[1]) && !animation.IsPlaying(leftSwipe[0]) && !animation.IsPlaying(leftSwipe[1])) 
        {
            state = BossState.IDLE;
        }

        // Damage is applied only while the fire clip plays, and on every such frame, so the player
        // flag can be set again many times in one swipe.
        if(animation.IsPlaying(rightSwipe[1]))
        {
            if(rightSwipe1.check_hit(transform, player.transform.position) || rightSwipe2.check_hit(transform, player.transform.position))
            {
                playerScript.isHit = true;
            }
        }

        if (animation.IsPlaying(leftSwipe[1]))
        {
            if (leftSwipe1.check_hit(transform, player.transform.position) || leftSwipe2.check_hit(transform, player.transform.position))
            {
                playerScript.isHit = true;
            }
        }

    }

    // function to activate flam thrower
    public void flamethrower_start()
    {
        animation.Play(flame[0]);
        animation.PlayQueued(flame[1]);
        state = BossState.FLAME;
    }

    // function to end the flamethrower, ends when its animations finish
    public void flamethrower_end()
    {
        if (!animation.IsPlaying(flame[0]) && !animation.IsPlaying(flame[1]))
        {
            state = BossState.MOVING;
        }
    }

    // function to invoke arc barrage
    public void arc_barrage_start()
    {
        // fire count to number of missles
        arcBarrageData.fireCount = 4;
        
        animation.Play(arcBarrage[0]);
        animation.PlayQueued(arcBarrage[1], QueueMode.CompleteOthers);                
        state = BossState.ARCBARRAGE;

        // period of time until next fire
        arcBarrageData.fireTracker = Time.time + 4f;        
    }

    public void arc_barrage_end()
    {
        // fires at frequent random spots around the player within a range
        if (arcBarrageData.fireTracker < Time.time && arcBarrageData.fireCount != 0)
        {
            Vector3 tVect = generate_random_coord(player.transform.position, arcBarrageData.range);
            // Markers are placed just above the ground at the random spot within range of the
            // player's x and z.
            tVect.y = 1f;
            GameObject TEMP = (GameObject)Instantiate(arcBarrageMarker, tVect, Quaternion.identity);
            arcBarrageData.fireTracker = Time.time + arcBarrageData.timeBetweenShot;
            arcBarrageData.fireCount--;
        }
        
        // end the attack
        if (!animation.IsPlaying(arcBarrage[0]) && !animation.IsPlaying(arcBarrage[1]))
        {                    
            state = BossState.MOVING;
        }
    }

    // function to activate charge attack of the boss 
    public void charge_start(float distanceFromPlayer)
    {
        // playing animation and set distance to player
        animation.Play(charge[0]);
        // The charge runs 1.5 times the current distance, so at 20 units away it covers 30 and
        // overshoots the player.
        chargeData.chargeDistance = distanceFromPlayer + (distanceFromPlayer / 2);
        // The direction is fixed at the start, so the charge does not follow the player
        // afterwards.
        chargeData.direction = find_directional_vector(transform.position, player.transform.position);
        state = BossState.CHARGE;
    }

    // function to handle the charge attack of the boss
    public void charge_end()
    {   
        if(!animation.IsPlaying(charge[0]) && chargeData.chargeDistance > 0)
        {   
            // handle movement, track the player
            resetMovement();
            addVector(chargeData.direction);
            applyMovement(chargeData.chargeSpeed, charge[1], 0);
            // The distance left is counted down by the nominal speed, not by how far the
            // controller actually moved.
            chargeData.chargeDistance -= chargeData.chargeSpeed * Time.deltaTime;
        }
               
        if (chargeData.chargeDistance <= 0 && !chargeData.chargeDone)
        {
            animation.Play(charge[2]);
            chargeData.chargeDone = true;
        }

        if (chargeData.chargeDone && !animation.IsPlaying(charge[2]))
        {
            state = BossState.MOVING;
        }
    }

    // function to handel the jump attack of the boss
    public void jump_start()
    {   
        animation.Play(jump[0]);            
        jumpData.distance = 20;
        state = BossState.JUMP;
        jumpData.jumpDone = false;
        jumpData.direction = find_directional_vector(transform.position, player.transform.position);
    }

    public void jump_end()
    {
        // actual movement
        if (!animation.IsPlaying(jump[0]) && jumpData.distance > 0)
        {
            resetMovement();
            addVector(jumpData.direction);
            // A negative speed moves the boss away from the player along the stored direction;
            // applyMovement then turns the boss to face its direction of travel.
            applyMovement(-jumpData.jumpSpeed, jump[1], 0);
            // Uses the positive speed so the distance left still counts down; 20 units at speed 20
            // takes about a second.
            jumpData.distance -= jumpData.jumpSpeed * Time.deltaTime;
        }

        // land animation
        if (jumpData.distance <= 0 && !jumpData.jumpDone)
        {
            animation.Play(jump[2]);
            jumpData.jumpDone = true;
        }

        if (jumpData.jumpDone && !animation.IsPlaying(jump[2]))
        {
            // Landing goes straight into the aimed shots, which turns the state to AIMFIRE so
            // jump_end is not called again.
            aim_fire_start();
        }
    }

    public void aim_fire_start()
    {
        transform.LookAt(player.transform.position);
        // Removes the pitch and roll that LookAt adds when heights differ, leaving only yaw.
        transform.Rotate(-transform.eulerAngles.x, 0, -transform.eulerAngles.z);
        state = BossState.AIMFIRE;
        animation.Play(aimFire[0]);
        animation.PlayQueued(aimFire[1], QueueMode.CompleteOthers);
        animation.PlayQueued(aimFire[2], QueueMode.CompleteOthers);
        // Each start uses up one shot, so with fireCount 3 the attack fires three times.
        aimFireData.fireCount--;
        isFiring = true;
    }

    // boolean variable to make it that it fires somewhere in the middle
    private bool isFiring;

    // function to handle the aim fire attack from the boss
    public void aim_fire_end()
    {
        // isFiring lets only one projectile spawn per cycle, on the first frame the loop clip
        // plays.
        if(animation.IsPlaying(aimFire[1]) && isFiring)
        {
            isFiring = false;
            Vector3 projectileStart = transform.position;
            GameObject tempProjectile = (GameObject)Instantiate(
                aimFireProjectile, transform.position, transform.rotation
            ); 
        }
        
        if (!animation.IsPlaying(aimFire[0]) && !animation.IsPlaying(aimFire[1]) && !animation.IsPlaying(aimFire[2]) && aimFireData.fireCount > 0)
        {
            aim_fire_start();
        }
        
        else if (!animation.IsPlaying(aimFire[0]) && !animation.IsPlaying(aimFire[1]) && !animation.IsPlaying(aimFire[2]) && aimFireData.fireCount == 0)
        {
            state = BossState.MOVING;
        }
    }

    public void front_barrage_start()
    {
        transform.LookAt(player.transform.position);
        transform.Rotate(-transform.eulerAngles.x, 0, -transform.eulerAngles.z);
        animation.Play(frontBarrage[0]);
        animation.PlayQueued(frontBarrage[1], QueueMode.CompleteOthers);
        state = BossState.FRONTBARRAGE;
    }

    public void front_barrage_end()
    {
        if (!animation.IsPlaying(frontBarrage[0]) && !animation.IsPlaying(frontBarrage[1]))
        {
            state = BossState.MOVING;
        }
    }

    public void boss_stage1()
    {
        // Measured once per frame before the state branches, so every check below uses the same
        // distance.
        float distanceFromPlayer = find_distance(transform.position, player.transform.position);

        if (state == BossState.MOVING)
        {
            // move towards the player until within a range
            // move towards the player
            resetMovement();
            Vector3 moveVect = find_directional_vector(transform.position, player.transform.position);
            addVector(moveVect);
            applyMovement(7, walk[1], -9.8f);
            animation[walk[1]].speed = 7 * animationRate;
            
            // check if random chance to flamethrow, yes and player is within range? flamethrow
            if (distanceFromPlayer < 20 && random_number_checker(flamethrowChance))
            {
                flamethrower_start();
            }

            // check if random chance to arcbarrage, yes and player is within range? start to fire arc barrage
            if (distanceFromPlayer > 40 && random_number_checker(arcBarrageChance))
            {
                arc_barrage_start();
            }

            // player is within melee range, and no attack started this frame
            if (state == BossState.MOVING && distanceFromPlayer <= 10)
            {                
                state = BossState.IDLE;
            }

        }
        else if (state == BossState.IDLE)
        {
            animation.Play(idle);
            
            if (random_number_checker(meleeSwipeChance))
            {
                swipe_attack_start();
            }            

            else if (distanceFromPlayer > 10)
            {
                state = BossState.MOVING;
            }

            // Idle holds only while the player is inside the look box in front; otherwise the boss
            // walks again to turn and face them. A swipe started above plays out first.
            else if (bossLookBox.check_hit(transform, player.transform.position) == false)
            {
                state = BossState.MOVING;
            }
        }
        else if (state == BossState.SWIPE)
        {
            swipe_attack_end();
        }
        else if (state == BossState.FLAME)
        {
            flamethrower_end();
        }
        else if (state == BossState.ARCBARRAGE)
        {
            arc_barrage_end();        
        }
    }

    public void boss_stage2()
    {
        // Only queues the loop clip each frame; no state is changed and no attack runs while hp is
        // in this band.
        animation.PlayQueued(disable[1], QueueMode.CompleteOthers);
    }

    public void boss_stage3()
    {
        // boss death
        if (hp <= 0)
        {
            animation.Play(death);
            state = BossState.DEATH;
        }

        float distanceFromPlayer = find_distance(transform.position, player.transform.position);

        if (state == BossState.MOVING)
        {
            // move towards the player
            resetMovement();
            Vector3 moveVect = find_directional_vector(transform.position, player.transform.position);
            addVector(moveVect);
            applyMovement(7, walk[1], -9.8f);
            animation[walk[1]].speed = 7 * animationRate;

            // check if random chance to jumpback, yes and player is within range? start to fire aimfire
            if (distanceFromPlayer < 30)
            {
                // The shot count is refilled whenever the player is within 30, before the jump
                // roll, so every jump starts with three shots.
                aimFireData.fireCount = 3;
                if(random_number_checker(jumpBackChance))
                {
                    jump_start();
                }
            }

            // check if random chance to flamethrow, yes and player is within range and no jump started? flamethrow
            if (state == BossState.MOVING && distanceFromPlayer < 20 && random_number_checker(flamethrowChance))
            {
                flamethrower_start();
            }

            // check if random chance to arcbarrage, yes and player is within range? start to fire arc barrage
            if (distanceFromPlayer > 100 && random_number_checker(arcBarrageChance))
            {
                arc_barrage_start();
            }

            // check if random chance to front barrage, yes and no attack started? start the front barrage
            if (state == BossState.MOVING && random_number_checker(frontBarrageChance))
            {
                front_barrage_start();
            }

            // player is within melee range, and no attack started this frame
            if (state == BossState.MOVING && distanceFromPlayer <= 10)
            {
                state = BossState.IDLE;
            }
        }
        else if (state == BossState.IDLE)
        {
            animation.Play(idle);
            if(random_number_checker(meleeSwipeChance))
            {
                swipe_attack_start();
            }

            else if (distanceFromPlayer > 10)
            {                
                state = BossState.MOVING;
            }

            else if (bossLookBox.check_hit(transform, player.transform.position) == false)
            {
                state = BossState.MOVING;
            }
        }
        else if(state == BossState.AIMFIRE)
        {
            aim_fire_end();
        }
        else if (state == BossState.FRONTBARRAGE)
        {
            front_barrage_end();
        }
        else if (state == BossState.JUMP)
        {
            jump_end();
        }
        else if (state == BossState.SWIPE)
        {
            swipe_attack_end();
        }
        else if(state == BossState.FLAME)
        {
            flamethrower_end();
        }
        else if(state == BossState.ARCBARRAGE)
        {
            arc_barrage_end();        
        }
        else if(state == BossState.DEATH && !animation.IsPlaying(death))
        {
        }
    }

    // From Player Script
    private bool player_is_attacking() {
		// hit stays true until all three player attack clips have stopped, so each swing removes
		// at most 100 hp.
		if (!hit && player.animation.IsPlaying("attack1hit") && playerScript.attack1HB.check_hit(player.transform, transform.position))
		{
			hp -= 100;
			hit = true;
			Debug.Log("Hit!");
			return true;

		}
		else if (!hit && player.animation.IsPlaying("attack2hit") && playerScript.attack2HB.check_hit(player.transform, transform.position))
		{
			hp -= 100;
			hit = true;
			return true;
		}
		else if (!hit && player.animation.IsPlaying("attack3hit") && playerScript.attack3HB.check_hit(player.transform, transform.position))
		{
			hp -= 100;
			hit = true;
			return true;
		}
		
		return false;
	}

	private bool deadPlayed = false;
	// Update is called once per frame
	void Update () {        
		// On the first frame the boss is lifted by startHeight and then falls in START state until
		// it lands.
		if (!start)
        {
            transform.Translate(0f, startHeight, 0f);
            state = BossState.START;
            start = true;
        }
        else if (start && state == BossState.START)
        {
            // Landing snaps the height to exactly zero so later movement starts from ground level.
            if (transform.position.y <= 0)
            {
				transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
				Instantiate(landExplosion, transform.position, Quaternion.identity);
                state = BossState.MOVING;
            }
            else
            {
                transform.Translate(0f, gravity * Time.deltaTime, 0f);
            }
        }
        else
        {            
            // hp picks the stage: above 30000 is stage 1, 20001 to 30000 is stage 2, 20000 and
            // below is stage 3.
            if (hp > 30000)
            {
                boss_stage1();
            }
            if (hp > 20000 && hp <= 30000 && !animation.IsPlaying(disable[0]))
            {
                boss_stage2();
            }            
            if (hp <= 20000)
            {
                boss_stage3();
            }
        }
		
		// Copied lines from Player Script to allow Boss HP deplete
		if (!hit)
		{
			player_is_attacking();
		}
		
		if (hit && !player.animation.IsPlaying("attack1hit") && !player.animation.IsPlaying("attack2hit") && !player.animation.IsPlaying("attack3hit"))
		{
			hit = false;
		}
		
		// deadPlayed keeps the death clip from being restarted on every frame once hp reaches
		// zero.
		if (!deadPlayed && hp <= 0) 
		{
			state = BossState.DEATH;
			animation.Play(death);
			deadPlayed = true;
		}
    }
        
    private struct AttackChance
    {
        // maximum range, the larger the value, the less likely you'll trigger chance
        public float range;
        public int check;
    }

    private struct ArcBarrageData
    {
        // amount of time between missiles
        public float timeBetweenShot;
        
        // to run an instance of the timer, to tell you when to fire next projectile
        public float fireTracker;
        public int fireCount;
        public float range;
    }

    private struct JumpData
    {
        public float jumpSpeed;
        public Vector3 direction;
        public float distance;
        public bool jumpDone;
    }

    private struct AimFireData
    {
        public float timeBetweenShot;
        public float fireTracker;
        public int fireCount;
    }

    private struct ChargeData
    {
        public float chargeSpeed;
        public Vector3 direction;
        public float chargeDistance;
        public bool chargeDone;
    }
}
