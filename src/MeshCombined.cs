/*
 * Hides every child renderer on start and destroys the mesh filter at each same array index.
 */
using UnityEngine;

public class MeshCombined : MonoBehaviour {

	void Start () {
		MeshRenderer[] mrs = GetComponentsInChildren<MeshRenderer>();
		MeshFilter[] mfs = GetComponentsInChildren<MeshFilter>();
		for (int i=0; i<mrs.Length; i++){
			mrs[i].enabled = false;
			Destroy(mfs[i]);
		}
	}
}
