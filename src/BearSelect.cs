/*
 * Shows the hex selection field only while the mouse manager's selectableSelectedObject is the
 * bear object; each frame Update first recomputes the selected flag, then select copies it onto
 * the field's active state.
 */
using UnityEngine;

public class BearSelect : MonoBehaviour
{
    [SerializeField] GameObject BearObject;
    [SerializeField] GameObject HexSelectionField;
    MouseManager accessMouseManager;
    public bool selected = false;
    // Start is called before the first frame update
    void Start()
    {
        accessMouseManager = BearObject.GetComponent<MouseManager>();
        // Hidden at start, so the field stays off until the first frame finds the bear selected.
        HexSelectionField.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        isUnitSelected();
        select();
    }

    void isUnitSelected() {
        if(accessMouseManager.selectableSelectedObject == BearObject) {
            selected = true;
        }
        else {
            selected = false;
        }    
    }

    public void select() { 
        if(selected == true) { 
            HexSelectionField.SetActive(true);
        }

        if(selected == false) {
            HexSelectionField.SetActive(false);
        }  
    }
}
