//
// This script is used to create AI cars  based upon delay timein the Game scene

using UnityEngine;

/// <summary>
/// Picked in Start from 1 to 20, because integer Random.Range excludes its upper bound. It is
/// forced to 1 when IsTesting is set.
/// </summary>
public class CreateAIplayer : MonoBehaviour
{


    private int AIPlayerIndex;
    /// <summary>
    /// Scratch spawn position shared by all three spawn methods. Each one overwrites it just before
    /// its Instantiate call.
    /// </summary>
    private Vector3 AIPos;

    /// <summary>
    /// Indexed by UIcontrol.Missionnumber, so it needs an entry for every mission number that
    /// mission mode can reach.
    /// </summary>
    [Header("All Levels Data")]
    public EnemyGenerationHandler[] EnemyGenerateList;              // Main Cars 


    // for Singleton pattern
    public static CreateAIplayer Instance;
    public bool IsTesting = false;                           //if it is Testing scene


    /// <summary>
    /// Copied into Menupage.IsMultiplayer only on the testing path in Start.
    /// </summary>
    public bool IsMultipLayer = false;                       //if it is Multiplayer

    /// <summary>
    /// Cursor into the current mission's EnemyNames and EnemyCreatePos. It is reset in CreateAIs
    /// and advanced once per CreateEnemy call.
    /// </summary>
    private int EnemyCreatedCount = 0;          // total no.of enemies created in the scene
    public string[] EnemyBasicNames;             //Basic Enemy names
    public string[] EnemyMainNames;              //Main Enemy names

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Debug.Log("------------- create AI Player start");

        IsTesting = false;                              // for testing purpose , change to false


        AIPlayerIndex = Random.Range(1, 21);               // From Created assets   



        if (IsTesting == true)                        //for testing Player run 
        {
            Menupage.IsMultiplayer = IsMultipLayer;
            AIPlayerIndex = 1;
        }


        CreateAIs();


    }



    public void CreateAIs()                     // from level data 
    {
        if (Menupage.Missionmode)
        {
            EnemyCreatedCount = 0;
            for (int i = 0; i < EnemyGenerateList[UIcontrol.Missionnumber].TotalEnemies; i++)
            {
                // CreateEnemy takes no argument, so each spawn reads its data through
                // EnemyCreatedCount, which follows firing order rather than i. With delays {5, 2},
                // the call due at 2 s gets entry 0. DelayTimeToCreate, EnemyNames and
                // EnemyCreatePos must each hold at least TotalEnemies items.
                Invoke("CreateEnemy", EnemyGenerateList[UIcontrol.Missionnumber].DelayTimeToCreate[i]);
            }
        }
        else
        {
            Debug.Log("--------- UI Control IsEndless Mode");
            // Endless mode spawns a random main enemy every 15 seconds, the first one after 15
            // seconds.
            InvokeRepeating("CreateRandomMainEnemy", 15, 15);
        }
        // Basic enemies spawn in both modes, first at 15 seconds and then every 10 seconds, and
        // nothing in this class stops them.
        InvokeRepeating("CreateBasicEnemy", 15, 10);

    }


    /// <summary>
    /// Alternates 0/1 on each basic spawn. Starting at -1 makes the first spawn 0, which places it
    /// behind the player.
    /// </summary>
    private int enemyCreatePos = -1;

    void CreateEnemy()
    {
        // new Enemy Created 
        Debug.LogError("------------ CreateEnemyPlayer");

        Debug.Log("CreateEnemy");

        // A value of 0 spawns the car 10 units behind the player's z, and any other value spawns
        // it 300 units ahead.
        if (EnemyGenerateList[UIcontrol.Missionnumber].EnemyCreatePos[EnemyCreatedCount] == 0)
        {
            // Integer Random.Range, so x is a whole number from -5 to 4.
            AIPos = new Vector3(Random.Range(-5, 5), 0, Gamecontrol.Obj.transform.position.z - 10);
        }
        else
        {
            AIPos = new Vector3(Random.Range(-5, 5), 0, Gamecontrol.Obj.transform.position.z + 300);
        }


        var AIPlayer = Instantiate(Resources.Load("NewCars/" + EnemyGenerateList[UIcontrol.Missionnumber].EnemyNames[EnemyCreatedCount]), AIPos, Quaternion.identity) as GameObject;
        GameManager.Instance.AIList.Add(AIPlayer);

        AIPlayer.transform.SetParent(AIvehilcecontrol.Obj.MainEnemyParent.transform);


        // Every spawn gets the same name. The first BoxCollider found, root included, is renamed,
        // tagged AI and moved to layer 12.
        AIPlayer.name = "AIPlayer";
        AIPlayer.GetComponentInChildren<BoxCollider>().name = "AICollider";
        AIPlayer.GetComponentInChildren<BoxCollider>().tag = "AI";
        AIPlayer.GetComponentInChildren<BoxCollider>().gameObject.layer = 12;

        // AIcontrol is read here before the guarded block below, so the root must carry it or this
        // line throws.
        GameObject PlayerHealthGo = AIPlayer.GetComponent<AIcontrol>().PlayerHealthObj;

        // NewCars prefabs can carry both player and AI components, and Createplayer strips the AI
        // ones. Here the player-side Gamecontrol, turret and fire controllers are removed, and
        // Destroy takes effect at the end of the frame.
        if (AIPlayer.GetComponent<Gamecontrol>())
        {
            Destroy(AIPlayer.GetComponent<Gamecontrol>());
        }

        if (AIPlayer.GetComponent<AIcontrol>())
        {
            var ai = AIPlayer.GetComponent<AIcontrol>();
            ai.IsBasicEnemy = false;
            ai.PlayerHealthRef = PlayerHealthGo.GetComponent<PlayerHealthHandler>();
            // Health starts at 100, and SetPlayerHealth runs only after the handler reference is
            // set.
            ai.PlayerHealth = 100;
            ai.SetPlayerHealth();
        }

        if (AIPlayer.GetComponentInChildren<PlayerTurretController>())
        {
            Destroy(AIPlayer.GetComponentInChildren<PlayerTurretController>());
        }
        if (AIPlayer.GetComponentInChildren<PlayerFireController>())
        {
            Destroy(AIPlayer.GetComponentInChildren<PlayerFireController>());
        }
        // Advanced only after the car is set up, so an exception above leaves the next call on the
        // same entry.
        EnemyCreatedCount++;
    }




    /// <summary>
    /// Spawns a random basic enemy, alternating between 10 units behind and 150 ahead of the
    /// player. Calls 1, 2 and 3 give 0, 1, 0.
    /// </summary>
    void CreateBasicEnemy()
    {
        Debug.Log("CreateEnemy");

        enemyCreatePos++;
        if (enemyCreatePos > 1)                          // 0/1
        {
            enemyCreatePos = 0;
        }

        if (enemyCreatePos == 1)
        {
            AIPos = new Vector3(Random.Range(-5, 5), 0, Gamecontrol.Obj.transform.position.z + 150);
        }
        else
        {
            AIPos = new Vector3(Random.Range(-5, 5), 0, Gamecontrol.Obj.transform.position.z - 10);
        }

        // If EnemyBasicNames is empty, Random.Range(0, 0) returns 0 and the lookup below throws.
        int CarIndex = Random.Range(0, EnemyBasicNames.Length);         // New Basic Car Index

        var AIPlayer = Instantiate(Resources.Load("NewCars/" + EnemyBasicNames[CarIndex]), AIPos, Quaternion.identity) as GameObject;
        GameManager.Instance.AIList.Add(AIPlayer);
        AIPlayer.transform.SetParent(AIvehilcecontrol.Obj.BasicEnemyParent.transform);

        AIPlayer.name = "AIPlayer";
        AIPlayer.GetComponentInChildren<BoxCollider>().name = "AICollider";
        AIPlayer.GetComponentInChildren<BoxCollider>().tag = "AI";
        AIPlayer.GetComponentInChildren<BoxCollider>().gameObject.layer = 12;

        GameObject PlayerHealthGo = AIPlayer.GetComponent<AIcontrol>().PlayerHealthObj;

        if (AIPlayer.GetComponent<Gamecontrol>())
        {
            Destroy(AIPlayer.GetComponent<Gamecontrol>());
        }

        if (AIPlayer.GetComponent<AIcontrol>())
        {
            var ai = AIPlayer.GetComponent<AIcontrol>();
            ai.IsBasicEnemy = true;
            ai.PlayerHealthRef = PlayerHealthGo.GetComponent<PlayerHealthHandler>();
            ai.PlayerHealth = 100;
            ai.SetPlayerHealth();
            ai.SetEnemyMark();              // change the enmey image in health UI


            // Randomize Bullet type
            if (AIPlayer.GetComponentInChildren<AIFireController>())
            {
                // Each basic enemy's DefaultFXType is picked uniformly from
                // GameManager.Instance.BasicEnemyBulletTypes.
                AIPlayer.GetComponentInChildren<AIFireController>().DefaultFXType = GameManager.Instance.BasicEnemyBulletTypes[Random.Range(0, GameManager.Instance.BasicEnemyBulletTypes.Length)];
            }
        }

        if (AIPlayer.GetComponentInChildren<PlayerTurretController>())
        {
            Destroy(AIPlayer.GetComponentInChildren<PlayerTurretController>());
        }
        if (AIPlayer.GetComponentInChildren<PlayerFireController>())
        {
            Destroy(AIPlayer.GetComponentInChildren<PlayerFireController>());
        }
    }


    /// <summary>
    /// Endless-mode spawn that places a random main enemy always 400 units ahead. It uses neither
    /// EnemyCreatedCount nor mission data, and like CreateEnemy it makes no SetEnemyMark call.
    /// </summary>
    void CreateRandomMainEnemy()
    {
        // new Enemy Created 
        Debug.LogError("------------ CreateEnemyPlayer");

        Debug.Log("CreateEnemy");

        int CarIndex = Random.Range(0, EnemyMainNames.Length);

        AIPos = new Vector3(Random.Range(-5, 5), 0, Gamecontrol.Obj.transform.position.z + 400);
        //Setting Z spawn pos to 400


        var AIPlayer = Instantiate(Resources.Load("NewCars/" + EnemyMainNames[CarIndex]), AIPos, Quaternion.identity) as GameObject;
        GameManager.Instance.AIList.Add(AIPlayer);
        AIPlayer.transform.SetParent(AIvehilcecontrol.Obj.MainEnemyParent.transform);


        AIPlayer.name = "AIPlayer";
        AIPlayer.GetComponentInChildren<BoxCollider>().name = "AICollider";
        AIPlayer.GetComponentInChildren<BoxCollider>().tag = "AI";
        AIPlayer.GetComponentInChildren<BoxCollider>().gameObject.layer = 12;

        GameObject PlayerHealthGo = AIPlayer.GetComponent<AIcontrol>().PlayerHealthObj;

        if (AIPlayer.GetComponent<Gamecontrol>())
        {
            Destroy(AIPlayer.GetComponent<Gamecontrol>());
        }

        if (AIPlayer.GetComponent<AIcontrol>())
        {
            var ai = AIPlayer.GetComponent<AIcontrol>();
            ai.IsBasicEnemy = false;
            ai.PlayerHealthRef = PlayerHealthGo.GetComponent<PlayerHealthHandler>();
            ai.PlayerHealth = 100;
            ai.SetPlayerHealth();
        }

        if (AIPlayer.GetComponentInChildren<PlayerTurretController>())
        {
            Destroy(AIPlayer.GetComponentInChildren<PlayerTurretController>());
        }
        if (AIPlayer.GetComponentInChildren<PlayerFireController>())
        {
            Destroy(AIPlayer.GetComponentInChildren<PlayerFireController>());
        }
    }


    /// <summary>
    /// Per-mission spawn table edited in the inspector. DelayTimeToCreate, EnemyNames and
    /// EnemyCreatePos are read as parallel arrays with one item per enemy.
    /// </summary>
    [System.Serializable]
    public class EnemyGenerationHandler
    {
        [Header("Details")]
        public int TotalEnemies;                // total enemy cars in the particular scene
        public float[] DelayTimeToCreate;      // delay time for scene enemy creating
        public string[] EnemyNames;             // enemy car models in the scene
        /// <summary>
        /// 0 means behind the player and anything else means ahead; see CreateEnemy.
        /// </summary>
        public int[] EnemyCreatePos;            // enemy car position for the scene

        public int EnemyIndexForUI;
    }


}
