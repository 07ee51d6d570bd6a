// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite): there is no renderer, so
// anchors are kept, not drawn.
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public enum AnchorUpdate
    {
        OnEnable,
        OnUpdate
    }

    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public void Set(Transform target, float relative, float absolute)
        {
            this.target = target;
            this.relative = relative;
            this.absolute = (int)Math.Round(absolute);
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();
    public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

    public void ResetAndUpdateAnchors()
    {
    }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
}

public class UISprite : UIWidget
{
}

public class UILabel : UIWidget
{
    public string text = string.Empty;

    /// <summary>
    /// Lays the text out one unit per character and one unit down per line from the label's
    /// position, and returns the address of the [url=...] link under that point.
    /// </summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        Vector3 origin = transform.position;
        int line = (int)Math.Floor(origin.y - worldPos.y);
        int column = (int)Math.Floor(worldPos.x - origin.x);
        string[] lines = text.Split('\n');
        if (line < 0 || line >= lines.Length || column < 0)
            return null;
        int index = column;
        for (int i = 0; i < line; i++)
            index += lines[i].Length + 1;
        foreach (Match m in Regex.Matches(text, @"\[url=([^\]]*)\](.*?)\[/url\]"))
        {
            if (column < lines[line].Length && index >= m.Index && index < m.Index + m.Length)
                return m.Groups[1].Value;
        }
        return null;
    }
}
