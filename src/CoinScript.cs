/*
 * Makes a coin vanish when the player touches it while letting its pickup sound finish: the
 * collider and meshes are disabled at once, and the object is destroyed one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[RequireComponent(typeof(AudioSource))]
public class CoinScript : MonoBehaviour
{
    AudioSource coinCollect;
    // Start is called before the first frame update
    void Start()
    {
        coinCollect = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            StartCoroutine(CoinCollect(1));
           
        }
    }

    IEnumerator CoinCollect(float waitTime)
    {
        coinCollect.pitch += Random.Range(-0.1f, 0.1f);
        coinCollect.Play();
        // Disabling the collider stops any further trigger contacts during the wait.
        gameObject.GetComponent<SphereCollider>().enabled = false;
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            // Each direct child is expected to have a MeshRenderer.
            gameObject.transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
        }
        // The AudioSource lives on this object, so destroying it at once would cut the sound off.
        yield return new WaitForSeconds(waitTime);
        Destroy(gameObject);
    }
}
