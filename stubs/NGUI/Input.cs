// Stand-in for NGUI's input side: UICamera (its eventReceiverMask decides which layers take taps),
// UIButton (keeps the onClick delegates the inspector wires; a disabled button takes no tap), UIToggle,
// UIInput and EventDelegate. UICamera.Tap/Press are the stand-in's entry for the host's fingers.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate()
    {
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
        {
            if (d.target != null)
                EngineDriver.Invoke(d.target, d.methodName);
        }
    }
}

public class UICamera : MonoBehaviour
{
    public LayerMask eventReceiverMask = -1;

    /// <summary>
    /// There is no raycast here: an object with no collider still takes the tap, unlike NGUI, where
    /// events need a collider hit.
    /// </summary>
    static bool Reaches(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
            return false;
        Collider col = go.GetComponent<Collider>();
        if (col != null && !col.enabled)
            return false;
        UIButton[] buttons = go.GetComponents<UIButton>();
        if (buttons.Length > 0 && !System.Array.Exists(buttons, b => b.isEnabled))
            return false;
        foreach (UICamera cam in Object.FindObjectsOfType<UICamera>())
        {
            if ((cam.eventReceiverMask.value & (1 << go.layer)) != 0)
                return true;
        }
        return false;
    }

    // A finger's click on the object: OnClick, then the UIButton's onClick delegates. False if it took no tap.
    public static bool Tap(GameObject go)
    {
        if (!Reaches(go))
            return false;
        go.SendMessage("OnClick");
        foreach (UIButton b in go.GetComponents<UIButton>())
        {
            if (b.isEnabled)
                EventDelegate.Execute(b.onClick);
        }
        return true;
    }

    public static bool Press(GameObject go, bool isPressed)
    {
        if (isPressed && !Reaches(go))
            return false;
        go.SendMessage("OnPress", isPressed);
        return true;
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string normalSprite = string.Empty;
    [SerializeField]
    internal bool colliderEnabled = true;

    public bool isEnabled
    {
        get { return enabled && colliderEnabled; }
        set { colliderEnabled = value; }
    }
}

public class UIToggle : MonoBehaviour
{
    public int group;
    [SerializeField]
    bool mValue;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public bool value
    {
        get { return mValue; }
        // Turning a toggle on here leaves the other toggles in its group on, unlike NGUI, where
        // turning one on turns the rest of its group off.
        set
        {
            if (mValue == value)
                return;
            mValue = value;
            EventDelegate.Execute(onChange);
        }
    }

    void OnClick()
    {
        if (enabled && !(group != 0 && mValue))
            value = !value;
    }
}

public class UIInput : MonoBehaviour
{
    public UILabel label;

    public string value
    {
        get { return label.text; }
        set { label.text = value; }
    }
}
