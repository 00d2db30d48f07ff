/*
 * Drives the pause and game-over overlays: while either shared Constants flag is set, it switches
 * ads every frame and on a mouse press raycasts from the HUD camera. Resume and Home go as
 * messages to the assigned GameController, Retry reloads the current level, and only game-over
 * retry also requests an interstitial.
 */
using UnityEngine;

public class PauseOrGameOverLayerScript : MonoBehaviour {
	
	Ray ray;
	RaycastHit hit;
	public GameObject GameController;
	public Camera HUDCamera;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Constants.isGamePaused){
			AdsControllerScript.instance.SwitchPauseAds();
			if(Input.GetMouseButtonDown(0))
			{
				ray = HUDCamera.ScreenPointToRay(Input.mousePosition);
				
				if(Physics.Raycast(ray,out hit))
				{
					if(hit.collider.tag=="ResumeButton")
					{
						GameController.SendMessage("GameResume");
					}
					if(hit.collider.tag=="RetryButton")
					{
						Application.LoadLevel(Application.loadedLevel);
					}
						if(hit.collider.tag=="HomeButton")
						{
							GameController.SendMessage("GoToMainMenu");
						}				
				}
			}
		}
		// This is a separate if, so when both flags are true both blocks run in the same frame.
		if(Constants.isGameOver){
			AdsControllerScript.instance.SwitchGameOverAds();
			if(Input.GetMouseButtonDown(0))
			{
				ray = HUDCamera.ScreenPointToRay(Input.mousePosition);
				
				if(Physics.Raycast(ray,out hit))
				{
					if(hit.collider.tag=="ResumeButton")
					{
						GameController.SendMessage("GameResume");
					}
					if(hit.collider.tag=="RetryButton")
					{
						AdmobAddsCalling.showInterstitail();
						Application.LoadLevel(Application.loadedLevel);
					}
						if(hit.collider.tag=="HomeButton")
						{
							GameController.SendMessage("GoToMainMenu");
						}				
				}
			}
		}
	}
}
