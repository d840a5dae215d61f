/*
 * xUnit tests drive the game through the same Abrir and Executar calls as the console host: button
 * names click the menu, and key lines hold keys for a number of 0.02 s frames. The helpers read
 * only what is active after each step, so templates and hidden panels never appear in their
 * results. Most tests start play through the Jogar helper. They then check positions, velocities,
 * Animator flags, shot counts and enemy health against frame counts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Exemplo;
using Object = UnityEngine.Object;

public class JogoTestes
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test starts from a freshly loaded menu
    /// with no key held before.
    /// </summary>
    public JogoTestes() => Abrir();

    static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    static string[] Ativos => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject.name).ToArray();
    static PoderMov[] Tiros(string nome) => Object.FindObjectsOfType<PoderMov>().Where(p => p.gameObject.name == nome).ToArray();
    static IniMovi[] Inimigos => Object.FindObjectsOfType<IniMovi>();

    /// <summary>
    /// One frame after the click lets Start run in the new scene; Single throws unless exactly one
    /// enemy is active.
    /// </summary>
    static IniMovi Jogar()
    {
        Executar("Jogar");
        Executar("- 1");
        return Inimigos.Single();
    }

    [Fact]
    public void MenuMostraPaineisEJogarAbrePrincipal()
    {
        Executar("Creditos");
        Assert.Contains("PainelCreditos", Ativos);
        Executar("Ok");
        Assert.DoesNotContain("PainelCreditos", Ativos);
        Executar("Iniciar");
        Assert.Contains("Tutorial", Ativos);
        Executar("Jogar");
        Assert.NotNull(Player.GetComponent<Movimento>());
    }

    [Fact]
    public void AndarComDEA()
    {
        Jogar();
        var animator = Player.GetComponent<Animator>();
        Executar("D 10");
        // Reaching x 0.8 in ten frames of 0.02 s means 4 units per second, and the twenty frames
        // to the left cover 1.6 units at the same speed.
        Assert.Equal(0.8f, Player.transform.position.x, 3);
        Assert.True(Player.transform.localScale.x > 0 && animator.GetBool("andou"));
        Executar("A 20");
        Assert.Equal(-0.8f, Player.transform.position.x, 3);
        Assert.True(Player.transform.localScale.x < 0 && animator.GetBool("andou"));
        Executar("- 1");
        Assert.False(animator.GetBool("andou"));
    }

    [Fact]
    public void PularSoDoChao()
    {
        Jogar();
        Executar("W 1");
        Executar("- 10");
        Assert.True(Player.transform.position.y > 0.5f);
        // A second press while airborne must not give the jump speed again, so the vertical
        // velocity stays below 3.
        Executar("W 1");
        Assert.True(Player.GetComponent<Rigidbody2D>().velocity.y < 3f);
    }

    [Fact]
    public void AtirarComJ()
    {
        Jogar().distanciaMinima = 100;
        var animator = Player.GetComponent<Animator>();
        Executar("AJ 3");
        Assert.Equal(3, Tiros("PoderPlayer").Length);
        Assert.True(animator.GetBool("atacando"));
        var tiroInimigo = Tiros("PoderInimigo").Single();
        // Player shots must be gone within 100 frames (2 s), while the enemy shot must survive 240
        // frames (4.8 s) and be gone by 250 (5 s).
        Executar("- 100");
        Assert.False(animator.GetBool("atacando"));
        Assert.Empty(Tiros("PoderPlayer"));
        Executar("- 140");
        Assert.Contains(tiroInimigo, Tiros("PoderInimigo"));
        Executar("- 10");
        Assert.DoesNotContain(tiroInimigo, Tiros("PoderInimigo"));
    }

    [Fact]
    public void UmInimigoAQuatroUnidadesEnquantoVive()
    {
        var inimigo = Jogar();
        // Precision 1 compares to one decimal place, so the enemy must appear about 4 units to the
        // right of the player.
        Assert.Equal(4f, inimigo.transform.position.x - Player.transform.position.x, 1);
        Player.GetComponent<Movimento>().Ini();
        Executar("- 200");
        Assert.Equal(inimigo, Inimigos.Single());
    }

    [Fact]
    public void PatrulhaViraACadaTempoTrocaDirecao()
    {
        var inimigo = Jogar();
        foreach (var sentido in new[] { 1, -1, 1 })
        {
            // After 50, 150 and 250 frames, velocity x must be 2, -2 and 2, with the sign of
            // localScale.x matching each time.
            Executar("- 50");
            Assert.Equal(2f * sentido, inimigo.GetComponent<Rigidbody2D>().velocity.x);
            Assert.Equal(sentido > 0, inimigo.transform.localScale.x > 0);
            Executar("- 50");
        }
    }

    [Fact]
    public void InimigoPulaEAtacaSoPertoDoPlayer()
    {
        var inimigo = Jogar();
        var rb = inimigo.GetComponent<Rigidbody2D>();
        inimigo.distanciaMinima = 100;
        Executar("- 1");
        // One frame after distanciaMinima is set to 100 the vertical speed is exactly 6, and the
        // second enemy shot must appear between 95 and 105 frames later.
        Assert.Equal(6f, rb.velocity.y);
        Assert.True(inimigo.GetComponent<Animator>().GetBool("atacar"));
        Executar("- 95");
        Assert.Single(Tiros("PoderInimigo"));
        Executar("- 10");
        Assert.Equal(2, Tiros("PoderInimigo").Length);
        inimigo.distanciaMinima = 0;
        Executar("- 260");
        Assert.Empty(Tiros("PoderInimigo"));
        Assert.Equal(0f, rb.velocity.y);
    }

    [Fact]
    public void DanoAteMorrerSemSegundoInimigoExtra()
    {
        var inimigo = Jogar();
        inimigo.distanciaMinima = 0;
        Executar("- 50");
        Executar("J 1");
        // One player shot leaves the enemy at 20 health; two more hits of 20 bring it to 0, and
        // one frame later a different single enemy has taken its place.
        Executar("- 60");
        Assert.Equal(20, inimigo.vida);
        inimigo.TomarDano(20);
        inimigo.TomarDano(20);
        Assert.Equal(0, inimigo.vida);
        Executar("- 1");
        Assert.NotEqual(inimigo, Inimigos.Single());
    }

    [Fact]
    public void SegurarJMataTresInimigosUmAUm()
    {
        Executar("Jogar");
        var vistos = new List<IniMovi>();
        // The loop holds J one frame at a time, capped at 3000 frames, until three distinct
        // enemies have appeared and none is left.
        for (int i = 0; i < 3000 && (vistos.Count < 3 || Inimigos.Any()); i++)
        {
            Executar("J 1");
            foreach (var novo in Inimigos.Except(vistos).ToList())
            {
                vistos.Add(novo);
                Assert.Equal(4f, novo.transform.position.x - Player.transform.position.x, 1);
            }
        }
        Assert.Equal(3, vistos.Count);
        Executar("J 100");
        Assert.Empty(Inimigos);
    }

    [Fact]
    public void TiroParaAEsquerdaNaVelocidadeDoPlayer()
    {
        Jogar();
        Executar("A 5");
        Executar("J 1");
        var tiro = Tiros("PoderPlayer").Single();
        float x = tiro.transform.position.x;
        Executar("- 10");
        // 1.6 units in ten frames is 8 units per second to the left.
        Assert.Equal(x - 1.6f, tiro.transform.position.x, 3);
    }
}
