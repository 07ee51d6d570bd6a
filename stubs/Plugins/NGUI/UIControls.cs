// Stand-in for NGUI's controls and helpers (UIButton, UISlider, UIToggle, UIGrid, UITable,
// UIScrollView, UIRoot, UICamera, TweenColor, NGUITools, EventDelegate).
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    private Callback m_callback;

    public EventDelegate(Callback call)
    {
        m_callback = call;
    }

    public void Execute()
    {
        m_callback();
    }
}

public class UIButton : MonoBehaviour
{
    private bool m_isEnabled = true;

    /// <summary>
    /// A disabled button takes no clicks.
    /// </summary>
    public bool isEnabled
    {
        get { return enabled && m_isEnabled; }
        set { m_isEnabled = value; }
    }
}

public class UISlider : MonoBehaviour
{
    private float m_value;

    public float value
    {
        get { return m_value; }
        set { m_value = Mathf.Clamp01(value); }
    }
}

/// <summary>
/// Toggles sharing a non-zero group turn each other off; a click turns a grouped toggle on and
/// flips an ungrouped one.
/// </summary>
public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    private static List<UIToggle> s_active = new List<UIToggle>();

    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool m_value;
    private bool m_started;

    public bool value
    {
        get { return m_started ? m_value : startsActive; }
        set
        {
            if (!m_started)
                startsActive = value;
            else if (group == 0 || value)
                Set(value);
        }
    }

    void OnEnable()
    {
        s_active.Add(this);
    }

    void OnDisable()
    {
        s_active.Remove(this);
    }

    void Start()
    {
        m_started = true;
        if (startsActive)
            Set(true);
    }

    void OnClick()
    {
        value = group != 0 || !value;
    }

    private void Set(bool state)
    {
        if (m_value == state)
            return;
        if (state && group != 0)
        {
            foreach (UIToggle t in s_active.ToArray())
            {
                if (t != this && t.group == group)
                    t.Set(false);
            }
        }
        m_value = state;
        UIToggle previous = current;
        current = this;
        foreach (EventDelegate d in onChange.ToArray())
            d.Execute();
        current = previous;
    }
}

public class UIGrid : MonoBehaviour
{
    /// <summary>
    /// Places the active children one under another.
    /// </summary>
    public void Reposition()
    {
        int row = 0;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
                child.localPosition = new Vector3(0f, -row++, 0f);
        }
    }
}

public class UITable : UIGrid
{
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// Scrolls back to the top of the content.
    /// </summary>
    public void ResetPosition()
    {
        if (transform.childCount > 0)
            transform.GetChild(0).localPosition = Vector3.zero;
    }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 1280;

    public float pixelSizeAdjustment
    {
        get { return (float)manualHeight / Screen.height; }
    }
}

public class UICamera : MonoBehaviour
{
    public static Vector3 lastWorldPosition;
}

/// <summary>
/// Moves the widget's colour to the target over the duration.
/// </summary>
public class TweenColor : MonoBehaviour
{
    public Color from;
    public Color to;
    public float duration;
    private float m_time;

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tween = go.GetComponent<TweenColor>();
        if (tween == null)
            tween = go.AddComponent<TweenColor>();
        UIWidget widget = go.GetComponent<UIWidget>();
        tween.from = widget != null ? widget.color : color;
        tween.to = color;
        tween.duration = duration;
        tween.m_time = 0f;
        tween.enabled = true;
        return tween;
    }

    void Update()
    {
        m_time += Time.deltaTime;
        float t = duration > 0f ? m_time / duration : 1f;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
            widget.color = Color.Lerp(from, to, t);
        if (t >= 1f)
            enabled = false;
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        // NGUI's AddChild also gives the new child the parent's layer and resets its local
        // position, rotation and scale; this stub keeps the prefab's own values.
        return Object.Instantiate(prefab, parent.transform);
    }

    public static void DestroyImmediate(Object obj)
    {
        Object.DestroyImmediate(obj);
    }
}
