// Stand-in for the Unity engine (namespace UnityEngine), written from this project's callers. It is
// no engine and no renderer: a plain world of objects, components, messages, coroutines, level
// loads, input and an immediate-mode GUI whose drawing is recorded, driven frame by frame by a host
// (the example or a test) through the class Host at the end of this file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector2 && this == (Vector2)o; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public float magnitude { get { return ((N.Vector3)this).Length(); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return (N.Vector3)a + (N.Vector3)b; }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return (N.Vector3)a - (N.Vector3)b; }
        public static Vector3 operator *(Vector3 a, float f) { return (N.Vector3)a * f; }
        public static Vector3 operator *(float f, Vector3 a) { return (N.Vector3)a * f; }
        public static Vector3 operator /(Vector3 a, float f) { return (N.Vector3)a / f; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return N.Vector3.Lerp(a, b, Mathf.Clamp01(t)); }
        public static Vector3 Normalize(Vector3 v) { return v.magnitude > 0 ? v / v.magnitude : zero; }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static implicit operator N.Vector3(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
        public static implicit operator Vector3(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
        public override string ToString() { return "(" + x + ", " + y + ", " + width + " x " + height + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
    }

    public enum Space { World, Self }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum ScreenOrientation { Portrait, Landscape }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static float Clamp01(float f) { return Math.Clamp(f, 0, 1); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float MoveTowards(float a, float b, float d) { return Math.Abs(b - a) <= d ? b : a + Math.Sign(b - a) * d; }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 1 here and reseeded with 1 by Host.Zuruecksetzen, so every run draws the
        /// same numbers, unlike Unity, whose generator starts from a varying seed.
        /// </summary>
        internal static System.Random zufall = new System.Random(1);
        public static int Range(int min, int max) { return max > min ? zufall.Next(min, max) : min; }
        public static float Range(float min, float max) { return min + (float)zufall.NextDouble() * (max - min); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object nachricht) { Console.WriteLine(nachricht); }
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
    }

    public enum EventType { MouseDown, Repaint, Layout }

    /// <summary>The GUI event that the current OnGUI call handles.</summary>
    public class Event
    {
        public static Event current { get; internal set; }
        public EventType type { get; internal set; }
    }

    public static class Input
    {
        internal static bool gehalten, runter, hoch;
        internal static List<Touch> beruehrungen = new List<Touch>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int knopf) { return knopf == 0 && gehalten; }
        public static bool GetMouseButtonDown(int knopf) { return knopf == 0 && runter; }
        public static bool GetMouseButtonUp(int knopf) { return knopf == 0 && hoch; }
        public static int touchCount { get { return beruehrungen.Count; } }
        public static Touch GetTouch(int i) { return beruehrungen[i]; }
    }

    public static class Screen
    {
        static ScreenOrientation ausrichtung;
        public static int width { get; set; }
        public static int height { get; set; }
        /// <summary>Turning the phone makes width the longer side in landscape, height in portrait.</summary>
        public static ScreenOrientation orientation
        {
            get { return ausrichtung; }
            set
            {
                ausrichtung = value;
                if ((value == ScreenOrientation.Landscape) == (height > width)) { int w = width; width = height; height = w; }
            }
        }
    }

    public class Object
    {
        internal bool zerstoert;
        string eigenerName;
        public virtual string name { get { return eigenerName; } set { eigenerName = value; } }
        public static implicit operator bool(Object o) { return (object)o != null && !o.zerstoert; }
        public static bool operator ==(Object a, Object b) { return !a || !b ? !a && !b : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public static void Destroy(Object o) { Host.zuZerstoeren.Add(o); }
        public static void DontDestroyOnLoad(Object o) { (o as GameObject ?? ((Component)o).gameObject).behalten = true; }
        public static T[] FindObjectsOfType<T>() where T : Object { return Host.Aktive().OfType<T>().ToArray(); }

        /// <summary>Copies the object with its components' fields and its children, named "name(Clone)".</summary>
        public static Object Instantiate(Object original)
        {
            GameObject quelle = original as GameObject ?? ((Component)original).gameObject;
            GameObject kopie = Kopiere(quelle, null);
            kopie.name = quelle.name + "(Clone)";
            return original is Component ? kopie.komponenten[quelle.komponenten.IndexOf((Component)original)] : kopie;
        }

        static GameObject Kopiere(GameObject quelle, Transform eltern)
        {
            GameObject kopie = new GameObject(quelle.name);
            kopie.tag = quelle.tag;
            kopie.aktiv = quelle.aktiv;
            kopie.transform.parent = eltern;
            kopie.transform.localPosition = quelle.transform.localPosition;
            kopie.transform.drehung = quelle.transform.drehung;
            kopie.transform.localScale = quelle.transform.localScale;
            foreach (Component k in quelle.komponenten.Skip(1))
            {
                // Each component is copied field by field, so a field that refers to another
                // object inside the copied hierarchy still points into the original, unlike Unity,
                // which redirects such references to the matching parts of the copy.
                Component neu = (Component)k.MemberwiseClone();
                neu.gameObject = kopie;
                neu.erwacht = neu.gestartet = false;
                kopie.komponenten.Add(neu);
                neu.Wecken();
            }
            foreach (Transform kind in quelle.transform.kinder.ToList())
            {
                Kopiere(kind.gameObject, kopie.transform);
            }
            return kopie;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> komponenten = new List<Component>();
        internal bool aktiv = true, behalten;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            Host.objekte.Add(this);
            transform = new Transform { gameObject = this };
            komponenten.Add(transform);
        }

        public bool activeSelf { get { return aktiv; } }
        public bool activeInHierarchy { get { return aktiv && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Activating only calls Awake on components that have not had it. Unlike Unity, neither
        /// this nor Behaviour.enabled sends OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool wert)
        {
            aktiv = wert;
            foreach (Component k in GetComponentsInChildren<Component>())
            {
                k.Wecken();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T neu = (T)Activator.CreateInstance(typeof(T));
            neu.gameObject = this;
            komponenten.Add(neu);
            neu.Wecken();
            return neu;
        }

        public T GetComponent<T>() where T : Component { return komponenten.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() where T : Component { return komponenten.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            List<T> liste = new List<T>();
            Sammeln(liste, includeInactive);
            return liste.ToArray();
        }

        void Sammeln<T>(List<T> liste, bool inaktive)
        {
            if (!inaktive && !activeInHierarchy) return;
            liste.AddRange(komponenten.OfType<T>());
            foreach (Transform kind in transform.kinder) kind.gameObject.Sammeln(liste, inaktive);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        /// <summary>Calls the named method, private ones too, on every component that has it.</summary>
        public void SendMessage(string methodName)
        {
            // A method that no component has is skipped without a message, unlike Unity, whose
            // default SendMessage logs an error when nothing receives it.
            foreach (Component k in komponenten.ToList()) Host.Rufe(k, methodName, null);
        }

        public static GameObject Find(string name)
        {
            return Host.objekte.FirstOrDefault(o => !o.zerstoert && o.activeInHierarchy && o.name == name);
        }
    }

    public class Component : Object
    {
        internal bool erwacht, gestartet;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Animation animation { get { return gameObject.animation; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

        internal void Wecken()
        {
            if (erwacht || !gameObject.activeInHierarchy) return;
            erwacht = true;
            Host.Rufe(this, "Awake", null);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Coroutine { }
    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float sekunden;
        public WaitForSeconds(float seconds) { sekunden = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.Starte(this, routine); }
        public void StopAllCoroutines() { Host.routinen.RemoveAll(r => r.besitzer == this); }
        public static void print(object message) { Console.WriteLine(message); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform eltern;
        internal List<Transform> kinder = new List<Transform>();
        internal N.Quaternion drehung = N.Quaternion.Identity;
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return eltern; }
            // Changing the parent keeps the local position, rotation and scale, so the world
            // position changes, unlike Unity's parent setter, which keeps the world position.
            set
            {
                if (eltern != null) eltern.kinder.Remove(this);
                eltern = value;
                if (eltern != null) eltern.kinder.Add(this);
            }
        }

        internal N.Matrix4x4 Welt
        {
            get
            {
                N.Matrix4x4 lokal = N.Matrix4x4.CreateScale(localScale) * N.Matrix4x4.CreateFromQuaternion(drehung) * N.Matrix4x4.CreateTranslation(localPosition);
                return eltern == null ? lokal : lokal * eltern.Welt;
            }
        }

        internal N.Quaternion WeltDrehung { get { return eltern == null ? drehung : eltern.WeltDrehung * drehung; } }

        public Vector3 position
        {
            get { return Welt.Translation; }
            set
            {
                N.Matrix4x4 umkehr;
                if (eltern == null) localPosition = value;
                else if (N.Matrix4x4.Invert(eltern.Welt, out umkehr)) localPosition = N.Vector3.Transform(value, umkehr);
            }
        }

        /// <summary>Euler angles in degrees, applied z, then x, then y, each in [0, 360).</summary>
        public Vector3 localEulerAngles
        {
            get
            {
                N.Quaternion q = drehung;
                float x = (float)Math.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
                float y = (float)Math.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y));
                float z = (float)Math.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z));
                return new Vector3(Grad(x), Grad(y), Grad(z));
            }
            set { drehung = Euler(value); }
        }

        static float Grad(float bogen) { float g = bogen * 180 / (float)Math.PI % 360; return g < 0 ? g + 360 : g; }
        static N.Quaternion Euler(Vector3 e) { float f = (float)Math.PI / 180; return N.Quaternion.CreateFromYawPitchRoll(e.y * f, e.x * f, e.z * f); }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            drehung = relativeTo == Space.Self ? drehung * Euler(eulers) : Euler(eulers) * drehung;
        }

        public void Rotate(Vector3 axis, float angle)
        {
            if (axis.magnitude > 0) drehung = drehung * N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * (float)Math.PI / 180);
        }

        public void Translate(float x, float y, float z) { localPosition += (Vector3)N.Vector3.Transform(new N.Vector3(x, y, z), drehung); }
        public IEnumerator GetEnumerator() { return kinder.ToList().GetEnumerator(); }
    }

    public class Material
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial { get; set; } = new Material();
        /// <summary>
        /// Gives the shared material itself, unlike Unity, where reading material first gives this
        /// renderer its own copy, so a change here reaches every renderer assigned the same
        /// material.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
    }

    /// <summary>A sphere about its object's position; the host sets the radius.</summary>
    public class Collider : Behaviour
    {
        public float radius = 0.5f;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>Hits the nearest enabled collider in front of the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled))
            {
                N.Vector3 m = c.transform.position - ray.origin;
                float t = N.Vector3.Dot(m, ray.direction);
                float rest = c.radius * c.radius - (m.LengthSquared() - t * t);
                float abstand = rest < 0 ? -1 : t - (float)Math.Sqrt(rest);
                if (abstand >= 0 && abstand < hitInfo.distance) hitInfo = new RaycastHit { collider = c, distance = abstand };
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float fieldOfView = 60;
        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(k => k.enabled && k.tag == "MainCamera"); } }
        float Brennweite { get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360); } }

        /// <summary>A plain perspective projection: x and y in pixels from the bottom left, z the depth.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            N.Vector3 p = N.Vector3.Transform(position - transform.position, N.Quaternion.Inverse(transform.WeltDrehung));
            return new Vector3(Screen.width / 2f + p.X / p.Z * Brennweite, Screen.height / 2f + p.Y / p.Z * Brennweite, p.Z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            N.Vector3 r = new N.Vector3((position.x - Screen.width / 2f) / Brennweite, (position.y - Screen.height / 2f) / Brennweite, 1);
            return new Ray(transform.position, N.Vector3.Transform(N.Vector3.Normalize(r), transform.WeltDrehung));
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public AudioClip(float length) { this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        /// <summary>
        /// isPlaying only follows Play, PlayDelayed and Stop: no sound is made, the delay is
        /// ignored, and it never turns false when the clip ends, unlike Unity.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void PlayDelayed(float delay) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> werte = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { werte[name] = value; }
        public float GetFloat(string name) { float w; return werte.TryGetValue(name, out w) ? w : 0; }
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> zustaende = new Dictionary<string, AnimationState>();
        /// <summary>
        /// Any name gives a state, made on first use, unlike Unity, which gives null for a name
        /// that is no clip of this Animation.
        /// </summary>
        public AnimationState this[string name] { get { if (!zustaende.ContainsKey(name)) zustaende[name] = new AnimationState(); return zustaende[name]; } }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>A blank placeholder of a given size.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    /// <summary>Walks its object straight toward the destination at its speed and stands once there.</summary>
    public class NavMeshAgent : Behaviour
    {
        bool unterwegs;
        Vector3 ziel;
        public float speed = 3.5f;
        public Vector3 velocity { get; private set; }
        public Vector3 destination { get { return ziel; } set { ziel = value; unterwegs = true; } }

        /// <summary>
        /// Full speed from the first frame and no turning, unlike Unity's agent, which accelerates
        /// and faces its path; the last step lands exactly on the destination.
        /// </summary>
        void Update()
        {
            Vector3 weg = ziel - transform.position;
            if (!unterwegs || weg.magnitude <= speed * Time.deltaTime)
            {
                if (unterwegs) transform.position = ziel;
                unterwegs = false;
                velocity = Vector3.zero;
                return;
            }
            velocity = Vector3.Normalize(weg) * speed;
            transform.position += velocity * Time.deltaTime;
        }
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
    }

    /// <summary>What one GUI call drew this frame, in screen coordinates: the screen the host reads.</summary>
    public class Zeichnung
    {
        public Rect rect;
        public string text;
        public Texture bild;
        public override string ToString() { return rect + " " + (bild != null ? "Bild " + bild.width + "x" + bild.height : "\"" + text + "\""); }
    }

    public static class GUI
    {
        static Stack<Vector2> verschiebungen = new Stack<Vector2>();

        static Rect Zeichne(Rect r, string text, Texture bild)
        {
            Vector2 v = verschiebungen.Count > 0 ? verschiebungen.Peek() : Vector2.zero;
            Rect aufSchirm = new Rect(r.x + v.x, r.y + v.y, r.width, r.height);
            Host.Zeichnungen.Add(new Zeichnung { rect = aufSchirm, text = text, bild = bild });
            return aufSchirm;
        }

        /// <summary>
        /// The style is ignored: only the rect and the text or image are recorded, so font size and
        /// alignment have no effect on what the host reads.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Zeichne(position, text, null); }
        public static void Label(Rect position, Texture image, GUIStyle style) { Zeichne(position, null, image); }
        public static void DrawTexture(Rect position, Texture image) { Zeichne(position, null, image); }

        /// <summary>True in the MouseDown event when the press lies in the button.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            // Reports the press on MouseDown, unlike Unity's GUI.Button, which reports a click
            // when the mouse is released over it. Through the short circuit the button is recorded
            // only in that event, and Zeichnungen is replaced before Repaint, so buttons never
            // appear in what the host keeps, unlike Unity. The y flip turns Input's bottom-up
            // point back into GUI's top-down one: a tap 100 pixels from the top of a 1920-high
            // screen is stored as 1820 and tested as 100.
            return Event.current.type == EventType.MouseDown && Zeichne(position, text, null).Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        }

        /// <summary>What is drawn until EndScrollView is placed inside position, viewRect's corner at its corner.</summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            Vector2 v = verschiebungen.Count > 0 ? verschiebungen.Peek() : Vector2.zero;
            verschiebungen.Push(v + new Vector2(position.x - viewRect.x - scrollPosition.x, position.y - viewRect.y - scrollPosition.y));
            return scrollPosition;
        }

        public static void EndScrollView() { verschiebungen.Pop(); }
        internal static void Leeren() { verschiebungen.Clear(); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static string streamingAssetsPath { get; set; }
        public static string persistentDataPath { get; set; }
        public static void LoadLevel(string name) { Host.Laden(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Host.Laden(name); }
        /// <summary>
        /// Prints the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    /// <summary>Reads a local path or a file:// address at once.</summary>
    public class WWW : YieldInstruction
    {
        public byte[] bytes { get; private set; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public bool isDone { get { return true; } }
        public WWW(string url) { bytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url); }
    }

    /// <summary>
    /// The engine's part, done by the host: registers level builders, runs frames and delivers
    /// input. Each frame: Start for new components, Update, waiting coroutines, OnGUI per GUI event
    /// (the Repaint's drawing recorded in Zeichnungen), end-of-frame coroutines, destruction, then
    /// a requested level load.
    /// </summary>
    public static class Host
    {
        internal class Routine { public MonoBehaviour besitzer; public IEnumerator schritte; public object warten; public int bild; public float bis; }

        internal static List<GameObject> objekte = new List<GameObject>();
        internal static List<Object> zuZerstoeren = new List<Object>();
        internal static List<Routine> routinen = new List<Routine>();
        static Dictionary<string, Action> szenen = new Dictionary<string, Action>();
        static Dictionary<string, MethodInfo> methoden = new Dictionary<string, MethodInfo>();
        static string ladeSzene;
        static AsyncOperation ladeVorgang;
        static int bildNummer;
        public static float Bildzeit = 1 / 30f;
        public static List<Zeichnung> Zeichnungen = new List<Zeichnung>();

        public static void Zuruecksetzen()
        {
            foreach (GameObject o in objekte.ToList()) Entfernen(o);
            zuZerstoeren.Clear();
            routinen.Clear();
            szenen.Clear();
            Zeichnungen.Clear();
            ladeSzene = null;
            Application.loadedLevelName = null;
            Time.time = 0;
            Time.timeScale = 1;
            Random.zufall = new System.Random(1);
            Screen.width = 1080;
            Screen.height = 1920;
            Screen.orientation = ScreenOrientation.Portrait;
            Beruehre(Vector2.zero, Vector2.zero, TouchPhase.Canceled);
        }

        public static void Szene(string name, Action bauen) { szenen[name] = bauen; }

        internal static IEnumerable<Component> Aktive()
        {
            return objekte.SelectMany(o => o.komponenten).Where(Laeuft).ToList();
        }

        static bool Laeuft(Component k)
        {
            return k.gameObject.activeInHierarchy && (!(k is Behaviour) || ((Behaviour)k).enabled);
        }

        internal static void Rufe(Component k, string name, object wert)
        {
            MethodInfo m;
            string schluessel = k.GetType().FullName + "." + name;
            if (!methoden.TryGetValue(schluessel, out m))
            {
                for (Type t = k.GetType(); m == null && t != typeof(Component); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methoden[schluessel] = m;
            }
            if (m == null || k.zerstoert) return;
            try
            {
                m.Invoke(k, m.GetParameters().Length == 1 ? new[] { wert } : null);
            }
            catch (TargetInvocationException e)
            {
                Melde(e.InnerException);
            }
        }

        static void Melde(Exception e)
        {
            Console.WriteLine(e);
        }

        static void Nachricht(string name, bool nurGestartete)
        {
            foreach (Component k in Aktive())
            {
                if (!Laeuft(k) || k.gestartet != nurGestartete) continue;
                k.gestartet = true;
                Rufe(k, name, null);
            }
        }

        public static void Schritt(float dt)
        {
            bildNummer++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            // Only Start, Update and OnGUI are sent each frame, plus OnLevelWasLoaded after a
            // load. LateUpdate, FixedUpdate, OnEnable and OnDestroy, which Unity sends, never
            // reach a component here.
            Nachricht("Start", false);
            Nachricht("Update", true);
            Weiter(false);
            // OnGUI once for each event, each after a Layout; what the last, Repaint, draws stays.
            foreach (EventType art in Input.runter ? new[] { EventType.Layout, EventType.MouseDown, EventType.Layout, EventType.Repaint } : new[] { EventType.Layout, EventType.Repaint })
            {
                Event.current = new Event { type = art };
                Zeichnungen = new List<Zeichnung>();
                GUI.Leeren();
                Nachricht("OnGUI", true);
            }
            Weiter(true);
            foreach (Object o in zuZerstoeren.ToList())
            {
                if (o is GameObject) Entfernen((GameObject)o);
                else { o.zerstoert = true; ((Component)o).gameObject.komponenten.Remove((Component)o); }
            }
            zuZerstoeren.Clear();
            if (ladeSzene != null) LevelLaden();
        }

        public static void Laufe(float sekunden)
        {
            for (float t = 0; t < sekunden - Bildzeit / 2; t += Bildzeit) Schritt(Bildzeit);
        }

        internal static AsyncOperation Laden(string name)
        {
            ladeSzene = name;
            ladeVorgang = new AsyncOperation();
            return ladeVorgang;
        }

        static void LevelLaden()
        {
            string name = ladeSzene;
            ladeSzene = null;
            foreach (GameObject o in objekte.Where(o => o.transform.parent == null && !o.behalten).ToList()) Entfernen(o);
            szenen[name]();
            Application.loadedLevelName = name;
            ladeVorgang.isDone = true;
            // The level number passed is the order of registration in Host.Szene, where Unity
            // passes the build index.
            int nummer = szenen.Keys.ToList().IndexOf(name);
            foreach (Component k in Aktive()) Rufe(k, "OnLevelWasLoaded", nummer);
        }

        static void Entfernen(GameObject o)
        {
            foreach (Transform kind in o.transform.kinder.ToList()) Entfernen(kind.gameObject);
            o.transform.parent = null;
            o.zerstoert = true;
            foreach (Component k in o.komponenten) k.zerstoert = true;
            objekte.Remove(o);
        }

        internal static Coroutine Starte(MonoBehaviour besitzer, IEnumerator schritte)
        {
            Routine r = new Routine { besitzer = besitzer, schritte = schritte };
            if (Vor(r)) routinen.Add(r);
            return new Coroutine();
        }

        static bool Vor(Routine r)
        {
            try
            {
                if (!r.schritte.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Melde(e);
                return false;
            }
            r.warten = r.schritte.Current;
            r.bild = bildNummer;
            r.bis = Time.time + (r.warten is WaitForSeconds ? ((WaitForSeconds)r.warten).sekunden : 0);
            return true;
        }

        static bool Bereit(Routine r, bool bildEnde)
        {
            if (r.warten is WaitForEndOfFrame) return bildEnde;
            if (bildEnde || r.bild >= bildNummer) return false;
            if (r.warten is AsyncOperation) return ((AsyncOperation)r.warten).isDone;
            return Time.time >= r.bis;
        }

        static void Weiter(bool bildEnde)
        {
            foreach (Routine r in routinen.ToList())
            {
                if (!routinen.Contains(r)) continue;
                if (r.besitzer.zerstoert || !r.besitzer.gameObject.activeInHierarchy) routinen.Remove(r);
                else if (Bereit(r, bildEnde) && !Vor(r)) routinen.Remove(r);
            }
        }

        static void Beruehre(Vector2 punkt, Vector2 delta, TouchPhase phase)
        {
            Input.beruehrungen = phase == TouchPhase.Canceled ? new List<Touch>() : new List<Touch> { new Touch { position = punkt, deltaPosition = delta, phase = phase } };
            Input.mousePosition = punkt;
            Input.runter = phase == TouchPhase.Began;
            Input.hoch = phase == TouchPhase.Ended;
            Input.gehalten = Input.runter || phase == TouchPhase.Moved;
        }

        /// <summary>A short tap as a phone delivers it, a touch and mouse button 0 together, at a point measured from the top left.</summary>
        public static void Tippe(float x, float yVonOben)
        {
            Vector2 punkt = new Vector2(x, Screen.height - yVonOben);
            Beruehre(punkt, Vector2.zero, TouchPhase.Began);
            Schritt(Bildzeit);
            Beruehre(punkt, Vector2.zero, TouchPhase.Ended);
            Schritt(Bildzeit);
            Beruehre(punkt, Vector2.zero, TouchPhase.Canceled);
        }

        /// <summary>A touch that moves by dx and dy pixels (dy upward) over ten frames, too long for a tap.</summary>
        public static void Wische(float dx, float dy = 0)
        {
            Vector2 punkt = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Beruehre(punkt, Vector2.zero, TouchPhase.Began);
            Schritt(Bildzeit);
            for (int i = 0; i < 10; i++)
            {
                punkt = punkt + new Vector2(dx / 10, dy / 10);
                Beruehre(punkt, new Vector2(dx / 10, dy / 10), TouchPhase.Moved);
                Schritt(Bildzeit);
            }
            Beruehre(punkt, Vector2.zero, TouchPhase.Ended);
            Schritt(Bildzeit);
            Beruehre(punkt, Vector2.zero, TouchPhase.Canceled);
        }
    }
}
