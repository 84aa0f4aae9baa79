using UnityEngine;

public class Destroy : MonoBehaviour {
    public float time;


	// Use this for initialization
	void Start ()
    {
        // Removes this object after time seconds. A time of 0 removes it at the end of the frame.
        Destroy(this.gameObject,time);

    }
}
