// Stand-in for the Unity engine (it cannot run here): box colliders, raycasts and pinhole cameras.
using System;

namespace UnityEngine {
	/// <summary>An axis-aligned box of the given size round its object's world position.</summary>
	public class Collider : Component {
		public Vector3 size = Vector3.one;
	}

	public static class Physics {
		/// <summary>The nearest collider of an active object that the ray enters.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject g in Engine.objects) {
				Collider c = g.GetComponent<Collider>();
				if (c == null || !g.activeInHierarchy) continue;
				float t = Enter(ray, c.transform.position, c.size * 0.5f);
				if (t >= 0 && t < nearest) {
					nearest = t;
					hitInfo.collider = c;
					hitInfo.point = ray.origin + ray.direction * t;
				}
			}
			return hitInfo.collider != null;
		}

		static float Enter(Ray ray, Vector3 centre, Vector3 half) {
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i] - centre[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-9f) {
					if (Math.Abs(o) > half[i]) return -1;
					continue;
				}
				float a = (-half[i] - o) / d, b = (half[i] - o) / d;
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
				if (near > far) return -1;
			}
			return near;
		}
	}

	/// <summary>A pinhole camera: vertical field of view, looking along its forward axis.</summary>
	public class Camera : Behaviour {
		public float fieldOfView = 60f;

		public static Camera main {
			get {
				foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float Slope() { return (float)Math.Tan(fieldOfView * Math.PI / 360); }
		float Aspect() { return (float)Screen.width / Screen.height; }

		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * Slope() * Aspect(), (position.y / Screen.height * 2 - 1) * Slope(), 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		/// <summary>Pixels from the bottom left; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((p.x / p.z / (Slope() * Aspect()) + 1) / 2 * Screen.width, (p.y / p.z / Slope() + 1) / 2 * Screen.height, p.z);
		}
	}
}
