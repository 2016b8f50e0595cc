/*
 * Moves itself back by maincontrol.speed every frame, so its clones scroll. At most once per
 * extratime seconds, while livelines is below maxlines, it adds a road-line clone linedistance
 * ahead of the previous one. The clone gets this object as its parent, so roadlinelife can release
 * the slot when the clone drops behind controlcube.
 */
using UnityEngine;

public class roadlinegenerator : MonoBehaviour
{
    public GameObject controlcube;
    public GameObject roadlinesample;
    private GameObject lineclone;
    public Vector3 pos;
    public int livelines;
    public float speed;
    public float relativez;
    private float timer;
    public int maxlines = 16;
    public float linedistance = 10f;
    public float extratime = .01f;
    void Update()
    {
        speed = controlcube.GetComponent<maincontrol>().speed;
        // This runs every frame rather than per tick, so speed is a distance per frame.
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - speed);
        if (Time.time >= timer + extratime && livelines < maxlines)
        {
            timer = Time.time;
            livelines += 1;
            // Before any clone exists, relativez as set is used. After that, the last clone's
            // already-scrolled z is used.
            if(lineclone){
                relativez = lineclone.transform.position.z;
            }
            pos = new Vector3(pos.x, roadlinesample.transform.position.y, relativez + linedistance);
            lineclone = Instantiate(roadlinesample, pos, Quaternion.Euler(0,0,0));
            lineclone.GetComponent<roadlinelife>().enabled = true;
            lineclone.GetComponent<roadlinelife>().parent = gameObject;
            lineclone.transform.parent = gameObject.transform;
        }
    }
}
