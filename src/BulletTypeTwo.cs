/*
 * Flies a projectile along its local forward axis at 60 units per second while sinking 3.35 per
 * second. Each frame it checks horizontal distance to the player: within 1.5 units it flags the
 * player as hit and explodes, and below y = 0 it explodes without a hit.
 */
using UnityEngine;

public class BulletTypeTwo : MonoBehaviour {
    private GameObject player;
    protected Player playerScript;

    public GameObject explosion;
    
    // speed of bullet
    private bool instantiate = false;
    private float speed = 60f;
    private float gravity = -3.35f;

	// Use this for initialization
	void Start () {
        player = GameObject.Find("character_hero");
        playerScript = player.GetComponent<Player>();
	}
    
    private float find_distance(Vector3 point1, Vector3 point2)
    {
        float distance = Mathf.Sqrt(Mathf.Pow((point1.x - point2.x), 2) + Mathf.Pow((point1.y - point2.y), 2) + Mathf.Pow((point1.z - point2.z), 2));

        return distance;
    }
    
    // Update is called once per frame
	void Update () {
        // Runs on the first Update only, shifting the bullet once by (-5, 6, 7) in its own local
        // axes.
        if (!instantiate)
        {
            instantiate = true;
            transform.Translate(-5, 6, 7);
        }
        transform.Translate(0, gravity * Time.deltaTime, speed * Time.deltaTime);
        
        // checking for collision
        Vector3 playerFillerVect = player.transform.position;
        Vector3 bulletFillerVect = transform.position;

        // Zeroing y makes the hit test horizontal only, so a bullet passing high above the player
        // still counts as a hit.
        playerFillerVect.y = 0;
        bulletFillerVect.y = 0;

        float distance = find_distance(playerFillerVect, bulletFillerVect);


        if (distance <= 1.5)
        {
            playerScript.isHit = true;
			Destroy(this.gameObject);
			Instantiate(explosion, transform.position, Quaternion.identity);
        }

        else if (transform.position.y < 0)
        {
            Destroy(this.gameObject);
            Instantiate(explosion, transform.position, Quaternion.identity);             
        }
	}
}
