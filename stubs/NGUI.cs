// Stand-in for the NGUI user-interface library: only the members this project calls, written from
// its callers. A label holds its text, a sprite its sprite name, a button its state; input reaches
// objects as the messages OnClick, OnPress and OnDrag, which the host sends.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
    public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = string.Empty;
    public Color color = Color.white;
}

public class UITexture : MonoBehaviour { }

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
}

/// <summary>A click reaches target's functionName while the button is enabled.</summary>
public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (enabled && isEnabled && target != null) target.SendMessage(functionName);
    }
}

/// <summary>Plays over duration seconds of real time; when it has played forward, functionName is
/// sent to eventReceiver.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 0.2f;
    public GameObject eventReceiver;
    public string callWhenFinished;
    float factor, lastTime;
    bool playing;

    protected abstract void OnUpdate(float factor);

    public void ResetToBeginning()
    {
        playing = false;
        factor = 0;
        OnUpdate(0);
    }

    public void PlayForward()
    {
        playing = true;
        lastTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        if (!playing) return;
        factor = Mathf.Clamp01(factor + (Time.realtimeSinceStartup - lastTime) / duration);
        lastTime = Time.realtimeSinceStartup;
        OnUpdate(factor);
        if (factor < 1) return;
        playing = false;
        if (eventReceiver != null) eventReceiver.SendMessage(callWhenFinished);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.zero, to = Vector3.one;
    protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = (GameObject)Object.Instantiate(prefab);
        go.layer = parent.layer;
        go.transform.parent = parent.transform;
        return go;
    }

    public static bool GetActive(Behaviour mb)
    {
        return mb && mb.enabled && mb.gameObject.activeInHierarchy;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
}

public static class ActiveAnimation
{
    public static void Play(Animation anim, string clipName, AnimationOrTween.Direction playDirection)
    {
        anim.Play(clipName);
    }
}
