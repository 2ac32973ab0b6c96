using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Game scene holder of the shared blast effects, the live enemy list and the shot kinds basic
/// enemies draw from.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance;

	public int CarBlastIndex;
	public GameObject[] CarBlastEffect;
	public GameObject Blasteffect;
	/// <summary>
	/// CreateAIplayer adds each enemy it makes; AIcontrol.CrashVehicle removes it.
	/// </summary>
	public List<GameObject> AIList = new List<GameObject>();
	public Bullettype[] BasicEnemyBulletTypes;

	void Awake()
	{
		Instance = this;
	}
}
