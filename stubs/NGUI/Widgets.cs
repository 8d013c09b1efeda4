// Stand-in for NGUI's widgets and panels (UIRect, UIWidget, UILabel, UISprite, UISlider, UIScrollBar,
// UIPanel, UIScrollView, UICenterOnChild, SpringPanel) and for UIBetterGrid, an add-on grid: they keep
// what the scripts set (text, sprite, colour, values) so the host can show it; nothing is drawn.
using UnityEngine;

public class UIRect : MonoBehaviour
{
    [System.Serializable]
    public class AnchorPoint
    {
        public void Set(float relative, float absolute)
        {
        }
    }

    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();

    public virtual float alpha { get; set; }

    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
    }

    public void UpdateAnchors()
    {
    }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public override float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UILabel : UIWidget
{
    [SerializeField]
    string mText = string.Empty;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f, 1f);

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
    public float fillAmount = 1f;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIScrollBar : MonoBehaviour
{
    public float value;
}

public class UIPanel : UIRect
{
    public Vector2 viewSize = new Vector2(1280, 720);

    public Vector2 GetViewSize()
    {
        return viewSize;
    }
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition()
    {
        transform.localPosition = Vector3.zero;
    }
}

public class UICenterOnChild : MonoBehaviour
{
}

// Moves its panel to `target` and then calls onFinished; the stand-in arrives at once, on its next frame.
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public OnFinished onFinished;

    void Update()
    {
        transform.localPosition = target;
        enabled = false;
        if (onFinished != null)
            onFinished();
    }
}

// Lays its children out in a column, in their order.
public class UIBetterGrid : MonoBehaviour
{
    public float cellHeight = 60f;

    public void SortBasedOnScrollMovement()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
                child.localPosition = new Vector3(0, -cellHeight * i++, 0);
        }
    }
}
