/*
 * Destroys scenery more than distance behind controlcube and lowers its staticenvgenerator1's
 * liveobj count.
 */
using UnityEngine;

public class staticenvobjinfo1 : MonoBehaviour
{
	public GameObject controlcube;
	public GameObject parent;
	public float distance = 20f;
	void Update()
	{
		if (gameObject.transform.position.z + distance < controlcube.transform.position.z)
		{
			parent.GetComponent<staticenvgenerator1>().liveobj -= 1;
			Destroy(gameObject);
		}
	}
}
