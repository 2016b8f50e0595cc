/*
 * Scrolls scenery the way roadlinegenerator does. It moves back by maincontrol.speed every frame
 * and, at most once per extratime seconds while liveobj is below maxobj, adds a clone distance
 * ahead of the last one. Each clone is turned by rotation degrees about y and linked back here, so
 * staticenvobjinfo1 can release its slot.
 */
using UnityEngine;

public class staticenvgenerator1 : MonoBehaviour
{
    public GameObject controlcube;
    public GameObject objsample;
    private GameObject objclone;
    public Vector3 pos;
    public int rotation;
    public int liveobj;
    public float speed;
    public float relativez;
    private float timer;
    public int maxobj = 16;
    public float distance = 10f;
    public float extratime = .01f;
    void Update()
    {
        speed = controlcube.GetComponent<maincontrol>().speed;
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - speed);
        if (Time.time >= timer + extratime && liveobj < maxobj)
        {
            timer = Time.time;
            liveobj += 1;
            if(objclone){
                relativez = objclone.transform.position.z;
            }
            // The first clone uses relativez as set. Later clones chain off the previous clone's
            // z.
            pos = new Vector3(pos.x, objsample.transform.position.y, relativez + distance);
            objclone = Instantiate(objsample, pos, Quaternion.Euler(0, rotation, 0));
            objclone.GetComponent<staticenvobjinfo1>().enabled = true;
            objclone.GetComponent<staticenvobjinfo1>().parent = gameObject;
            objclone.transform.parent = gameObject.transform;
        }
    }
}
