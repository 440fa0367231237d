using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class BulletScript : MonoBehaviour
{
    public GameObject Bullet;
    public float BulletForce = 100;
    public float destroyTime = 3;

    //Variables
    private int ammo;
    public UnityEngine.UI.Text ammoDisplay;

    //Sounds
    private AudioSource gunSound;
    private float gunPitch;
    // Start is called before the first frame update
    void Start()
    {
        // This runs before ammo is set, so the first frame shows zero; Update rewrites the label
        // every frame.
        ammoDisplay.text = "Ammo: " + ammo;

        ammo = 25;
        gunSound = GetComponent<AudioSource>();
        gunPitch = gunSound.pitch;
    }

    // Update is called once per frame
    void Update()
    {
        ammoDisplay.text = "Ammo: " + ammo;

        // Set Key
        if (Input.GetMouseButtonDown(0) && ammo > 0)
        {
            // Each shot shifts the gun's own pitch by up to 0.1, so the pitch does not drift.
            gunSound.pitch = gunPitch + Random.Range(-0.1f, 0.1f);
            gunSound.Play();
            GameObject clone;
            clone = Instantiate(Bullet, transform.position, transform.rotation);
            clone.transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);
            // Bullets are pushed along the emitter's up axis, so the emitter must be oriented with
            // up pointing forward.
            clone.GetComponent<Rigidbody>().AddForce(transform.up * BulletForce);
            ammo--;
            //destroy bullet
            Destroy(clone, destroyTime);
        }
    }
    
    public void increaseAmmo(int amount)
    {
        ammo += amount;
    }

}
