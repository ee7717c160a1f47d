/*
 * Marks an area-attack landing spot: each frame its child "markerChild" shrinks, and when the
 * child is small enough the marker hits a nearby player, removes itself and spawns its explosion.
 */
using UnityEngine;

public class BossBarrageMarker : MonoBehaviour 
{
    private GameObject player;
    Transform child;

    public GameObject explosion;
    private Player playerScript;
    public float parentRadius;
    public float decayRate;

    private float find_distance(Vector3 point1, Vector3 point2)
    {
        float distance = Mathf.Sqrt(Mathf.Pow((point1.x - point2.x), 2) + Mathf.Pow((point1.y - point2.y), 2) + Mathf.Pow((point1.z - point2.z), 2));

        return distance;
    }

	// Use this for initialization
	void Start () 
    {
        player = GameObject.Find("character_hero");
        child = transform.Find("markerChild");
        playerScript = player.GetComponent<Player>();
        parentRadius = 5f;
        decayRate = 5f;
	}
	
	// Update is called once per frame
	void Update () 
    {

        // Only x and z shrink, at 0.5 per second; a child starting at scale 3 would reach 1 after
        // 4 seconds.
        child.transform.localScale -= new Vector3(0.5f * Time.deltaTime, 0, 0.5f * Time.deltaTime);
        
        if(child.transform.localScale.x <= 1)
        {
            // Uses the full 3D distance against a fixed 5 units.
            if (find_distance(player.transform.position, transform.position) <= 5)
            {
                playerScript.isHit = true;
            }
            // Destroy takes effect after this frame, so transform.position is still valid for the
            // Instantiate below.
            Destroy(this.gameObject);
            Instantiate(explosion, transform.position, transform.rotation);
        }
	}
}
