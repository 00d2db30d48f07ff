using UnityEngine;

/// <summary>
/// Swaps a body for its ragdoll: the ragdoll prefab appears where the body stood and the body is
/// removed.
/// </summary>
public class RagdollInstantiate : MonoBehaviour {

	public GameObject Ragdoll;

	public void InstantiateRagdoll()
	{
		Instantiate(Ragdoll, transform.position, transform.rotation);
		Destroy(gameObject);
	}
}
