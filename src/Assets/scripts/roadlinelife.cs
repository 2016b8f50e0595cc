/*
 * Destroys a road line once it is more than distance behind controlcube on z, and frees a slot in
 * its roadlinegenerator.
 */
using UnityEngine;

public class roadlinelife : MonoBehaviour
{
    public GameObject controlcube;
    public GameObject parent;
	public float distance = 20f;
    void Update()
    {
		if (gameObject.transform.position.z + distance < controlcube.transform.position.z)
		{
			parent.GetComponent<roadlinegenerator>().livelines -= 1;
			Destroy(gameObject);
		}
    }
}
