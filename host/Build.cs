// Helpers the scene builders use to make objects as the Unity editor would hold them.
using UnityEngine;

static class Build
{
    public const int MENU = 8;
    public const int DIALOG = 9;
    public const int GARAGE = 10;
    public const int GUIDE = 11;
    public const int ROAD = 12;

    // The project's layer names (Unity keeps them in the project settings).
    public static void Layers()
    {
        EngineDriver.layers[MENU] = "MENU";
        EngineDriver.layers[DIALOG] = "DIALOG";
        EngineDriver.layers[GARAGE] = "GARAGE";
        EngineDriver.layers[GUIDE] = "GUIDE";
        EngineDriver.layers[ROAD] = "ROAD";
    }

    // A new object under the parent, on the parent's layer.
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            go.layer = parent.layer;
        }
        if (!active)
            go.SetActive(false);
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    public static UISprite Sprite(string name, GameObject parent, string spriteName = "")
    {
        UISprite sprite = Add<UISprite>(name, parent);
        sprite.spriteName = spriteName;
        return sprite;
    }

    // A button whose onClick runs the given methods in order, as wired in the inspector.
    public static UIButton Button(string name, GameObject parent, params EventDelegate[] onClick)
    {
        UIButton button = Add<UIButton>(name, parent);
        button.onClick.AddRange(onClick);
        return button;
    }

    public static EventDelegate On(MonoBehaviour target, string method)
    {
        return new EventDelegate(target, method);
    }

    public static CostInfo Cost(CostType type, int value, string payCode = "")
    {
        return new CostInfo { type = type, value = value, payCode = payCode };
    }

    // A cost's icons, in CostType order; CostInfo.UpdateIcon shows the one of its type.
    public static GameObject[] Icons(string name, GameObject parent)
    {
        string[] sprites = { "Icon_Gold", "Icon_Gem", "Icon_Yuan", "Icon_Lottery" };
        var icons = new GameObject[sprites.Length];
        for (int i = 0; i < icons.Length; i++)
        {
            icons[i] = Sprite(name + (CostType)i, parent, sprites[i]).gameObject;
            icons[i].SetActive(false);
        }
        return icons;
    }
}
