using UnityEngine;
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
}
