// Stand-in for the Unity engine: the scene, its objects and components, and the frame that plays
// them. No rendering, and of physics only the fixed step that applies MovePosition; only the members
// that src/ calls, and Host for the host's part.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static GameObject Instantiate(GameObject p_Original, Vector3 p_Position, Quaternion p_Rotation)
        {
            GameObject p_Clone = new GameObject(p_Original.name + "(Clone)");
            p_Clone.transform.position = p_Position;
            p_Clone.transform.rotation = p_Rotation;
            return p_Clone;
        }

        /// <summary>
        /// Takes the object and its children out of the scene and out of its parent.
        /// </summary>
        public static void Destroy(GameObject p_Object)
        {
            p_Object.transform.SetParent(null);
            Remove(p_Object.transform);
        }

        private static void Remove(Transform p_Transform)
        {
            Host.m_Objects.Remove(p_Transform.gameObject);
            for (int i = 0; i < p_Transform.childCount; i++)
            {
                Remove(p_Transform.GetChild(i));
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();

        public GameObject(string p_Name)
        {
            name = p_Name;
            transform = AddComponent<Transform>();
            Host.m_Objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        internal bool activeInHierarchy
        {
            get
            {
                Transform p_Parent = transform.m_Parent;
                return activeSelf && (p_Parent == null || p_Parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool p_Active)
        {
            activeSelf = p_Active;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T p_Component = new T();
            p_Component.gameObject = this;
            m_Components.Add(p_Component);
            return p_Component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component p_Component in m_Components)
            {
                if (p_Component is T p_Found)
                {
                    return p_Found;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds an active object of the scene by name.
        /// </summary>
        public static GameObject Find(string p_Name)
        {
            return Host.m_Objects.Find(p_Object => p_Object.name == p_Name && p_Object.activeInHierarchy);
        }

        /// <summary>
        /// Calls the method, private or public, on each MonoBehaviour of the object.
        /// </summary>
        public void SendMessage(string p_MethodName, object p_Value)
        {
            foreach (Component p_Component in m_Components.ToArray())
            {
                if (p_Component is MonoBehaviour)
                {
                    Host.Call(p_Component, p_MethodName, p_Value);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;
    }

    /// <summary>
    /// A child moves with its parent; rotation is kept as set.
    /// </summary>
    public class Transform : Component
    {
        internal Transform m_Parent;
        private readonly List<Transform> m_Children = new List<Transform>();
        private Vector3 m_LocalPosition;

        public Quaternion rotation { get; set; }

        public Vector3 position
        {
            get { return (m_Parent == null) ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set
            {
                m_LocalPosition = (m_Parent == null) ? value : value - m_Parent.position;
                // A direct move wins over a body's pending MovePosition.
                Rigidbody2D p_Body = GetComponent<Rigidbody2D>();
                if (p_Body != null)
                {
                    p_Body.m_Target = null;
                }
            }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int p_Index)
        {
            return m_Children[p_Index];
        }

        public Transform Find(string p_Name)
        {
            return m_Children.Find(p_Child => p_Child.gameObject.name == p_Name);
        }

        /// <summary>
        /// Keeps the world position.
        /// </summary>
        public void SetParent(Transform p_Parent)
        {
            Vector3 p_Position = position;
            m_Parent?.m_Children.Remove(this);
            m_Parent = p_Parent;
            p_Parent?.m_Children.Add(this);
            position = p_Position;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    /// <summary>
    /// MovePosition takes effect at the next physics step; the last call before it wins.
    /// </summary>
    public class Rigidbody2D : Component
    {
        internal Vector2? m_Target;

        public void MovePosition(Vector2 p_Position)
        {
            m_Target = p_Position;
        }

        internal void Step()
        {
            if (m_Target is Vector2 p_Target)
            {
                transform.position = new Vector3(p_Target.x, p_Target.y, transform.position.z);
            }
        }
    }

    /// <summary>
    /// Its bounds are set by the scene, as a sprite's size would give them.
    /// </summary>
    public class Renderer : Component
    {
        public Bounds bounds { get; set; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject p_Object in Host.m_Objects.FindAll(p_Live => p_Live.activeInHierarchy))
                {
                    Camera p_Camera = p_Object.GetComponent<Camera>();
                    if (p_Camera != null)
                    {
                        return p_Camera;
                    }
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Not Unity's: the host's part, which the engine itself does there.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> m_Objects = new List<GameObject>();

        // Unity's default physics step.
        private const float C_FIXED_STEP = 0.02f;
        private static double m_Time;
        private static double m_PhysicsTime;

        /// <summary>
        /// Empties the scene and forgets the keys, the scene asked for, quit and the address opened.
        /// </summary>
        public static void Reset()
        {
            m_Objects.Clear();
            m_Time = 0;
            m_PhysicsTime = 0;
            Input.m_Next.Clear();
            SceneManagement.SceneManager.m_Loaded = null;
            Application.m_Quit = false;
            Application.m_OpenedURL = null;
        }

        /// <summary>
        /// Plays one frame of p_Step seconds over the live scene: Start once on each behaviour not yet
        /// started, then each physics step that falls due (FixedUpdate, then MovePosition applied),
        /// then Update, on the enabled behaviours of active objects.
        /// </summary>
        public static void Frame(float p_Step)
        {
            Input.m_Down = new HashSet<KeyCode>(Input.m_Next);
            Input.m_Next.Clear();

            List<MonoBehaviour> p_Behaviours = new List<MonoBehaviour>();
            foreach (GameObject p_Object in m_Objects.FindAll(p_Live => p_Live.activeInHierarchy))
            {
                foreach (Component p_Component in p_Object.m_Components)
                {
                    if (p_Component is MonoBehaviour p_Behaviour)
                    {
                        p_Behaviours.Add(p_Behaviour);
                    }
                }
            }

            foreach (MonoBehaviour p_Behaviour in p_Behaviours)
            {
                if (IsLive(p_Behaviour) && !p_Behaviour.m_Started)
                {
                    p_Behaviour.m_Started = true;
                    Call(p_Behaviour, "Start", null);
                }
            }
            m_Time += p_Step;
            Time.deltaTime = C_FIXED_STEP;
            while (m_PhysicsTime + C_FIXED_STEP <= m_Time + 1e-6)
            {
                m_PhysicsTime += C_FIXED_STEP;
                CallEach(p_Behaviours, "FixedUpdate");
                foreach (GameObject p_Object in m_Objects.ToArray())
                {
                    p_Object.GetComponent<Rigidbody2D>()?.Step();
                }
            }
            Time.deltaTime = p_Step;
            CallEach(p_Behaviours, "Update");
            Input.m_Down.Clear();
        }

        private static void CallEach(List<MonoBehaviour> p_Behaviours, string p_Method)
        {
            foreach (MonoBehaviour p_Behaviour in p_Behaviours)
            {
                if (IsLive(p_Behaviour))
                {
                    Call(p_Behaviour, p_Method, null);
                }
            }
        }

        private static bool IsLive(MonoBehaviour p_Behaviour)
        {
            return p_Behaviour.enabled && m_Objects.Contains(p_Behaviour.gameObject);
        }

        internal static void Call(Component p_Target, string p_Method, object p_Value)
        {
            object[] p_Args = (p_Value == null) ? new object[0] : new[] { p_Value };
            MethodInfo p_Info = p_Target.GetType().GetMethod(p_Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (p_Info != null && p_Info.GetParameters().Length == p_Args.Length)
            {
                p_Info.Invoke(p_Target, BindingFlags.DoNotWrapExceptions, null, p_Args, null);
            }
        }
    }
}
