// Stand-in for the Unity player loop, for the host: it resets the engine, registers scenes, runs
// frames, and plays the part of input and of the physics engine's contacts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Player
    {
        public static float FrameTime = 0.02f;
        static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Reset()
        {
            SceneManager.Builders.Clear();
            SceneManager.Loaded = new Scene(string.Empty);
            SceneManager.Pending = null;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Axes.Clear();
            Input.KeysUp.Clear();
            Application.Reset();
        }

        public static void AddScene(string name, Action build)
        {
            SceneManager.Builders[name] = build;
        }

        public static void SetAxis(string axisName, float value)
        {
            Input.Axes[axisName] = value;
        }

        /// <summary>
        /// The key reads as released during the next frame only.
        /// </summary>
        public static void KeyUp(KeyCode key)
        {
            Input.KeysUp.Add(key);
        }

        /// <summary>
        /// Start once for each active behaviour not yet started, then Update, then LateUpdate, in
        /// creation order; then bodies move, and a pending scene load moves on.
        /// </summary>
        public static void RunFrame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Component[] components = SceneManager.Loaded.Components.ToArray();
            MonoBehaviour[] scripts = components.OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.Started && script.gameObject.activeInHierarchy)
                {
                    script.Started = true;
                    Send(script, "Start");
                }
            }
            foreach (string method in new[] { "Update", "LateUpdate" })
            {
                foreach (MonoBehaviour script in scripts.Where(s => s.Started))
                {
                    if (script.gameObject.activeInHierarchy)
                    {
                        Send(script, method);
                    }
                }
            }
            foreach (Rigidbody2D body in components.OfType<Rigidbody2D>())
            {
                if (body.gameObject.activeInHierarchy)
                {
                    body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                }
            }
            Input.KeysUp.Clear();
            SceneManager.Step();
        }

        /// <summary>
        /// Two objects touch: with a trigger on either side each gets OnTriggerEnter2D with the
        /// other's collider, else each gets OnCollisionEnter2D naming the other.
        /// </summary>
        public static void Touch(GameObject a, GameObject b)
        {
            Collider2D colliderA = a.GetComponent<Collider2D>(), colliderB = b.GetComponent<Collider2D>();
            if ((colliderA != null && colliderA.isTrigger) || (colliderB != null && colliderB.isTrigger))
            {
                SendAll(a, "OnTriggerEnter2D", colliderB);
                SendAll(b, "OnTriggerEnter2D", colliderA);
            }
            else
            {
                SendAll(a, "OnCollisionEnter2D", new Collision2D(b));
                SendAll(b, "OnCollisionEnter2D", new Collision2D(a));
            }
        }

        static void SendAll(GameObject target, string method, object argument)
        {
            foreach (MonoBehaviour script in target.Components.OfType<MonoBehaviour>().ToArray())
            {
                Send(script, method, argument);
            }
        }

        /// <summary>
        /// An exception thrown by a script is logged, and the caller goes on.
        /// </summary>
        static void Send(MonoBehaviour script, string method, params object[] arguments)
        {
            var key = (script.GetType(), method);
            if (!Methods.TryGetValue(key, out MethodInfo info))
            {
                Methods[key] = info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                info?.Invoke(script, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
