/*
 * Spins a pickup each frame and, when the player touches it, pays its pack value through
 * GameController, frees its spawn point in LevelProgression and destroys itself.
 */
using UnityEngine;

public class PickupsPowerUps : MonoBehaviour {
	
	public PickUps PickUpType;
	public int coinPack, healthPack, shieldPack;
	public GameController gc;
	public LevelProgression LP;

	[Header("Objects to show/hide")]
	public MeshRenderer mesh;
	public Collider collider;
	public ParticleSystem particlesEffect;
	
	void Start(){
		// Each lookup finds an existing instance in the scene and throws if there is none.
		gc = FindObjectOfType<GameController>().GetComponent<GameController>();
		LP = FindObjectOfType<LevelProgression>().GetComponent<LevelProgression>();

		mesh = GetComponent<MeshRenderer>();
		collider = GetComponent<BoxCollider>();
		particlesEffect = GetComponentInChildren<ParticleSystem>();
	}

	void Update(){
		transform.Rotate (new Vector3 (0, 5, 0));
	}

	/// <summary>
	/// Only a collider tagged Player triggers it; the spawn index held in this object's name is
	/// then parsed to free its point, so a non-numeric name makes int.Parse throw before the pickup
	/// is destroyed.
	/// </summary>
	void OnTriggerEnter(Collider coll){			
		if(coll.gameObject.tag == "Player")
		{
			switch (PickUpType)
			{
			case PickUps.CoinsBox:
				gc.Points(coinPack);
				break;

			case PickUps.HealthBox:
				gc.Points("Health Boosted!",healthPack);
				break;

			case PickUps.ShieldBox:
				gc.Points("Health Boosted!",shieldPack);
				break;
			}

			//the deletePosition() must required when leveling
			if (PickUpType == PickUps.ShieldBox)
				LP.ShieldList.Remove(int.Parse(this.gameObject.name));
			else
				LP.deletePosPickUps(int.Parse(this.gameObject.name));
			Destroy(this.gameObject);
		}
	}

	public enum PickUps{
		Select,
		CoinsBox,
		HealthBox,
		ShieldBox,
	};
}
