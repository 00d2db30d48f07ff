using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLooking : MonoBehaviour {

    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 15F;
    public float sensitivityY = 15F;

    /// <summary>
    /// X may span a full turn either way. Y is held to 60 degrees up or down.
    /// </summary>
    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -60F;
    public float maximumY = 60F;

    float rotationY = 0F;

    /// <summary>
    /// While on, the view sways by a small random angle each frame, without drifting.
    /// </summary>
    public bool Noise = false;
    Vector3 sway = Vector3.zero;
    float stunnedUntil = 0F;

	// Update is called once per frame
	void Update () {
		// Look input is ignored while stunned.
		if (Time.time < stunnedUntil)
			return;

		Vector3 angles = transform.localEulerAngles - sway;
		if (axes != RotationAxes.MouseY)
			angles.y += Input.GetAxis("Mouse X") * sensitivityX;
		if (axes != RotationAxes.MouseX)
		{
			rotationY = Mathf.Clamp(rotationY + Input.GetAxis("Mouse Y") * sensitivityY, minimumY, maximumY);
			angles.x = -rotationY;
		}
		sway = Noise ? new Vector3(Random.Range(-0.1F, 0.1F), Random.Range(-0.1F, 0.1F), 0) : Vector3.zero;
		transform.localEulerAngles = angles + sway;
	}

    /// <summary>
    /// Ignores look input for t seconds.
    /// </summary>
    public void Stun(float t)
    {
        stunnedUntil = Time.time + t;
    }

    /// <summary>
    /// A frozen rigidbody stops physics from turning the body, so only script changes its rotation.
    /// </summary>
    void Start()
    {
        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }
}
