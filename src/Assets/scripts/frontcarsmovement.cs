/*
 * On wake, sets z to wanteddist. Then, once per extratime seconds, it random-walks z (held in
 * carsdistance) with a step range that depends on the current distance to controlcube.
 */
using UnityEngine;

public class frontcarsmovement : MonoBehaviour
{
    public GameObject controlcube;
    public float vibration;
    public float dist;
    public float wanteddist = 10f;
    public float carsdistance = 10f;
    public float extratime = .01f;
    private float timer;
    void Awake()
    {
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, wanteddist);
    }
    void Update()
    {
        
        if (Time.time >= timer + extratime)
        {
            timer = Time.time;
            dist = gameObject.transform.position.z - controlcube.transform.position.z ;
            // The step range is [-dist*vibration/wanteddist, wanteddist/dist*vibration], so a
            // larger dist widens backward steps and narrows forward ones. For example, vibration
            // 1, wanteddist 10 and dist 20 give [-2, 0.5].
            carsdistance += Random.Range(-dist*vibration/wanteddist,wanteddist/dist*vibration);
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, carsdistance);
        }
        
    }
}
