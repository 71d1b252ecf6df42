using UnityEngine;

/// <summary>
/// The scene list, as Unity's build settings would hold it: each scene's root objects and their
/// components, with the field values a scene would set. Everything else a scene would have wired
/// comes from the engine's placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("CS_Loading", Loading);
        Engine.RegisterScene("CS_MainMenu", MainMenu);
    }

    static GameObject Root(string name, params System.Type[] components)
    {
        var go = new GameObject(name);
        foreach (System.Type t in components) go.AddComponent(t);
        return go;
    }

    static void Loading()
    {
        Root("Music", typeof(AudioSource), typeof(musicScript));
        Root("SoundSource", typeof(AudioSource), typeof(musicScript));
        Root("CoiGem", typeof(CoiGemScript), typeof(musicScript));
        Root("Loader", typeof(loadScript));
    }

    static void MainMenu()
    {
        Root("Main Camera", typeof(Menu));
    }
}
