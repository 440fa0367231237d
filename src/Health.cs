/*
 * Holds the player's health, which drains over time and changes when the player touches fruit and
 * junk food; once it reaches zero, the GameOver scene loads. Q toggles between PLAYER mode, where
 * fruit heals, and GUN mode, where touched items give ammo to the BulletScript on BulletEmitter.
 * MegaFruit changes the drain and junk damage through the setters while its effect lasts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Health : MonoBehaviour
{
    private int health = 100;
    private int decreaseAmount = 1;
    private int junkFoodDamage = 1;
    public UnityEngine.UI.Text countText;
    public UnityEngine.UI.Text GunMode;
    public UnityEngine.UI.Text megaFruitContext;
    public GameObject BulletEmitter;
    BulletScript GunScript;
    public enum CollectionState { PLAYER, GUN }
    public CollectionState collectionState;

    void Start()
    {
        countText.text = "Health: " + health;
        GunMode.text = "Current mode: Shoot";
        collectionState = Health.CollectionState.PLAYER;
        GunScript = BulletEmitter.GetComponent<BulletScript>();
        StartCoroutine(DecreaseHealthOvertime());
    }

    // Update is called once per frame
    void Update()
    {
        countText.text = "Health: " + health;

        // A drain of 0 is what MegaFruit sets, so this marks its effect as active.
        if (decreaseAmount <= 0)
        {
            megaFruitContext.text = "MEGA FRUIT ACTIVE";
        } else
        {
            megaFruitContext.text = "";
        }

        if (collectionState == CollectionState.PLAYER)
        {
            Debug.Log("Player");
        }
        else
        {
            Debug.Log("Gun");
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            // The label reads Collect for GUN mode and Shoot for PLAYER mode.
            if (collectionState == CollectionState.PLAYER)
            {
                collectionState = Health.CollectionState.GUN;
                GunMode.text = "Current mode: Collect";
            }
            else
            {
                collectionState = Health.CollectionState.PLAYER;
                GunMode.text = "Current mode: Shoot";
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (collectionState == CollectionState.PLAYER)
        {
            if (other.gameObject.CompareTag("Fruit"))
            {

                health = health + 1;
                countText.text = "Health: " + health;
            }
            else if (other.gameObject.CompareTag("Junk Food"))
            {
                // junkFoodDamage is -1 under a mega fruit, so junk then adds one health.
                health = health - junkFoodDamage;
                countText.text = "Health: " + health;
            }
        } else if (collectionState == CollectionState.GUN)
        {
            // In GUN mode fruit does not heal, and every trigger entered adds one ammo, whatever
            // its tag.
            if (other.gameObject.CompareTag("Junk Food"))
            {
                health = health - junkFoodDamage;
                countText.text = "Health: " + health;
            }
            GunScript.increaseAmmo(1);
        }

    }

    /// <summary>
    /// Each call checks health, waits 1.5 seconds, subtracts the drain and starts the next call;
    /// e.g. at 1 health it drops to 0 after the wait, and the next call loads GameOver at once.
    /// </summary>
    IEnumerator DecreaseHealthOvertime()
    {
        if (health > 0)
        {
            yield return new WaitForSeconds(1.5f);
            health = health - decreaseAmount;
            StartCoroutine(DecreaseHealthOvertime());
        }
        else
        {
            SceneManager.LoadScene("GameOver");
        }

    }

    public void setDecreaseAmount(int amount)
    {
        decreaseAmount = amount;
    }

    public void setJunkFoodDamage(int amount)
    {
        junkFoodDamage = amount;
    }

    public void giveHealthBoost(int amount)
    {
        health += amount;
    }
}
