/*
 * Toggles the sniper scope: every frame the main camera's field of view eases toward the zoom
 * target, and a press on the ZoomButton collider, found by raycasting from the HUD camera, flips
 * between scoped and normal states. Each state sets the shared zoom flag in Constants, the target
 * angle, gun visibility, crosshair choice and the Player's look sensitivity and noise.
 */
using UnityEngine;

public class ZoomButtonScript : MonoBehaviour {

	public Camera HudCamera;
	RaycastHit hit;
	Ray ray;
	public bool isZoomed;
	public GameObject CrossHairSmall, CrossHairLarge;
	public Camera PlayerCamera;
	public MeshRenderer GunRender;
	public int zoom = 60;
	
	private int normal = 60;
	private float smooth = 5; 
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The lerp covers a fraction Time.deltaTime*smooth of the gap: from 60 toward 10 at 0.02 s
		// per frame, t is 0.1, giving 55.
		Camera.main.fieldOfView = Mathf.Lerp(PlayerCamera.fieldOfView, zoom, Time.deltaTime*smooth);
		
		
		if(Input.GetMouseButtonDown(0))
		{
			ray = HudCamera.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray,out hit))
			{
				if(hit.collider.tag=="ZoomButton")
				{
					isZoomed=!isZoomed;
					if(isZoomed)
					{
						Constants.isGameZoom =true;
						zoom = 10;  
						GunRender.enabled = false;
						
						
						GameObject.Find("Player").GetComponent<MouseLooking>().sensitivityX  = 2.5f;
						GameObject.Find("Player").GetComponent<MouseLooking>().sensitivityY  = 2.5f;
						GameObject.Find("Player").GetComponent<MouseLooking>().Noise         = true;
						CrossHairLarge.SetActive(true);
						CrossHairSmall.SetActive(false);
					}
					else if(!isZoomed)
					{
						GunRender.enabled = true;
						GameObject.Find("Player").GetComponent<MouseLooking>().sensitivityX  = 20f;
						GameObject.Find("Player").GetComponent<MouseLooking>().sensitivityY  = 20f;
						GameObject.Find("Player").GetComponent<MouseLooking>().Noise         = false;
						
						
						
						
						Constants.isGameZoom =false;
						CrossHairLarge.SetActive(false);
						CrossHairSmall.SetActive(true);
						zoom = normal;                 
					}
				}
			}
		}
		
	}
	
	public void setGunRendererOn()
	{
		GunRender.enabled=true;
	}
}
