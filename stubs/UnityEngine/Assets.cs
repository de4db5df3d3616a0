// Stand-in for the Unity engine (UnityEngine.dll): assets, asset bundles, WWW, sound, rendering and animation kinds.
// No renderer and no sound device: these hold their state (a clip plays for its length on the engine's clock).
// An asset bundle file is a placeholder: one line naming its main asset's kind
// ("GameObject", "AudioClip <seconds>", "Texture", or "TextAsset" followed by the text).
// A GameObject's further lines name the project components its prefab carries ("Type" or "child/Type").
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{


    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        Dictionary<string, Color> m_dictColors = new Dictionary<string, Color>();

        public Shader shader;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public int renderQueue = 2000;

        public Material()
        {
        }

        /// <summary>
        /// Copies the shader, texture, offset and queue but not the colours set with SetColor, so a
        /// copy, such as the one Renderer.material makes, reads white for every colour; Unity's
        /// copy constructor carries over all of the source's properties.
        /// </summary>
        public Material(Material source)
        {
            shader = source.shader;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            renderQueue = source.renderQueue;
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string propertyName, Color color)
        {
            m_dictColors[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            Color c;
            return m_dictColors.TryGetValue(propertyName, out c) ? c : Color.white;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            uv = new Vector2[0];
            triangles = new int[0];
        }
    }

    public class Renderer : Component
    {
        Material m_sShared = new Material();
        Material m_sInstance;


        /// <summary>Reading material gives this renderer its own copy, as in Unity.</summary>
        public Material material
        {
            get
            {
                if (m_sInstance == null) m_sInstance = new Material(m_sShared);
                return m_sInstance;
            }
            set { m_sInstance = value; }
        }

        public Material sharedMaterial
        {
            get { return m_sInstance != null ? m_sInstance : m_sShared; }
            set
            {
                m_sShared = value;
                m_sInstance = null;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public bool castShadows = true;
    }

    public class MeshFilter : Component
    {
        Mesh m_sMesh;

        public Mesh mesh
        {
            get
            {
                if (m_sMesh == null) m_sMesh = new Mesh();
                return m_sMesh;
            }
            set { m_sMesh = value; }
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 1f;

        /// <summary>The first enabled camera whose object is named "Main Camera".</summary>
        public static Camera main
        {
            get
            {
                // The camera is found by its object name here; Unity finds the main camera by the
                // MainCamera tag, whatever the object is called.
                foreach (GameObject go in EngineHost.AllObjects())
                {
                    if (!go.activeInHierarchy || go.name != "Main Camera") continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        /// <summary>Orthographic: screen pixels to world units around the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Treats every camera as orthographic and unrotated and adds position.z to the
            // camera's z; Unity uses the camera's projection, rotation and distance along its
            // view.
            float unit = orthographicSize * 2f / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * unit, p.y + (position.y - Screen.height / 2f) * unit, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = orthographicSize * 2f / Screen.height;
            Vector3 p = transform.position;
            return new Vector3((position.x - p.x) / unit + Screen.width / 2f, (position.y - p.y) / unit + Screen.height / 2f, position.z - p.z);
        }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public WrapMode wrapMode;
        public bool enabled;
    }

    /// <summary>Holds named states; Play marks one as playing.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> m_listStates = new List<AnimationState>();
        AnimationState m_sPlaying;

        public AnimationState this[string name]
        {
            get
            {
                // An unknown name creates and keeps a new state here; Unity's indexer returns null
                // for a clip the component does not have.
                AnimationState s = m_listStates.Find(delegate(AnimationState a) { return a.name == name; });
                if (s == null)
                {
                    s = new AnimationState();
                    s.name = name;
                    m_listStates.Add(s);
                }
                return s;
            }
        }

        public bool Play()
        {
            return m_listStates.Count > 0 && Play(m_listStates[0].name);
        }

        public bool Play(string animation)
        {
            // Returns true for any name, since the indexer creates missing states; Unity's Play
            // returns false when there is no such clip.
            Stop();
            m_sPlaying = this[animation];
            m_sPlaying.enabled = true;
            return true;
        }

        public void Stop()
        {
            if (m_sPlaying != null) m_sPlaying.enabled = false;
            m_sPlaying = null;
        }

        public IEnumerator GetEnumerator()
        {
            return m_listStates.ToArray().GetEnumerator();
        }
    }

    public sealed class AudioClip : Object
    {
        public float length;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }

    /// <summary>No sound device: a clip plays for its length on the engine's clock.</summary>
    public class AudioSource : Behaviour
    {
        float m_fStart = -1f;

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public void Play()
        {
            m_fStart = Time.time;
        }

        public void Stop()
        {
            m_fStart = -1f;
        }

        public bool isPlaying
        {
            get
            {
                if (m_fStart < 0f || clip == null || AudioListener.pause) return false;
                return loop || Time.time - m_fStart < clip.length;
            }
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Object.Destroy(go, clip == null ? 0f : clip.length);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            // The volume argument is dropped here; Unity plays the one-shot clip at that volume.
            PlayClipAtPoint(clip, position);
        }
    }

    public sealed class AssetBundle : Object
    {
        Object m_sMain;
        string m_strKind;
        float m_fSeconds;
        string m_strText;

        static AssetBundle Parse(byte[] data)
        {
            string content = new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF');
            int nl = content.IndexOf('\n');
            string first = (nl < 0 ? content : content.Substring(0, nl)).Trim();
            string[] parts = first.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            AssetBundle bundle = new AssetBundle();
            bundle.m_strKind = parts[0];
            if (parts.Length > 1) float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out bundle.m_fSeconds);
            bundle.m_strText = nl < 0 ? "" : content.Substring(nl + 1);
            if (bundle.Make("main") == null) return null;
            return bundle;
        }

        Object Make(string name)
        {
            Object o;
            switch (m_strKind)
            {
                case "GameObject":
                    GameObject go = new GameObject(name);
                    EngineHost.m_listRoots.Remove(go);
                    go.m_bAsset = true;
                    go.m_bPlaceholder = true;
                    go.m_iPlaceholderDepth = 1;
                    EngineHost.AddPrefabComponents(go, m_strText);
                    o = go;
                    break;
                case "AudioClip":
                    AudioClip clip = new AudioClip();
                    clip.length = m_fSeconds;
                    o = clip;
                    break;
                case "Texture":
                    o = new Texture2D();
                    break;
                case "TextAsset":
                    TextAsset text = new TextAsset();
                    text.m_bytes = new UTF8Encoding(false).GetBytes(m_strText);
                    o = text;
                    break;
                default:
                    return null;
            }
            o.name = name;
            return o;
        }

        public static AssetBundle CreateFromFile(string path)
        {
            if (!File.Exists(path)) return null;
            AssetBundle b = Parse(File.ReadAllBytes(path));
            if (b != null) b.m_sMain = b.Make(Path.GetFileNameWithoutExtension(path));
            return b;
        }

        internal static AssetBundle FromBytes(byte[] data, string name)
        {
            AssetBundle b = data == null ? null : Parse(data);
            if (b != null) b.m_sMain = b.Make(name);
            return b;
        }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            // The request is finished at once, as AsyncOperation.isDone is always true in this
            // stub; in Unity the bundle is built over later frames and assetBundle is ready only
            // when isDone.
            return new AssetBundleCreateRequest(FromBytes(binary, "main"));
        }

        public Object mainAsset { get { return m_sMain; } }

        /// <summary>The main asset by its name, or a sub-asset of the same kind.</summary>
        public Object Load(string name)
        {
            if (m_sMain == null) return null;
            if (name == m_sMain.name) return m_sMain;
            // Any other name makes a fresh asset of the main asset's kind; Unity's Load returns
            // null for a name the bundle does not contain.
            return Make(name);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects && m_sMain != null) m_sMain.m_bDestroyed = true;
            m_sMain = null;
        }
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        AssetBundle m_sBundle;

        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            m_sBundle = bundle;
        }

        public AssetBundle assetBundle { get { return m_sBundle; } }
    }

    /// <summary>HTTP GET and file:// on a worker thread; isDone when the whole body is in.</summary>
    public sealed class WWW : AsyncOperation, IDisposable
    {
        readonly string m_strUrl;
        volatile bool m_bDone;
        volatile float m_fProgress;
        byte[] m_bytes;
        string m_strError;
        AssetBundle m_sBundle;

        public WWW(string url)
        {
            m_strUrl = url;
            Thread t = new Thread(Fetch);
            t.IsBackground = true;
            t.Start();
        }

        void Fetch()
        {
            try
            {
                if (m_strUrl.StartsWith("file://"))
                {
                    m_bytes = File.ReadAllBytes(new Uri(m_strUrl).LocalPath);
                }
                else
                {
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(m_strUrl);
                    req.Proxy = null;
                    using (WebResponse res = req.GetResponse())
                    using (Stream s = res.GetResponseStream())
                    {
                        long total = res.ContentLength;
                        MemoryStream ms = new MemoryStream();
                        byte[] buf = new byte[8192];
                        int n;
                        while ((n = s.Read(buf, 0, buf.Length)) > 0)
                        {
                            ms.Write(buf, 0, n);
                            if (total > 0) m_fProgress = (float)ms.Length / total;
                        }
                        m_bytes = ms.ToArray();
                    }
                }
            }
            catch (Exception e)
            {
                m_strError = e.Message;
            }
            m_fProgress = 1f;
            m_bDone = true;
        }

        public override bool isDone { get { return m_bDone; } }
        public override float progress { get { return m_fProgress; } }
        public string error { get { return m_bDone ? m_strError : null; } }
        public byte[] bytes { get { return m_bDone && m_bytes != null ? m_bytes : new byte[0]; } }
        public string text { get { return new UTF8Encoding(false).GetString(bytes); } }

        public AssetBundle assetBundle
        {
            get
            {
                if (m_sBundle == null && m_bDone) m_sBundle = AssetBundle.FromBytes(m_bytes, Path.GetFileNameWithoutExtension(new Uri(m_strUrl).AbsolutePath));
                return m_sBundle;
            }
        }

        public void Dispose()
        {
            m_bytes = null;
        }
    }
}
