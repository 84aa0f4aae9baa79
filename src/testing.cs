using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class testing : MonoBehaviour {
	
	public List<int> mylist = new List<int>();
	// Use this for initialization
	void Start () {
		// IndexOf gives -1 when 25 is missing, and RemoveAt(-1) would throw.
		for(int i = 0; i<30;i++)
		{
			mylist.Add(i);
		}
		StartCoroutine(removing());
	
	}
	IEnumerator removing()
	{
		yield return new WaitForSeconds(3);
		if(mylist.Contains(25))
		{
			mylist.RemoveAt(mylist.IndexOf(25));
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
