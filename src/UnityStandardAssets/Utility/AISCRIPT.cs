/*
 * Drives one enemy through a sequence triggered by tags. While DEFEND is set it sways between two
 * clips, and while navmesh is set it chases the player with its NavMeshAgent. When the object
 * tagged hand touches it, this enemy becomes the hit one, its index goes to every enemy, the trip
 * collider is enabled and the player is sent along its walk path. Touching trip then enables
 * finish, and touching finish pauses the player, adds score and plays the closing clips. Clips are
 * chosen by index from animations, so at least eight clips are needed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;
using SWS;


namespace UnityStandardAssets.Utility
{
    public class AISCRIPT : MonoBehaviour
    {
        public Transform player;
        public bool ATTACK;
        public bool DEFEND;
        public bool Right;
        public string hand = "hand";
        public string trip = "trip";
        public string finish = "finish";
        public bool navmesh;
        public Vector3 originalPos;
        public Quaternion originalRotationValue;
        /// <summary>
        /// Index of the last clip (clip count minus one). It is where y wraps in changeanimation.
        /// </summary>
        public float i;
        public float y;
        public int t;
        public int a;
        /// <summary>
        /// Index in enemylist of the enemy that was hit. Before any hit it is 0, the first listed
        /// enemy.
        /// </summary>
        public int enemycollid;
        public Animation anim;
        public List<string> animations = new List<string>();
        /// <summary>
        /// Every object tagged enemy at Start. Each enemy receives the hit index and applies it to
        /// its own list, so all the lists must be in the same order.
        /// </summary>
        public List<GameObject> enemylist = new List<GameObject>();
        public int selected;

        void Awake()
        {

        }

        void Start()
        {
            // playerSelected decides how far the CharacterController centre moves forward when
            // this enemy is hit.
            selected = PlayerPrefs.GetInt("playerSelected");
            player = GameObject.FindGameObjectWithTag("Player").transform;
            originalPos = gameObject.transform.position;
            originalRotationValue = gameObject.transform.rotation;
            anim = GetComponent<Animation>();

            // With eight clips, i is 7.
            i = GetComponent<Animation>().GetClipCount()-1;
            // Iterating an Animation yields one AnimationState per clip, and their names fill
            // animations in that order.
            foreach (AnimationState obj in anim)
            {
                animations.Add(obj.name);
            }

            foreach (GameObject gameobj in GameObject.FindGameObjectsWithTag("enemy"))
            {
                enemylist.Add(gameobj);
            }

        }
        void Update()
        {
            if (navmesh)
            {
                NavMeshAgent nm = gameObject.GetComponent<NavMeshAgent>();
                nm.destination = player.position;
                // While chasing, the hand's collider is switched off each frame, so the hand
                // cannot start OnTriggerEnter again.
                if (GameObject.FindGameObjectWithTag(hand).GetComponent<SphereCollider>().enabled)
                {
                    GameObject.FindGameObjectWithTag(hand).GetComponent<SphereCollider>().enabled = false;
                }
                else if (!navmesh)
                {
                    nm.destination = gameObject.transform.position;
                }
            }

            if (DEFEND)
            {
                // If Right is set, LEFTMOVE clears it 1.1 s later, and RIGHTMOVE does the reverse,
                // so the sway alternates between clips 0 and 1.
                if (Right)
                {
                    StartCoroutine(LEFTMOVE());
                    GetComponent<Animation>().CrossFade(animations[0], 0.3f);
                }
                else if (!Right)
                {
                    StartCoroutine(RIGHTMOVE());
                    GetComponent<Animation>().CrossFade(animations[1], 0.3f);
                }
                if (navmesh)
                {
                    NavMeshAgent nm = gameObject.GetComponent<NavMeshAgent>();
                    nm.destination = player.position;

                }
                else
                {
                    NavMeshAgent nm = gameObject.GetComponent<NavMeshAgent>();
                    nm.destination = gameObject.transform.position;
                }
            }

            // Once LevelTime reaches 0 or below, the enemy at enemycollid replays clip 4 every
            // frame.
            if (GameObject.Find("GameManager").GetComponent<mainGamebutton>().LevelTime <= 0)
            {
                enemylist[enemycollid].GetComponent<Animation>().CrossFade(animations[4], 0.3f);
            }

        }

        /// <summary>
        /// Puts the enemy back to defending at its Start position. Slerp clamps its t to 1, so once
        /// Time.time is past one second the rotation snaps to the stored one. The centre's forward
        /// offset from a hit goes back to 0.
        /// </summary>
        public void enemies()
        {

            DEFEND = true;
            navmesh = false;
            gameObject.transform.position = originalPos;
            transform.rotation = Quaternion.Slerp(transform.rotation, originalRotationValue, Time.time * 1.0f);
            GetComponent<CharacterController>().center = new Vector3(0f, 0.79f, 0f);
        }

        public void changeanimation()
        {
            // With i = 7, y steps 6 to 7 and then wraps to 0, and t is y rounded to an int.
            if (y != i)
            {
                y = y + 1;

                t = Mathf.RoundToInt(y);
            }
            else if (y == i)
            {
                y = 0;
                t = Mathf.RoundToInt(y);
            }
        }

        IEnumerator RIGHTMOVE()
        {
            yield return new WaitForSeconds(1.1f);
            Right = true;
        }

        IEnumerator LEFTMOVE()
        {
            yield return new WaitForSeconds(1.1f);
            Right = false;
        }

        private void OnTriggerEnter(Collider collision)
        {
            if (collision.gameObject.tag == hand)
            {
                GameObject.FindGameObjectWithTag(trip).GetComponent<BoxCollider>().enabled = true;
                // IndexOf gives -1 if this enemy was not tagged enemy at Start, and then no enemy
                // plays clip 2.
                enemycollid = enemylist.IndexOf(this.gameObject);
                FindObjectOfType<mainGamebutton>().punc();
                FindObjectOfType<mainGamebutton>().punch.gameObject.SetActive(false);
                // Players 0 and 1 move the centre forward by 1, players 2 and 3 by 0.5, and any
                // other value leaves it as it is.
                if (selected == 0 || selected == 1)
                {
                    GetComponent<CharacterController>().center = new Vector3(0f, 0.79f, 1f);
                }
                else if (selected == 2 || selected == 3)
                {
                    GetComponent<CharacterController>().center = new Vector3(0f, 0.79f, 0.5f);
                }
                DEFEND = false;
                navmesh = true;
                // The player's y is set to 7 here, 8 at trip and 11 at finish.
                player.gameObject.GetComponent<playerscript>().y = 7;
                // The spline mover is set to WALKCont in full 3D with no axis locks, and then
                // started and resumed.
                player.GetComponent<splineMove>().pathContainer = player.GetComponent<playerscript>().WALKCont;
                player.GetComponent<splineMove>().pathMode = DG.Tweening.PathMode.Full3D;
                player.GetComponent<splineMove>().lockPosition = DG.Tweening.AxisConstraint.None;
                player.GetComponent<splineMove>().lockRotation = DG.Tweening.AxisConstraint.None;
                player.GetComponent<splineMove>().moveToPath = true;
                player.GetComponent<splineMove>().StartMove();
                player.GetComponent<splineMove>().Resume();
                a = 0;
                while (a < enemylist.Count)
                {
                    // Every enemy keeps the hit enemy's index, so only that enemy plays the
                    // time-out clip.
                    enemylist[a].GetComponent<AISCRIPT>().enemycollid = enemycollid;
                    // Other enemies stop defending and play clip 6, while the hit enemy plays clip
                    // 2. Every enemy is faded with this enemy's clip names, so all enemies need
                    // clips with the same names.
                    if (a != enemycollid)
                    {
                        enemylist[a].GetComponent<AISCRIPT>().DEFEND = false;
                        enemylist[a].GetComponent<Animation>().CrossFade(animations[6], 0.3f);
                    }
                    else if (a == enemycollid)
                    {
                        enemylist[a].GetComponent<Animation>().CrossFade(animations[2], 0.3f);

                    }
                    a++;
                }
            }
            // The trip stage turns its own collider off and the finish collider on, so the stages
            // fire once each and in order. The player's speed drops to 1.
            if (collision.gameObject.tag == trip)
            {
                player.gameObject.GetComponent<playerscript>().y = 8;
                GetComponent<Animation>().CrossFade(animations[3], 0.3f);
                player.GetComponent<splineMove>().speed = 1f;
                FindObjectOfType<mainGamebutton>().escap = true;
                FindObjectOfType<mainGamebutton>().escapeactive();
                GameObject.FindGameObjectWithTag(trip).GetComponent<BoxCollider>().enabled = false;
                GameObject.FindGameObjectWithTag(finish).GetComponent<BoxCollider>().enabled = true;
            }
            // The final stage pauses the player, hides the goal, adds score and sets time to
            // false. The other enemies play clip 7 and the hit enemy plays clip 5.
            if (collision.gameObject.tag == finish)
            {
                player.gameObject.GetComponent<playerscript>().y = 11;
                player.GetComponent<splineMove>().Pause(0f);
                GameObject.Find("GameManager").GetComponent<mainGamebutton>().goal.gameObject.SetActive(false);
                GameObject.FindGameObjectWithTag(finish).GetComponent<BoxCollider>().enabled = false;
                FindObjectOfType<mainGamebutton>().scoreADD();
                FindObjectOfType<mainGamebutton>().time = false;
                a = 0;
                while (a < enemylist.Count)
                {
                    if (a != enemycollid)
                    {
                        enemylist[a].GetComponent<Animation>().CrossFade(animations[7], 0.3f);
                    }
                    else if (a == enemycollid)
                    {
                        enemylist[a].GetComponent<Animation>().CrossFade(animations[5], 0.3f);
                    }
                    a++;
                }
            }
        }
    }
}
