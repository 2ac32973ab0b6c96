using UnityEngine;

/// <summary>
/// An enemy car's turret: it keeps turning toward the player.
/// </summary>
public class AITurretController : MonoBehaviour
{
	public Transform Turretobj;

	void Update()
	{
		Vector3 dir = Gamecontrol.Obj.transform.position - Turretobj.position;
		dir.y = 0;
		Turretobj.rotation = Quaternion.LookRotation(dir);
	}
}
