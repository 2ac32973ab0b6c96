/*
 * In-game HUD and flow controller, reached by other scripts through the static Obj. Start runs a
 * 5-second countdown before showing the controls, applies night lighting, and picks tilt or arrow
 * controls. It also sets up either a mission, one second later, or a multiplayer checkpoint race.
 * StartMission reads Allmissions[Missionnumber] and may start a once-per-second mission timer
 * whose expiry ends the run as success or as a resume offer. The resume page gives five seconds
 * before the run counts as failed. Showresultspage banks Gamecontrol.Collectedcoins into the saved
 * cash each time it runs. Button handlers write Gamecontrol's static input flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIcontrol : MonoBehaviour
{

    public static UIcontrol Obj;
    public Image Boosterfillimg;
    public Text[] Scoretexts;
    public Text Introtext;
    public Text Travelleddistance;
    public Text Bikespeedtext;
    public Text Collectedcoins;
    public Text Ingamecollectedcoins;
    public Text Ingamedistancetravelled;
    public Text Missiontimershowtext;
    public Text Overtakecounttext;
    public Text Nextbuttontext;
    public Text Totalcoins;
    public GameObject Pauseset;
    public GameObject Resumpageset;
    public GameObject Levelcompleteset;
    public GameObject Loadingset;
    public GameObject Ingamecontrols;
    public GameObject Missionobj;
    public GameObject Checkpointobj;
    public GameObject Glasseffectimage;
    public GameObject Camerahelpobj;
    public GameObject Tiltcontrolbutton;
    public GameObject Arrowcontrolbutton;
    /// <summary>
    /// Static, so the choice survives scene reloads; Start uses it to pick which control set to
    /// show.
    /// </summary>
    public static bool IsTilt = true;
    public GameObject Multiplayerset;
    public GameObject Playericon;
    public GameObject AIplayericon;

    public Image Resumeimage;
    public GameObject Tiltcontrols;
    public GameObject Arrowkeycontrols;

    public Missiondata[] Allmissions;
    public float Missiontimervalue;
    public int Coinstarget;
    public int Collectedcoincount;
    public float Distancetarget;
    public int Overtakevehicletarget;
    public int Overtakenvehiclecount;
    public int OvertakeHeavyvehilcecount;
    public int Stuntstarget;
    public int Performedstunts;
    /// <summary>
    /// Static index into Allmissions, set before the scene loads; it must be within range or
    /// StartMission throws.
    /// </summary>
    public static int Missionnumber;

    public Text Missiontimertext;
    public Text MissionText;
    public Text Experttext;
    public GameObject Experttextobj;

    /// <summary>
    /// Starting value of the mission timer, recorded at the end of StartMission.
    /// </summary>
    float initialtimervalue;

    public bool Missioncompletednow;

    public Gamecontrol _playerref;

    public Color Nightcolor;
    public Color Nightfogcolor;
    public Color Directionlightcolor;
    public Material Nightskybox;
    public Light Directionlightref;

    public AudioSource Playbgaudiosource;
    public AudioClip[] Allclips;

    /// <summary>
    /// While true, Resumegamenow restarts the mission timer with 60 seconds.
    /// </summary>
    public bool Timerstopped;

    public string[] Exclamatorytexts = { "EXCELLENT!", "AWESOME!", "AWESTRUCK!", "SUPERB!", "GIGATIC!" };

    /// <summary>
    /// Counts every Start of this scene in the session and is passed to AdManager as the in-game
    /// and results count.
    /// </summary>
    public static int Nooftimesintogame;

    public int Playerpostion;
    public int Multiplayerrewardvalue;
    public Text Multiplayertext;
    public GameObject Multiplayertextobj;

    public GameObject Unlockallchallengesbtn;
    public GameObject Unlockallbikebtn;

    public GameObject YouLossObj;
    public GameObject ResultsTitle;

    public int TotalBasicEnemiesKilled;
    public int TotalMainEnemiesKilled;
    public int TotalTrafficKilledCount;

    public int BasicEnemyKillTarget;
    public int MainEnemyKillTarget;

    public GameObject Missiontimerobj;
    public GameObject MissionBasicEnemyObj;
    public GameObject MissionMainEnemyObj;
    public GameObject MissionTimerDummy;
    public Text MissionBasicEnemyTxt;
    public Text MissionMainEnemeyTxt;

    public GameObject TargetMainCar;
    public GameObject TargetBasicCar;
    public Sprite[] TargetMainCars;
    public Text RetryRNextBtn;

    public GameObject HelpObj;

    /// <summary>
    /// Minutes and seconds split from Missiontimervalue for the timer text.
    /// </summary>
    float Min;
    float Sec;
    public GameObject Countdownset;
    public Image Countdownimg;
    public Sprite Count3;
    public Sprite Count2;
    public Sprite Count1;
    public Sprite Countgo;
    Vector3 playerpos;
    Vector3 AIplayerpos;
    /// <summary>
    /// A whole number from 800 to 2399, since Random.Range excludes its int maximum; it sets both
    /// the checkpoint distance and the scale of the progress icons.
    /// </summary>
    public int Multiplayertargetdistance;
    int countdownvalue = 3;
    /// <summary>
    /// Seconds left on the resume page; FixedUpdate drains it and it is reset to 5 each time the
    /// page opens or times out.
    /// </summary>
    float resettimervalue = 5;

    /// <summary>
    /// Per-mission settings; the order of the Missiontype values matches the numbers 0 to 3 that
    /// StartMission stores in the int Missiontype field.
    /// </summary>
    [System.Serializable]
    public class Missiondata
    {
        public enum Missiontype
        {
            DestroyBasic,
            DestoryMain,
            Survive,
            BasicInTime
        }
        public float Missiontime;
        public int EnemyBasicTargetValue;
        public int EnemyMainTargetValue;
        public int Missionrewardvalue;
        public Missiontype Currentmissintype;
    }

    /// <summary>
    /// Stays -1 outside mission mode; Showmissiontimer and the rewarded video check for 2 and 3.
    /// </summary>
    public int Missiontype = -1;

    /// <summary>
    /// Starts as a failure; within this class only ShowmissionFinished clears it, and a resume-page
    /// timeout sets it again.
    /// </summary>
    public bool Challengefailed = true;

    /// <summary>
    /// Static toggle, so endless-mode results alternate between the two unlock buttons across runs.
    /// </summary>
    public static bool Showcars = false;
    private void Awake()
    {
        Obj = this;
        TotalBasicEnemiesKilled = 0;
        TotalMainEnemiesKilled = 0;
        TotalTrafficKilledCount = 0;
        Multiplayertargetdistance = Random.Range(800, 2400);
    }

    void Start()
    {
        Missiontimerobj.SetActive(false);
        MissionBasicEnemyObj.SetActive(false);
        MissionMainEnemyObj.SetActive(false);
        StartCoroutine(Countdown());
        if (Gamecontrol.Obj)
        {
            _playerref = Gamecontrol.Obj;
        }
        if (Menupage.Nightmode)
        {
            RenderSettings.ambientLight = Nightcolor;
            RenderSettings.skybox = Nightskybox;
            RenderSettings.fogColor = Nightfogcolor;
            Directionlightref.color = Directionlightcolor;
        }
        if (Menupage.Missionmode)
        {
            Debug.Log("--------- UI Control IsMission Mode");
            // Delayed so that by then every object present at scene load has run Start, including
            // the enemy generator that StartMission reads.
            Invoke("StartMission", 1f);
        }
        else
        {
            Debug.Log("--------- UI Control IsEndless Mode");
        }
        // Looping game music at low volume; Showresultspage later swaps in Allclips[1] without
        // looping.
        Playbgaudiosource.clip = Allclips[0];
        Playbgaudiosource.loop = true;
        Playbgaudiosource.Play();
        Playbgaudiosource.volume = 0.25f;
        Loadingset.SetActive(false);

        Multiplayerset.SetActive(false);
        Ingamecontrols.SetActive(false);

        // Only the chosen set and the button for switching to the other set are switched on; the
        // other pair keeps its scene state.
        if (IsTilt)
        {
            Tiltcontrols.SetActive(true);
            Arrowcontrolbutton.SetActive(true);
        }
        else
        {
            Arrowkeycontrols.SetActive(true);
            Tiltcontrolbutton.SetActive(true);
        }
        //-----------------------------Help Camera controls------------------------//

        if (!PlayerPrefs.HasKey("Camhelp"))
        {
            if (!Menupage.IsMultiplayer)
            {
                Camerahelpobj.SetActive(true);
            }
        }


        Nooftimesintogame++;

        if (Menupage.IsMultiplayer)
        {
            Multiplayerset.SetActive(true);
            // Re-drawn for the race; the reward is 200, 300, 400 or 500, from Random.Range(2, 6)
            // times 100.
            Multiplayertargetdistance = Random.Range(800, 2400);
            Multiplayerrewardvalue = Random.Range(2, 6) * 100;
            Checkpointobj = Instantiate(Resources.Load("MultiplayerCheckpoint")) as GameObject;
            Checkpointobj.SetActive(true);
            Vector3 v = Checkpointobj.transform.position;
            // The checkpoint sits four times the target distance ahead of the player in z, for
            // example 4000 units for a target of 1000.
            v.z = _playerref.transform.position.z + Multiplayertargetdistance * 4;
            Checkpointobj.transform.position = v;
            Debug.Log("Multiplayeridistance :: " + Multiplayertargetdistance);
            Missionobj.SetActive(true);
            MissionText.text = "REACH CHECK POINT!";
        }

        Multiplayertextobj.SetActive(false);
        Unlockallbikebtn.SetActive(false);
        Unlockallchallengesbtn.SetActive(false);

        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.InGame, Nooftimesintogame, 0);
        }
    }

    /// <summary>
    /// Sets the visible targets, text and Missiontype for the current mission's type. The two timed
    /// types start Showmissiontimer after 6 s and then once a second. At the end Gamecontrol checks
    /// the mission straight away.
    /// </summary>
    public void StartMission()
    {
        Debug.LogError("------------ Start Mission mission number=" + Missionnumber);
        Missiontimervalue = Allmissions[Missionnumber].Missiontime;

        TargetMainCar.SetActive(false);
        TargetBasicCar.SetActive(false);

        if (Allmissions[Missionnumber].Currentmissintype == Missiondata.Missiontype.DestroyBasic)
        {
            Debug.Log("---- start mission destroy basic");
            TargetBasicCar.SetActive(true);
            MissionBasicEnemyObj.SetActive(true);
            BasicEnemyKillTarget = Allmissions[Missionnumber].EnemyBasicTargetValue;
            MissionText.text = "Destroy " + BasicEnemyKillTarget + " Enemies";
            Missiontype = 0;
            Debug.Log("----- settomg mission text");
            MissionBasicEnemyTxt.text = TotalBasicEnemiesKilled + "/" + BasicEnemyKillTarget;
        }

        else if (Allmissions[Missionnumber].Currentmissintype == Missiondata.Missiontype.DestoryMain)
        {
            Debug.Log("---- start mission destroy main");
            TargetMainCar.SetActive(true);
            TargetMainCar.GetComponent<Image>().sprite = TargetMainCars[0];
            // The sprite is overwritten by the enemy index from CreateAIplayer; index 8 is worded
            // as a police car and 9 as a petrol tank below.
            TargetMainCar.GetComponent<Image>().sprite = TargetMainCars[CreateAIplayer.Instance.EnemyGenerateList[Missionnumber].EnemyIndexForUI];
            MissionMainEnemyObj.SetActive(true);
            MainEnemyKillTarget = Allmissions[Missionnumber].EnemyMainTargetValue;
            // A target of exactly 1 gets the singular noun; any other value gets the plural.
            if (MainEnemyKillTarget == 1)
            {

                if (CreateAIplayer.Instance.EnemyGenerateList[Missionnumber].EnemyIndexForUI == 8)
                {
                    MissionText.text = "Destory " + MainEnemyKillTarget + " Police Car";
                }
                else if (CreateAIplayer.Instance.EnemyGenerateList[Missionnumber].EnemyIndexForUI == 9)
                {
                    MissionText.text = "Destory " + MainEnemyKillTarget + " Petrol Tank";
                }
                else
                {
                    MissionText.text = "Destory " + MainEnemyKillTarget + " Enemy";
                }

            }
            else
            {

                if (CreateAIplayer.Instance.EnemyGenerateList[Missionnumber].EnemyIndexForUI == 8)
                {
                    MissionText.text = "Destory " + MainEnemyKillTarget + " Police Cars";
                }
                else if (CreateAIplayer.Instance.EnemyGenerateList[Missionnumber].EnemyIndexForUI == 9)
                {
                    MissionText.text = "Destory " + MainEnemyKillTarget + " Petrol Tanks";
                }
                else
                {
                    MissionText.text = "Destory " + MainEnemyKillTarget + " Enemies";
                }
            }
            Missiontype = 1;
            MissionMainEnemeyTxt.text = TotalMainEnemiesKilled + "/" + MainEnemyKillTarget;
        }


        else if (Allmissions[Missionnumber].Currentmissintype == Missiondata.Missiontype.Survive)
        {
            Debug.Log("---- start mission survive");
            Missiontimerobj.SetActive(true);
            // The main-enemy counter stays hidden in this mode, so the timer takes its place.
            Missiontimerobj.transform.localPosition = MissionMainEnemyObj.transform.localPosition;
            MissionText.text = "Survive for " + Missiontimervalue + " Seconds";
            Missiontype = 2;
            InvokeRepeating("Showmissiontimer", 6, 1);
        }
        else if (Allmissions[Missionnumber].Currentmissintype == Missiondata.Missiontype.BasicInTime)
        {
            Debug.LogError("------- startMission Basic in time");
            Missiontimerobj.SetActive(true);
            // The basic-enemy counter is visible here, so the timer moves to a separate dummy
            // position.
            Missiontimerobj.transform.localPosition = MissionTimerDummy.transform.localPosition;
            TargetBasicCar.SetActive(true);
            MissionBasicEnemyObj.SetActive(true);
            BasicEnemyKillTarget = Allmissions[Missionnumber].EnemyBasicTargetValue;
            MissionText.text = "Destroy " + BasicEnemyKillTarget + " Enemies in " + Missiontimervalue + " Seconds";
            Missiontype = 3;
            InvokeRepeating("Showmissiontimer", 6, 1);
        }

        initialtimervalue = Missiontimervalue;
        Missionobj.SetActive(true);

        Gamecontrol.Obj.CheckMissionFinish();
    }

    /// <summary>
    /// Counts down by one second per call, e.g. 75 becomes 74, shown as "1:14". At zero or below
    /// the text keeps its last value and the expiry branch runs.
    /// </summary>
    void Showmissiontimer()
    {
        Missiontimervalue -= 1;
        if (Missiontimervalue > 0)
        {
            Min = Mathf.FloorToInt(Missiontimervalue / 60);
            Sec = Mathf.FloorToInt(Missiontimervalue - (Min * 60));
            Missiontimershowtext.text = string.Format("{0:0}:{1:00}", Min, Sec);
        }
        if (Missiontimervalue <= 0)
        {
            // Surviving to zero is the success case: the player becomes uncrashable, the shield
            // shows, and Missionfinished guards the finish so it runs once.
            if (Missiontype == 2)
            {
                _playerref.Dontcrashnow = true;
                _playerref.Shieldobj.SetActive(true);
                if (!_playerref.Missionfinished)
                {
                    Invoke("ShowmissionFinished", 0f);
                    _playerref.Missionfinished = true;
                }

            }
            else if (Missiontype == 3)
            {
                Debug.LogError("---- calling resume page");
                Gamecontrol.Obj.StopGameNShowResume();
                CancelInvoke("Showmissiontimer");

            }
        }
    }
    /// <summary>
    /// Switches on the tilt controls plus the button that switches to arrows, and stores the choice
    /// in IsTilt for the next Start.
    /// </summary>
    public void Showarrowcontrol()
    {
        Arrowcontrolbutton.SetActive(true);
        Tiltcontrolbutton.SetActive(false);
        Tiltcontrols.SetActive(true);
        Arrowkeycontrols.SetActive(false);
        IsTilt = true;
    }
    /// <summary>
    /// The reverse of Showarrowcontrol: arrow keys on, the tilt button shown, IsTilt false.
    /// </summary>
    public void ShowTitlcontrol()
    {
        Arrowcontrolbutton.SetActive(false);
        Tiltcontrolbutton.SetActive(true);
        Tiltcontrols.SetActive(false);
        Arrowkeycontrols.SetActive(true);
        IsTilt = false;
    }
    void ShowMissionObjOnComplete()
    {
        Missionobj.SetActive(true);
    }
    /// <summary>
    /// Stops the timer and shows the completion text after 1.5 s. The game stops at 3 s and the
    /// results open at 4 s, where Challengefailed being false picks the success layout.
    /// </summary>
    public void ShowmissionFinished()
    {
        if (!Missioncompletednow)
        {

            Missioncompletednow = true;
        }

        CancelInvoke("Showmissiontimer");
        MissionText.text = "MISSION COMPLETED!";
        Invoke("ShowMissionObjOnComplete", 1.5f);

        Missiontimerobj.SetActive(false);

        _playerref.Invoke("Stopgamenow", 3f);
        Invoke("Showresultspage", 4f);
        Challengefailed = false;
        // Only a mission at the unlock frontier pays out. With 3 unlocked, mission 2 gives 3 >= 3,
        // so 4 are unlocked and the reward joins the coins that the results page banks; replaying
        // mission 0 gives 1 >= 3, so nothing is added.
        if ((Missionnumber + 1) >= PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked))
        {
            PlayerPrefs.SetInt(Upgradepage.Totalchallengesunlocked, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked) + 1);
            Gamecontrol.Collectedcoins = Gamecontrol.Collectedcoins + Allmissions[Missionnumber].Missionrewardvalue;
        }
    }

    /// <summary>
    /// Ends a race after half a second. The result reads "YOU LOSE!" unless Challengefailed was
    /// cleared, in which case the reward is added to the collected coins first.
    /// </summary>
    public void ShowmultiplayerLevelfinished()
    {
        if (!Missioncompletednow)
        {
            Missioncompletednow = true;
        }


        MissionText.text = "CHALLENGE COMPLETED!";
        Missionobj.SetActive(true);
        Missiontimerobj.SetActive(false);
        _playerref.Invoke("Stopgamenow", 0.5f);
        Invoke("Showresultspage", 0.5f);
        Multiplayertext.gameObject.SetActive(true);
        Multiplayertextobj.SetActive(true);
        Multiplayertext.text = "YOU LOSE!";

        if (!Challengefailed)
        {
            Gamecontrol.Collectedcoins += Multiplayerrewardvalue;
            Multiplayertext.text = "YOU WON!";
        }
        // Shows the cash before the results page banks this run's coins; Showresultspage rewrites
        // it 0.5 s later.
        Totalcoins.text = Upgradepage.CheckCash().ToString();
    }

    /// <summary>
    /// Shows 3, 2, 1 and GO one second apart after a first second, then enables the controls 5 s
    /// after the start. Resumegamenow reuses it, which is why Gamecontrol resumes after 5 s.
    /// </summary>
    IEnumerator Countdown()
    {
        yield return new WaitForSeconds(1f);
        Countdownset.SetActive(true);
        Countdownimg.sprite = Count3;
        yield return new WaitForSeconds(1f);
        Countdownimg.sprite = Count2;
        yield return new WaitForSeconds(1f);
        Countdownimg.sprite = Count1;
        yield return new WaitForSeconds(1f);
        Countdownimg.sprite = Countgo;
        yield return new WaitForSeconds(1f);
        Ingamecontrols.SetActive(true);
    }
    //Multiplayer work
    void LateUpdate()
    {
        if (Menupage.IsMultiplayer)
        {
            playerpos = Playericon.transform.localPosition;
            playerpos.x = Gamecontrol.Travelleddistance * (400f / Multiplayertargetdistance);
            Playericon.transform.localPosition = playerpos;

            AIplayerpos = AIplayericon.transform.localPosition;
            AIplayerpos.x = AIcontrol.Travelleddistance * (400f / Multiplayertargetdistance);
            AIplayericon.transform.localPosition = AIplayerpos;
        }
    }
    //Multiplayer work  end

    void FixedUpdate()
    {
        // Time.deltaTime gives the fixed step inside FixedUpdate. The fill drops from 1 to 0 over
        // 5 s, and at zero the run counts as failed and the results open.
        if (Gamecontrol.Gamestopnow)
        {
            if (Resumpageset.activeSelf)
            {
                resettimervalue -= Time.deltaTime;
                Resumeimage.fillAmount = resettimervalue / 5;
                if (resettimervalue <= 0)
                {
                    Resumpageset.SetActive(false);
                    Challengefailed = true;
                    Showresultspage();
                    resettimervalue = 5;
                }
            }
        }
    }

    public void Showcollectedcoins()
    {
        Ingamecollectedcoins.text = Gamecontrol.Collectedcoins.ToString();
    }
    /// <summary>
    /// A time scale of 0 also halts FixedUpdate's resume timer and every WaitForSeconds until
    /// Hidepauseset restores 1.
    /// </summary>
    public void Showpauseset()
    {
        Pauseset.SetActive(true);
        Time.timeScale = 0;
    }
    public void Showmoregamesfunc()
    {
        AdManager.instance.ShowMoreGames();
    }
    public void Hidepauseset()
    {
        Pauseset.SetActive(false);
        Time.timeScale = 1;
    }
    public void Homeclicked()
    {
        // Stops play and the mission timer so neither can trigger a finish or resume page once the
        // results are showing.
        _playerref.Stopgamenow();
        CancelInvoke("Showmissiontimer");
        // A finish's pending results call is dropped, so the coins are banked once.
        CancelInvoke("Showresultspage");
        Hidepauseset();
        Resumpageset.SetActive(false);
        Showresultspage();
    }
    /// <summary>
    /// A watched video resumes the run; a timed kill mission also gets 20 fresh seconds on a
    /// restarted timer.
    /// </summary>
    public void watchvideobuttonclicked()
    {
        if (AdManager.instance)
        {
            AdManager.instance.ShowRewardVideoWithCallback(result => {
                if (result)
                {
                    Resumegamenow();
                    if (Menupage.Missionmode)
                    {
                        if (Missiontype == 3)
                        {
                            Timerstopped = false;
                            Missiontimervalue = 20;
                            InvokeRepeating("Showmissiontimer", 6, 1);
                        }
                    }
                }
            }
            );
        }
    }

    public void watchvideoRewardclicked()
    {
        if (AdManager.instance)
        {
            AdManager.instance.ShowRewardVideoWithCallback(result => {
                if (result)
                {
                    // A finished video adds a flat 1000 to the saved cash and refreshes the shown
                    // total.
                    Upgradepage.Addcash(1000);
                    Totalcoins.text = Upgradepage.CheckCash().ToString();
                }
            }
            );
        }
    }

    public void Resumegamenow()
    {
        Resumpageset.SetActive(false);
        // Gamecontrol resumes after 5 s, the same moment the restarted countdown re-enables the
        // controls.
        Gamecontrol.Obj.Invoke("Resumegamenow", 5);
        StartCoroutine(Countdown());
        Introtext.text = " ";
        Introtext.gameObject.SetActive(true);
        if (Timerstopped)
        {
            Timerstopped = false;
            Missiontimervalue = 60;
            InvokeRepeating("Showmissiontimer", 6, 1);

        }
    }
    /// <summary>
    /// Opens the five-second second-chance window that FixedUpdate counts down.
    /// </summary>
    public void Showresumepage()
    {
        Debug.Log("----- ShowResume page");
        Glasseffectimage.SetActive(false);
        Ingamecontrols.SetActive(true);
        Resumpageset.SetActive(true);
        resettimervalue = 5;

        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.PreLF, 1, 0);
        }
    }
    /// <summary>
    /// Picks the win or lose layout, then adds Gamecontrol.Collectedcoins to the saved cash. A
    /// second call would add the same coins again. Mission mode shows a lose banner or the
    /// next-challenge label; endless mode always reads "TRY AGAIN" and alternates the unlock
    /// button.
    /// </summary>
    public void Showresultspage()
    {
        if (Menupage.Missionmode)
        {
            if (Challengefailed)
            {
                Multiplayertextobj.SetActive(false);
                YouLossObj.SetActive(true);
                RetryRNextBtn.text = "TRY AGAIN";
                Unlockallchallengesbtn.SetActive(true);
            }
            else
            {
                Multiplayertextobj.SetActive(true);
                YouLossObj.SetActive(false);
                RetryRNextBtn.text = "NEXT CHALLENGE";
                Unlockallbikebtn.SetActive(true);
            }
        }
        else
        {
            Multiplayertextobj.SetActive(true);
            YouLossObj.SetActive(false);
            RetryRNextBtn.text = "TRY AGAIN";
            if (!Showcars)
            {
                Unlockallchallengesbtn.SetActive(true);
                Showcars = true;
            }
            else
            {
                Unlockallbikebtn.SetActive(true);
                Showcars = false;
            }
        }
        Ingamecontrols.SetActive(false);
        Levelcompleteset.SetActive(true);
        Collectedcoins.text = Gamecontrol.Collectedcoins.ToString();
        Travelleddistance.text = Mathf.CeilToInt(Gamecontrol.Travelleddistance).ToString();
        // Shows the basic and main enemy kills added together.
        Overtakecounttext.text = (TotalBasicEnemiesKilled + TotalMainEnemiesKilled) + "";
        Upgradepage.Addcash(Gamecontrol.Collectedcoins);

        Totalcoins.text = Upgradepage.CheckCash().ToString();

        Playbgaudiosource.clip = Allclips[1];
        Playbgaudiosource.loop = false;
        Playbgaudiosource.Play();
        Playbgaudiosource.volume = 0.5f;

        // Silences the engine and AI traffic so that only the results music plays.
        _playerref.Bikesound.Stop();
        if (AIvehilcecontrol.Obj)
        {
            AIvehilcecontrol.Obj.MuteallvehiclesSound();
        }

        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.LC, Nooftimesintogame, Mathf.CeilToInt(Gamecontrol.Travelleddistance));
        }
    }

    /// <summary>
    /// The static game state outlives the scene, so it is cleared before the menu loads;
    /// Hidepauseset also restores the time scale to 1.
    /// </summary>
    public void Nextbuttonclicked()
    {
        Gamecontrol.Gamestopnow = false;
        Gamecontrol.Collectedcoins = 0;
        Gamecontrol.Travelleddistance = 0;
        Hidepauseset();
        Resumpageset.SetActive(false);
        Levelcompleteset.SetActive(false);
        Loadingset.SetActive(true);
        SceneManager.LoadScene("Menu");
    }

    // Controls
    public void BoosterClicked()
    {
        Gamecontrol.Boosterclicked = true;
    }

    /// <summary>
    /// Turns on the lean flag and zeroes the analog steer input so the two do not combine.
    /// </summary>
    public void Leftmove()
    {
        Gamecontrol.Leftlean = true;
        Gamecontrol.Steerinput = 0;
    }

    public void Rightmove()
    {
        Gamecontrol.Rightlean = true;
        Gamecontrol.Steerinput = 0;
    }

    public void Accelnow()
    {
        Gamecontrol.Accel = true;
    }

    public void Deaccel()
    {
        Gamecontrol.Deaccel = true;
    }

    /// <summary>
    /// Releasing a control clears both leans but leaves acceleration on.
    /// </summary>
    public void Idlenow()
    {
        Gamecontrol.Leftlean = false;
        Gamecontrol.Rightlean = false;
        Gamecontrol.Accel = true;
    }

    /// <summary>
    /// Accel ends as true because of the last assignment, so only the brake and booster flags
    /// really stay cleared.
    /// </summary>
    public void Disablebooster()
    {
        Gamecontrol.Accel = false;
        Gamecontrol.Deaccel = false;
        Gamecontrol.Boosterclicked = false;
        Gamecontrol.Accel = true;
    }

    /// <summary>
    /// Uses the first inactive text in the pool, so nothing shows while all are active. Scores
    /// above 6 also show a random exclamation.
    /// </summary>
    public void ShowScoretext(int score)
    {
        for (int i = 0; i < Scoretexts.Length; i++)
        {
            if (!Scoretexts[i].gameObject.activeSelf)
            {
                Scoretexts[i].gameObject.SetActive(true);
                Scoretexts[i].text = "+" + score;
                break;
            }
        }
        if (score > 6)
        {
            Experttext.text = Exclamatorytexts[Random.Range(0, Exclamatorytexts.Length)];
            Experttextobj.SetActive(true);
        }
    }

    //Turret fire buttons
    public void FireDown()
    {
        Gamecontrol.Obj.PlayerTurretControllerRef.FireDown();
    }

    public void FireUp()
    {
        Gamecontrol.Obj.PlayerTurretControllerRef.FireUp();
    }

    /// <summary>
    /// Kills only advance the run in mission mode, where Gamecontrol re-checks the mission targets.
    /// </summary>
    public void SetKilledCount()
    {
        if (Menupage.Missionmode)
        {
            Gamecontrol.Obj.CheckMissionFinish();
        }
    }

    public void ShowHelp()
    {
        HelpObj.SetActive(true);
    }

    /// <summary>
    /// The game only starts once the help is dismissed.
    /// </summary>
    public void HelpOkClik()
    {
        HelpObj.SetActive(false);
        Gamecontrol.Obj.Startnow();
    }
}
