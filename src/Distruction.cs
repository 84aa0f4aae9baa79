using UnityEngine;

public class Distruction : MonoBehaviour

{
	public GameObject[] parts ;
	public GameObject explosion;
	void Start() {
			for(int i=0 ;i<parts.Length;i++)
			{
		//You can use GameObject.Find to find parts in the scene if you want.
		parts[i].transform.parent = null ;
		parts[i].AddComponent<MeshCollider>() ; //Adds MeshCollider component to the game object.
		parts[i].AddComponent<Rigidbody>();

		// Unity only allows a MeshCollider on a non-kinematic Rigidbody when it is convex.
		parts[i].GetComponent<MeshCollider>().convex = true ; //Convex must be on to work for Rigidbodies and set to false when you dont need to use it anymore.
		//This is used so chunks don't shoot into space when it gets it force.
			if (i == 0) {
						parts [i].gameObject.GetComponent<Rigidbody> ().mass = 0.25f ;
			} else {
						parts [i].gameObject.GetComponent<Rigidbody> ().mass = 0.25f ;
			}

			parts [i].gameObject.GetComponent<Rigidbody> ().AddTorque (10,20,30); 
		//The torque makes the individual parts spin. if "AddTorque" is (0,0,0) then it won't spin at all. You can play with this too.
		parts[i].GetComponent<Rigidbody>().AddExplosionForce(10 , parts[i].transform.position , 20) ;
		// Parts are removed after 3 seconds and the explosion effect after 5, so no debris
		// lingers.
		Destroy(parts[i],3f) ;

			}
		GameObject explosionClone = Instantiate(explosion, gameObject.transform.position, gameObject.transform.rotation) as GameObject;
		Destroy (explosionClone, 5);
		}

}
