/*
 * Button callbacks that set the locked, potioned and swaped flags on the TutorialMessages fetched
 * from TutorialObj in Start.
 */
using UnityEngine;


public class TutorialVoids : MonoBehaviour
{
	TutorialMessages accessTutorial;
	[SerializeField] GameObject TutorialObj;

	void Start()
	{
		accessTutorial = TutorialObj.GetComponent<TutorialMessages>();
	}
    public void Lock()
	{
		accessTutorial.locked = true;
	}
	public void Potion() 
	{
		accessTutorial.potioned = true;
	}
	public void Swap()
	{
		accessTutorial.swaped = true;
		Debug.Log("lolololll");
	}

}
