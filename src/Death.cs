using UnityEngine;

public class Death : MonoBehaviour {
	public int DeathIndex;
	public float force;
	// Use this for initialization
	void Start () {
		// The integer Range excludes 6, so it rolls 1 to 5. Rolls 1–3 give type 1, and 4–5 give
		// type 2.
		int random = Random.Range (1, 6);
		if (random > 0 && random < 4) // 3 out of 5 chance for DeathAnim1 OR 2.
			DeathIndex = 1;
		else
			DeathIndex = 2;
		Animator Death_Anim = GetComponent<Animator> (); 
		Death_Anim.SetBool ("Grounded", true);
		Death_Anim.SetBool ("Death_b", true);
		Death_Anim.SetInteger ("DeathType_int", DeathIndex);
	}
	

}
