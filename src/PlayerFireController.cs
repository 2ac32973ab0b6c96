using UnityEngine;

/// <summary>
/// The player's gun. While firing it shoots the turret's target ten times a second; each shot that
/// reaches an enemy within Range costs that enemy health, so kills are counted by AIcontrol.
/// </summary>
public class PlayerFireController : MonoBehaviour
{
	/// <summary>
	/// Set by Createplayer to the player's own copy.
	/// </summary>
	public static PlayerFireController instance;

	public AIcontrol Target;
	public GameObject Muzzleeffect;
	public float Firerate = 0.1f;
	public float Range = 100f;

	public void Startfire()
	{
		Muzzleeffect.SetActive(true);
		CancelInvoke("Fireshot");
		InvokeRepeating("Fireshot", 0, Firerate);
	}

	public void Stopfire()
	{
		Muzzleeffect.SetActive(false);
		CancelInvoke("Fireshot");
	}

	void Fireshot()
	{
		if (Gamecontrol.Gamestopnow || !Target || Target.IsCrashed)
		{
			return;
		}
		if (Vector3.Distance(Target.transform.position, transform.position) <= Range)
		{
			Target.DecreasePlayerHealth(true);
		}
	}
}
