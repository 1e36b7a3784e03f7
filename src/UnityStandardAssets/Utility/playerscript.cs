/*
 * Drives the player's legacy Animation clips and its splineMove path follower. Other code picks a
 * clip by writing y, which Update copies into t and crossfades to every frame. walking and walkers
 * start or reset the walk path. OnTriggerEnter switches the path, speed and clip when the player
 * touches tagged triggers, and calls back into mainGamebutton for the punch button and the timer.
 */
using System.Collections.Generic;
using UnityEngine;
using SWS;
using DG.Tweening;

namespace UnityStandardAssets.Utility
{
    public class playerscript : MonoBehaviour
    {


        /// <summary>
        /// Index of the last clip, set in Start; changeanimation wraps y back to 0 after reaching
        /// it.
        /// </summary>
        public float i;
        public float y;
        public int t;
        public Animation anim;
        public List<string> animations = new List<string>() { };
        public PathManager WALKCont;
        public PathManager sidecont;
        public PathManager side2cont;
        public Vector3 originalPos;
         public Quaternion originalRotationValue;
        public string sidesterptag = "sidestepswitch";
        public string sideswitchtag = "stepswitch";
        public string sideopentag = "sidestepopen";
        public string trip = "trip";
        public string time = "timestart";
        void Start()
        {
            anim = GetComponent<Animation>();
            // With 4 clips, i is 3.
            i = GetComponent<Animation>().GetClipCount() - 1;
            // Clip names are stored in the order the Animation component lists them, and both t
            // and y are indexes into this list.
            foreach (AnimationState state in anim)
            {
                animations.Add(state.name);
            }
            originalPos = gameObject.transform.position;

            originalRotationValue = gameObject.transform.rotation;

        }

        // Update is called once per frame
        void Update()
        {
            {
                // Crossfading to the same clip every frame keeps it playing, and a new t blends to
                // the new clip over 0.3 seconds.
                GetComponent<Animation>().CrossFade(animations[t], 0.3f);
            }
            // y is a float, so it is rounded into t. Because the crossfade above runs first, a new
            // y such as 4 from punc shows one frame later.
            if (t != y)
            {
                t = Mathf.RoundToInt(y);

            }
        }
        public void changeanimation()
        {
            // Steps y through 0 to i and wraps: with i = 3, y goes from 3 back to 0.
            if (y != i)
            {
                y++;
                t = Mathf.RoundToInt(y);
            }
            else if (y == i)
            {
                y = 0;
                t = Mathf.RoundToInt(y);

            }
        }

        public void walking()
        {
            y = 1;
            t = 1;
            GetComponent<splineMove>().pathContainer = WALKCont;
            GetComponent<splineMove>().Resume();
            GetComponent<splineMove>().StartMove();
            GetComponent<splineMove>().speed = 1.0f;
        }
        public void walkers()
        {
            // Puts the player back at the position and rotation saved in Start, on the walk path
            // with movement paused. mainGamebutton calls it every frame while a round is starting.
            y = 0;
            t = 0;
            GetComponent<splineMove>().pathContainer = WALKCont;
            gameObject.transform.position = originalPos;
            // Slerp clamps its fraction to 1, so once Time.time passes one second this sets the
            // saved rotation directly.
            transform.rotation = Quaternion.Slerp(transform.rotation, originalRotationValue, Time.time * 1.0f);
            GetComponent<splineMove>().Pause(0);
            GetComponent<splineMove>().pathMode = PathMode.Ignore;
            GetComponent<splineMove>().lockPosition = AxisConstraint.None;
            GetComponent<splineMove>().moveToPath = true;
        }
        void OnTriggerEnter(Collider collision)
        {

            // sidestepswitch moves the player onto the side path at speed 3 with clip 3, shows the
            // punch button and then disables this trigger so it does not fire again.
            if (collision.gameObject.tag == sidesterptag)
            {
                GetComponent<splineMove>().pathContainer = sidecont;
                GetComponent<splineMove>().moveToPath = true;
                GetComponent<splineMove>().StartMove();
                GetComponent<splineMove>().speed = 3.0f;
                y = 3;
                t = 3;
                FindObjectOfType<mainGamebutton>().punchactive();
                GameObject.FindGameObjectWithTag(sidesterptag).GetComponent<BoxCollider>().enabled = false;
            }
            if (collision.gameObject.tag == sideswitchtag)
            {
                // stepswitch moves the player onto the second side path with clip 2 and disables
                // both switch triggers.
                GetComponent<splineMove>().pathContainer = side2cont;
                GetComponent<splineMove>().moveToPath = true;
                GetComponent<splineMove>().StartMove();
				GetComponent<splineMove>().speed = 3.0f;
                y = 2;
                t = 2;
                GameObject.FindGameObjectWithTag(sidesterptag).GetComponent<BoxCollider>().enabled = false;
                GameObject.FindGameObjectWithTag(sideswitchtag).GetComponent<BoxCollider>().enabled = false;
            }
            if (collision.gameObject.tag == time)
            {
                // timestart starts mainGamebutton's countdown and switches to song 3 at full
                // volume; the trigger is then disabled so the timer is started only once.
                FindObjectOfType<mainGamebutton>().time = true;
                GameObject.Find("GameManager").GetComponent<mainGamebutton>().song = 3;
                GameObject.Find("MusicManager").GetComponent<MusicManager>().currentSong = 3;
                GameObject.Find("MusicManager").GetComponent<MusicManager>().changeMusic11();
                GameObject.Find("MusicManager").GetComponent<AudioSource>().volume = 1;
                GameObject.FindGameObjectWithTag("timestart").GetComponent<BoxCollider>().enabled = false;
            }
            if (collision.gameObject.tag == sideopentag)
            {

                GetComponent<splineMove>().pathContainer = sidecont;
                GetComponent<splineMove>().moveToPath = true;
                GetComponent<splineMove>().StartMove();
                GetComponent<splineMove>().speed = 3.0f;
                y = 3;
                t = 3;

                // Takes the same side path as sidestepswitch, but switches the stepswitch trigger
                // back on.
                GameObject.FindGameObjectWithTag(sideswitchtag).GetComponent<BoxCollider>().enabled = true;
            }
        }
    }
}
