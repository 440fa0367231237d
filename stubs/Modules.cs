// Stand-in for the Unity engine and its standard assets, not Unity itself: UI, navigation, event
// system, scene management and cross-platform input, written from how the scripts in src/ use them.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;

        public RectTransform rectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Each frame the agent walks straight toward its destination, on its own height, facing the
    /// way it goes.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        private Vector3? destination;

        /// <summary>
        /// The stand-in's straight path is found at once.
        /// </summary>
        public bool pathPending
        {
            get { return false; }
        }

        public float remainingDistance
        {
            get { return Vector3.Distance(Way(), new Vector3()); }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        /// <summary>
        /// The straight way left to the destination, on the agent's own height.
        /// </summary>
        private Vector3 Way()
        {
            Vector3 way = (destination ?? transform.position) - transform.position;
            way.y = 0;
            return way;
        }

        private void Update()
        {
            Vector3 way = Way();
            float length = Vector3.Distance(way, new Vector3());
            if (length > 0)
            {
                transform.position += way * (Math.Min(speed * Time.deltaTime, length) / length);
                transform.rotation = Quaternion.AngleAxis((float)(Math.Atan2(way.x, way.z) * 180 / Math.PI), Vector3.up);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }

    public class StandaloneInputModule : Behaviour
    {
        public bool forceModuleActive;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// One scene is loaded at a time; a load happens at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.Scene };
        }

        public static Scene GetSceneAt(int index)
        {
            return GetActiveScene();
        }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButtonDown(string name)
        {
            return UnityEngine.Engine.pressed.Contains(name);
        }
    }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    // The scripts only name this namespace; a namespace crosses an assembly only with a type in it.
    internal class Placeholder
    {
    }
}
