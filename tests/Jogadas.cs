/*
 * Plays whole games through Jogo's input lines and checks positions, counts and fields of the
 * objects in SceneManager.objetos. Each test reloads a scene through Jogo.Iniciar, directly,
 * through Palco or through NaMesa. Statics such as Time.frameCount, Random.gerador and the
 * quitting handlers carry over between tests, so the tests count frames relative to their own
 * lines and Palco resets the generator. Enemies and projectiles are Instantiate copies of the
 * Stage's prefabs, placed so that the stub's box contacts happen on a chosen frame.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The game played on the scenes that example/ builds, through its input lines.</summary>
public class Jogadas
{
    /// <summary>
    /// Found by tag among the active scene objects, so it is null until the Stage is loaded and
    /// once the player has left objetos.
    /// </summary>
    static GameObject player => GameObject.FindWithTag("Player");

    static void Palco()
    {
        // Random.gerador is static, so a Sorteio left by the theory below would otherwise fix
        // every later draw.
        UnityEngine.Random.gerador = new System.Random();
        Jogo.Iniciar();
        // In the Menu the one-word line sends StartGame, which these tests expect to open the
        // Stage; no frame has run yet.
        Jogo.Linha("start");
    }

    static GameObject Achar(string nome) => SceneManager.objetos.Find(o => o.name == nome);

    static int Contar(string nome) => SceneManager.objetos.Count(o => o.name == nome);

    static Inimigo NovoInimigo(float x, int tipo)
    {
        // Any type but 2 copies the Inimigo1 prefab, and Tipo is set afterwards, so type 3 is an
        // Inimigo1 copy with Tipo 3.
        GameObject g = UnityEngine.Object.Instantiate(Jogo.prefabs[tipo == 2 ? "Inimigo2" : "Inimigo1"]);
        g.transform.position = new Vector3(x, 0);
        Inimigo inimigo = g.GetComponent<Inimigo>();
        inimigo.Tipo = tipo;
        return inimigo;
    }

    /// <summary>
    /// Reads Vida as a non-public instance field; if no such field exists, GetField gives null and
    /// GetValue then throws.
    /// </summary>
    static int Vida(Inimigo inimigo) => (int)typeof(Inimigo).GetField("Vida", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(inimigo);

    // Menu

    [Fact]
    public void MenuMostraOpcoesSaiEComeca()
    {
        Jogo.Iniciar();
        bool saiu = false;
        // The stub's Application.Quit only raises quitting, so this handler just records the call.
        Application.quitting += () => saiu = true;
        Jogo.Linha("options");
        Assert.EndsWith(": \"options\"", Jogo.Tela());
        Jogo.Linha("quit");
        Assert.True(saiu);
        Jogo.Linha("start");
        Assert.NotNull(player);
    }

    // Jogador

    [Fact]
    public void AndaEViraParaOLado()
    {
        Palco();
        Jogo.Linha("30 d");
        // Starting at -2, 30 frames of 1/60 at the velMove of 5 set by the Stage give the expected
        // 0.5.
        Assert.Equal(0.5f, player.transform.position.x, 3);
        Assert.False(player.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(1, player.GetComponent<Animator>().GetInteger("Cond"));
        Jogo.Linha("a");
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void PulaDoChao()
    {
        Palco();
        Jogo.Linha("space");
        // 300, the velPulo set by the Stage, times the stub's fixed deltaTime of 1/60 equals the
        // expected 5.
        Assert.Equal(5f, player.GetComponent<Rigidbody2D>().velocity.y, 3);
    }

    [Fact]
    public void EspacoForaDoChaoNaoPula()
    {
        Palco();
        Jogo.Linha("");
        // At y 0 the player's 2 high box meets the floor's top at -1; at y 3 the gap is 3 units,
        // so the next frame ends the contact before space is tried.
        player.transform.position = new Vector3(-2, 3);
        Jogo.Linha("");
        Jogo.Linha("space");
        Assert.Equal(0f, player.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void MarteloAtivaOLadoMeioSegundoETira4()
    {
        Palco();
        // At -0.8 the enemy is 0.45 from the Direita box at -1.25, within their half-widths of
        // 0.25 and 0.5, but 1.2 from the player, beyond the 1.0 at which their bodies meet.
        Inimigo inimigo = NovoInimigo(-0.8f, 1);
        Jogo.Linha("j");
        GameObject direita = Achar("Direita");
        // The side is still on after the press frame and 29 more, and off after one further frame.
        Jogo.Linha("29");
        Assert.True(direita.activeSelf);
        Assert.Equal(4, Vida(inimigo));
        Jogo.Linha("");
        Assert.False(direita.activeSelf);
    }

    [Fact]
    public void JDuranteOGolpeNaoComecaOutro()
    {
        Palco();
        Jogo.Linha("20 j");
        Jogo.Linha("20 j");
        Jogo.Linha("j");
        Jogo.Linha("15");
        // A second swing started at frame 21 would have ended the third one at frame 51.
        Assert.True(Achar("Direita").activeSelf);
    }

    [Fact]
    public void InimigoTiraUmCoracaoEEmZeroOJogadorSome()
    {
        Palco();
        PlayerBehaviour jogador = player.GetComponent<PlayerBehaviour>();
        NovoInimigo(-1, 1);
        // An enemy at -1 meets the player at -2 exactly edge to edge (half-widths 0.5 + 0.5),
        // which the stub's contact test counts.
        Jogo.Linha("");
        Assert.Equal(2, jogador.Vida);
        Assert.Equal(new[] { true, true, false }, SceneManager.objetos.Where(o => o.name == "Heart").Select(o => o.activeSelf));
        jogador.Vida = 4;
        Assert.Equal(2, jogador.Vida);
        jogador.Vida = 1;
        NovoInimigo(-1, 1);
        Jogo.Linha("");
        Assert.DoesNotContain(jogador.gameObject, SceneManager.objetos);
    }

    // Torretas

    [Fact]
    public void TorretaSegueOJogadorEKAColoca()
    {
        Palco();
        System.IO.TextWriter erro = System.Console.Error;
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.Console.SetError(log);
        // Console.Error is swapped to catch what Debug.Log writes, including exceptions caught
        // from a behaviour's method, while k is pressed before any turret is taken.
        Jogo.Linha("k");
        System.Console.SetError(erro);
        Assert.DoesNotContain("Exception", log.ToString());
        Jogo.Linha("2 alpha1");
        GameObject torreta = Achar("Torreta1(Clone)");
        // -1.5 is half a unit to the right of the player at -2; after the player turns left, the
        // turret sits half a unit to the other side.
        Assert.Equal(-1.5f, torreta.transform.position.x, 3);
        Jogo.Linha("a");
        Assert.Equal(player.transform.position.x - 0.5f, torreta.transform.position.x, 3);
        Jogo.Linha("k");
        float x = torreta.transform.position.x;
        Jogo.Linha("20 d");
        Assert.Equal(x, torreta.transform.position.x);
        Assert.Equal("Untagged", torreta.tag);
    }

    [Fact]
    public void TorretaColocadaAtiraBalas()
    {
        Palco();
        Jogo.Linha("2 alpha1");
        Jogo.Linha("k");
        // The first bullet appears on the 75th frame after placing, and the second within the next
        // 76.
        Jogo.Linha("74");
        Assert.Equal(0, Contar("Bala(Clone)"));
        Jogo.Linha("");
        Assert.Equal(1, Contar("Bala(Clone)"));
        Jogo.Linha("76");
        Assert.Equal(2, Contar("Bala(Clone)"));
    }

    [Fact]
    public void BalaFogeDaLareiraETira2DoInimigo()
    {
        Palco();
        Jogo.Linha("2 alpha1");
        Jogo.Linha("k");
        Jogo.Linha("75");
        GameObject bala = Achar("Bala(Clone)");
        Jogo.Linha("10");
        Assert.True(bala.transform.position.x < -2.5f);
        Inimigo inimigo = NovoInimigo(bala.transform.position.x, 1);
        Jogo.Linha("");
        Assert.Equal(6, Vida(inimigo));
        Assert.DoesNotContain(bala, SceneManager.objetos);
    }

    [Fact]
    public void Torreta3NuncaAtiraETorreta2JogaPedraDeCima()
    {
        Palco();
        UnityEngine.Object.Instantiate(Jogo.prefabs["Torreta3"]);
        Jogo.Linha("2");
        Jogo.Linha("k");
        UnityEngine.Object.Instantiate(Jogo.prefabs["Torreta2"]);
        Jogo.Linha("2");
        Jogo.Linha("k");
        Jogo.Linha("110");
        // One projectile in all: the Torreta3 copy, whose Tiro is the null entry, fired nothing.
        Assert.Equal(1, Contar("Pedra(Clone)") + Contar("Bala(Clone)"));
        GameObject pedra = Achar("Pedra(Clone)");
        Assert.Equal(-0.2f, pedra.transform.position.y, 3);
        Jogo.Linha("3");
        // Pushed up in its first two frames only: 2 x 150 x deltaTime.
        Assert.Equal(5f, pedra.GetComponent<Rigidbody2D>().velocity.y, 3);
        Inimigo inimigo = NovoInimigo(pedra.transform.position.x, 1);
        Jogo.Linha("");
        Assert.Equal(5, Vida(inimigo));
    }

    [Fact]
    public void InimigoNoAlcanceFicaLentoEVoltaA2AoSair()
    {
        Palco();
        Jogo.Linha("2 alpha1");
        Jogo.Linha("k");
        // The enemy at 0.4 is 1.9 from the turret placed at -1.5: within the reach square's 1.5
        // plus the enemy's 0.5, but beyond the 0.75 at which their bodies meet. Once moved to 8,
        // it leaves the reach on the next frame.
        Inimigo inimigo = NovoInimigo(0.4f, 1);
        Jogo.Linha("2");
        Assert.Equal(1.1f, inimigo.Velocidade);
        inimigo.transform.position = new Vector3(8, 0);
        Jogo.Linha("");
        Assert.Equal(2f, inimigo.Velocidade);
    }

    [Fact]
    public void TorretaEncostadaEmInimigoMaisDe20PassosMorre()
    {
        Palco();
        Jogo.Linha("2 alpha1");
        Jogo.Linha("k");
        GameObject torreta = Achar("Torreta1(Clone)");
        NovoInimigo(-1.5f, 1);
        // The first frame of contact is Enter; Stay 21, 22 and 23 each cost a life.
        Jogo.Linha("23");
        Assert.Contains(torreta, SceneManager.objetos);
        Jogo.Linha("");
        Assert.DoesNotContain(torreta, SceneManager.objetos);
    }

    // Inimigos

    [Fact]
    public void InimigoAndaParaALareiraOlhandoParaEla()
    {
        Palco();
        Inimigo inimigo = NovoInimigo(5, 3);
        Jogo.Linha("61");
        Assert.Equal(4f, inimigo.transform.position.x, 3);
        Assert.True(inimigo.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void Tipo2GanhaImpulsoACada100Quadros()
    {
        Palco();
        Rigidbody2D corpo = NovoInimigo(5, 2).GetComponent<Rigidbody2D>();
        Jogo.Linha("100");
        Assert.Equal(0f, corpo.velocity.y);
        Jogo.Linha("");
        Assert.Equal(5f, corpo.velocity.y, 3);
    }

    class Sorteio : System.Random
    {
        readonly int valor;

        public Sorteio(int valor)
        {
            this.valor = valor;
        }

        /// <summary>
        /// Ignores the bounds, so UnityEngine.Random.Range returns the fixed value whatever range
        /// the game asks for.
        /// </summary>
        public override int Next(int minValue, int maxValue) => valor;
    }

    [Theory]
    [InlineData(0, 2, 0)]
    [InlineData(3, 1, 1)]
    [InlineData(1, 1, 0)]
    public void InimigoMorreEmVida0EDeixaItemPeloSorteio(int sorteio, int item1, int item2)
    {
        Palco();
        UnityEngine.Random.gerador = new Sorteio(sorteio);
        NovoInimigo(5, 3);
        // A bullet copy placed right on the enemy at x 5, so the single frame below is all the
        // test gives for the kill.
        UnityEngine.Object.Instantiate(Jogo.prefabs["Bala"]).transform.position = new Vector3(5, 0);
        Jogo.Linha("");
        Assert.Equal(0, Contar("Inimigo1(Clone)"));
        // The pickup lying at (2, 0) is one Item1 copy already.
        Assert.Equal(item1, Contar("Item1(Clone)"));
        Assert.Equal(item2, Contar("Item2(Clone)"));
    }

    [Fact]
    public void OndasTrazemDoisInimigo1EDepoisDoisInimigo2()
    {
        Palco();
        Jogo.Linha("8000");
        Assert.Equal(2, Contar("Inimigo1(Clone)"));
        Assert.Equal(0, Contar("Inimigo2(Clone)"));
        Jogo.Linha("200");
        Assert.Equal(2, Contar("Inimigo1(Clone)"));
        Assert.Equal(2, Contar("Inimigo2(Clone)"));
    }

    // Itens e mesa

    [Fact]
    public void PegarItemPoeSeuPrefabNoInventario()
    {
        Palco();
        // At the 1/12 unit per frame that AndaEViraParaOLado checks, 40 frames bring the player to
        // about 1.33, within 0.75 of the item at 2.
        Jogo.Linha("40 d");
        Inventario inventario = player.GetComponent<Inventario>();
        Assert.Equal(new[] { Jogo.prefabs["Item1"] }, inventario.Items);
        Assert.Equal(0, Contar("Item1(Clone)"));
        inventario.Remover(Jogo.prefabs["Item1"]);
        Assert.Empty(inventario.Items);
    }

    /// <summary>Picks up the Item1 lying on the stage, gets the named items and walks to the table.</summary>
    static Inventario NaMesa(params string[] itens)
    {
        Palco();
        Jogo.Linha("40 d");
        Inventario inventario = player.GetComponent<Inventario>();
        inventario.Adicionar(itens.Select(nome => Jogo.prefabs[nome]).ToArray());
        // Sixty frames left, 5 units at that speed, bring the player to about -3.67, within the
        // 1.5 at which its box meets the 2 wide table box at -5.
        Jogo.Linha("60 a");
        return inventario;
    }

    static string Icone() => Achar("Icon").GetComponent<SpriteRenderer>().sprite?.name;

    static string Marteladas() => Achar("Marteladas").GetComponent<Text>().text;

    [Fact]
    public void MesaMostraOMenuETrocarZeraAsMarteladas()
    {
        NaMesa("Item2");
        Assert.True(Achar("MenuInventario").activeSelf);
        Assert.Equal("Item1", Icone());
        Assert.Equal("Marteladas: 3", Marteladas());
        // 31 frames cover a whole 30-frame swing, so the next j starts a new one.
        Jogo.Linha("31 j");
        Jogo.Linha("r");
        Assert.Equal("Item2", Icone());
        Assert.Equal("Marteladas: 3", Marteladas());
        Jogo.Linha("31 j");
        Assert.Equal("Marteladas: 2", Marteladas());
        Jogo.Linha("30 d");
        Assert.False(Achar("MenuInventario").activeSelf);
        Assert.Equal("Marteladas: 0", Marteladas());
    }

    [Fact]
    public void ENoPrimeiroERNoUltimoNaoTrocam()
    {
        NaMesa("Item2");
        Jogo.Linha("e");
        Assert.Equal("Item1", Icone());
        Jogo.Linha("r");
        Jogo.Linha("r");
        Assert.Equal("Item2", Icone());
    }

    [Fact]
    public void RPassaPorItensIguais()
    {
        // The inventory then holds Item1, Item1 and Item2, and two presses of r reach Item2.
        NaMesa("Item1", "Item2");
        Jogo.Linha("r");
        Jogo.Linha("r");
        Assert.Equal("Item2", Icone());
    }

    [Fact]
    public void QuatroMarteladasFazemATorretaDoItem()
    {
        Inventario inventario = NaMesa("Item2");
        foreach (string resto in new[] { "2", "1", "0" })
        {
            Jogo.Linha("31 j");
            Assert.Equal("Marteladas: " + resto, Marteladas());
        }
        Jogo.Linha("31 j");
        // Item1, shown first, is tied to Torreta2, so that turret appears and only Item2 is left
        // in the inventory.
        GameObject torreta = Achar("Torreta2(Clone)");
        Assert.Equal(player.transform.position.x - 0.5f, torreta.transform.position.x, 3);
        Assert.Equal(new[] { Jogo.prefabs["Item2"] }, inventario.Items);
        // The icon is cleared, so a blow with no item shown makes nothing.
        Jogo.Linha("31 j");
        // Prefabs are not in objetos, so this counts only turret copies.
        Assert.Equal(1, SceneManager.objetos.Count(o => o.name.StartsWith("Torreta")));
    }
}
