using UnityEngine;

public class FixShaderQueue : MonoBehaviour
{
    public int AddQueue = 1;


    // Use this for initialization
    void Start ()
    {
        Renderer render = GetComponent<Renderer>();
        if (render != null)
        {
            // This edits the shared material, so every renderer using it moves in the queue, and
            // each Start adds again.
            render.sharedMaterial.renderQueue += AddQueue;
        }
        else
        {
            // With no Renderer, a Projector is assumed and adjusted after a 0.1 second delay.
            Invoke("SetProjectorQueue", 0.1f);
        }
    }
    

     void SetProjectorQueue()
    {
        GetComponent<Projector>().material.renderQueue += AddQueue;
    }
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
