/*
 * Adds a near-weightless Rigidbody on the first collision with anything not tagged "ground", so
 * the fence then gets pushed around.
 */
using UnityEngine;

public class FenceController : MonoBehaviour {

	private Rigidbody rigidBody;
	void OnCollisionEnter(Collision collision)
	{
		if(!collision.gameObject.CompareTag("ground") && !GetComponent<Rigidbody>())
		{
			rigidBody = this.gameObject.AddComponent<Rigidbody>();
			rigidBody.mass = 0.0000001f;
		}
	}		
}
