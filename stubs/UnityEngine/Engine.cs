// A plain stand-in for the Unity engine's player loop: what the start calls to register scenes and run frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = .02f;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        internal static string loading;
        static int frames;

        // One frame in which key (or none) is pressed and released. A scene asked for is loaded first: every object
        // of the current scene is dropped and the named one is built anew. Then each enabled script of an active
        // object runs, in the order the scripts were created; an exception goes to standard error and the frame goes on.
        public static void Frame(string key)
        {
            if (loading != null)
            {
                foreach (var obj in objects.ToArray())
                    obj.Drop();
                scenes[loading]();
                loading = null;
            }
            Input.key = key;
            Time.time = ++frames * step;
            foreach (var behaviour in behaviours.ToArray())
            {
                // Disabled scripts get no Awake here; Unity still calls Awake for those on active
                // objects.
                if (behaviour.destroyed || !behaviour.enabled || !behaviour.gameObject.activeInHierarchy)
                    continue;
                try
                {
                    behaviour.Run();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                }
            }
        }
    }
}
