// Stand-in for the iTween plug-in: MoveTo (position, x/y/z, path, islocal), RotateTo, ScaleTo and FadeTo over
// time on the engine's clock, with the linear, easeInOutBack and easeOutExpo curves and oncomplete messages.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these three ease types exist in this stub; iTween itself offers many more, and an
    /// unlisted one cannot be passed here.
    /// </summary>
    public enum EaseType
    {
        easeOutExpo,
        linear,
        easeInOutBack
    }

    enum Kind
    {
        Move,
        Rotate,
        Scale,
        Fade
    }

    Kind m_eKind;
    Hashtable m_args;
    bool m_bLocal;
    float m_fTime = 1f;
    float m_fDelay;
    float m_fStart;
    EaseType m_eEase = EaseType.easeOutExpo;
    Vector3 m_vFrom;
    Vector3 m_vTo;
    Vector3[] m_path;
    float m_fAlphaFrom;
    float m_fAlphaTo;
    bool m_bBegun;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[((string)args[i]).ToLower()] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade); }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old.m_eKind == kind) Destroy(old);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.m_eKind = kind;
        tween.m_args = args;
        tween.m_bLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        if (args.ContainsKey("time")) tween.m_fTime = Convert.ToSingle(args["time"]);
        if (args.ContainsKey("delay")) tween.m_fDelay = Convert.ToSingle(args["delay"]);
        if (args.ContainsKey("easetype")) tween.m_eEase = (EaseType)args["easetype"];
        tween.m_fStart = Time.time;
    }

    void Begin()
    {
        m_bBegun = true;
        switch (m_eKind)
        {
            case Kind.Move:
                m_vFrom = m_bLocal ? transform.localPosition : transform.position;
                m_vTo = m_vFrom;
                if (m_args.ContainsKey("position")) m_vTo = ToVector(m_args["position"]);
                if (m_args.ContainsKey("x")) m_vTo.x = Convert.ToSingle(m_args["x"]);
                if (m_args.ContainsKey("y")) m_vTo.y = Convert.ToSingle(m_args["y"]);
                if (m_args.ContainsKey("z")) m_vTo.z = Convert.ToSingle(m_args["z"]);
                if (m_args.ContainsKey("path"))
                {
                    Vector3[] path = (Vector3[])m_args["path"];
                    m_path = new Vector3[path.Length + 1];
                    m_path[0] = m_vFrom;
                    Array.Copy(path, 0, m_path, 1, path.Length);
                }
                break;
            case Kind.Rotate:
                m_vFrom = m_bLocal ? transform.localEulerAngles : transform.eulerAngles;
                m_vTo = m_args.ContainsKey("rotation") ? ToVector(m_args["rotation"]) : m_vFrom;
                for (int i = 0; i < 3; i++) SetAxis(ref m_vTo, i, Closest(Axis(m_vFrom, i), Axis(m_vTo, i)));
                break;
            case Kind.Scale:
                m_vFrom = transform.localScale;
                m_vTo = m_args.ContainsKey("scale") ? ToVector(m_args["scale"]) : m_vFrom;
                break;
            case Kind.Fade:
                Renderer r = GetComponentInChildren<Renderer>();
                m_fAlphaFrom = r == null ? 1f : r.material.color.a;
                m_fAlphaTo = m_args.ContainsKey("alpha") ? Convert.ToSingle(m_args["alpha"]) : 0f;
                break;
        }
    }

    static Vector3 ToVector(object o)
    {
        if (o is Transform) return ((Transform)o).position;
        return (Vector3)o;
    }

    static float Axis(Vector3 v, int i) { return i == 0 ? v.x : (i == 1 ? v.y : v.z); }

    static void SetAxis(ref Vector3 v, int i, float f)
    {
        if (i == 0) v.x = f;
        else if (i == 1) v.y = f;
        else v.z = f;
    }

    /// <summary>Turns the shorter way round.</summary>
    static float Closest(float from, float to)
    {
        float d = (to - from) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return from + d;
    }

    float Ease(float t)
    {
        switch (m_eEase)
        {
            case EaseType.linear:
                return t;
            case EaseType.easeInOutBack:
                const float s = 1.70158f * 1.525f;
                float u = t * 2f;
                if (u < 1f) return 0.5f * (u * u * ((s + 1f) * u - s));
                u -= 2f;
                return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
            default:
                return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
        }
    }

    void Update()
    {
        float elapsed = Time.time - m_fStart - m_fDelay;
        if (elapsed < 0f) return;
        if (!m_bBegun) Begin();
        float t = m_fTime <= 0f ? 1f : Mathf.Clamp01(elapsed / m_fTime);
        Apply(Ease(t));
        if (t >= 1f)
        {
            Destroy(this);
            if (m_args.ContainsKey("oncomplete"))
            {
                GameObject target = m_args.ContainsKey("oncompletetarget") ? (GameObject)m_args["oncompletetarget"] : gameObject;
                target.SendMessage((string)m_args["oncomplete"], m_args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void Apply(float e)
    {
        switch (m_eKind)
        {
            case Kind.Move:
                Vector3 p = m_path == null ? Lerp(m_vFrom, m_vTo, e) : OnPath(e);
                if (m_bLocal) transform.localPosition = p;
                else transform.position = p;
                break;
            case Kind.Rotate:
                Vector3 r = Lerp(m_vFrom, m_vTo, e);
                if (m_bLocal) transform.localEulerAngles = r;
                else transform.eulerAngles = r;
                break;
            case Kind.Scale:
                transform.localScale = Lerp(m_vFrom, m_vTo, e);
                break;
            case Kind.Fade:
                foreach (Renderer rd in GetComponentsInChildren<Renderer>())
                {
                    Color c = rd.material.color;
                    c.a = m_fAlphaFrom + (m_fAlphaTo - m_fAlphaFrom) * e;
                    rd.material.color = c;
                }
                break;
        }
    }

    static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return a + (b - a) * t;
    }

    /// <summary>
    /// Moves along straight segments between the points, covering them in proportion to their
    /// length, so a path turns sharply at each point; iTween itself moves along a curved
    /// Catmull-Rom spline through the points.
    /// </summary>
    Vector3 OnPath(float e)
    {
        float total = 0f;
        for (int i = 1; i < m_path.Length; i++) total += Vector3.Distance(m_path[i - 1], m_path[i]);
        float at = total * Mathf.Clamp01(e);
        for (int i = 1; i < m_path.Length; i++)
        {
            float seg = Vector3.Distance(m_path[i - 1], m_path[i]);
            if (at <= seg || i == m_path.Length - 1) return Lerp(m_path[i - 1], m_path[i], seg <= 0f ? 1f : Mathf.Clamp01(at / seg));
            at -= seg;
        }
        return m_path[m_path.Length - 1];
    }
}
