using UnityEngine;

/// <summary>
/// The shot kinds an enemy gun shows; basic enemies get one at random from GameManager.
/// </summary>
public enum Bullettype
{
	Bullet,
	Fireball,
	Laser
}

/// <summary>
/// An enemy car's gun, fired in bursts by AIcontrol (Fire, then Stop). Five shots a second; each
/// shot at the player within the car's maxDistanceToShoot costs the player one health point,
/// unless the player's shield is up or the game is stopped.
/// </summary>
public class AIFireController : MonoBehaviour
{
	public Bullettype DefaultFXType;
	/// <summary>
	/// One effect per Bullettype, in the enum's order.
	/// </summary>
	public GameObject[] Shoteffects;
	public float Firerate = 0.2f;

	public void Fire()
	{
		Shoteffects[(int)DefaultFXType].SetActive(true);
		CancelInvoke("Fireshot");
		InvokeRepeating("Fireshot", 0, Firerate);
	}

	public void Stop()
	{
		for (int i = 0; i < Shoteffects.Length; i++)
		{
			Shoteffects[i].SetActive(false);
		}
		CancelInvoke("Fireshot");
	}

	void Fireshot()
	{
		Gamecontrol player = Gamecontrol.Obj;
		if (Gamecontrol.Gamestopnow || player.Dontcrashnow)
		{
			return;
		}
		if (Vector3.Distance(player.transform.position, transform.position) <= GetComponent<AIcontrol>().maxDistanceToShoot)
		{
			player.DecreasePlayerHealth();
		}
	}
}
