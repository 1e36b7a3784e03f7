/*
 * Runs a round-based match. Awake reads the saved player and level, plays a four-second cutscene,
 * shows the level's score target and then calls selectattcak, which starts every round. In a
 * round, the player and enemies are held at their start, a "Round N" banner shows and then the
 * walk button appears. Walking and playerscript's trigger handling then bring up the punch and
 * goal buttons. A point or an expired timer leads through changeattack to the next round. Update
 * drives these states through the attacke, escap and time flags, and levelcomplete compares both
 * scores with the level target every frame.
 */
using System.Collections;
using System.Collections.Generic;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Utility
{
    public class mainGamebutton : MonoBehaviour
    {

        [Header("LEVEL SELECTION")]
        [SerializeField] GameObject[] Level;
        /// <summary>
        /// 1-based level number read from PlayerPrefs. The Level array, the objective text and the
        /// targets in levelcomplete are all chosen by it.
        /// </summary>
        [SerializeField] int CurrentLevel;

        public GameObject attack;
        [Header("Player SELECTION")]

        public GameObject Player;
        public GameObject Playercamera;
        public int playerSelected;
        public GameObject[] Hand;
        public playerscript target;
        public List<GameObject> playersList = new List<GameObject>();


        [Header("Main game")]
        public Button walk;
        public Button punch;
        public Button goal;
        /// <summary>
        /// Index into goallist of the goal button now shown. It is picked at random in each round
        /// and again on every press of the goal button.
        /// </summary>
        public int goalselected;
        /// <summary>
        /// Animation index that punc gives the player; selectattcak picks 4 or 5.
        /// </summary>
        public int punchselected;
        /// <summary>
        /// While true, Update pauses the player's spline every frame. It is set when the goal
        /// button is released and cleared when the button is pressed, when a round starts and on
        /// timeout.
        /// </summary>
        public bool escap;
        public Text enemyscore;
        public Text ourscore;
        /// <summary>
        /// Turns on the countdown in Update. playerscript sets it on the timestart trigger, and it
        /// is cleared when the time reaches zero.
        /// </summary>
        public bool time;
        public bool trigger;
        public int open;
        public List<Button> goallist = new List<Button>();
        public List<GameObject> enemy = new List<GameObject>();
        /// <summary>
        /// While true, Update holds the player and the enemies at the start of the round.
        /// selectattcak sets it and walker clears it.
        /// </summary>
        public bool attacke;
        public bool isshotting;
        public GameObject[] cube1;
        public GameObject starup;
        public Text starttext;
        /// <summary>
        /// Round number shown in the banner. It starts at 1 and goes up with every point scored by
        /// either side, so the round after the first point shows "Round 2".
        /// </summary>
        public int startint;
        public GameObject cuTSCENE;
        /// <summary>
        /// Song index last sent to MusicManager: 1 during rounds, 2 after an enemy point and 3 once
        /// the timer starts. MainGameUIManager reads it to restore the music after a pause or on
        /// replay.
        /// </summary>
        public int song;
        public GameObject adedo;
        public GameObject gameobj;

        [SerializeField] Text TimerText;
        public float LevelTime;
        public float PLAYERSCORE;
        public float ENEMYSCORE;

        private bool GameInProcess = true;
        /// <summary>
        /// The saved "CurrentCurrentLevel" value must be from 1 to Level.Length, because it is used
        /// as CurrentLevel - 1 into Level. The saved playerSelected picks the player from
        /// playersList here and the hand collider in HANDON.
        /// </summary>
        void Awake()
        {

            GameObject.Find("MusicManager").GetComponent<MusicManager>().currentSong = 1;
            song = 1;
            GameObject.Find("MusicManager").GetComponent<MusicManager>().changeMusic11();
            GameObject.Find("MusicManager").GetComponent<AudioSource>().volume = 0.2f;

            playerSelected = PlayerPrefs.GetInt("playerSelected");

            CurrentLevel = PlayerPrefs.GetInt("CurrentCurrentLevel");
            Level[CurrentLevel - 1].SetActive(true);
            startint = 1;
            LevelTime = PlayerPrefs.GetFloat("Level" + CurrentLevel + "Time");

            Player = playersList[playerSelected];
            target = Player.GetComponent<playerscript>();
            Player.SetActive(true);
            StartCoroutine(CUT());
        }
        /// <summary>
        /// Runs once from Awake. After the four-second cutscene it shows the gameplay camera and
        /// then the objective popup.
        /// </summary>
        private IEnumerator CUT()
        {
            yield return new WaitForSeconds(4.00f);
            cuTSCENE.SetActive(false);


            adedo.SetActive(true);
            Playercamera.SetActive(true);
            StartCoroutine(showObjective());
        }
        /// <summary>
        /// The score named in the popup is the same target that levelcomplete checks: 2 for levels
        /// 1–2, 3 for 3–4, 4 for 5–8, 5 for 9–10, 6 for 11–14 and 7 for 15–18. Any other level
        /// leaves the message text unchanged.
        /// </summary>
        private IEnumerator showObjective()
        {
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().display();

            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Objective";
            if (CurrentLevel == 1 || CurrentLevel == 2)
            {
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "Score 2 points before the Enemy does and watch out for time limit";
            }
            else if (CurrentLevel == 3 || CurrentLevel == 4)
            {
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "Score 3 points before the Enemy does and watch out for time limit";
            }
            else if (CurrentLevel == 5 || CurrentLevel == 6 || CurrentLevel == 7 || CurrentLevel == 8)
            {
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "Score 4 points before the Enemy does and watch out for time limit";
            }
            else if (CurrentLevel == 9 || CurrentLevel == 10)
            {
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "Score 5 points before the Enemy does and watch out for time limit";
            }
            else if (CurrentLevel == 11 || CurrentLevel == 12 || CurrentLevel == 13 || CurrentLevel == 14)
            {
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "Score 6 points before the Enemy does and watch out for time limit";
            }
            else if (CurrentLevel == 15 || CurrentLevel == 16 || CurrentLevel == 17 || CurrentLevel == 18)
            {
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "Score 7 points before the Enemy does and watch out for time limit";
            }
            yield return new WaitForSeconds(3.0f);
            gameobj.SetActive(true);

            // The first round starts three seconds after the popup. selectattcak uses attack as it
            // stands at that moment, and only after that is attack pointed at the current level's
            // object.
            selectattcak();
            attack = Level[CurrentLevel - 1].gameObject;

        }

        // Use this for initialization
        void Start()
        {



        }


        // Update is called once per frame
        void Update()
        {
            // setting the start animation
            if (attacke)
            {
                // On each frame of the round start, walkers puts the player back at its starting
                // position with its spline paused, and the punch and goal buttons stay hidden.
                escap = false;
                target.walkers();
                if (goal.gameObject.activeSelf)
                {
                    goal.gameObject.SetActive(false);
                }
                if (punch.gameObject.activeSelf)
                {
                    punch.gameObject.SetActive(false);
                }
                // Enemies are gathered by tag only while the list is empty, so the first gathering
                // is kept for later rounds. The four calls below need at least four of them.
                if (enemy.Count == 0)
                {
                    foreach (var enemyObject in GameObject.FindGameObjectsWithTag("enemy"))
                    {
                        enemy.Add(enemyObject);
                    }
                }
                // setting the enemie's animation
                enemy[0].GetComponent<AISCRIPT>().enemies();
                enemy[1].GetComponent<AISCRIPT>().enemies();
                enemy[2].GetComponent<AISCRIPT>().enemies();
                enemy[3].GetComponent<AISCRIPT>().enemies();
            }
            // Repeated every frame while escap holds, so the player stays stopped until the goal
            // button is pressed again.
            if (escap)
            {
                Player.GetComponent<splineMove>().Pause(0f);

            }
            if (time)
            {
                TimeManagement();
            }
            // Checked every frame, so the win or fail scene starts loading as soon as either score
            // reaches the level's target.
            levelcomplete();
        }


        public void OnPointerDown()
        {
            isshotting = true;
            // Holding the goal button clears escap, resumes the run and moves the goal button to a
            // new random slot.
            escap = false;
            esca();

        }
        /// <summary>
        /// Releasing the goal button sets escap, which makes Update stop the player.
        /// </summary>
        public void OnPointerUP()
        {
            isshotting = false;
            escap = true;


        }
        /// <summary>
        /// Bound to the walk button by selectattcak. attacke is cleared first so that Update stops
        /// resetting the player each frame; otherwise the walk started by playerscript.walking
        /// would be undone. The four cube colliders are then switched on for the run.
        /// </summary>
        public void walker()
        {
            attacke = false;
            target.walking();
            walk.gameObject.SetActive(false);

            // Spline
            Player.GetComponent<splineMove>().Resume();

            cube1[0].gameObject.GetComponent<BoxCollider>().enabled = true;
            cube1[1].gameObject.GetComponent<BoxCollider>().enabled = true;
            cube1[2].gameObject.GetComponent<BoxCollider>().enabled = true;
            cube1[3].gameObject.GetComponent<BoxCollider>().enabled = true;

        }
        /// <summary>
        /// Called by playerscript when the player enters the sidestepswitch trigger.
        /// </summary>
        public void punchactive()
        {
            punch.gameObject.SetActive(true);
            // The handler is removed first, so repeated activations keep a single punc handler.
            punch.onClick.RemoveListener(punc);
            punch.onClick.AddListener(punc);
        }

        /// <summary>
        /// Stops the player in place and plays this round's punch animation. It then switches off
        /// the three path-switch triggers so that no other path change fires during the punch.
        /// </summary>
        public void punc()
        {
            punch.gameObject.SetActive(false);
            Player.GetComponent<splineMove>().Pause(0f);
            Player.GetComponent<splineMove>().lockPosition = DG.Tweening.AxisConstraint.X;
            target.y = punchselected;
            GameObject.FindGameObjectWithTag("stepswitch").GetComponent<BoxCollider>().enabled = false;
            GameObject.FindGameObjectWithTag("sidestepswitch").GetComponent<BoxCollider>().enabled = false;
            GameObject.FindGameObjectWithTag("sidestepopen").GetComponent<BoxCollider>().enabled = false;
        }
        /// <summary>
        /// Shows the goal button chosen at random in selectattcak.
        /// </summary>
        public void escapeactive()
        {

            goal = goallist[goalselected];
            goal.gameObject.SetActive(true);
        }
        /// <summary>
        /// Resumes the run and swaps the shown goal button for a random one. Random.Range with ints
        /// excludes its upper bound, so any index of goallist can come up, including the one just
        /// hidden.
        /// </summary>
        public void esca()
        {
            Player.GetComponent<splineMove>().Resume();
            goal.gameObject.SetActive(false);
            goalselected = UnityEngine.Random.Range(0, goallist.Count);
            goal = goallist[goalselected];
            goal.gameObject.SetActive(true);
        }
        //-------------------------------------------------------------------------timer-------------------------------//
        private void TimeManagement()
        {

            if (time)
            {
                // Counts down at 0.7 of real time. When the value reaches zero it is clamped to 0,
                // the countdown stops and score starts, so running out of time gives the enemy a
                // point.
                LevelTime -= 0.7f * Time.deltaTime;
                if (LevelTime <= 0)
                {
                    LevelTime = 0;
                    time = false;
                    if (LevelTime == 0)
                    {
                        time = false;
                        StartCoroutine(score());
                    }
                }

            }
            // Formatted as mm:ss, so 75.4 seconds left shows as 01:15.
            string min = Mathf.Floor(LevelTime / 60).ToString("00");
            string sec = Mathf.Floor(LevelTime % 60).ToString("00");

            TimerText.text = min + ":" + sec;
        }
        //-------------------------------------------------------------------------Scoring-------------------------------//
        private IEnumerator score()
        {
            // Hides both action buttons and clears escap, then shows the "Times Up" popup and
            // gives the point to the enemy 0.1 seconds later.
            if (punch.gameObject.activeSelf)
            {
                punch.gameObject.SetActive(false);
            }
            if (goal.gameObject.activeSelf)
            {
                goal.gameObject.SetActive(false);
            }
           
            escap = false;
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().display();
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text = "Sorry";
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text = "Times Up";
            yield return new WaitForSeconds(0.1f);
            scoreENEMY();
        }
        /// <summary>
        /// Player point: sets song 1, raises the score and the round number, and through
        /// changeattack starts the next round four seconds later.
        /// </summary>
        public void scoreADD()
        {
            song = 1;  
            GameObject.Find("MusicManager").GetComponent<MusicManager>().currentSong = 1;
            GameObject.Find("MusicManager").GetComponent<MusicManager>().changeMusic11();
            GameObject.Find("MusicManager").GetComponent<AudioSource>().volume = 0.2f;
            PLAYERSCORE++;
            startint++;
            ourscore.text = Mathf.Floor(PLAYERSCORE).ToString("00");
            StartCoroutine(changeattack());
        }


        /// <summary>
        /// Enemy point, also used on timeout. It sets song 2, stops the player, sets its animation
        /// index to 10, hides the walk button and starts the next round through changeattack.
        /// </summary>
        public void scoreENEMY()
        {
            song = 2;
            GameObject.Find("MusicManager").GetComponent<MusicManager>().currentSong = 2;
            GameObject.Find("MusicManager").GetComponent<MusicManager>().changeMusic11();
            GameObject.Find("MusicManager").GetComponent<AudioSource>().volume = 0.2f;
            ENEMYSCORE++;
            startint++;
            enemyscore.text = Mathf.Floor(ENEMYSCORE).ToString("00");
            Player.GetComponent<splineMove>().Pause(0f);
            Player.GetComponent<playerscript>().y = 10;
            walk.gameObject.SetActive(false);

            StartCoroutine(changeattack());
        }



        //-------------------------------------------------------------------------Attack-------------------------------//

        public void selectattcak()
        {
            // Starts a round. attacke makes Update hold the player and enemies at their start, and
            // the level object and the chosen player's hand collider are switched on. The round
            // banner then shows, the time limit is reloaded from PlayerPrefs, and new goal and
            // punch choices are made.
            attacke = true;
            GameObject.Find("MusicManager").GetComponent<MusicManager>().currentSong = 1;
            song = 1;
            GameObject.Find("MusicManager").GetComponent<MusicManager>().changeMusic11();
            GameObject.Find("MusicManager").GetComponent<AudioSource>().volume = 0.2f;
            
            escap = false;
            attack.gameObject.SetActive(true);
            HANDON();
            StartCoroutine(startext());
            // score time set as per level chosen
            LevelTime = PlayerPrefs.GetFloat("Level" + CurrentLevel + "Time");
            // Called once here so the reloaded limit shows at once instead of waiting for Update.
            TimeManagement();
            goalselected = UnityEngine.Random.Range(0, goallist.Count);
            // Int Random.Range excludes its upper bound, so this gives 4 or 5.
            punchselected = UnityEngine.Random.Range(4, 6);

            // Removed first, so walk keeps a single walker handler across rounds.
            walk.onClick.RemoveListener(walker);
            walk.onClick.AddListener(walker);
        }

        private IEnumerator falseattack()
        {
            yield return new WaitForSeconds(0.00001f);
            attacke = false;
        }
        private IEnumerator changeattack()
        {
            // The level object is shown at once, and the next round starts after four seconds of
            // scaled time.
            attack.gameObject.SetActive(true);
            yield return new WaitForSeconds(4.0f);
            selectattcak();
            escap = false;

        }


        //---------------------------------------------------------------------lvl fail lvl complete-------------------------------//
        public void levelcomplete()
        {
            // level 1
            if (CurrentLevel == 1)
            {
                // The scores only ever go up by exactly 1, so testing for equality with the target
                // catches the point that reaches it.
                if (ENEMYSCORE == 2)
                {
                    StartCoroutine(lvlfailed());
                }
                if (PLAYERSCORE == 2)
                {
                    StartCoroutine(lvlwin());
                }
            }
            // level 2
            if (CurrentLevel == 2)
            {
                if (ENEMYSCORE == 2)
                {
                    StartCoroutine(lvlfailed());
                }
                if (PLAYERSCORE == 2)
                {
                    StartCoroutine(lvlwin());
                }
            }
            // level 3
            if (CurrentLevel == 3)
            {
                if (ENEMYSCORE == 3)
                {
                    StartCoroutine(lvlfailed());
                }
                if (PLAYERSCORE == 3)
                {
                    StartCoroutine(lvlwin());
                }
            }
            // level 4
            if (CurrentLevel == 4)
            {
                if (ENEMYSCORE == 3)
                {
                    StartCoroutine(lvlfailed());
                }
                if (PLAYERSCORE == 3)
                {
                    StartCoroutine(lvlwin());
                }
            }
            // level 5
            if (CurrentLevel == 5)
            {
                if (ENEMYSCORE == 4)
                {
                    StartCoroutine(lvlfailed());
                }
                if (PLAYERSCORE == 4)
                {
                    StartCoroutine(lvlwin());
                }
            }
            // level 6
            if (CurrentLevel == 6)
            {
                if (ENEMYSCORE == 4)
                {
                    StartCoroutine(lvlfailed());
                }
                if (PLAYERSCORE == 4)
                {
                    StartCoroutine(lvlwin());
                }
            }
            // level 7
            if (CurrentLevel == 7)
            {
                if (ENEMYSCORE == 4)
                {
                    StartCoroutine(lvlfailed());
                }
                if (PLAYERSCORE == 4)
                {
                    StartCoroutine(lvlwin());
                }
            }
            // level 8
            if (CurrentLevel == 8)
            {
                if (ENEMYSCORE == 4)
                {
                    StartCoroutine(lvlfailed());
                }
                if (PLAYERSCORE == 4)
                {
                    StartCoroutine(lvlwin());
                }
            }
            // level 9
            if (CurrentLevel == 9)
            {
                if (ENEMYSCORE == 5)
                {
                    StartCoroutine(lvlfailed());
                }
                if (PLAYERSCORE == 5)
                {
                    StartCoroutine(lvlwin());
                }
            }
            // level 10
            if (CurrentLevel == 10)
            {
                if (ENEMYSCORE == 5)
                {
                    StartCoroutine(lvlfailed());
                }
                if (PLAYERSCORE == 5)
                {
                    StartCoroutine(lvlwin());
                }
            }
            // level 11
            if (CurrentLevel == 11)
            {
                if (ENEMYSCORE == 6)
                {
                    StartCoroutine(lvlfailed());
                }
                if (PLAYERSCORE == 6)
                {
                    StartCoroutine(lvlwin());
                }
            }
            // level 12
            if (CurrentLevel == 12)
            {
                if (ENEMYSCORE == 6)
                {
                    StartCoroutine(lvlfailed());
                }
                if (PLAYERSCORE == 6)
                {
                    StartCoroutine(lvlwin());
                }
            }
            // level 13
            if (CurrentLevel == 13)
            {
                if (ENEMYSCORE == 6)
                {
                    StartCoroutine(lvlfailed());
                }
                if (PLAYERSCORE == 6)
                {
                    StartCoroutine(lvlwin());
                }
            }
            // level 14
            if (CurrentLevel == 14)
            {
                if (ENEMYSCORE == 6)
                {
                    StartCoroutine(lvlfailed());
                }
                if (PLAYERSCORE == 6)
                {
                    StartCoroutine(lvlwin());
                }
            }
            // level 15
            if (CurrentLevel == 15)
            {
                if (ENEMYSCORE == 7)
                {
                    StartCoroutine(lvlfailed());
                }
                if (PLAYERSCORE == 7)
                {
                    StartCoroutine(lvlwin());
                }
            }
            // level 16
            if (CurrentLevel == 16)
            {
                if (ENEMYSCORE == 7)
                {
                    StartCoroutine(lvlfailed());
                }
                if (PLAYERSCORE == 7)
                {
                    StartCoroutine(lvlwin());
                }
            }
            // level 17
            if (CurrentLevel == 17)
            {
                if (ENEMYSCORE == 7)
                {
                    StartCoroutine(lvlfailed());
                }
                if (PLAYERSCORE == 7)
                {
                    StartCoroutine(lvlwin());
                }
            }
            // level 18
            if (CurrentLevel == 18)
            {
                if (ENEMYSCORE == 7)
                {
                    StartCoroutine(lvlfailed());
                }
                if (PLAYERSCORE == 7)
                {
                    StartCoroutine(lvlwin());
                }
            }
        }

        private IEnumerator lvlfailed()
        {
            // WaitForSeconds runs on scaled time, so a pause during these 3.5 seconds delays the
            // scene change.
            yield return new WaitForSeconds(3.5f);
            Initiate.Fade("LevelFailed", Color.black, 2.0f);

        }
        private IEnumerator lvlwin()
        {
            yield return new WaitForSeconds(3.5f);
            Initiate.Fade("levelComplete", Color.black, 2.0f);
        }


        private IEnumerator startext()
        {
            // Shows "Round N" for 1.5 seconds and then the walk button that walker is bound to.
            starup.SetActive(true);
            starttext.text = "Round " + startint;
            yield return new WaitForSeconds(1.5f);
            starup.SetActive(false);
            walk.gameObject.SetActive(true);
        }
        public void HANDON()
        {
            // Switches on the sphere collider of the Hand entry that matches playerSelected, for
            // values 0 to 3; any other value changes nothing.
            if (playerSelected == 0)
            {

                if (Hand[0].GetComponent<SphereCollider>().enabled == false)
                {
                    Hand[0].GetComponent<SphereCollider>().enabled = true;
                }
            }
            else if (playerSelected == 1)
            {
                if (Hand[1].GetComponent<SphereCollider>().enabled == false)
                {
                    Hand[1].GetComponent<SphereCollider>().enabled = true;
                }
            }
            else if (playerSelected == 2)
            {

                if (Hand[2].GetComponent<SphereCollider>().enabled == false)
                {
                    Hand[2].GetComponent<SphereCollider>().enabled = true;
                }
            }
            else if (playerSelected == 3)
            {
                if (Hand[3].GetComponent<SphereCollider>().enabled == false)
                {
                    Hand[3].GetComponent<SphereCollider>().enabled = true;
                }
            }
        }
    }
}
