/*
 * Once a spawned car is more than farlifedistance behind controlcube on z, it is destroyed and its
 * slot in the parent cargenerator's livecars count is released.
 */
using UnityEngine;

public class carinfo : MonoBehaviour
{
    public GameObject controlcube;
    public GameObject parent;
    public GameObject[] pointL;
    public GameObject[] pointR;
    public int cartype;
    public int carid;
	public float farlifedistance = 20f;
    void Update()
    {
        if (gameObject.transform.position.z + farlifedistance < controlcube.transform.position.z)
        {
            parent.GetComponent<cargenerator>().livecars -= 1;
            Destroy(gameObject);
        }
    }
}
