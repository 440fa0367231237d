using UnityEngine;

public class Floater : MonoBehaviour
{

    public float speed = 25;
    public float degreesPerSecond = 15.0f;
    public float amplitude = 0.5f;
    public float frequency = 1f;

    // Position Storage Variables
    Vector3 posOffset = new Vector3();
    Vector3 tempPos = new Vector3();
    // Use this for initialization
    void Start()
    {
        // Store the starting position of the object
        posOffset = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.up, Time.deltaTime * speed, Space.World);

        // Float up/down with a Sin()
        tempPos = posOffset;
        // Bobs around the start height by ±amplitude; with frequency 1 a full cycle takes 2
        // seconds.
        tempPos.y += Mathf.Sin(Time.fixedTime * Mathf.PI * frequency) * amplitude;

        transform.position = tempPos;
    }
}
