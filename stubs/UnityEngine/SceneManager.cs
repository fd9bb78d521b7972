// Stand-in for the Unity engine (not Unity's code): the loaded scene and its frame loop, which the host
// (example/) drives; scenes are built by code that the host registers under their names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The loaded scene's objects, in scene order.</summary>
        public static readonly List<GameObject> objetos = new List<GameObject>();
        internal static readonly HashSet<GameObject> destruidos = new HashSet<GameObject>();
        internal static readonly HashSet<(Collider2D, Collider2D)> ignorados = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> tocando = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<MonoBehaviour> iniciados = new HashSet<MonoBehaviour>();
        static readonly List<(MonoBehaviour dono, IEnumerator passos, int quadro)> rotinas = new List<(MonoBehaviour, IEnumerator, int)>();
        static readonly Dictionary<string, Action> cenas = new Dictionary<string, Action>();

        /// <summary>The host's part of Unity's build settings: the code that builds the scene of that name.</summary>
        public static void Registrar(string nome, Action montar)
        {
            cenas[nome] = montar;
        }

        public static void LoadScene(string sceneName)
        {
            if (!cenas.TryGetValue(sceneName, out Action montar))
            {
                Debug.Log("Scene '" + sceneName + "' is not in the build settings");
                return;
            }
            objetos.Clear();
            destruidos.Clear();
            tocando.Clear();
            iniciados.Clear();
            rotinas.Clear();
            montar();
        }

        /// <summary>One frame: Start, contacts, Update, coroutines, then destroyed objects leave.</summary>
        public static void Quadro()
        {
            Time.frameCount++;
            Ativos<MonoBehaviour>().ForEach(Iniciar);
            Contatos();
            foreach (MonoBehaviour b in Ativos<MonoBehaviour>())
            {
                if (b.gameObject.activeInHierarchy)
                {
                    Iniciar(b);
                    b.Chamar("Update", null);
                }
            }
            foreach (var r in rotinas.ToList())
            {
                if (Time.frameCount >= r.quadro)
                {
                    rotinas.Remove(r);
                    Continuar(r.dono, r.passos);
                }
            }
            objetos.RemoveAll(Destruido);
            destruidos.Clear();
            Input.teclas.Clear();
        }

        /// <summary>Start runs once, before the behaviour's first contact or Update.</summary>
        static void Iniciar(MonoBehaviour b)
        {
            if (iniciados.Add(b))
            {
                b.Chamar("Start", null);
            }
        }

        static bool Destruido(GameObject o) => o != null && (destruidos.Contains(o) || Destruido(o.transform.parent?.gameObject));

        /// <summary>The components of that kind on the active scene objects, in scene order.</summary>
        static List<T> Ativos<T>() => objetos.Where(o => o.activeInHierarchy).SelectMany(o => o.componentes.OfType<T>()).ToList();

        internal static void Continuar(MonoBehaviour dono, IEnumerator passos)
        {
            try
            {
                if (passos.MoveNext())
                {
                    float segundos = passos.Current is WaitForSeconds w ? w.segundos : 0;
                    rotinas.Add((dono, passos, Time.frameCount + Math.Max(1, (int)Math.Ceiling(segundos / Time.deltaTime - 0.001))));
                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }

        /// <summary>Finds the pairs of colliders that touch and sends Enter, Stay and Exit.</summary>
        static void Contatos()
        {
            List<Collider2D> cs = Ativos<Collider2D>();
            var agora = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cs.Count; i++)
            {
                for (int j = i + 1; j < cs.Count; j++)
                {
                    if (cs[i].gameObject != cs[j].gameObject && !ignorados.Contains((cs[i], cs[j])) && !ignorados.Contains((cs[j], cs[i])) && cs[i].Toca(cs[j]))
                    {
                        agora.Add((cs[i], cs[j]));
                    }
                }
            }
            foreach (var par in tocando.Except(agora))
            {
                Avisar(par, "Exit");
            }
            foreach (var par in agora)
            {
                Avisar(par, tocando.Contains(par) ? "Stay" : "Enter");
            }
            tocando = agora;
        }

        static void Avisar((Collider2D a, Collider2D b) par, string fase)
        {
            bool gatilho = par.a.isTrigger || par.b.isTrigger;
            Mandar(par.a, par.b, gatilho, fase);
            Mandar(par.b, par.a, gatilho, fase);
        }

        static void Mandar(Collider2D de, Collider2D outro, bool gatilho, string fase)
        {
            if (objetos.Contains(de.gameObject) && de.gameObject.activeInHierarchy)
            {
                de.gameObject.SendMessage((gatilho ? "OnTrigger" : "OnCollision") + fase + "2D", gatilho ? outro : new Collision2D { gameObject = outro.gameObject });
            }
        }
    }
}
