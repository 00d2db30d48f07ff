/*
 * On a mouse press, raycasts from the HUD camera and, if the hit object's tag is PauseButton,
 * sends GamePaused to the object named GameController.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {
    public Camera HudCamera;
	// Use this for initialization
	void Start () {
	
	}
	
    // Update is called once per frame
    void Update()
    {
		if(Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = HudCamera.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit))
            {
				if(hit.transform.tag=="PauseButton")
	            {
	                Debug.Log("Games Paused");
					GameObject.Find("GameController").SendMessage("GamePaused");

	            }

            }
        }
	}
}
