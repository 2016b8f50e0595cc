// The start: plays the Unity engine's part. It builds the level "lvlscene", then runs one frame for each line typed,
// with that line's key pressed and released in it (space, z, x, r, escape; anything else is no key), and prints the HUD.
using UnityEngine;
using UnityEngine.SceneManagement;

lvlscene.Register();
SceneManager.LoadScene("lvlscene");
string line;
while (!Engine.quit && (line = System.Console.ReadLine()) != null)
{
    Engine.Frame(line.Trim());
    // Found again every frame, because reloading the scene replaces controlcube with a new one.
    var control = GameObject.Find("controlcube").GetComponent<maincontrol>();
    if (control.gameovercanvas.activeSelf)
    {
        System.Console.WriteLine("Game over, score " + control.gameoverscoretext.text);
        // On game over maincanvas is inactive, so Find would give null below.
        continue;
    }
    var ui = GameObject.Find("maincanvas").GetComponent<mainui>();
    var hero = control.hero.transform.position;
    System.Console.WriteLine(System.FormattableString.Invariant(
        $"{ui.scoretext.text} | {ui.multipliertext.text} | {ui.forjumptext.text} | {ui.fornextcartext.text} | hero ({hero.x:F1}, {hero.y:F1}, {hero.z:F1})"));
}
