using UnityEngine;

/// <summary>
/// The player's turret. While the fire button is held it aims at the nearest enemy ahead in
/// GameManager's list, marks it with its TargetAimObj and has PlayerFireController fire at it.
/// </summary>
public class PlayerTurretController : MonoBehaviour
{
	public Transform Turretobj;
	public AIcontrol Currenttarget;
	bool Isfiring;

	public void FireDown()
	{
		Isfiring = true;
		Checktarget();
		PlayerFireController.instance.Startfire();
	}

	public void FireUp()
	{
		Isfiring = false;
		Settarget(null);
		PlayerFireController.instance.Stopfire();
	}

	void Update()
	{
		if (!Isfiring)
		{
			return;
		}
		Checktarget();
		if (Currenttarget)
		{
			Turretobj.rotation = Quaternion.LookRotation(Currenttarget.transform.position - Turretobj.position);
		}
	}

	void Checktarget()
	{
		AIcontrol nearest = null;
		float nearestdistance = float.MaxValue;
		foreach (GameObject enemy in GameManager.Instance.AIList)
		{
			float distance = enemy.transform.position.z - transform.position.z;
			if (enemy.activeInHierarchy && distance > 0 && distance < nearestdistance)
			{
				nearest = enemy.GetComponent<AIcontrol>();
				nearestdistance = distance;
			}
		}
		Settarget(nearest);
	}

	void Settarget(AIcontrol target)
	{
		if (Currenttarget && Currenttarget != target)
		{
			Currenttarget.TargetAimObj.SetActive(false);
		}
		Currenttarget = target;
		if (target)
		{
			target.TargetAimObj.SetActive(true);
		}
		PlayerFireController.instance.Target = target;
	}
}
