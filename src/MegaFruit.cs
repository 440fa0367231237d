/*
 * Grants a timed power-up when the player touches it. The fruit hides itself and plays its pickup
 * sound. For duration seconds it stops the health drain, makes junk food heal, adds 25 health and
 * doubles the coin value. It then sets drain and junk damage back to 1, halves the coin value and
 * destroys itself. Start finds the player by tag, and the player must carry Health and
 * CoinCollect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MegaFruit : MonoBehaviour
{
    public float duration = 5;
    GameObject player;
    CoinCollect coinScript;
    GameObject[] junkFood;
    public GameObject coin;
    public Behaviour halo;


    public AudioClip collectSound;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Debug.Log("Collided with Mega Fruit");
            // Disabling the collider keeps the effect from starting twice; the object stays alive
            // until the coroutine ends.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            halo.enabled = false;
            Transform[] children = gameObject.GetComponentsInChildren<Transform>();

            // GetComponentsInChildren includes the root, so each transform hides the first
            // MeshRenderer on it or below it.
            foreach(Transform child in children)
            {
                child.gameObject.GetComponentInChildren<MeshRenderer>().enabled = false;
            }
            StartCoroutine(MegaFruitStatusEffects(duration));
        }
    }

    IEnumerator MegaFruitStatusEffects(float waitTime)
    {
        gameObject.GetComponent<AudioSource>().clip = collectSound;
        gameObject.GetComponent<AudioSource>().loop = false;
        gameObject.GetComponent<AudioSource>().Play();
        applyStatusEffects();
        Debug.Log("Applied");
        yield return new WaitForSeconds(waitTime);
        takeAwayStatusEffects();
        Destroy(gameObject);
    }

    void applyStatusEffects()
    {
        
        player.GetComponent<Health>().setDecreaseAmount(0);
        player.GetComponent<Health>().setJunkFoodDamage(-1);
        player.GetComponent<Health>().giveHealthBoost(25);
        // Doubling now and halving later restores the value; e.g. 1 becomes 2, then 1 again.
        player.GetComponent<CoinCollect>().setCoinValue(player.GetComponent<CoinCollect>().getCoinValue() * 2);
    }

    void takeAwayStatusEffects()
    {
        // Drain and damage go back to fixed values of 1, not to whatever they were before.
        player.GetComponent<Health>().setDecreaseAmount(1);
        player.GetComponent<Health>().setJunkFoodDamage(1);
        player.GetComponent<CoinCollect>().setCoinValue(player.GetComponent<CoinCollect>().getCoinValue() / 2);
    }
}
