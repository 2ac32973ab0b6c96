using UnityEngine;

/// <summary>
/// Traffic car, child 0 of each Prefabs/VehicleN. It drives ahead at its own speed, toward the
/// player when Istwoway. Once more than 50 behind the player, or blasted, it goes inactive into
/// AIvehilcecontrol's pool, and comes back from there at full health.
/// </summary>
public class MovingAICar : MonoBehaviour
{
	public GameObject Bodyobj;
	public PlayerHealthHandler PlayerHealthRef;
	public bool Istwoway;
	public GameObject Rampobj;
	public float defaultPosY;
	public Rigidbody _Carrigidbody;
	public AudioSource Carsound;
	public float Speed = 20f;
	public float Health = 100f;

	/// <summary>
	/// The health bar is linked only after the first activation, so it may not be there yet.
	/// </summary>
	void OnEnable()
	{
		Health = 100f;
		if (PlayerHealthRef)
		{
			PlayerHealthRef.SetHealthBar((int)Health);
			PlayerHealthRef.gameObject.SetActive(false);
		}
		Carsound.Play();
	}

	void FixedUpdate()
	{
		_Carrigidbody.velocity = Vector3.forward * (Istwoway ? -Speed : Speed);
		if (transform.position.z < Gamecontrol.Obj.transform.position.z - 50f)
		{
			Movetopool();
		}
	}

	/// <summary>
	/// A hit shows the health bar; at 0 the car blasts and leaves the road into the pool.
	/// </summary>
	public void DecreasePlayerHealth(float value, bool IsFromPlayerBullet)
	{
		PlayerHealthRef.gameObject.SetActive(true);
		Health -= value;
		PlayerHealthRef.SetHealthBar((int)Health);
		if (Health <= 0)
		{
			if (IsFromPlayerBullet)
			{
				UIcontrol.Obj.TotalTrafficKilledCount++;
			}
			GameManager.Instance.Blasteffect.transform.position = transform.position + new Vector3(0, 1.1f, 0);
			GameManager.Instance.Blasteffect.SetActive(false);
			GameManager.Instance.Blasteffect.SetActive(true);
			Movetopool();
		}
	}

	/// <summary>
	/// A pooled car comes back as a new one: not oncoming unless the reuse sets it, and with its
	/// overtake trigger armed again.
	/// </summary>
	void Movetopool()
	{
		gameObject.SetActive(false);
		Istwoway = false;
		for (int i = 0; i < transform.childCount; i++)
			if (transform.GetChild(i).CompareTag("Scoretrigger")) transform.GetChild(i).gameObject.SetActive(true);
		AIvehilcecontrol.Obj.Poolvehicles.Add(gameObject);
	}

	public void Muteallsounds()
	{
		Carsound.Stop();
	}
}
