/*
 * Guards the main generator that ends the game. It can be switched off only after every supporting
 * generator in generators is off and the player pays generatorCost coins, which then loads the
 * GameWin scene. Update polls each supporting GeneratorController, turns the matching light off
 * and works out whether all of them are off. The trigger handlers show a prompt and act on F while
 * the player stays inside.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainGenController : MonoBehaviour
{
    public GameObject generator;
    public UnityEngine.UI.Text generatorContext;
    public Material generatorOff;
    private List<GameObject> lights = new List<GameObject>();
    public List<GameObject> generators = new List<GameObject>();

    public int generatorCost = 100;
    private bool isGeneratorActive = true;

    public GameObject player;

    private bool isAllGeneratorsDeactive;

    // Start is called before the first frame update
    void Start()
    {
        // Lights are stored in child order. Later code pairs them with generators by index and
        // uses index 3 for the main light, so the generator needs that many tagged children in
        // matching order.
        for (int i = 0; i < generator.transform.childCount; i++)
        {
            Transform gen = generator.transform.GetChild(i);
            if (gen.gameObject.CompareTag("GeneratorLight"))
            {
                lights.Add(gen.gameObject);
            }
        }
        Debug.Log(generators.Count);
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < generators.Count; i++)
        {
            if (!generators[i].GetComponent<GeneratorController>().getGeneratorStatus())
            {
                Debug.Log("Generator " + i + " status: " + generators[i].GetComponent<GeneratorController>().getGeneratorStatus());
                // lights[i] is paired with generators[i], so the two lists must be ordered alike.
                lights[i].GetComponent<Renderer>().material = generatorOff;
            }
        }

        // The flag ends true only if every generator is off; e.g. off, on, off sets it true at
        // index 0, then false at index 1, and the loop stops. With an empty list the loop does not
        // run and the flag keeps its earlier value, false at start.
        for (int i = 0; i < generators.Count; i++)
        {
            if (!generators[i].GetComponent<GeneratorController>().getGeneratorStatus())
            {
                isAllGeneratorsDeactive = true;
            }
            else
            {
                isAllGeneratorsDeactive = false;
                break;
            }
        }

        Debug.Log("Generator Can be Deactivated: " + isAllGeneratorsDeactive);
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // The message reflects the flag at the moment of entry and is not refreshed while the
            // player stays inside.
            if (isAllGeneratorsDeactive)
            {
                generatorContext.text = "Press F to Turn Off Main Generator: " + generatorCost + " coins\n*Note: This ends the game!";
            }
            else
            {
                generatorContext.text = "You must deactivate all supporting generators to deactivate this one...";
            }

        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && Input.GetKeyDown(KeyCode.F) &&
            isGeneratorActive && isAllGeneratorsDeactive && player.GetComponent<CoinCollect>().coinAmount() >= generatorCost)
        {
            player.GetComponent<CoinCollect>().subtractCoins(generatorCost);
            isGeneratorActive = false;
            lights[3].GetComponent<Renderer>().material = generatorOff;
            UnityEngine.SceneManagement.SceneManager.LoadScene("GameWin");
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            generatorContext.text = "";
        }
    }

}
