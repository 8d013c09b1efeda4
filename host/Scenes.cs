// The game's scenes and prefabs as the Unity editor held them: only the objects, components and
// inspector values the scripts use; art is a blank placeholder (a sprite name, an empty AudioClip).
using System;
using System.Collections.Generic;
using UnityEngine;
using static Build;

static partial class Scenes
{
    public static void Register()
    {
        Layers();
        EngineDriver.RegisterScene("Logo", Logo);
        // The lambda makes a new MenuScene each time it is invoked.
        EngineDriver.RegisterScene("Menu", () => new MenuScene().Build());
        LevelScene.Register();
        // Every MotorType value gets a prefab under its enum name, each one an empty GameObject
        // called Model.
        foreach (MotorType type in Enum.GetValues(typeof(MotorType)))
            EngineDriver.RegisterPrefab(type.ToString(), () => new GameObject("Model"));
        OnlinePrefabs();
    }

    static void Logo()
    {
        GameObject root = Obj("LogoUI");
        Add<UICamera>("Camera", root);
        GameObject login = Obj("ClientLogin");
        login.AddComponent<InterfaceForServer>();
        var client = login.AddComponent<Client.ClientLogin>();
        // The LogoController sits on its own object, not under LogoUI, and the title below is
        // given the same instance.
        client.logoController = Add<LogoController>("LogoController");
        client.ProgressBar = Obj("ProgressBar", root, false);
        client.NoConnectTip = Obj("NoConnectTip", root, false);
        // Retry and Continue live under NoConnectTip, so they only take taps while that tip is
        // active, which UICamera.Reaches checks through activeInHierarchy.
        Button("RetryButton", client.NoConnectTip, On(client, "TryLogin"));
        Button("ContinueButton", client.NoConnectTip, On(client, "ContinueEnter"));
        var title = Add<TitleController>("Title", root);
        title.titleSprite = Sprite("TitleSprite", title.gameObject);
        title.titleLabel = Label("TitleLabel", title.gameObject);
        title.notice = Obj("Notice", root);
        title.loading = Obj("Loading", root);
        title.logoController = client.logoController;
        Add<UmengManager>("UmengManager");
        Add<GameAnalytics>("GameAnalytics");
    }
}

