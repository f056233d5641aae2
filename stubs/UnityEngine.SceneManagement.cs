// Stand-in for Unity's scene manager (part of the Unity engine, not rebuilt). Only the menu scene is
// part of this project, so loading any other scene ends the run once the frame is over.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("Loading scene " + sceneName);
            PlayerLoop.Ended = true;
        }
    }
}
