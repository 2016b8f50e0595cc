/*
 * At most once per extratime seconds, adds a roadlinesample clone linedistance ahead of the
 * previous one and parents it under roadlineparent. livelines counts the spawns, and spawning
 * stops once it reaches maxlines.
 */
using UnityEngine;

public class envgenerator : MonoBehaviour
{
	public GameObject roadlinesample;
	public GameObject roadlineparent;
	private GameObject lineclone;
	public Vector3 pos;
	public int livelines;
	public float relativez;
	private float timer;
	public int maxlines = 16;
	public float linedistance = 10f;
	public float extratime = .01f;
	void Update ()
	{
		if (Time.time >= timer + extratime && livelines < maxlines) {
			timer = Time.time;
			livelines += 1;
			if(lineclone){
				// The first spawn has no previous clone, so it builds on relativez as set. Later
				// spawns chain off the last clone's z.
				relativez = lineclone.transform.position.z;
			}
			pos = new Vector3 (pos.x, roadlinesample.transform.position.y, relativez + linedistance);
			lineclone = Instantiate(roadlinesample, pos, Quaternion.Euler (0,0,0));
			lineclone.GetComponent<roadlinelife>().enabled = true; 
			relativez = lineclone.transform.position.z;
			lineclone.transform.parent = roadlineparent.transform;
		}
	}
}
