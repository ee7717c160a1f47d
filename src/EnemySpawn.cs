using UnityEngine;
using System;

public class EnemySpawn : MonoBehaviour {

    const int FOOT_SOLDIER_INDEX = 0;
    const int ENEMY_DRONE_INDEX = 1;
    const float PI = 3.14159f;

    // Number of enemies remaining in the stage
    private static int numEnemies;

    // Index of the next wave
    private int nextWave = 0;

    // Matrix containing the types of enemies in each wave
    public int[][] waveEnemyNumbers = new int[][] { new int[] { 2, 2 }, new int[] { 4, 4 }, new int[] { 6, 8 }, new int[] { 12, 8 } };

    public GameObject footSoldier;
    public GameObject enemyDrone;
      
    // Set numEnemies and nextWave to 0
    void Start()
    {
        numEnemies = 0;
        nextWave = 0;
    }

    // Places the Foot Soldiers in the next wave
    void PlaceFootSoliders()
    {
        // Soldiers alternate sides, x +5 then -5, and move 10 units further in z each time,
        // starting at z 165.
        for (int i = 0; i < waveEnemyNumbers[nextWave][FOOT_SOLDIER_INDEX]; i++ )
        {
            Vector3 enemySpawnPosition = new Vector3(5.0f * ((float) Math.Pow(-1, i)), 0.0f, 165 + 10 * i);
            Instantiate(footSoldier, enemySpawnPosition, Quaternion.identity);
        }
    }

    // Places the Enemy Drones in the next wave
    void PlaceEnemyDrones()
    {
        for (int i = 0; i < waveEnemyNumbers[nextWave][ENEMY_DRONE_INDEX]; i++)
        {
            int randomInt = UnityEngine.Random.Range(0, 2);
            // Random.Range on ints excludes its maximum, so randomInt is 0 or 1 and the sign is -1
            // or +1.
            int sign = (2 * randomInt - 1); 
            float zCoord = UnityEngine.Random.Range(-28.0f, 155.0f);

            Vector3 enemySpawnPosition = new Vector3(sign * 90.0f, 60.0f, zCoord);
            Instantiate(enemyDrone, enemySpawnPosition, Quaternion.identity);
        }
    }
	
    // If there are no enemies remaining, activate the next wave
    void Update () 
    {
        // numEnemies is static and changes only through UpdateNumEnemies; each new wave starts
        // only once it is back to zero, and none comes after the last.
        if (numEnemies == 0 && nextWave < waveEnemyNumbers.Length)
        {            
            PlaceFootSoliders();
            PlaceEnemyDrones();
            nextWave++;
        }
	}

    // Increments the total number of enemies
    public static void UpdateNumEnemies(int i)
    {
        numEnemies += i;
    }

}
