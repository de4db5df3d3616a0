// Stand-in for the NGUI plug-in: widgets that hold their state (text, sprite, colour, alpha, size, fill,
// enabled, value, texture, shader), UIEventListener whose delegates are what a click calls, UICamera and UIGrid.
// Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;

    public float alpha
    {
        get { return color.a; }
        set { color = new Color(color.r, color.g, color.b, value); }
    }

    public virtual void MakePixelPerfect()
    {
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Shader shader;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

/// <summary>Disabling a button greys it and stops clicks reaching its object.</summary>
public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite = "";
}

/// <summary>Receives the press, click and hover messages sent to its object and calls the delegates.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public BoolDelegate onHover;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null) onPress(gameObject, isPressed);
    }

    void OnHover(bool isOver)
    {
        if (onHover != null) onHover(gameObject, isOver);
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public class UICamera : MonoBehaviour
{
    /// <summary>The camera NGUI draws with: the scene's main camera.</summary>
    public static Camera mainCamera
    {
        get { return Camera.main; }
    }
}

/// <summary>Lays its active children out in rows of maxPerLine, cellWidth by cellHeight apart.</summary>
public class UIGrid : MonoBehaviour
{
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            int x = maxPerLine > 0 ? i % maxPerLine : i;
            int y = maxPerLine > 0 ? i / maxPerLine : 0;
            child.localPosition = new Vector3(x * cellWidth, -y * cellHeight, child.localPosition.z);
            i++;
        }
    }
}

public static class RealTime
{
    public static float deltaTime { get { return Time.deltaTime; } }
}
