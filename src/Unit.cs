using UnityEngine;

// handles the states of an enemy ai unit
// NOTE: this script needs to be attached to the gameobject with the model


// RequireComponent makes any scripts attached to a character
// controller so things like getting "char controller" can work
[RequireComponent(typeof(CharacterController))]
public class Unit : MonoBehaviour
{

    /* Attributes */
    public float speed; // how fast to move
    public float aiStrafingSpeed;
    protected float attackRange;
    protected float maxAggressiveRange;
    protected float minAggressiveRange;
    /// <summary>
    /// Each subclass sets its own health in Start; it reaches zero or less only through hits.
    /// </summary>
    protected int health;
    protected bool isDead;
    protected CharacterController control; // "char controller" for position
    public float animationSpeed;
    protected float c;




    /* Methods */
    public virtual void Start() {
		control = GetComponent<CharacterController>(); // link "char controller" so it can be used

        //after instantiation add to number of enemies
        EnemySpawn.UpdateNumEnemies(1);

        isDead = false;
    }

    public virtual void OnDestroy()
    {
        //make sure you remove count when you die
        EnemySpawn.UpdateNumEnemies(-1);
        Debug.Log("Object destroyed");
    }

    public virtual void Update() {

        if (isDead)
        {
            // Destroy takes effect at the end of the frame and triggers OnDestroy, which lowers
            // the enemy count.
            Destroy(gameObject);
        }

    }
}
