/*
 * Spawns the player car in Awake from the prefab picked by Upgradepage.Bikeindexvalue, removes its
 * AI components, and publishes its Gamecontrol and PlayerFireController through static fields.
 * Doing this in Awake lets other scripts' Start, such as CreateAIplayer reading Gamecontrol.Obj,
 * find the player.
 */
using UnityEngine;


public class Createplayer : MonoBehaviour
{

    void Awake()
    {

        Debug.Log("---- CreatePlayer bike index=" + (Upgradepage.Bikeindexvalue + 1));

        // Bikeindexvalue is zero-based, so index 0 loads NewCars/NewCar1. The y value is forced to
        // 0, while x and z come from this spawner.
        GameObject playerObj = Instantiate(Resources.Load("NewCars/NewCar" + (Upgradepage.Bikeindexvalue + 1)), new Vector3(transform.position.x, 0, transform.position.z), Quaternion.identity) as GameObject;
        playerObj.name = "Player";                                           // Gameobject name is changed
        playerObj.GetComponentInChildren<BoxCollider>().name = "PlayerCollider";
        playerObj.GetComponentInChildren<BoxCollider>().tag = "Player";



        playerObj.GetComponentInChildren<Gamecontrol>().PlayerHealthRef = playerObj.GetComponent<Gamecontrol>().PlayerHealthObj.GetComponent<PlayerHealthHandler>();

        if (playerObj.GetComponent<AIcontrol>())
        {
            Destroy(playerObj.GetComponent<AIcontrol>());
        }

        if (playerObj.GetComponent<Gamecontrol>())
        {
            Gamecontrol.Obj = playerObj.GetComponent<Gamecontrol>();

            Gamecontrol.Obj.PlayerHealth = 100;
            Gamecontrol.Obj.SetPlayerHealth();
            Gamecontrol.Obj.PlayerTurretControllerRef = playerObj.GetComponentInChildren<PlayerTurretController>();
        }

        if (playerObj.GetComponentInChildren<AITurretController>())
        {
            Destroy(playerObj.GetComponentInChildren<AITurretController>());
        }
        if (playerObj.GetComponentInChildren<AIFireController>())
        {
            Destroy(playerObj.GetComponentInChildren<AIFireController>());
        }
        // Left null if the car has no PlayerFireController.
        PlayerFireController.instance = playerObj.GetComponentInChildren<PlayerFireController>();
    }

}
