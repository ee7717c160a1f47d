/*
 * Lines up foot soldiers in pairs behind this object and adds one more pair whenever something
 * enters its trigger.
 */
using UnityEngine;

public class Molginar : MonoBehaviour {

	public GameObject footSoldier;
    private bool spawn = true; 
    
	void Start () {        
        // The z offsets run from -200 to -20 in steps of 10, giving 19 pairs, or 38 soldiers.
        for (float z = -200; z < -10; z += 10)
        {            
            Vector3 startSpawn = transform.position + new Vector3(0, 0, z); 
            Instantiate(footSoldier, startSpawn + new Vector3(5, 0, 0), Quaternion.identity);
            Instantiate(footSoldier, startSpawn + new Vector3(-5, 0, 0), Quaternion.identity);                     
        }        
    }
	
	void OnTriggerEnter(Collider other)
    {            
        // Removes whatever entered the trigger.
        Destroy(other.gameObject);

        Vector3 initialSpawn = transform.position + new Vector3(0, 0, -200);
        Instantiate(footSoldier, initialSpawn + new Vector3(5, 0, 0), Quaternion.identity);
        Instantiate(footSoldier, initialSpawn + new Vector3(-5, 0, 0), Quaternion.identity);
        spawn = !spawn;        
    }
}
