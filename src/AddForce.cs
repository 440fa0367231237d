using UnityEngine;

// Dropping ball into bin:
[RequireComponent(typeof(Rigidbody))]
public class AddForce : MonoBehaviour
{
  public float force = 500;




	//declare variables
	Rigidbody rb;





    // Use this for initialization
    void Start ()
	{
		Cursor.visible = true;
		//get the Rigidbody of the object
		rb = GetComponent<Rigidbody>();
    }

// Update is called once per frame
  void Update()
  {
   
  }



  /// <summary>
  /// The ball stays where it is until clicked; then it is pushed forward and gravity is switched
  /// on.
  /// </summary>
  void OnMouseDown()
  {
    rb.AddForce(transform.forward * force);
    rb.useGravity = true;
  }

}
