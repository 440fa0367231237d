/*
 * Spawns one food item at this spawner's pose and, once that item is gone, replaces the whole
 * spawner after a random delay. Start picks a random prefab from the fruit or junk array according
 * to food. Update watches the spawned item, and RespawnFood creates a new spawner from FoodObject
 * with the same food type, then destroys this one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreateFood : MonoBehaviour
{
    public enum FoodType { Fruit, Junk}
    public FoodType food;
    public GameObject[] fruits;
    public GameObject[] junk;

    public GameObject FoodObject;

    private GameObject foodToSpawn;
    private GameObject spawnedFood;

    private Vector3 currentPos;
    private Quaternion currentRot;

    private bool isRespawning;
    private float respawnTime;
    // Start is called before the first frame update
    void Start()
    {
        currentPos = transform.position;
        currentRot = transform.rotation;
        switch (food)
        {
            case FoodType.Fruit:
                // Integer Random.Range excludes its upper bound, so this picks index 0 to 4 and
                // fruits needs at least five entries; the junk case picks 0 to 2.
                foodToSpawn = fruits[Random.Range(0, 5)];
                break;
            case FoodType.Junk:
                foodToSpawn = junk[Random.Range(0, 3)];
                break;
            default:
                foodToSpawn = fruits[Random.Range(0, 4)];
                break;
        }
        // From here on, foodToSpawn holds the spawned instance rather than the prefab, and Update
        // relies on that.
        foodToSpawn = Instantiate(foodToSpawn, currentPos, currentRot);
        spawnedFood = foodToSpawn;
        isRespawning = false;

    }

    // Update is called once per frame
    void Update()
    {
        // A destroyed Unity object compares equal to null, so this fires once the food is gone;
        // isRespawning limits it to one coroutine.
        if (foodToSpawn == null && !isRespawning)
        {
            isRespawning = true;

            respawnTime = Random.Range(3f, 6f);
            StartCoroutine(RespawnFood(respawnTime));
        }
    }

    IEnumerator RespawnFood(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        FoodObject.GetComponent<CreateFood>().food = this.food;
        FoodObject = Instantiate(FoodObject, currentPos, currentRot);
        Destroy(gameObject);
    }
}
