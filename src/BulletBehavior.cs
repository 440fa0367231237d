/*
 * When a bullet trigger touches an Enemy-tagged object, it tips the enemy over, raises it one
 * unit, spawns a Coin with that pose and destroys the enemy.
 */
using UnityEngine;

public class BulletBehavior : MonoBehaviour
{
    public GameObject Coin;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Enemy"))
        {
            other.transform.Rotate(90, 0, 0);
            other.transform.position += new Vector3(0, 1, 0);
            Instantiate(Coin, other.transform.position, other.transform.rotation);
            Destroy(other.gameObject);
        }
    }
}
