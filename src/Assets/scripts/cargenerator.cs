/*
 * Spawns up to maxcars copies of carsample in a chain along z, parented under this object and
 * tagged with cartype and a rising carid. Each tick the whole object slides back by relspeed, so
 * every child scrolls with it. carinfo lowers livecars when a clone falls behind controlcube,
 * which frees a slot for a new car at the front.
 */
using UnityEngine;

public class cargenerator : MonoBehaviour
{
    public GameObject controlcube;
    public GameObject carsample;
    public GameObject carclone;
    public Vector3 pos;
    public float rotation;
    public int livecars;
    public int carid;
    public float relativez;
    public int cartype;
    public float relspeed;
    private float timer;
    public int maxcars = 16;      
    public float carsdistance = 10f;      
    public float makespeedreal = 80f;
    public float carappartchance = .1f;
    public float extratime = .01f;
    void Update()
    {
        // The gap grows with relspeed. For example, relspeed 0.2, makespeedreal 80 and
        // carappartchance 0.1 give 16 plus a random offset within ±0.02.
        carsdistance = relspeed*makespeedreal + Random.Range(-carappartchance*relspeed, carappartchance*relspeed);
        // Throttle: the body runs at most once per extratime seconds, so relspeed is a distance
        // per tick rather than per frame.
        if (Time.time >= timer + extratime)
        {
            timer = Time.time;
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - relspeed);
            if (livecars < maxcars)
            {
                carid += 1;
                livecars += 1;
                // Each car is placed carsdistance ahead of the last clone's current z, which keeps
                // the chain. x comes from pos and y from the sample.
                pos = new Vector3(pos.x, carsample.transform.position.y, carclone.transform.position.z + carsdistance);
                carclone = Instantiate(carsample, pos, Quaternion.Euler(0, rotation, 0));
                carclone.transform.parent = gameObject.transform;
                carclone.GetComponent<carinfo>().enabled = true;
                carclone.GetComponent<carinfo>().parent = gameObject;
                carclone.GetComponent<carinfo>().cartype = cartype;
                carclone.GetComponent<carinfo>().carid = carid;
            }
        }
    }
}
