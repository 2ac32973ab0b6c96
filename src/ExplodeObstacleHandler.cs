using System.Collections;
using UnityEngine;

/// <summary>
/// Barricade that gives way when an enemy car hits it: the model (child 0) hides at once, as the
/// player's hit hides it, and the collider goes off on the next frame.
/// </summary>
public class ExplodeObstacleHandler : MonoBehaviour
{
	public IEnumerator disableCollider()
	{
		transform.GetChild(0).gameObject.SetActive(false);
		yield return null;
		GetComponent<BoxCollider>().enabled = false;
	}
}
