// The host's part for the start (the scene files are not written): it creates the boot objects,
// runs frames and prints each scene the game loads and which mode buttons it shows.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    private static SlectGame select;

    public static void Main()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("loaded scene: " + scene.name);
            if (scene.name == "SlectGame") BuildSlectGame();
        };
        var boot = new GameObject("boot");
        boot.SetActive(false);
        foreach (var type in new[] { typeof(GameData), typeof(App), typeof(PlaySound), typeof(AD), typeof(UnityInAppsIntegration),
            typeof(ReadPuzzle), typeof(space_ReadPuzzle), typeof(GameModel), typeof(UserSettingModel) })
        {
            boot.AddComponent(type);
        }
        boot.GetComponent<PlaySound>().AS = boot.AddComponent<AudioSource>();
        boot.GetComponent<PlaySound>().soundtype = new AudioClip[5];
        boot.SetActive(true);
        Host.Run(1f);
        if (select != null) Console.WriteLine("SlectGame shows: " + (select.woodObj.activeSelf ? "wood, " : "") + "space, search");
        foreach (var error in Host.Errors) Console.WriteLine("error: " + error.Message);
    }

    /// <summary>The mode choice screen: the three mode buttons and the quit dialog.</summary>
    private static void BuildSlectGame()
    {
        var root = new GameObject("SlectGame");
        root.SetActive(false);
        select = root.AddComponent<SlectGame>();
        select.zhengPanl = Child(root, "zhepanl", false);
        select.Quitpanl = Child(root, "quit", false);
        select.woodObj = Child(root, "wood", true);
        select.spacetran = (RectTransform)Child(root, "space", true).transform;
        select.serchtran = (RectTransform)Child(root, "search", true).transform;
        root.SetActive(true);
    }

    private static GameObject Child(GameObject parent, string name, bool active)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }
}
