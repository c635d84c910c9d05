// Stands in for Unity's engine: its frame loop, scene loading, coroutines and animator clip events,
// as ../../../shared/engine.md describes them. Engine itself is not a Unity type; the player drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// The host's builder: makes and wires the objects of scene n.
        /// </summary>
        public static Action<int> f_BuildScene;
        public static bool m_isQuit;

        internal static int m_Frame;
        internal static int m_LevelToLoad = -1;
        internal static List<GameObject> ml_Objects = new List<GameObject>();
        internal static List<MonoBehaviour> ml_Behaviours = new List<MonoBehaviour>();
        internal static HashSet<GameObject> ms_Kept = new HashSet<GameObject>();
        private static List<C_Routine> ml_Routines = new List<C_Routine>();
        private static List<C_ClipEvent> ml_Events = new List<C_ClipEvent>();

        private class C_Routine
        {
            public MonoBehaviour mc_Owner;
            public IEnumerator m_Routine;
            public int m_Frame;
            public float m_Until;
        }

        private class C_ClipEvent
        {
            public GameObject ms_Object;
            public float m_Time;
            public string m_Method;
        }

        public static IEnumerable<GameObject> f_Objects()
        {
            return ml_Objects.FindAll(o => o.activeSelf);
        }

        /// <summary>
        /// Loads the level asked for, and any that its Awake calls ask for in turn.
        /// </summary>
        public static void f_LoadPending()
        {
            while (m_LevelToLoad >= 0)
            {
                int _index = m_LevelToLoad;
                m_LevelToLoad = -1;
                ml_Objects.RemoveAll(o => !ms_Kept.Contains(o));
                ml_Behaviours.RemoveAll(b => !ms_Kept.Contains(b.gameObject));
                ml_Routines.RemoveAll(r => !ms_Kept.Contains(r.mc_Owner.gameObject));
                ml_Events.RemoveAll(e => !ms_Kept.Contains(e.ms_Object));
                int _first = ml_Behaviours.Count;
                f_BuildScene(_index);
                foreach (MonoBehaviour _b in ml_Behaviours.GetRange(_first, ml_Behaviours.Count - _first))
                {
                    if (_b.gameObject.activeSelf)
                    {
                        f_Call(_b, "Awake");
                    }
                }
            }
        }

        public static void f_Press(Vector3 screen)
        {
            Input.mousePosition = screen;
            Input.m_isDown = true;
        }

        public static void f_Release()
        {
            Input.m_isUp = true;
        }

        public static void f_Key(KeyCode key)
        {
            Input.m_Key = key;
        }

        /// <summary>
        /// One frame: input, Start and Update, coroutines, clip events, then a level asked for.
        /// </summary>
        public static void f_Frame()
        {
            m_Frame++;
            Time.time = m_Frame * Time.deltaTime;
            Microphone.f_Frame();
            // Start runs just before each behaviour's first Update within the same pass, so one
            // behaviour's Update can run before a later one's Start; in Unity, every Start due in
            // a frame runs before any Update.
            foreach (MonoBehaviour _b in ml_Behaviours.ToArray())
            {
                if (!_b.enabled || !_b.gameObject.activeSelf)
                {
                    continue;
                }
                if (!_b.m_isStarted)
                {
                    _b.m_isStarted = true;
                    f_Call(_b, "Start");
                }
                f_Call(_b, "Update");
            }
            // Routines step whether or not their owner is active and are dropped only on a level
            // load, unlike Unity, which stops a behaviour's coroutines when its object is
            // deactivated.
            foreach (C_Routine _r in ml_Routines.ToArray())
            {
                if (_r.m_Frame < m_Frame && Time.time >= _r.m_Until - 0.0001f)
                {
                    f_Step(_r);
                }
            }
            foreach (C_ClipEvent _e in ml_Events.ToArray())
            {
                if (Time.time >= _e.m_Time - 0.0001f)
                {
                    ml_Events.Remove(_e);
                    foreach (MonoBehaviour _b in ml_Behaviours.FindAll(b => b.gameObject == _e.ms_Object))
                    {
                        f_Call(_b, _e.m_Method);
                    }
                }
            }
            f_LoadPending();
            Input.m_isDown = false;
            Input.m_isUp = false;
            Input.m_Key = KeyCode.None;
        }

        internal static void f_StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            C_Routine _r = new C_Routine { mc_Owner = owner, m_Routine = routine };
            ml_Routines.Add(_r);
            f_Step(_r);
        }

        internal static void f_AddEvent(GameObject owner, float seconds, string method)
        {
            ml_Events.Add(new C_ClipEvent { ms_Object = owner, m_Time = Time.time + seconds, m_Method = method });
        }

        internal static MethodInfo f_Method(MonoBehaviour b, string name)
        {
            return b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        private static void f_Call(MonoBehaviour b, string name)
        {
            MethodInfo _m = f_Method(b, name);
            if (_m != null && _m.GetParameters().Length == 0)
            {
                _m.Invoke(b, null);
            }
        }

        private static void f_Step(C_Routine r)
        {
            r.m_Frame = m_Frame;
            if (!r.m_Routine.MoveNext())
            {
                ml_Routines.Remove(r);
                return;
            }
            WaitForSeconds _wait = r.m_Routine.Current as WaitForSeconds;
            r.m_Until = _wait == null ? 0 : Time.time + _wait.m_Seconds;
        }
    }
}
