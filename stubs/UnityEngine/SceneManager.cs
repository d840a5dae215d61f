// Stand-in for the Unity engine's scene loading, not the engine itself: the host registers in
// scenes what builds each scene, in place of the editor's scene files.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static Dictionary<string, Action> scenes = new();

    public static void LoadScene(string sceneName)
    {
        GameObject.all.Clear();
        Object.DestroyDue(true);
        scenes[sceneName]();
    }
}
