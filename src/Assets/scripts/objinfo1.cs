/*
 * Carries the point arrays, type and id that maincontrol reads. Once the object is more than
 * farlifedistance behind controlcube, it is destroyed and its slot in its objgenerator1's liveobj
 * count is freed.
 */
using UnityEngine;

public class objinfo1 : MonoBehaviour
{
    public GameObject controlcube;
    public GameObject parent;
    public GameObject[] pointL;
    public GameObject[] pointR;
    public int objtype;
    public int objid;
	public float farlifedistance = 20f;
    void Update()
    {
        if (gameObject.transform.position.z + farlifedistance < controlcube.transform.position.z)
        {
            parent.GetComponent<objgenerator1>().liveobj -= 1;
            Destroy(gameObject);
        }
    }
}
