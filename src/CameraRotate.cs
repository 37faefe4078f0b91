/*
 * Turns pointer presses on a UI element into rotation flags that PlayerFollow polls each frame.
 * Pointer down sets isRotating, and also the vertical flag on an up or down rotator. Pointer up
 * clears them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class CameraRotate : MonoBehaviour,IPointerUpHandler, IPointerDownHandler
{
    public bool rotateLeft;
    public bool rotateRight;
    private bool isRotating;
    public bool UpRotator;
    public bool DownRotator;
    public bool rotateUp;
    public bool rotateDown;

    // Update is called once per frame
    void Update()
    { 
        if (isRotating == false) {
            rotateRight = false;
            rotateLeft = false;
            return;
        }
        // Both horizontal flags are set on every instance, but PlayerFollow reads only rotateLeft
        // from the left button and rotateRight from the right one.
        rotateRight = true;
        rotateLeft = true;
    }

    public void RotateLeft()
    {
        rotateLeft = true;
    }

    public void RotateRight()
    {  
        rotateRight = true;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isRotating = true;
        if (DownRotator == true) {
            rotateDown = true;
        }

        if (UpRotator == true) {
            rotateUp = true;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isRotating = false;
        rotateUp = false;
        rotateDown = false;
    }

}
