using UnityEngine;

public class roadlinelife : MonoBehaviour
{
    public GameObject controlcube;
    public GameObject parent;
	public float distance = 20f;
    void Update()
    {
        Vector3 temp = gameObject.transform.position;
		if (temp.z + distance < controlcube.transform.position.z)
		{
			parent.GetComponent<roadlinegenerator>().livelines -= 1;
			Destroy(gameObject);
		}
    }
}
