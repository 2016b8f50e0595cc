/*
 * Every frame, copies score, multiplier and the two per-action score values from controlcube's
 * maincontrol into four labels. For example, multiplier 10 shows "Multiplier x10".
 */
using UnityEngine;
using UnityEngine.UI;

public class mainui : MonoBehaviour
{
    public GameObject controlcube;
    public Text scoretext;
    public Text multipliertext;
    public Text forjumptext;
    public Text fornextcartext;
    void Update()
    {
        scoretext.text = controlcube.GetComponent<maincontrol>().score.ToString();
        multipliertext.text = "Multiplier x" + controlcube.GetComponent<maincontrol>().multiplier.ToString();
        forjumptext.text = "Jump +" + controlcube.GetComponent<maincontrol>().givescorejump.ToString();
		fornextcartext.text = "Car jump +" + controlcube.GetComponent<maincontrol>().givescorenextcar.ToString();
    }
}
