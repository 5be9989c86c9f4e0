// Part of the stand-in for the Unity engine (this project's own code, not Unity's): SceneManager.
// Scenes are not files: the host registers, per name, the code that builds the scene's objects
// (EngineHost.RegisterScene). LoadScene happens at the end of the current frame.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Single-mode load at the end of the frame: every root not kept by DontDestroyOnLoad is
        /// destroyed, then the registered builder of the scene runs.</summary>
        public static void LoadScene(string sceneName)
        {
            if (sceneName == null || !Engine.HasScene(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            Engine.s_PendingScene = sceneName;
        }

    }
}
