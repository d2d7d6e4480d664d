// Stand-in for the Unity engine: the UI components and scene loading, with only the members that the game's scripts call.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the frame; an unknown name loads nothing.
        public static void LoadScene(string sceneName)
        {
            if (Engine.HasScene(sceneName)) Engine.s_NextScene = sceneName;
            else Console.Error.WriteLine($"Scene '{sceneName}' couldn't be loaded: it is not registered.");
        }
    }
}
