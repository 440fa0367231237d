/*
 * Plays a sound and removes a food item when the player touches it. The eat clip plays in PLAYER
 * mode and the suck clip in any other mode of the player's Health. Health changes are made by
 * Health's own trigger handler, not here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Food : MonoBehaviour
{

    AudioSource sound;
    public AudioClip FruitEatSound;
    public AudioClip SuckFruitSound;
    // Start is called before the first frame update
    void Start()
    {
        sound = GetComponent<AudioSource>();

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Health healthScript = other.gameObject.GetComponent<Health>();
            
            // The player must carry a Health component, which is read here only for its current
            // mode.
            if (healthScript.collectionState == Health.CollectionState.PLAYER)
            {
                StartCoroutine(PlayAndDestroy(0.3f));
            } else
            {
                StartCoroutine(SuckUpFruit(0.3f));
            }
        }
    }

    IEnumerator SuckUpFruit(float waitTime)
    {
        sound.clip = SuckFruitSound;
        // The pitch shifts by up to 0.3 either way, and destroying the object 0.3 seconds later
        // cuts the clip off at that point.
        sound.pitch += Random.Range(-0.3f, 0.3f);
        sound.Play();
        yield return new WaitForSeconds(waitTime);
        Destroy(gameObject);
    }
    IEnumerator PlayAndDestroy(float waitTime)
    {
        sound.clip = FruitEatSound;
        sound.pitch += Random.Range(-0.3f, 0.3f);
        sound.Play();
        yield return new WaitForSeconds(waitTime);
        Destroy(gameObject);

    }
}
