/*
 * Shows the hex selection marker only while the MouseManager found on VikingObject reports
 * VikingObject itself as its selectedObject, rechecking every frame.
 */
using UnityEngine;

public class Selected : MonoBehaviour
{
    [SerializeField] GameObject VikingObject;
    [SerializeField] GameObject HexSelectionField;
    MouseManager accessMouseManager;
    public bool selected;
    void Start()
    {
        accessMouseManager = VikingObject.GetComponent<MouseManager>();
        HexSelectionField.SetActive(false);
    }

    void Update()
    {
        // isUnitSelected must run first, because select reads the flag it has just written for
        // this frame.
        isUnitSelected();
        select();
    }
    void isUnitSelected()
    {
       if(accessMouseManager.selectedObject == VikingObject)
       {
        selected = true;
       }
       else{
        selected = false;
       }
    }
    public void select()
    {
    	if (selected)
        {
            HexSelectionField.SetActive(true);

        }
        if(selected == false){
            HexSelectionField.SetActive(false);
        }
    }
}
