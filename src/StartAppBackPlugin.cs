using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour 
{	
	void Start () 
	{
		//Don't forget to init StartApp object first.
		
		StartAppWrapper.loadAd();
	}
	
	void Update () 
	{
		if (Input.GetKeyUp(KeyCode.Escape)) 
		{
			// The app quits only when StartAppWrapper.onBackPressed returns false.
			if(StartAppWrapper.onBackPressed(gameObject.name)==false)
			{
				exit();
			}
		}
	}
	
	void exit () 
	{
		//exit application
		Application.Quit();
	}
}
