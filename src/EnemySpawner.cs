/*
 * Keeps one enemy alive at this spot. Start spawns Enemy. After that enemy is destroyed, the
 * spawner waits 5 to 10 seconds, creates a new spawner from Enemyspawner at the same pose and
 * destroys itself, and the new spawner starts the cycle again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject Enemyspawner;
    public GameObject Enemy;
    private GameObject enemySpawned;
    private Vector3 currentPos;
    private Quaternion currentRot;

    private bool isRespawning;
    private float respawnTime;
    // Start is called before the first frame update
    void Start()
    {
        currentPos = transform.position;
        currentRot = transform.rotation;
        enemySpawned = Instantiate(Enemy, currentPos, currentRot);
        isRespawning = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Destroyed objects compare equal to null; isRespawning stops a second coroutine from
        // starting during the wait.
        if(enemySpawned == null && !isRespawning)
        {
            isRespawning = true;

            respawnTime = Random.Range(5f, 10f);
            StartCoroutine(RespawnEnemy(respawnTime));
        }
    }

    IEnumerator RespawnEnemy(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Enemyspawner = Instantiate(Enemyspawner, currentPos, currentRot);
        Destroy(gameObject);
    }
}
