/*
 * Plays timed speech-bubble dialogue in response to flags raised elsewhere. Each frame it scans
 * every CharCollider for the Scene1 and Scene2 flags and reads the scream flags of one EnemyHealth
 * component. Every trigger starts its coroutine once, guarded by a local played flag, because the
 * source flags stay true. The coroutines write text into the bubble objects held by a
 * TutorialMessages component and toggle them on and off with fixed waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogueFirstUndead : MonoBehaviour
{
    bool DialogueDone;
    bool Scene1Played;
    bool Scene2Played;
    bool WarchievScream1;
    bool WarchievScream2;
    bool WarchievDeadScene;

    TutorialMessages accessBubbles;

    [SerializeField] GameObject BubblesObj;
    //Warchiev
    EnemyHealth accessWarchiefHealth;
    [SerializeField] GameObject WarchievHealthObj;

    // Start is called before the first frame update
    void Start()
    {
        // Both references must exist before the first Update reads them.
        accessBubbles = BubblesObj.GetComponent<TutorialMessages>();
        accessWarchiefHealth = WarchievHealthObj.GetComponent<EnemyHealth>();
    }

    // Update is called once per frame
    void Update()
    {
        // Fetched again every frame, so the reference cached in Start is replaced before each use.
        accessWarchiefHealth = WarchievHealthObj.GetComponent<EnemyHealth>();
        
        if(DialogueDone == false) {
            // Any single collider with a flag set is enough; with several characters the played
            // flags still keep each scene to one run.
            CharCollider[] allCharColliders = FindObjectsOfType<CharCollider>();
            foreach(CharCollider charCollider in allCharColliders) {
                if(charCollider.Scene1 == true && Scene1Played == false) {
                    StartCoroutine("Scene1Texts");
                    // The flag is set in the same frame the coroutine starts, so the next frame's
                    // scan does not start it twice.
                    Scene1Played = true;                               
                }
        
                //scene2 text
                if(charCollider.Scene2 == true && Scene2Played == false) {
                    StartCoroutine("Scene2Texts");
                    Scene2Played= true;
                }
            }
        }

        //Warchiev Screams
        if(accessWarchiefHealth.scream1 == true && WarchievScream1 == false) {
            StartCoroutine("WarchievScream1Enum");
            WarchievScream1 = true;
        }

        if(accessWarchiefHealth.scream2 == true && WarchievScream2 == false) {
            StartCoroutine("WarchievScream2Enum");
            WarchievScream2 = true;
        }

        // The third flag starts the long death dialogue rather than a scream.
        if(accessWarchiefHealth.scream3 == true && WarchievDeadScene == false) {
            StartCoroutine("WarchievDeadEnum");
            WarchievDeadScene = true;
        }
        
    }

    /// <summary>
    /// The two scream coroutines and Scene2Texts share one bubble. If they overlap, the later one's
    /// text replaces the earlier, and the earlier one's SetActive(false) can hide the later line
    /// early.
    /// </summary>
    IEnumerator WarchievScream1Enum() {
        accessBubbles.RomanScreamText.text = "RISE, AND GET YOU'R REVENGE!!";
        accessBubbles.RomanScream.SetActive(true);
        yield return new WaitForSeconds(8);
        accessBubbles.RomanScream.SetActive(false);  
    }

    IEnumerator WarchievScream2Enum() {
        accessBubbles.RomanScreamText.text = "VENGANCE!!!";
        accessBubbles.RomanScream.SetActive(true);
        yield return new WaitForSeconds(8);
        accessBubbles.RomanScream.SetActive(false);  
    }

    /// <summary>
    /// Runs about 44 seconds: 8 for the optional first line, then 2 + 8 + 8 + 8 + 2 + 8; without
    /// that line it takes 36.
    /// </summary>
    IEnumerator WarchievDeadEnum() {
        //Warchievdead dialogue
        //Check if romans talk exists to avoid errors
        if(accessBubbles.RomanTalk != null) {
            accessBubbles.RomanTalkText.text = "The trade ... you ... you broke your .. prm .. mise .....  .";
            accessBubbles.RomanTalk.SetActive(true);
            yield return new WaitForSeconds(8);
            accessBubbles.RomanTalk.SetActive(false);  
        }
        // Skipping the first line also skips its 8-second wait, so the rest begins 2 seconds after
        // the coroutine starts.
        yield return new WaitForSeconds(2);
        accessBubbles.BrownSpeechText.text = "Damn Carr, you really pissed him off";
        accessBubbles.BrownSpeech.SetActive(true);
        yield return new WaitForSeconds(8);
        accessBubbles.BrownSpeech.SetActive(false);                       
        accessBubbles.DarkSpeechText.text = "Yes, when i first met him he was a weakling. He must have made a pact.";
        accessBubbles.DarkSpeech.SetActive(true);
        yield return new WaitForSeconds(8);
        accessBubbles.DarkSpeech.SetActive(false);
        accessBubbles.BrightScreamText.text = "A pact only th get his vengance? Brother, what happened here?";
        accessBubbles.BrightScream.SetActive(true);
        yield return new WaitForSeconds(8);
        accessBubbles.BrightScream.SetActive(false);
        yield return new WaitForSeconds(2);
        accessBubbles.DarkSpeechText.text = "Our father and i .. we weren't the good guys back then. We have to go on, we don't have time for that.";
        accessBubbles.DarkSpeech.SetActive(true);
        yield return new WaitForSeconds(8);
        accessBubbles.DarkSpeech.SetActive(false);                      
    }

    /// <summary>
    /// Runs 18.5 seconds in total: 5 + 5 + 1.5 pause + 7.
    /// </summary>
    IEnumerator Scene1Texts() {
        //scene1 dialogue
        accessBubbles.BrightSpeech.SetActive(true);
        // The bubble is shown before its text is set, unlike the later lines; both happen in the
        // same frame, so no empty bubble is drawn.
        accessBubbles.BrightSpeechText.text = "Wait, is he .... dead?!";
        yield return new WaitForSeconds(5);
        accessBubbles.BrightSpeech.SetActive(false); 
        accessBubbles.DarkSpeechText.text = "As you already said, this island is goddamn cursed.";
        accessBubbles.DarkSpeech.SetActive(true);
        yield return new WaitForSeconds(5);
        accessBubbles.DarkSpeech.SetActive(false); 
        yield return new WaitForSeconds(1.5f);
        accessBubbles.DarkSpeechText.text = "The bear seems not to be alive aswell and they're probably not alone";
        accessBubbles.DarkSpeech.SetActive(true);
        yield return new WaitForSeconds(7);
        accessBubbles.DarkSpeech.SetActive(false); 
    }

    /// <summary>
    /// Runs 36 seconds: three 8-second lines with 2-second gaps, then 8 seconds for the reply.
    /// </summary>
    IEnumerator Scene2Texts() {
        accessBubbles.RomanScreamText.text = "Aaah, finally. i have waited for you.";
        accessBubbles.RomanScream.SetActive(true);
        yield return new WaitForSeconds(8);
        accessBubbles.RomanScream.SetActive(false);                         
        yield return new WaitForSeconds(2);
        accessBubbles.RomanScreamText.text = "Carr, do you remember how you and your father invaded this island before?";
        accessBubbles.RomanScream.SetActive(true);
        yield return new WaitForSeconds(8);
        accessBubbles.RomanScream.SetActive(false);                         
        yield return new WaitForSeconds(2);
        accessBubbles.RomanScreamText.text = "This time you won't return.";
        accessBubbles.RomanScream.SetActive(true);
        yield return new WaitForSeconds(8);
        accessBubbles.RomanScream.SetActive(false);   
        // The reply follows with no gap, in the other character's bubble.
        accessBubbles.DarkSpeechText.text = "Ro..Roman, is that you?";
        accessBubbles.DarkSpeech.SetActive(true);
        yield return new WaitForSeconds(8);
        accessBubbles.DarkSpeech.SetActive(false);                                                        
    }
                
}
