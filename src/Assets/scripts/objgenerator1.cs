/*
 * Spawner in the same pattern as cargenerator, but for objinfo1 objects that maincontrol rides and
 * finds by objid. In static mode the gap is fixed at staticdist and relspeed follows
 * maincontrol.speed each frame. Otherwise the gap scales with relspeed, which maincontrol zeroes
 * at game over.
 */
using UnityEngine;

public class objgenerator1 : MonoBehaviour
{
    public GameObject controlcube;
    public GameObject objsample;
    public GameObject objclone;
    public Vector3 pos;
    public float rotation;
    public int liveobj;
    public int objid;
    public float relativez;
    public int objtype;
    public bool isstaticdistance;
    public float relspeed;
    public float staticdist;
    private float timer;
    public int maxobj = 16;      
    public float objdistance = 10f;
    public float speed = 1f;
    public float makespeedreal = 80f;
    public float objappartchance = .1f;
    public float extratime = .01f;
    void Update()
    {
        if (isstaticdistance){
            objdistance = staticdist;
            relspeed = controlcube.GetComponent<maincontrol>().speed;
        }
        else{
            // For example, speed 1, relspeed 0.2, makespeedreal 80 and objappartchance 0.1 give a
            // gap of 16 plus up to ±0.02.
            objdistance = speed * relspeed * makespeedreal + Random.Range(-objappartchance * relspeed, objappartchance * relspeed);
        }
        // Runs at most once per extratime seconds, so relspeed is a per-tick distance.
        if (Time.time >= timer + extratime)
        {
            timer = Time.time;
            // Moving the parent carries every spawned child with it, so the objects scroll past
            // the hero.
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - relspeed);
            if (liveobj < maxobj)
            {
                // Ids rise by one per spawn. maincontrol's wantedid += 1 relies on this to reach
                // the next spawned object.
                objid += 1;
                liveobj += 1;
                // Chains the new object objdistance ahead of the last clone's current z.
                pos = new Vector3(pos.x, objsample.transform.position.y, objclone.transform.position.z + objdistance);
                objclone = Instantiate(objsample, pos, Quaternion.Euler(0, rotation, 0));
                objclone.transform.parent = gameObject.transform;
                objclone.GetComponent<objinfo1>().enabled = true;
                objclone.GetComponent<objinfo1>().parent = gameObject;
                objclone.GetComponent<objinfo1>().objtype = objtype;
                objclone.GetComponent<objinfo1>().objid = objid;
            }
        }
    }
}
