using UnityEngine;


public class MegaFruitSpawnController : MonoBehaviour
{

    public GameObject generator;
    public GameObject megaFruit;
    private bool isMegaFruitSpawned;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spawns exactly one mega fruit, 0.5 units above this point, once its generator is
        // switched off.
        if (!generator.GetComponent<GeneratorController>().getGeneratorStatus() && !isMegaFruitSpawned)
        {
            Instantiate(megaFruit, transform.position + new Vector3(0, 0.5f, 0), transform.rotation);
            isMegaFruitSpawned = true;
        }
    }
}
