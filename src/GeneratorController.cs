/*
 * Lets the player switch off a generator by spending coins. Start gathers the generator's direct
 * children tagged GeneratorLight. Entering the trigger shows the price. Pressing F while inside
 * with enough coins takes the coins, stops the generator noise and swaps the lights to the off
 * material. Leaving clears the prompt. Other scripts poll getGeneratorStatus to react once the
 * generator is off.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneratorController : MonoBehaviour
{
    public GameObject generator;
    public UnityEngine.UI.Text generatorContext;
    public Material generatorOff;
    private List<GameObject> lights = new List<GameObject>();

    public GameObject generatorNoise;
    AudioSource generatorNoiseStop;

    public GameObject player;

    public int generatorCost = 10;
    private bool isGeneratorActive = true;

    // Start is called before the first frame update
    void Start()
    {
        generatorNoiseStop = generatorNoise.GetComponent<AudioSource>();
        for (int i = 0; i < generator.transform.childCount; i++)
        {
            Transform gen = generator.transform.GetChild(i);
            if (gen.gameObject.CompareTag("GeneratorLight"))
            {
                lights.Add(gen.gameObject);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            generatorContext.text = "Press F to Turn Off: " + generatorCost + " coins";
        }
    }

    void OnTriggerStay(Collider other)
    {
        // isGeneratorActive makes this a one-time action; with a cost of 10 and exactly 10 coins
        // the check passes and leaves the player with 0.
        if (other.gameObject.CompareTag("Player") && Input.GetKeyDown(KeyCode.F) &&
            isGeneratorActive && player.GetComponent<CoinCollect>().coinAmount() >= generatorCost)
        {
            player.GetComponent<CoinCollect>().subtractCoins(generatorCost);
            isGeneratorActive = false;
            generatorNoiseStop.Stop();
            for (int i = 0; i < lights.Count; i++)
            {
                lights[i].GetComponent<Renderer>().material = generatorOff;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            generatorContext.text = "";
        }
    }

    /// <summary>
    /// True until the player switches the generator off; nothing sets it back.
    /// </summary>
    public bool getGeneratorStatus()
    {
        return this.isGeneratorActive;
    }

}
