// Stand-in for NGUI (and its HUD Text add-on), on the engine stand-in: the widgets keep their
// values, nothing is drawn. UICamera.Click is the click path NGUI's camera delivers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    [SerializeField] protected float mAlpha = 1f;
    [SerializeField] protected int mWidth = 100;

    public override float alpha { get { return mAlpha; } set { mAlpha = value; } }
    public int width { get { return mWidth; } set { mWidth = value; } }
}

public class UILabel : UIWidget
{
    [SerializeField] private string mText = string.Empty;
    [SerializeField] private int mFontSize = 20;
    [SerializeField] private float mFloatSpacingX;

    public string text { get { return mText; } set { mText = value == null ? string.Empty : value; } }
    public float floatSpacingX { get { return mFloatSpacingX; } set { mFloatSpacingX = value; } }

    /// <summary>The size of the printed text: one font-size square a character, colour codes left out.</summary>
    public Vector2 printedSize
    {
        get
        {
            string[] lines = Regex.Replace(mText, @"\[([0-9a-fA-F]{6}|-)\]", string.Empty).Split('\n');
            float longest = lines.Max(l => l.Length * (mFontSize + mFloatSpacingX));
            return new Vector2(longest, lines.Length * mFontSize);
        }
    }
}

public class UIBasicSprite : UIWidget
{
    [SerializeField] private float mFillAmount = 1f;
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] private string mSpriteName = string.Empty;
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIBasicSprite
{
    [SerializeField] private Texture mTexture;
    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UIPanel : UIRect
{
    [SerializeField] private float mAlpha = 1f;
    [SerializeField] private Vector2 mClipOffset;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
}

/// <summary>Lays its active children out in a column, one cell apart, when enabled, then turns
/// itself off, as NGUI's grid does.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    void Update()
    {
        int row = 0;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(0f, -cellHeight * row++, 0f);
        enabled = false;
    }

    /// <summary>Nothing is drawn, so the content is always within its panel.</summary>
    public void ConstrainWithinPanel() { }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }

    public Movement movement = Movement.Horizontal;
}

/// <summary>A check box; toggles of the same non-zero group act as radio buttons.</summary>
public class UIToggle : MonoBehaviour
{
    public int group;
    [SerializeField] private bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        set
        {
            if (value && group != 0)
                foreach (UIToggle other in FindObjectsOfType<UIToggle>())
                    if (other != this && other.group == group) other.mIsActive = false;
            mIsActive = value;
        }
    }

    /// <summary>A click flips it; the chosen toggle of a group stays chosen.</summary>
    void OnClick()
    {
        if (group == 0 || !mIsActive) value = !mIsActive;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }
}

/// <summary>Nothing is animated, so there is nothing to rewind.</summary>
public class UITweener : MonoBehaviour
{
    public void ResetToBeginning() { }
}

/// <summary>A method wired to a button in the scene or a prefab: target's method by name, with
/// its one parameter when it takes one (a value, or a reference to an object).</summary>
[Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;
    public string parameter;
    public UnityEngine.Object reference;
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        foreach (EventDelegate wired in onClick.ToArray())
            if (wired.target != null) Engine.Call(wired.target, wired.methodName, wired.reference != null ? (object)wired.reference : wired.parameter);
    }
}

public static class UICamera
{
    /// <summary>
    /// Delivers a click to an active object with an enabled collider whose panels leave it visible
    /// (their alphas multiplied above about 0): OnClick goes to its components in their order, so a
    /// toggle flips, a button calls its wired methods and a listener its onClick. Returns false
    /// when the click does not get through.
    /// </summary>
    public static bool Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        Collider collider = go.GetComponent<Collider>();
        if (collider == null || !collider.enabled) return false;
        float alpha = 1f;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            UIPanel panel = t.GetComponent<UIPanel>();
            if (panel != null) alpha *= panel.alpha;
        }
        if (alpha < 0.001f) return false;
        go.SendMessage("OnClick");
        return true;
    }
}

/// <summary>Floating texts: each Add keeps an entry as a label child, removed once its time is up.</summary>
public class HUDText : MonoBehaviour
{
    private readonly List<KeyValuePair<GameObject, float>> entries = new List<KeyValuePair<GameObject, float>>();

    public void Add(Vector3 pos, object obj, Color c, float stayDuration)
    {
        GameObject entry = new GameObject("HUDText Entry");
        entry.transform.SetParent(transform, false);
        entry.transform.localPosition = pos;
        entry.AddComponent<UILabel>().text = obj == null ? string.Empty : obj.ToString();
        entries.Add(new KeyValuePair<GameObject, float>(entry, Time.time + stayDuration + 1f));
    }

    void Update()
    {
        foreach (KeyValuePair<GameObject, float> entry in entries.ToArray())
        {
            if (entry.Value > Time.time) continue;
            Destroy(entry.Key);
            entries.Remove(entry);
        }
    }
}

public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
}
