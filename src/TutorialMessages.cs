/*
 * Runs the opening dialogue and a step-by-step tutorial by swapping hint text and showing or
 * hiding numbered marker objects. Start triggers a timed coroutine chain. Update then advances
 * stages from the public locked, potioned and swaped flags, which nothing in this class sets,
 * while the private stage flags keep each step from repeating. Other scripts reach the speech and
 * scream bubbles through the public fields to show their own lines.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TutorialMessages : MonoBehaviour
{
    public GameObject HintBoxTutorialScript;
    public GameObject HintBoxTutorialScriptText;
    public Text HintTextTutorialScript; 
    [SerializeField] GameObject Marker1;
    [SerializeField] GameObject Marker2;
    [SerializeField] GameObject Marker3;
    [SerializeField] GameObject Marker4;    
    [SerializeField] GameObject Marker5;
    [SerializeField] GameObject Marker6;
    [SerializeField] GameObject Marker7;
    [SerializeField] GameObject Marker8;
    [SerializeField] GameObject Marker9;
    [SerializeField] GameObject Marker10;
    [SerializeField] GameObject Marker11;
    [SerializeField] GameObject Marker12;
    [SerializeField] GameObject Marker13;
    [SerializeField] GameObject Marker14;
    [SerializeField] GameObject Marker15;
    [SerializeField] GameObject Marker16;
    [SerializeField] GameObject Marker17;

    //SpeechBubble
    [SerializeField] public GameObject DarkSpeech;
    [SerializeField] public GameObject BrightSpeech;
    [SerializeField] public GameObject BrownSpeech;
    [SerializeField] public GameObject WomanSpeech;
    [SerializeField] public Text DarkSpeechText;
    [SerializeField] public Text BrightSpeechText;
    [SerializeField] public Text BrownSpeechText;
    [SerializeField] public Text WomanSpeechText;
    [SerializeField] public GameObject DarkScream;
    [SerializeField] public Text DarkScreamText;
    [SerializeField] public GameObject BrightScream;
    [SerializeField] public Text BrightScreamText;
    [SerializeField] public GameObject RomanScream;
    [SerializeField] public Text RomanScreamText;
    [SerializeField] public GameObject RomanTalk;
    [SerializeField] public Text RomanTalkText;
    [SerializeField] GameObject Marker;
    bool TutorialFinished;

    public bool locked;
    public bool potioned;
    public bool swaped;
    /// <summary>
    /// Set by DeactivateHintbox3 five seconds after the first lock; it ends the unlock-hint branch
    /// in Update.
    /// </summary>
    bool stage2;
    bool hintbox3Started;
    /// <summary>
    /// Set when the potion hint appears, 30 seconds after the first lock.
    /// </summary>
    bool stage3;
    bool stage4;
    bool stage5;
    // Start is called before the first frame update
    void Start()
    {
        BrightSpeech.SetActive(true);
        BrightSpeechText.text = "I hope you'll find what you are looking for on this cursed damn island.";
        StartCoroutine("Dialogue1");
    }

    // Update is called once per frame
    void Update()
    {     
        // Once TutorialFinished is set, Update does nothing more.
        if(TutorialFinished == false) {
        //tutorial messages
            if(locked == true && stage2 == false) {
                Marker2.SetActive(false);
                HintTextTutorialScript.text = "For now you should unlock again.";
                // Started once, on the first frame after lock is first pressed.
                if(hintbox3Started == false) {
                    hintbox3Started = true;
                    StartCoroutine("DeactivateHintbox3");
                }
            }
            else if(potioned == true && locked && !swaped) {
                // This branch is reached only after stage2 and only while still locked; if locked
                // is false at that point, no branch runs and the markers stay as they were.
                HintTextTutorialScript.text = "put some new potions to your quickslot's, by tabbing them and tabbing again to the correct position.";
                Marker6.SetActive(false);
                Marker3.SetActive(false);
                Marker4.SetActive(false);
                Marker5.SetActive(false);
                Marker7.SetActive(true);
                Marker8.SetActive(true);
                Marker9.SetActive(true);
                Marker10.SetActive(true);
                Marker11.SetActive(true);
                Marker12.SetActive(true);
                Marker13.SetActive(true);
                Marker14.SetActive(true);
                Marker15.SetActive(true);
                Marker16.SetActive(true);
                Marker17.SetActive(true);

            }
            else if(potioned == true && locked && swaped) { 
                // Turns off every marker from 6 to 17 and the hint box, then ends the tutorial;
                // markers 1 to 5 are left as earlier steps set them.
                HintBoxTutorialScript.SetActive(false);  
                Marker6.SetActive(false);
                Marker7.SetActive(false);
                Marker8.SetActive(false);
                Marker9.SetActive(false);
                Marker10.SetActive(false);
                Marker11.SetActive(false);
                Marker12.SetActive(false);
                Marker13.SetActive(false);
                Marker14.SetActive(false);
                Marker15.SetActive(false);
                Marker16.SetActive(false);
                Marker17.SetActive(false);
                TutorialFinished = true;   
            }
        }    
    }

    /// <summary>
    /// Called from Dialogue1 at 7.5 s, so the lock hint and Marker2 appear about 22.5 s after
    /// Start, whatever the tutorial state.
    /// </summary>
    IEnumerator DeactivateHintbox() {
        yield return new WaitForSeconds(15);
        HintTextTutorialScript.text = "Lock your char to avoid unintentional deselection."; 
        Marker.SetActive(true);
        Marker1.SetActive(false);
        Marker2.SetActive(true);
                  
    }
    /// <summary>
    /// Timeline from the first lock: at 5 s the tactics hint and Markers 3 to 5 appear, and at 30 s
    /// the potion hint and Marker6.
    /// </summary>
    IEnumerator DeactivateHintbox3() {
        yield return new WaitForSeconds(5);
        if(stage3 == false) { 
            stage2 = true;
            Marker3.SetActive(true);
            Marker4.SetActive(true);
            Marker5.SetActive(true);
            HintTextTutorialScript.text = "Use 'Stop attack', 'Stop following' or 'Switch charackter' Buttons, to make tactical positioning."; 
        }
        // After 25 more seconds the potion hint replaces the tactics hint.
        yield return new WaitForSeconds(25);
        stage3 = true;
        HintTextTutorialScript.text = "Use heal potions from the quick action bar to heal the selected char."; 
        Marker3.SetActive(false);
        Marker4.SetActive(false);
        Marker5.SetActive(false);
        Marker6.SetActive(true);
    }

    /// <summary>
    /// Timeline from Start: at 7.5 s it switches bubbles and shows the move hint, at 15 s it hides
    /// the reply, at 18 s the first shout appears, at 23 s it is hidden, at 26 s the second shout
    /// appears, and at 31 s it is hidden.
    /// </summary>
    IEnumerator Dialogue1() {
        //dark speech bubble
        yield return new WaitForSeconds(7.5f);
        BrightSpeech.SetActive(false);
        DarkSpeech.SetActive(true);
        DarkSpeechText.text = "Be sure about that, brother.";

        // Only the Image component is enabled here; HintBoxTutorialScript itself is deactivated
        // when the tutorial ends.
        HintBoxTutorialScript.GetComponent<Image>().enabled = true;
        HintBoxTutorialScriptText.SetActive(true);
        HintTextTutorialScript.text = "Tab marked character and tab again somewhere on the ground to move.";
        Marker.SetActive(true);
        // Started without waiting, so its 15-second timer runs alongside the rest of this
        // dialogue.
        StartCoroutine("DeactivateHintbox"); 
        yield return new WaitForSeconds(7.5f);

        DarkSpeech.SetActive(false);
        yield return new WaitForSeconds(3);
        DarkScreamText.text = "Men, get ready!";
        DarkScream.SetActive(true);
        yield return new WaitForSeconds(5);
        DarkScream.SetActive(false);
        yield return new WaitForSeconds(3);
        DarkScreamText.text = "ATTACK!!"; 
        DarkScream.SetActive(true);  
        yield return new WaitForSeconds(5);
        DarkScream.SetActive(false);
    }
}
