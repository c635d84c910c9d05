// Stands in for Unity's engine: objects, components and behaviours, with no parenting.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void DontDestroyOnLoad(Object target)
        {
            Component _c = target as Component;
            Engine.ms_Kept.Add(_c != null ? _c.gameObject : (GameObject)target);
        }

        /// <summary>
        /// src/ destroys only the clips it makes; nothing holds them here, so this prints the name.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Unity removes the object at the end of the frame; this stub only logs its name and
            // leaves the object in place.
            Debug.Log("destroy " + obj.name);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        private bool m_isActive = true;
        private List<Component> ml_Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.ml_Objects.Add(this);
        }

        public bool activeSelf
        {
            get { return m_isActive; }
        }

        public void SetActive(bool value)
        {
            // Unity also runs OnEnable or OnDisable on the object's behaviours here; this stub
            // only stores the flag.
            m_isActive = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T _c = new T();
            _c.gameObject = this;
            _c.name = name;
            ml_Components.Add(_c);
            if (_c is MonoBehaviour)
            {
                Engine.ml_Behaviours.Add(_c as MonoBehaviour);
            }
            return _c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component _c in ml_Components)
            {
                if (_c is T)
                {
                    return (T)_c;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        /// <summary>
        /// The object's AudioSource, as Unity 4 had it.
        /// </summary>
        public AudioSource audio
        {
            get { return gameObject.GetComponent<AudioSource>(); }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            // Unity reports an error for a tag that the project does not define; this stub only
            // compares the strings and returns false.
            return gameObject.tag == tag;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_isStarted;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.f_StartRoutine(this, routine);
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Engine.f_Method(this, methodName).Invoke(this, null));
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Keeps its bool parameters; the scene gives it clip events as (parameter, seconds, method),
    /// each called by name on the object's behaviours that many seconds after the parameter turns
    /// true.
    /// </summary>
    public class Animator : Behaviour
    {
        private Dictionary<string, bool> md_Bool = new Dictionary<string, bool>();
        private List<(string m_Parameter, float m_Seconds, string m_Method)> ml_Events = new List<(string, float, string)>();

        public void f_AddEvent(string parameter, float seconds, string method)
        {
            ml_Events.Add((parameter, seconds, method));
        }

        private bool f_GetBool(string name)
        {
            return md_Bool.ContainsKey(name) && md_Bool[name];
        }

        public void SetBool(string name, bool value)
        {
            bool _was = f_GetBool(name);
            md_Bool[name] = value;
            Debug.Log(gameObject.name + " animator " + name + " = " + value);
            if (value && !_was)
            {
                foreach (var _e in ml_Events.FindAll(e => e.m_Parameter == name))
                {
                    Engine.f_AddEvent(gameObject, _e.m_Seconds, _e.m_Method);
                }
            }
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The screen is fixed at 800 by 480 pixels, where Unity uses the real screen size.
        /// </summary>
        private const float k_Width = 800;
        private const float k_Height = 480;
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject _o in Engine.f_Objects())
                {
                    if (_o.tag == "MainCamera" && _o.GetComponent<Camera>() != null)
                    {
                        return _o.GetComponent<Camera>();
                    }
                }
                return null;
            }
        }

        private float f_PixelsPerUnit()
        {
            // With the default orthographicSize of 5 this is 480 / 10 = 48 pixels per unit.
            return k_Height / (2 * orthographicSize);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3((position.x - k_Width / 2) / f_PixelsPerUnit(),
                (position.y - k_Height / 2) / f_PixelsPerUnit(), position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 _d = position - transform.position;
            return new Vector3(_d.x * f_PixelsPerUnit() + k_Width / 2, _d.y * f_PixelsPerUnit() + k_Height / 2, _d.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
        }
    }

    public class HideInInspector : System.Attribute
    {
    }
}
