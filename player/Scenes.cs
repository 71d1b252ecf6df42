using System;
using System.IO;
using SocketIO;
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
        Engine.RegisterScene("CS_MainOnline", MainOnline);
        Engine.RegisterScene("CS_ConnectBluetooth", ConnectBluetooth);
        Engine.RegisterScene("CS_SelectQuestionBluetoth", SelectQuestionBluetooth);
        Engine.RegisterScene("CS_GamePlayBluetoth", () => { });
    }

    static GameObject Root(string name, params Type[] components)
    {
        var go = new GameObject(name);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    static TextAsset QuestionDB()
    {
        return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "questions.xml")));
    }

    static void Wheel()
    {
        Root("Wheel", typeof(SpiningManager)).GetComponent<SpiningManager>().section = 8;
    }

    static void Loading()
    {
        Root("Music", typeof(AudioSource), typeof(musicScript));
        Root("SoundSource", typeof(AudioSource), typeof(musicScript));
        Root("CoiGem", typeof(CoiGemScript), typeof(musicScript), typeof(BluetoothController));
        Root("Loader", typeof(loadScript));
    }

    static void MainMenu()
    {
        Root("Main Camera", typeof(Menu), typeof(AdsScript), typeof(BazaarIABEventListener));
        Wheel();
    }

    static void MainOnline()
    {
        GameObject socket = Root("SocketIO", typeof(SocketIOComponent), typeof(Network));
        socket.GetComponent<SocketIOComponent>().url = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:3000";
        GameObject camera = Root("Main Camera", typeof(MenuOnline), typeof(MatchManager), typeof(AdsOnline), typeof(FriendsManager),
            typeof(RankManager), typeof(ReqMatchManager), typeof(AvatarStoreManager), typeof(EventManager), typeof(ShowStateCity),
            typeof(BazaarIABEventListener));
        camera.GetComponent<MenuOnline>().questionDB = QuestionDB();
        // The avatar store's last child is its confirm button.
        camera.GetComponent<MenuOnline>().store_avatar.transform.GetChild(0);
        // The custom offer panel's last child is its row of prize icons.
        camera.GetComponent<MenuOnline>().fixUIObject[5].transform.GetChild(0);
        Chat(camera.GetComponent<MenuOnline>().chatshow_obj);
        // Each row prefab carries the component that its buttons call.
        camera.GetComponent<FriendsManager>().items.AddComponent<FreindRequestItem>();
        camera.GetComponent<ReqMatchManager>().items.AddComponent<FreindRequestItem>();
        camera.GetComponent<AvatarStoreManager>().items.AddComponent<AvatarItem>();
        Wheel();
    }

    /// <summary>
    /// The chat panel: its chatManager draws into the panel's list (the child 0/0 that MenuOnline
    /// clears and searches), from a hidden bubble template whose parts are its children.
    /// </summary>
    static void Chat(GameObject panel)
    {
        chatManager chat = panel.AddComponent<chatManager>();
        chat.content = panel.transform.GetChild(0).GetChild(0);
        ChatListObject bubble = chat.chatBarPrefab.AddComponent<ChatListObject>();
        foreach (Component part in new Component[] { bubble.parentText, bubble.chatbarImage, bubble.childText, bubble.userImage, bubble.childTextTime })
            part.transform.SetParent(chat.chatBarPrefab.transform);
        chat.chatBarPrefab.SetActive(false);
    }

    static void ConnectBluetooth()
    {
        Root("BluetoothConnect", typeof(connectBluetooth));
    }

    static void SelectQuestionBluetooth()
    {
        Root("BluetoothQuestion", typeof(TriviaQuizGame.BluetoothQuestion)).GetComponent<TriviaQuizGame.BluetoothQuestion>().questionDB = QuestionDB();
    }
}
