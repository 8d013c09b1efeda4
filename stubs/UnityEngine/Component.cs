// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (Invoke, coroutines).
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
            internal set { owner = value; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public Renderer renderer
        {
            get { return owner.GetComponent<Renderer>(); }
        }

        public Rigidbody rigidbody
        {
            get { return owner.GetComponent<Rigidbody>(); }
        }

        public Collider collider
        {
            get { return owner.GetComponent<Collider>(); }
        }

        public bool CompareTag(string tag)
        {
            return owner.tag == tag;
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                    return;
                enabledFlag = value;
                if (owner != null)
                    EngineDriver.RefreshActivation(owner, false);
            }
        }

    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool isOn;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            EngineDriver.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineDriver.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            EngineDriver.CancelInvoke(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return EngineDriver.IsInvoking(this, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineDriver.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            // A name that matches no method gives null here with nothing logged; Unity logs an
            // error that the coroutine couldn't be started.
            object result = EngineDriver.CallMethod(this, methodName, value, value != null);
            var routine = result as IEnumerator;
            return routine == null ? null : StartCoroutine(routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
