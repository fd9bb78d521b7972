// The start: does the Unity engine's part for the game's scripts. It builds the Menu and Stage scenes in
// code, reads one line a step from standard input, runs the frames and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Runs the game's scripts as a console program. Iniciar registers the code that builds the Menu
// and Stage scenes and loads Menu; then each line read from standard input goes to Linha, and the
// text from Tela is printed after it. Linha either sends a button's message to the menu object or
// sets the Input axis and keys and runs SceneManager frames. Tela reads the same
// SceneManager.objetos list back as text. Iniciar must run first, as LoadScene finds only
// registered scene names, and Jogo.prefabs is filled only while the Stage is built.
Jogo.Iniciar();
// Application.Quit in these scripts only raises quitting, so this handler is what ends the process
// when the menu's quit is chosen.
Application.quitting += () => Environment.Exit(0);
Console.WriteLine(Jogo.Tela());
// ReadLine gives null at the end of input, which ends the loop; an empty line still runs one
// frame.
for (string linha; (linha = Console.ReadLine()) != null;)
{
    Jogo.Linha(linha);
    Console.WriteLine(Jogo.Tela());
}

public static class Jogo
{
    /// <summary>The Stage's prefabs by name: never updated nor found by tag, only copied.</summary>
    public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    static readonly Dictionary<string, string> botoes = new Dictionary<string, string> { ["start"] = "StartGame", ["options"] = "Option", ["quit"] = "QuitGame" };

    public static void Iniciar()
    {
        SceneManager.Registrar("Menu", Menu);
        SceneManager.Registrar("Stage", Stage);
        SceneManager.LoadScene("Menu");
    }

    /// <summary>In the menu: start, options or quit. In the stage: [N] [a|d] [KEY...], N frames holding a or
    /// d, each KEY pressed in the first.</summary>
    public static void Linha(string linha)
    {
        string[] palavras = linha.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only the Menu scene as built here has a Buttons component, so in the Stage menu is null
        // and every line is read as input.
        GameObject menu = SceneManager.objetos.Find(o => o.GetComponent<Buttons>() != null);
        // A click needs a line of exactly one word; "start 2" is no click, and since "start" is no
        // number, no a or d and no key, the line is rejected below.
        if (menu != null && palavras.Length == 1 && botoes.TryGetValue(palavras[0], out string clique))
        {
            menu.SendMessage(clique);
            return;
        }
        // With no number the line runs one frame. With several numbers the last wins, and 0 or a
        // negative number runs none.
        int quadros = 1;
        float eixo = 0;
        List<KeyCode> teclas = new List<KeyCode>();
        foreach (string p in palavras)
        {
            if (int.TryParse(p, out int n))
            {
                quadros = n;
            }
            else if (p == "a" || p == "d")
            {
                eixo = p == "a" ? -1 : 1;
            }
            else if (Enum.TryParse(p, true, out KeyCode tecla) && Enum.IsDefined(tecla))
            {
                teclas.Add(tecla);
            }
            else
            {
                Console.Error.WriteLine("unknown word '" + p + "': line skipped");
                return;
            }
        }
        Input.eixo = eixo;
        // The axis holds for every frame of the line, but keys count only in the first, since each
        // SceneManager.Quadro clears Input.teclas at its end; "3 d space" gives three frames at
        // axis 1 with Space pressed in the first.
        Input.teclas.UnionWith(teclas);
        for (int i = 0; i < quadros; i++)
        {
            SceneManager.Quadro();
        }
        Input.eixo = 0;
    }

    /// <summary>Each active object's sprite at its place, then each active Text.</summary>
    public static string Tela()
    {
        StringBuilder tela = new StringBuilder("frame " + Time.frameCount + ":");
        List<GameObject> ativos = SceneManager.objetos.Where(o => o.activeInHierarchy).ToList();
        foreach (GameObject o in ativos)
        {
            SpriteRenderer r = o.GetComponent<SpriteRenderer>();
            if (r != null && r.sprite != null)
            {
                // The invariant culture keeps the decimal point whatever the system locale, and
                // "<" marks a flipped sprite; the Player at the start prints " Player(-2.0,0.0)".
                tela.Append(string.Format(CultureInfo.InvariantCulture, " {0}{1}({2:0.0},{3:0.0})", r.flipX ? "<" : "", r.sprite.name, o.transform.position.x, o.transform.position.y));
            }
        }
        foreach (Text t in ativos.Select(o => o.GetComponent<Text>()).Where(t => t != null))
        {
            tela.Append(" \"" + t.text + "\"");
        }
        return tela.ToString();
    }

    static void Menu()
    {
        Buttons botoes = new GameObject("Menu").AddComponent<Buttons>();
        botoes.mainCanvas = new GameObject("MainCanvas");
        botoes.mainCanvas.AddComponent<Text>().text = "start | options | quit";
        GameObject opcoes = new GameObject("OptionCanvas");
        opcoes.AddComponent<Text>().text = "options";
        // Starts inactive, so at first Tela shows only the main canvas text.
        opcoes.SetActive(false);
        botoes.optionCanvas = opcoes.AddComponent<Canvas>();
    }

    static void Stage()
    {
        // The floor has no sprite, so Tela never prints it; its 40 by 1 box centred at y -1.5 puts
        // its top edge at -1, where a 2 high box centred at y 0 meets it.
        Caixa(Objeto("Chao", 0, -1.5f, null, "chao"), 40, 1);
        Objeto("Lareira", 0, 0, "Lareira", "Lareira");

        GameObject bala = Prefab("Bala", "Bala");
        bala.AddComponent<Bala>();
        Caixa(bala, 0.2f, 0.2f);
        GameObject pedra = Prefab("Pedra", "Pedra");
        pedra.AddComponent<Pedra>();
        pedra.AddComponent<Rigidbody2D>();
        Caixa(pedra, 0.2f, 0.2f);
        GameObject[] tiros = { bala, pedra, null };
        for (int i = 0; i < tiros.Length; i++)
        {
            GameObject torreta = Prefab("Torreta" + (i + 1), "Turret");
            Turret turret = torreta.AddComponent<Turret>();
            turret.tipo = i + 1;
            turret.Tiro = tiros[i];
            Caixa(torreta, 0.5f, 0.5f);
            // Besides its 0.5 body box, each turret has a trigger circle of radius 1.5 as its
            // reach, which the stub physics tests as a 3 by 3 square.
            CircleCollider2D alcance = torreta.AddComponent<CircleCollider2D>();
            alcance.radius = 1.5f;
            alcance.isTrigger = true;
        }
        for (int i = 1; i <= 2; i++)
        {
            GameObject item = Prefab("Item" + i, "Untagged");
            // Private fields set by name: euMsm is the item's own prefab and bagulho a turret
            // prefab, Item i getting Torreta i+1.
            Definir(item.AddComponent<Item>(), "euMsm", item, "bagulho", prefabs["Torreta" + (i + 1)], "marteladaTotal", 3);
            // A trigger box, so any contact with it sends OnTrigger messages to both objects
            // rather than OnCollision.
            Caixa(item, 0.5f, 0.5f, true);
        }
        for (int i = 1; i <= 2; i++)
        {
            GameObject inimigo = Prefab("Inimigo" + i, "Inimigo");
            Inimigo script = inimigo.AddComponent<Inimigo>();
            script.Tipo = i;
            script.item1 = prefabs["Item1"];
            script.item2 = prefabs["Item2"];
            inimigo.AddComponent<Rigidbody2D>();
            Caixa(inimigo, 1, 2);
        }

        GameObject player = Objeto("Player", -2, 0, "Player", "Player");
        GameObject direita = Lado(player, "Direita", 0.75f);
        GameObject esquerda = Lado(player, "Esquerda", -0.75f);
        GameObject[] coracoes = Enumerable.Range(0, 3).Select(i => Objeto("Heart", -9 + i, 4, "Heart")).ToArray();
        GameObject menu = Objeto("MenuInventario", -5, 2);
        GameObject icon = Objeto("Icon", 0, 0);
        icon.AddComponent<SpriteRenderer>();
        icon.transform.parent = menu.transform;
        GameObject marteladas = Objeto("Marteladas", 0, -1);
        marteladas.AddComponent<Text>().text = "Marteladas: 0";
        marteladas.transform.parent = menu.transform;
        Definir(menu.AddComponent<MenuInventario>(), "icon", icon);
        menu.SetActive(false);
        PlayerBehaviour pb = player.AddComponent<PlayerBehaviour>();
        // Each name must be a field of PlayerBehaviour and each value of its exact type: a missing
        // name makes GetField give null and the call throw, and 5 instead of 5f fails in SetValue.
        Definir(pb, "vida", 3, "velMove", 5f, "velPulo", 300f, "imgVida", coracoes, "menuInv", menu, "esquerda", esquerda, "direita", direita);
        pb.Torreta = prefabs["Torreta1"];
        player.AddComponent<Inventario>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        Caixa(player, 1, 2);

        GameObject mesa = Objeto("CraftingTable", -5, 0, "CraftingTable", "CT");
        Definir(mesa.AddComponent<CraftingTable>(), "direita", direita, "esquerda", esquerda, "icon", icon, "text", marteladas);
        mesa.AddComponent<CircleCollider2D>();
        Caixa(mesa, 2, 2, true);

        Spawn spawn = Objeto("Spawn", 10, 0).AddComponent<Spawn>();
        spawn.Inimigo1 = prefabs["Inimigo1"];
        spawn.Inimigo2 = prefabs["Inimigo2"];
        // The only item lying on the stage at the start: a copy of Item1 at (2, 0).
        UnityEngine.Object.Instantiate(prefabs["Item1"]).transform.position = new Vector3(2, 0);
    }

    static GameObject Objeto(string nome, float x, float y, string sprite = null, string tag = "Untagged")
    {
        GameObject g = new GameObject(nome) { tag = tag };
        g.transform.position = new Vector3(x, y);
        if (sprite != null)
        {
            g.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
        }
        return g;
    }

    static GameObject Prefab(string nome, string tag)
    {
        GameObject g = Objeto(nome, 0, 0, nome, tag);
        // Taken out right after the constructor put it in the scene, so Tela and the contact pass
        // never see it either.
        SceneManager.objetos.Remove(g);
        // An assignment, so building the Stage again replaces the earlier prefabs under the same
        // names.
        return prefabs[nome] = g;
    }

    /// <summary>A child hit box of the player, inactive until a swing.</summary>
    static GameObject Lado(GameObject player, string nome, float x)
    {
        GameObject lado = Objeto(nome, x, 0, null, "Lados");
        lado.transform.parent = player.transform;
        Caixa(lado, 0.5f, 1, true);
        lado.SetActive(false);
        return lado;
    }

    static void Caixa(GameObject g, float largura, float altura, bool gatilho = false)
    {
        BoxCollider2D caixa = g.AddComponent<BoxCollider2D>();
        caixa.size = new Vector2(largura, altura);
        caixa.isTrigger = gatilho;
    }

    /// <summary>Sets serialized fields, private ones too, as Unity's scene loader does: name, value, ...</summary>
    static void Definir(object componente, params object[] campos)
    {
        for (int i = 0; i < campos.Length; i += 2)
        {
            componente.GetType().GetField((string)campos[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(componente, campos[i + 1]);
        }
    }
}
