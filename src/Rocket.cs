using UnityEngine;

/// <summary>
/// A fired rocket. PlayerController only turns it toward the aim, so it flies itself along its
/// forward at speed units a second. On a contact it tells what it hit to explode (helicopters
/// score and leave a wreck through OnExplode; soldiers die from the PlayerBullet tag) and goes.
/// </summary>
public class Rocket : MonoBehaviour {
	public float speed;

	void Update()
	{
		transform.Translate(0, 0, speed * Time.deltaTime);
	}

	void OnTriggerEnter(Collider coll)
	{
		coll.gameObject.SendMessage("OnExplode", SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
}
