// The stand-in engine's navigation, UI and scene modules: only the members the scripts call.
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        internal Vector3? destination;

        // The engine moves the agent straight toward it at its speed.
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value, maxValue;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static int current;
        // Builds a scene's objects; set by the example, as the engine's scene files are not written.
        public static Action<int> build;

        public static Scene GetActiveScene() => new Scene { buildIndex = current };

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.clear();
            current = sceneBuildIndex;
            build(sceneBuildIndex);
        }
    }
}
