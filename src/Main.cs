/*
 * Holds one GameObject reference set in the Inspector; its per-frame Update does nothing.
 */
using UnityEngine;

public class Main : MonoBehaviour {

    public GameObject mainRdyToEnable;


    void Update() {
   
    }
}
