/*
 * Button handler that looks up OpenCloseControlls on the assigned object on every call and invokes
 * its openClose method.
 */
using UnityEngine;

public class CloseInv : MonoBehaviour
{
    //------------------------------
    //OBJECTS OBJECTS OBJECTS ------
    //------------------------------

    [SerializeField] GameObject OpenCloseObject;

    OpenCloseControlls accessOpenClose;


    public void CloseInvVoid()
    {
        accessOpenClose = OpenCloseObject.GetComponent<OpenCloseControlls>();

        accessOpenClose.openClose();
    }
}
