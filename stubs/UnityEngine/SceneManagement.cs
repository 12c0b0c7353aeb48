// A stand-in for the Unity engine's scenes and UI text, written from what the game's scripts and its host call: not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static List<GameObject> roots = new List<GameObject>();
        // The host registers here what builds each scene, in place of Unity's scene files.
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Scene active;
        static string loading;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string name)
        {
            loading = name;
        }

        // The active objects of the scene, parents before their children.
        public static List<GameObject> Objects()
        {
            return roots.SelectMany(g => g.transform.All()).Select(t => t.gameObject).Where(g => g.activeInHierarchy).ToList();
        }

        internal static void EndOfFrame()
        {
            roots.RemoveAll(g => g.destroyed);
            if (loading != null)
            {
                // Unloading drops every root without calling OnDestroy, unlike Unity.
                roots.Clear();
                active.name = loading;
                loading = null;
                builders[active.name]();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
