/*
 * Moves an enemy with a NavMeshAgent through a small state machine and makes it drop junk food on
 * a timer. Each frame Update picks a random wander point, chases the player while within
 * chaseDistance, or waits to reach its wander point. Separately, one DropFood coroutine at a time
 * waits eight seconds and spawns one of the first three food prefabs behind the enemy. Start finds
 * the player by tag, so an object tagged Player must exist then.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;


[RequireComponent(typeof(NavMeshAgent))]
public class EnemyAI : MonoBehaviour
{
    public float chaseDistance = 20.0f;

    /// <summary>
    /// Only indexes 0 to 2 are used, so the list needs at least three prefabs.
    /// </summary>
    public List<GameObject> food = new List<GameObject>();

    protected EnemyState state = EnemyState.DEFAULT;

    public float shootDelay = 1.0f;
    public float shootForce = 100;
    public float destroyTime = 3;
    protected Vector3 destination = new Vector3(0, 0, 0);
    private GameObject player;
    private NavMeshAgent agent;

    public int junkFoodChoice;
    private GameObject junkFoodToDrop;
    private bool isCreatingFood;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindWithTag("Player");
        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case EnemyState.DEFAULT:
                // The wander point is an offset of up to 100 units in x and z from the current
                // position.
                destination = transform.position + RandomPosition();
                if (Vector3.Distance(transform.position, player.transform.position) < chaseDistance)
                {
                    // Entering CHASE sets no destination yet; the CHASE case does that on the next
                    // frame.
                    state = EnemyState.CHASE;
                }
                else
                {
                    state = EnemyState.MOVING;
                    agent.SetDestination(destination);
                }

                break;
            case EnemyState.CHASE:
                // On leaving range the state resets, but the agent is still aimed at the player
                // this frame; a new wander point is picked on the next one.
                if (Vector3.Distance(transform.position, player.transform.position) > chaseDistance)
                {
                    state = EnemyState.DEFAULT;
                }
                agent.SetDestination(player.transform.position);

                break;
            case EnemyState.MOVING:
                // Within 5 units of the path's end counts as arrived, and a new random point is
                // picked on the next frame; the path ends short of a point off the NavMesh.
                if (!agent.pathPending && agent.remainingDistance < 5.0f)
                {
                    state = EnemyState.DEFAULT;
                }
                // This runs after the arrival check, so a nearby player overrides the return to
                // DEFAULT.
                if (Vector3.Distance(transform.position, player.transform.position) < chaseDistance)
                {
                    state = EnemyState.CHASE;
                }
                break;
            default:
                state = EnemyState.DEFAULT;
                break;
        }

        // enemy picks a junk food and drops it after a delay
        if (!isCreatingFood)
        {
            // The flag is set before the coroutine starts, so only one drop cycle runs at a time;
            // DropFood clears it after spawning.
            isCreatingFood = true;
            junkFoodChoice = Random.Range(0, 3);
            junkFoodToDrop = food[junkFoodChoice];
            StartCoroutine(DropFood(8f));
        }
    }

    Vector3 RandomPosition()
    {
        return new Vector3(Random.Range(-100.0f, 100.0f), 0, Random.Range(-100.0f, 100.0f));
    }

    IEnumerator DropFood(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        createJunkFood();
        isCreatingFood = false;
    }

    void createJunkFood()
    {
        // Spawns the food one unit behind and one unit above the enemy, facing the same way.
        Instantiate(junkFoodToDrop, transform.position - transform.forward + transform.up, transform.rotation);
    }

  }
