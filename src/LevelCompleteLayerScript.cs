/*
 * Shows the game-over ads when this level-complete layer starts, then each frame raycasts from the
 * HUD camera on a mouse press and acts on the tag of the collider hit.
 */
using UnityEngine;

public class LevelCompleteLayerScript : MonoBehaviour {
    public Camera HUDCamera;

    // Use this for initialization
    void Start () {
	AdsControllerScript.instance.SwitchGameOverAds ();

    }

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
	    {
            RaycastHit hit;
            Ray ray = HUDCamera.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit))
            {
                if(hit.collider.tag=="NextButton")
	            {
	                // An interstitial is requested before the level selection scene loads.
	                AdmobAddsCalling.showInterstitail();
	                Debug.Log("Next Button Tapped");
	                Application.LoadLevel("LevelSelectionNew");

	            }
                if (hit.collider.tag == "HomeButton")
                {
                    Debug.Log("Home Button Tapped");
					// Home goes by message to the object named GameController, so the scene must
					// contain one.
					GameObject.Find("GameController").SendMessage("GoToMainMenu");

                }
            }
	    }
	}
}
