using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Each job played on the scenes that example/ builds, through its input lines.</summary>
public class Jogadas
{
    static GameObject player => GameObject.FindWithTag("Player");

    static void Palco()
    {
        UnityEngine.Random.gerador = new System.Random();
        Jogo.Iniciar();
        Jogo.Linha("start");
    }

    static GameObject Achar(string nome) => SceneManager.objetos.Find(o => o.name == nome);

    static int Contar(string nome) => SceneManager.objetos.Count(o => o.name == nome);

    static Inimigo NovoInimigo(float x, int tipo)
    {
        GameObject g = UnityEngine.Object.Instantiate(Jogo.prefabs[tipo == 2 ? "Inimigo2" : "Inimigo1"]);
        g.transform.position = new Vector3(x, 0);
        Inimigo inimigo = g.GetComponent<Inimigo>();
        inimigo.Tipo = tipo;
        return inimigo;
    }

    [Fact]
    public void MenuMostraOpcoesSaiEComeca()
    {
        Jogo.Iniciar();
        bool saiu = false;
        Application.quitting += () => saiu = true;
        Jogo.Linha("options");
        Assert.EndsWith(": \"options\"", Jogo.Tela());
        Jogo.Linha("quit");
        Assert.True(saiu);
        Jogo.Linha("start");
        Assert.NotNull(player);
    }

    [Fact]
    public void AndaEViraParaOLado()
    {
        Palco();
        Jogo.Linha("30 d");
        Assert.Equal(0.5f, player.transform.position.x, 3);
        Assert.False(player.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(1, player.GetComponent<Animator>().GetInteger("Cond"));
        Jogo.Linha("a");
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
    }

    class Sorteio : System.Random
    {
        readonly int valor;

        public Sorteio(int valor)
        {
            this.valor = valor;
        }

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
}
