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
            // This edits the renderer's own copy of the material, so renderers that share a
            // material each move once in the queue.
            render.material.renderQueue += AddQueue;
        }
        else
        {
            // With no Renderer, a Projector is assumed and adjusted after a 0.1 second delay.
            Invoke("SetProjectorQueue", 0.1f);
        }
    }
    

     void SetProjectorQueue()
    {
        // A projector's material is shared, so it first gets a copy of its own.
        GetComponent<Projector>().material = new Material(GetComponent<Projector>().material);
        GetComponent<Projector>().material.renderQueue += AddQueue;
    }
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
