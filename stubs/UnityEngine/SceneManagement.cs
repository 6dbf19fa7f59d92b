// Stand-in for the Unity engine's scene manager: the host registers a builder for each scene name,
// and a load replaces the loaded scene's objects with those the builder makes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        public readonly string name;
        internal readonly List<Transform> Roots = new List<Transform>();
        internal readonly List<Component> Components = new List<Component>();

        internal Scene(string name)
        {
            this.name = name;
        }

        public GameObject[] GetRootGameObjects()
        {
            return Roots.Select(t => t.gameObject).ToArray();
        }

        internal IEnumerable<GameObject> ActiveObjects()
        {
            return Active(Roots.ToArray());
        }

        static IEnumerable<GameObject> Active(IEnumerable<Transform> siblings)
        {
            foreach (Transform t in siblings.Where(t => t.gameObject.activeSelf))
            {
                yield return t.gameObject;
                foreach (GameObject child in Active(Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray()))
                {
                    yield return child;
                }
            }
        }
    }

    public static class SceneManager
    {
        internal static Scene Loaded = new Scene(string.Empty);
        internal static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        internal static AsyncOperation Pending;

        public static Scene GetActiveScene()
        {
            return Loaded;
        }

        public static void LoadScene(string sceneName)
        {
            Loaded = new Scene(sceneName);
            Builders[sceneName]();
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            Pending = new AsyncOperation(sceneName);
            return Pending;
        }

        /// <summary>
        /// Run at the end of each frame, whatever the time scale: progress rises to 0.9 over four
        /// frames, and the frame after that the scene is swapped.
        /// </summary>
        internal static void Step()
        {
            AsyncOperation operation = Pending;
            if (operation == null)
            {
                return;
            }
            if (operation.progress < 0.9f)
            {
                operation.Steps++;
                operation.progress = Math.Min(0.9f, operation.Steps * 0.225f);
                return;
            }
            Pending = null;
            LoadScene(operation.SceneName);
            operation.progress = 1;
            operation.isDone = true;
        }
    }
}
