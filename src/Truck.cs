using UnityEngine;

/// <summary>
/// An enemy truck, named by its spawn index. PlayerController sends DestroyTruck when the car
/// crashes into it: the truck frees its spawn point, so LevelProgression places a replacement,
/// and goes.
/// </summary>
public class Truck : MonoBehaviour {

	void DestroyTruck()
	{
		FindObjectOfType<LevelProgression>().deletePosEnemyTruck(int.Parse(gameObject.name));
		Destroy(gameObject);
	}
}
