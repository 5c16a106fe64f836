// Stand-in for the Unity engine's animation, navigation, sound and rendering components (not
// Unity's code): each does its work plainly and prints what a player would see or hear.
namespace UnityEngine
{
    /// <summary>Plays one state at a time; the clip of a state bears its name and lasts 1 s.</summary>
    public class Animator : Behaviour
    {
        string state;
        internal float time;

        /// <summary>Starts the state's clip from its beginning, unless that state is playing already.</summary>
        public void Play(string stateName)
        {
            if (stateName == state)
            {
                return;
            }
            state = stateName;
            time = 0;
            Host.Say(name + " plays " + stateName);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = time };
        }

        public AnimationInfo[] GetCurrentAnimationClipState(int layerIndex)
        {
            return state == null ? new AnimationInfo[0] : new[] { new AnimationInfo { clip = new AnimationClip { name = state } } };
        }
    }

    public struct AnimatorStateInfo
    {
        /// <summary>Play time in clip lengths: 2.5 is halfway through the third loop.</summary>
        public float normalizedTime;
    }

    public struct AnimationInfo
    {
        public AnimationClip clip;
    }

    public class AnimationClip : Object
    {
    }

    /// <summary>
    /// Walks its object straight to the destination at its speed, facing where it goes; says where
    /// it heads and where it stops. Turned off, it forgets the destination.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 destination;
        bool hasPath;

        public void SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            Host.Say(name + " heads for " + target);
        }

        internal void Step()
        {
            hasPath &= enabled;
            if (!hasPath)
            {
                return;
            }
            Vector3 way = destination - transform.position;
            float step = speed * Time.deltaTime;
            hasPath = way.magnitude > step;
            transform.position = hasPath ? transform.position + way.normalized * step : destination;
            if (!hasPath)
            {
                Host.Say(name + " stops at " + destination);
            }
            if (way.x != 0 || way.z != 0)
            {
                transform.rotation = Quaternion.LookRotation(new Vector3(way.x, 0, way.z));
            }
        }
    }

    public class AudioSource : Behaviour
    {
        bool playing;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Host.Say("sound " + clip.name + " " + Host.Number(volumeScale));
        }

        /// <summary>Plays the source's own clip, which bears the source's name.</summary>
        public void Play()
        {
            if (!playing)
            {
                Host.Say("sound " + name);
            }
            playing = true;
        }

        public void Pause()
        {
            playing = false;
        }
    }

    public class AudioClip : Object
    {
    }

    public class Renderer : Component
    {
        bool shown = true;
        Material shownMaterial;

        public bool enabled
        {
            get { return shown; }
            set
            {
                if (value && !shown)
                {
                    Host.Say(name + " shown");
                }
                shown = value;
            }
        }

        public Material material
        {
            get { return shownMaterial; }
            set
            {
                if (shownMaterial != null && value != shownMaterial)
                {
                    Host.Say(name + " shows " + value.name);
                }
                shownMaterial = value;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
    }
}
