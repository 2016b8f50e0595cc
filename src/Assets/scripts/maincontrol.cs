/*
 * Runs play for a hero that rides spawned objects. heroposx is a lane slot that Z steps left and X
 * steps right. Each slot picks objparent (the generator whose children are ridden), an atparent
 * code, a score multiplier and a game-over depth. Every frame the hero snaps to a point on the
 * ridden object. Space advances heroposz through that object's points and, past the last one,
 * switches to the next id and adds score. When the hero's z drops to gameoverz, gameover freezes
 * the object generators and shows the score; after that R reloads the scene and Escape quits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class maincontrol : MonoBehaviour
{
    public GameObject[] objparents;
    /// <summary>
    /// Code set per lane slot (for example 12 for slot 2).
    /// </summary>
    public int atparent;
    public GameObject carparent0;
    public GameObject carparentl1;
    public GameObject carparentl2;
    public GameObject carparentr1;
    public GameObject carparentr2;
    public GameObject barrierparentm;
    public GameObject carparents;
    /// <summary>
    /// Generator object whose children are searched for the object to ride. It is chosen from
    /// heroposx.
    /// </summary>
    public GameObject objparent;
    public GameObject lineparents;
    public GameObject hero;
    /// <summary>
    /// Object currently ridden. Its objinfo1 supplies pointL, pointR, objid and objtype.
    /// </summary>
    public GameObject car;
    /// <summary>
    /// Point (an entry of pointL or pointR) the hero is placed on each frame.
    /// </summary>
    public GameObject carGetComponent;
    /// <summary>
    /// Fallback ride target when no child of objparent lies at or ahead of the hero.
    /// </summary>
    public GameObject tempcar;
    /// <summary>
    /// Index into the current point array, rounded before use. It is reset to 0 on a lane change
    /// and on moving to the next object.
    /// </summary>
    public float heroposz;
    /// <summary>
    /// Length of the current point array. Space wraps heroposz once it reaches this.
    /// </summary>
    public float heroposzlength;
    /// <summary>
    /// Set in the frame a lane change or next-object move happens. In the following frame the point
    /// lookups are skipped because car still refers to the old object there. The new car is chosen
    /// later in that frame, and its point is read one frame after.
    /// </summary>
    private bool heroposzflag;
    public int line;
    public int objtype;
    /// <summary>
    /// objid of the object to follow. Tracking by id keeps the same object even while the generator
    /// spawns and destroys children.
    /// </summary>
    public int wantedid;
    /// <summary>
    /// Scroll speed read by the road-line and scenery scrollers and by static-distance
    /// objgenerator1. gameover sets it to 0.
    /// </summary>
    public float speed = 0f;
    public float carrelativespeed;
    public float renderbackdistance;
    public int score;
    public GameObject maincanvas;
    public GameObject gameovercanvas;
    public Text gameoverscoretext;
    /// <summary>
    /// Current lane slot. Values handled are the integers -4..4 except 0, plus -0.5, -0.1 and 0.1.
    /// The start is -1.
    /// </summary>
    public float heroposx = -1;
    /// <summary>
    /// Hero z at or below which the game ends. Slots ±1 and ±2 set it to -10, and slots ±3 and ±4
    /// set it to -15.
    /// </summary>
    public float gameoverz = -10f;
    public float farmovez = 50f;
    /// <summary>
    /// Last heroposx processed. Starting at -100 differs from every slot, so the first frame runs
    /// the nearest-object search.
    /// </summary>
    public float heroposxtemp = -100f;
    /// <summary>
    /// Score per Space step within an object, multiplied by multiplier.
    /// </summary>
    public int givescorejump = 1;
    /// <summary>
    /// Score for stepping past an object's last point, multiplied by multiplier. For example, with
    /// multiplier 10 a step gives 10 and finishing an object gives 30.
    /// </summary>
    public int givescorenextcar = 3;
    public int multiplier = 1;
    /// <summary>
    /// 1 while playing and 0 after game over. Only those two values are handled.
    /// </summary>
    public int gameflag = 1;
    
   
    void Update()
    {
        if(gameflag == 1){

            // The middle slots ±0.1 ride carparent0 with multiplier 0, so Space earns nothing
            // there. Only point 0 is read.
            if (heroposx == 0.1f)
            {
                atparent = 0;
                objparent = carparent0;
                if (car && !heroposzflag){ 
                        carGetComponent = car.GetComponent<objinfo1>().pointL[0];
                        heroposzlength = car.GetComponent<objinfo1>().pointL.Length;
                    }
                multiplier = 0;
                
            }

            if (heroposx == -0.1f)
            {
                atparent = 0;
                objparent = carparent0;
                if (car && !heroposzflag){ 
                        carGetComponent = car.GetComponent<objinfo1>().pointR[0];
                        heroposzlength = car.GetComponent<objinfo1>().pointR.Length;
                    }
                multiplier = 0;
            }




            // Slot -0.5 rides barrierparentm with multiplier 6 and leaves atparent as it was.
            if (heroposx == -0.5f)
            {
                objparent = barrierparentm;
                if (car && !heroposzflag){ 
                        carGetComponent = car.GetComponent<objinfo1>().pointL[0];
                        heroposzlength = car.GetComponent<objinfo1>().pointR.Length;
                    }
                multiplier = 6;
                
            }



            // Inner slots index the points by the rounded heroposz. Slots -1 and 2 use pointL, and
            // -2 and 1 use pointR. Left slots ride carparentl1 (multiplier 10) and right slots
            // ride carparentr1 (multiplier 4).
            if (heroposx == -1 || heroposx == 1 || heroposx == -2 || heroposx == 2)
            {
                if (heroposx == -1)
                {
                    atparent = 1;
                    objparent = carparentl1;
                    if (car && !heroposzflag){
                        carGetComponent = car.GetComponent<objinfo1>().pointL[Mathf.RoundToInt(heroposz)];
                        heroposzlength = car.GetComponent<objinfo1>().pointL.Length;
                    }
                    multiplier = 10;
                }
                else if (heroposx == -2){
                    atparent = 2;
                    objparent = carparentl1;
                    if (car && !heroposzflag){ 
                        carGetComponent = car.GetComponent<objinfo1>().pointR[Mathf.RoundToInt(heroposz)];
                        heroposzlength = car.GetComponent<objinfo1>().pointR.Length;
                    }
                    multiplier = 10;
                }
                else if (heroposx == 1){
                    atparent = 3;
                    objparent = carparentr1;
                    if (car && !heroposzflag) { 
                        carGetComponent = car.GetComponent<objinfo1>().pointR[Mathf.RoundToInt(heroposz)];
                        heroposzlength = car.GetComponent<objinfo1>().pointR.Length;
                    }
                    multiplier = 4;
                }
                else if (heroposx == 2)
                {
                    atparent = 12;
                    objparent = carparentr1;  
                    if (car && !heroposzflag){
                        carGetComponent = car.GetComponent<objinfo1>().pointL[Mathf.RoundToInt(heroposz)];
                        heroposzlength = car.GetComponent<objinfo1>().pointL.Length;
                    }
                    multiplier = 4;
                }
                gameoverz = -10f;
            }
                
                
            // Outer slots follow the same pointL/pointR pattern but ride carparentl2 (multiplier
            // 1) or carparentr2 (multiplier 3), and end the game at a deeper z.
            if (heroposx == -3 || heroposx == 3 || heroposx == -4 || heroposx == 4)
            {
                if (heroposx == -3)
                {
                    atparent = 7;
                    objparent = carparentl2;
                    if (car && !heroposzflag){ 
                        carGetComponent = car.GetComponent<objinfo1>().pointL[Mathf.RoundToInt(heroposz)];
                        heroposzlength = car.GetComponent<objinfo1>().pointL.Length;
                    }
                    multiplier = 1;
                }
                else if (heroposx == -4){
                    atparent = 6;
                    objparent = carparentl2;
                    if (car && !heroposzflag){ 
                        carGetComponent = car.GetComponent<objinfo1>().pointR[Mathf.RoundToInt(heroposz)];
                        heroposzlength = car.GetComponent<objinfo1>().pointR.Length;
                    }
                    multiplier = 1;
                }
                else if (heroposx == 3){
                    atparent = 13;
                    objparent = carparentr2;  
                    if (car && !heroposzflag) { 
                        carGetComponent = car.GetComponent<objinfo1>().pointR[Mathf.RoundToInt(heroposz)];
                        heroposzlength = car.GetComponent<objinfo1>().pointR.Length;
                    }
                    multiplier = 3;
                }
                else if (heroposx == 4)
                {
                    atparent = 14;
                    objparent = carparentr2;  
                    if (car && !heroposzflag){
                        carGetComponent = car.GetComponent<objinfo1>().pointL[Mathf.RoundToInt(heroposz)];
                        heroposzlength = car.GetComponent<objinfo1>().pointL.Length;
                    }
                    multiplier = 3;
                }
                gameoverz = -15f;
            }


            // On a lane change, the nearest child of objparent whose z is not behind the hero
            // becomes the ride. The starting distance of 10000 lets any closer child qualify.
            if (heroposx != heroposxtemp){
                heroposxtemp = heroposx;
                heroposz = 0;
                float distance = 10000;
                GameObject mintarget = tempcar;
                foreach (Transform t in objparent.transform){
                    float curDistance = Vector3.Distance(t.position, hero.transform.position);
                    if (curDistance < distance && t.position.z >= hero.transform.position.z){
                        distance = curDistance;
                        mintarget = t.gameObject;
                    }
                }
                // mintarget starts as tempcar, so when nothing qualifies the ride falls back to
                // tempcar.
                if (mintarget){
                    car = mintarget;
                }
                else{
                    car = tempcar;
                }
                wantedid = car.GetComponent<objinfo1>().objid;
            }
            else{
                // Without a lane change, car is re-found by wantedid. If no child has that id, car
                // keeps its last reference, and a destroyed object reads as missing in the if
                // (car) checks.
                foreach (Transform t in objparent.transform){
                    if (t.gameObject.GetComponent<objinfo1>().objid == wantedid)
                    {
                        car = t.gameObject;
                    }
                }
            }

            // Cleared here so that only a change made later in this frame marks the next frame.
            heroposzflag = false;
            if (car){
                objtype = car.GetComponent<objinfo1>().objtype;
                GameObject point = carGetComponent;
                // Places the hero on the point, raised by half its lossyScale.y.
                hero.transform.position = new Vector3(point.transform.position.x, point.transform.position.y + hero.transform.lossyScale.y / 2, point.transform.position.z);

                // A Space release advances only while the hero is within farmovez.
                if (Input.GetKeyUp("space")){
                    if (hero.transform.position.z <= farmovez && heroposx != 0)
                    {
                        heroposz += 1;
                        // Example: a 3-point array. Two presses move heroposz to 1 and 2 and add
                        // givescorejump*multiplier each. The third press reaches 3, wraps to 0,
                        // moves wantedid to the next spawned object and adds
                        // givescorenextcar*multiplier.
                        if (heroposz >= heroposzlength)
                        {
                            wantedid += 1;
                            heroposz = 0;
                            heroposzflag = true;
                            score += givescorenextcar*multiplier;
                        }
                        else if(heroposx != 0){
                            score += givescorejump*multiplier;
                        }
                    }
                }
            }



            // Steps left along 4, 3, 2, 1, 0.1, -0.1, -0.5, -1, -2, -3, -4. At -4 the slot stays
            // the same, but the flag is still set.
            if (Input.GetKeyUp(KeyCode.Z))
            {
                //левее
                if (heroposx == 4)
                {
                    heroposx = 3;
                }
                else if (heroposx == 3)
                {
                    heroposx = 2;
                }
                else if (heroposx == 2)
                {
                    heroposx = 1;
                }
                else if (heroposx == 1)
                {
                    heroposx = 0.1f;
                }
                else if (heroposx == 0.1f)
                {
                    heroposx = -0.1f;
                }
                else if (heroposx == -0.1f)
                {
                    heroposx = -0.5f;
                }
                else if (heroposx == -0.5f)
                {
                    heroposx = -1;
                }
                else if (heroposx == -1)
                {
                    heroposx = -2;
                }
                else if (heroposx == -2)
                {
                    heroposx = -3;
                }
                else if (heroposx == -3)
                {
                    heroposx = -4;
                }
                heroposzflag = true;

            }

            // Steps right along the same sequence reversed. At 4 the slot stays the same.
            if (Input.GetKeyUp(KeyCode.X))
            {
                //правее
                if (heroposx == -4)
                {
                    heroposx = -3;
                }
                else if (heroposx == -3)
                {
                    heroposx = -2;
                }
                else if (heroposx == -2)
                {
                    heroposx = -1;
                }
                else if (heroposx == -1)
                {
                    heroposx = -0.5f;
                }
                else if (heroposx == -0.5f)
                {
                    heroposx = -0.1f;
                }
                else if (heroposx == -0.1f)
                {
                    heroposx = 0.1f;
                }
                else if (heroposx == 0.1f)
                {
                    heroposx = 1;
                }
                else if (heroposx == 1)
                {
                    heroposx = 2;
                }
                else if (heroposx == 2)
                {
                    heroposx = 3;
                }
                else if (heroposx == 3)
                {
                    heroposx = 4;
                }


                heroposzflag = true;
            }

            

            // The hero's z falls as its ride scrolls back with the generator, so standing still
            // ends the game.
            if (hero.transform.position.z <= gameoverz)
            {
                gameover();
                gameflag = 0;
            }
        }
        else if (gameflag == 0){
            // After game over, R reloads the level scene.
            if(Input.GetKeyUp(KeyCode.R)){
                SceneManager.LoadScene("lvlscene");
            }
        }

        // Escape is checked whether or not the game is over.
        if (Input.GetKey("escape"))
            Application.Quit();
    }

    /// <summary>
    /// Freezes each objgenerator1 child of carparents by zeroing relspeed, and zeroes speed for the
    /// scrollers. It then swaps the canvases and writes the final score.
    /// </summary>
    void gameover()
    {
        foreach (Transform t in carparents.transform)
        {
            if (t.gameObject.GetComponent<objgenerator1>()){
                t.gameObject.GetComponent<objgenerator1>().relspeed = 0;
            }
        }
        speed = 0;
        maincanvas.SetActive(false);
        gameovercanvas.SetActive(true);
        gameoverscoretext.text = score.ToString();
    }
}
