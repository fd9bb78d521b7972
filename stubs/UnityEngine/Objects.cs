// Stand-in for the Unity engine (not Unity's code): objects, components, transforms and behaviours,
// only as far as the game's scripts, example/ and the tests use them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Puts a copy in the scene: same tag, active flag and position, each component copied field by field.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            // Children are not cloned, and copied fields keep pointing at the originals, unlike
            // Unity, which clones the hierarchy and remaps references inside it.
            GameObject copia = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copia.SetActive(original.activeSelf);
            copia.transform.position = original.transform.position;
            foreach (Component c in original.componentes)
            {
                copia.componentes.Add(c.Copiar(copia));
            }
            return copia;
        }

        /// <summary>The object leaves the scene, with its children, at the end of the frame.</summary>
        public static void Destroy(GameObject obj)
        {
            SceneManager.destruidos.Add(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> componentes = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            SceneManager.objetos.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only sets the flag: unlike Unity, no OnEnable or OnDisable runs.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, Awake is not called here.
            T c = new T { gameObject = this };
            componentes.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => componentes.OfType<T>().FirstOrDefault();

        /// <summary>Calls the method of that name, whatever its access, on each behaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in componentes.OfType<MonoBehaviour>().ToList())
            {
                b.Chamar(methodName, value);
            }
        }

        /// <summary>
        /// A tag that matches nothing gives null in this stub, where Unity throws for a tag that is
        /// not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => SceneManager.objetos.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal Component Copiar(GameObject dono)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = dono;
            return c;
        }
    }

    /// <summary>Position only: no rotation or scale.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Transform parent;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void Translate(Vector3 translation)
        {
            localPosition += translation;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the coroutine at once up to its first yield; the frame loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            SceneManager.Continuar(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal void Chamar(string metodo, object valor)
        {
            MethodInfo m = GetType().GetMethod(metodo, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            try
            {
                m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { valor });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> inteiros = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            inteiros[name] = value;
        }

        public int GetInteger(string name) => inteiros.GetValueOrDefault(name);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
