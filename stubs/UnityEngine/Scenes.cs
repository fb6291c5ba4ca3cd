// Stand-in for the Unity engine, not the engine: the build's scenes and their loading.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex;
    public string name;
}

public static class SceneManager
{
    // Set by the host: the scene names in build order, and what creates a loaded scene's objects.
    public static string[] scenesInBuild = new string[0];
    public static Action<Scene> sceneLoaded;
    internal static readonly List<int> pending = new();
    static Scene active;

    public static Scene GetActiveScene() => active;

    public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(scenesInBuild, sceneName));

    public static void LoadScene(int sceneBuildIndex)
    {
        if (sceneBuildIndex < 0 || sceneBuildIndex >= scenesInBuild.Length)
            Console.Error.WriteLine("Error: a scene that is not in the build cannot be loaded");
        else
            pending.Add(sceneBuildIndex);
    }

    // Destroys every object that DontDestroyOnLoad does not keep.
    internal static void Load(int index)
    {
        GameObject.all.RemoveAll(g => !g.kept);
        active = new Scene { buildIndex = index, name = scenesInBuild[index] };
        sceneLoaded?.Invoke(active);
    }
}
