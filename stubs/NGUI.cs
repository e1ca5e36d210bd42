// Replacement for the NGUI user interface library: only the members the game's scripts call, with
// tweens that really animate over their duration. Nothing is drawn.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UISprite : UIWidget
{
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

/// <summary>
/// While isEnabled is false, NGUI sends the button no click.
/// </summary>
public class UIImageButton : MonoBehaviour
{
    /// <summary>
    /// A plain field here: setting it leaves colliders and sprite alone, unlike NGUI's property,
    /// which also switches the button's collider.
    /// </summary>
    public bool isEnabled = true;
}

public class UISlider : MonoBehaviour
{
    float current = 1f;
    public Action<float> onValueChange;

    public float sliderValue
    {
        get { return current; }
        set
        {
            float v = Math.Clamp(value, 0f, 1f);
            if (v != current)
            {
                current = v;
                onValueChange?.Invoke(v);
            }
        }
    }
}

/// <summary>
/// Lays its children out in a row.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    public void Reposition()
    {
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).localPosition = new Vector3(i * cellWidth, 0f);
    }
}

public static class NGUITools
{
    public static float soundVolume = 1f;
}

public class Localization
{
    public static Localization instance = new Localization();
    public int langInd;
}

public abstract class UITweener<TValue> : MonoBehaviour
{
    public float duration;
    public TValue from, to;
    float elapsed;

    protected abstract void Apply(float factor);

    void Update()
    {
        // Time here is scaled Time.deltaTime, with a linear curve played once; NGUI's tweeners
        // ignore time scale by default.
        elapsed += Time.deltaTime;
        Apply(duration > 0f ? Math.Min(1f, elapsed / duration) : 1f);
        if (elapsed >= duration)
            enabled = false;
    }

    protected static T Begin<T>(GameObject go, float duration, TValue from, TValue to) where T : UITweener<TValue>, new()
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween.from = from;
        tween.to = to;
        tween.elapsed = 0f;
        // A zero duration reaches its end value only at the next Update here; NGUI applies the end
        // value in Begin itself.
        tween.enabled = true;
        return tween;
    }
}

public class TweenPosition : UITweener<Vector3>
{
    protected override void Apply(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        return Begin<TweenPosition>(go, duration, go.transform.localPosition, pos);
    }
}

public class TweenScale : UITweener<Vector3>
{
    protected override void Apply(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        return Begin<TweenScale>(go, duration, go.transform.localScale, scale);
    }
}

public class TweenColor : UITweener<Color>
{
    protected override void Apply(float factor)
    {
        GetComponent<UIWidget>().color = Color.Lerp(from, to, factor);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        return Begin<TweenColor>(go, duration, go.GetComponent<UIWidget>().color, color);
    }
}

public class TweenAlpha : UITweener<float>
{
    protected override void Apply(float factor)
    {
        GetComponent<UIWidget>().color.a = from + (to - from) * factor;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        return Begin<TweenAlpha>(go, duration, go.GetComponent<UIWidget>().color.a, alpha);
    }
}
