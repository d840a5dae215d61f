// Example host, in place of the Unity editor and player: builds what the editor's two scenes would
// hold, turns typed lines into button clicks and held keys, steps frames and prints what is on screen.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Exemplo
{
    /// <summary>
    /// Each name is a public method of MENU that Executar invokes by reflection when a line matches
    /// exactly, so a name in another case falls through to key parsing.
    /// </summary>
    static readonly string[] botoes = { "Iniciar", "Creditos", "Ok", "Jogar" };

    public static void Main()
    {
        Abrir();
        // Reads until end of input and after each line prints every Transform on an active object,
        // so inactive panels and templates stay out of the listing.
        for (string linha; (linha = Console.ReadLine()) != null;)
        {
            Executar(linha);
            foreach (var t in Object.FindObjectsOfType<Transform>())
            {
                var inimigo = t.GetComponent<IniMovi>();
                Console.WriteLine($"{t.gameObject.name} ({t.position.x:0.00}, {t.position.y:0.00}) escala {t.localScale.x}"
                                  + (inimigo != null ? $" vida {inimigo.vida}" : ""));
            }
            Console.WriteLine("--");
        }
    }

    // Registers the scenes and loads "menu", with no key held before.
    public static void Abrir()
    {
        SceneManager.scenes["menu"] = CenaMenu;
        SceneManager.scenes["principal"] = CenaPrincipal;
        // Cleared so that a key held when the scene was last open does not count as held before,
        // which would make GetKeyDown miss it on the first frame.
        Input.heldBefore.Clear();
        SceneManager.LoadScene("menu");
    }

    // A button's name clicks it; any other line is the keys held (- for none) and a number of frames.
    public static void Executar(string linha)
    {
        if (botoes.Contains(linha))
        {
            var menu = Object.FindObjectsOfType<MENU>().FirstOrDefault();
            // With no active MENU, as in the main scene, a click does nothing.
            if (menu != null) typeof(MENU).GetMethod(linha).Invoke(menu, null);
            return;
        }
        var partes = linha.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // For "AJ 3" the held set is {A, J}, and "-" or an empty line releases every key; a letter
        // outside KeyCode, or a lowercase one, makes Enum.Parse throw.
        Input.held = partes.Length == 0 ? new() : partes[0].Where(c => c != '-').Select(c => Enum.Parse<KeyCode>(c.ToString())).ToHashSet();
        // The count defaults to one frame, and zero or a negative count steps none but still
        // changes the held keys.
        for (int i = partes.Length > 1 ? int.Parse(partes[1]) : 1; i > 0; i--) Engine.Frame();
    }

    static void CenaMenu()
    {
        var menu = new GameObject("Menu").AddComponent<MENU>();
        // The panels start inactive and go into private fields of MENU, as the Inspector would set
        // them.
        Definir(menu, "painelCreditos", Inativo(new GameObject("PainelCreditos")));
        Definir(menu, "TUTURIAL", Inativo(new GameObject("Tutorial")));
    }

    static void CenaPrincipal()
    {
        // The floor's top is at y -0.5, so a 1-high box centred at y 0 only touches it with zero
        // overlap and begins by falling.
        Caixa("Chao", "chao", 0, -1, 40, 1);
        Caixa("ParedeEsquerda", "parede", -10, 4, 1, 10);
        Caixa("ParedeDireita", "parede", 10, 4, 1, 10);

        // Templates stay inactive, so they get no Start or Update and no search finds them; the
        // player's shot is a trigger, so it raises OnTriggerEnter2D and is never pushed out of
        // boxes.
        var poderPlayer = Inativo(Caixa("PoderPlayer", "Untagged", 0, 0, 0.5f, 0.5f));
        poderPlayer.GetComponent<Collider2D>().isTrigger = true;
        poderPlayer.AddComponent<PoderMov>();
        var poderInimigo = Inativo(new GameObject("PoderInimigo"));
        poderInimigo.AddComponent<PoderMov>();

        var inimigo = Inativo(Caixa("Inimigo", "Inimigo1", 0, 0, 1, 1));
        inimigo.AddComponent<Rigidbody2D>();
        inimigo.AddComponent<Animator>();
        var iniMovi = inimigo.AddComponent<IniMovi>();
        iniMovi.poderPrefab = poderInimigo;
        // Pointing at the template's own Transform lets Instantiate remap it to each copy's
        // Transform.
        iniMovi.pontoDisparo = inimigo.transform;

        var player = Caixa("Player", "Player", 0, 0, 1, 1);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        var movimento = player.AddComponent<Movimento>();
        Definir(movimento, "poderPrefabPlayer", poderPlayer);
        Definir(movimento, "pontoDisparoPlayer", player.transform);
        Definir(movimento, "Inimigo1", inimigo);
    }

    static GameObject Caixa(string nome, string tag, float x, float y, float largura, float altura)
    {
        var objeto = new GameObject(nome) { tag = tag };
        objeto.transform.position = new Vector3(x, y, 0);
        objeto.AddComponent<Collider2D>().size = new Vector2(largura, altura);
        return objeto;
    }

    static GameObject Inativo(GameObject objeto)
    {
        objeto.SetActive(false);
        return objeto;
    }

    // Sets a serialized field, as the Inspector does.
    static void Definir(object alvo, string campo, object valor) =>
        alvo.GetType().GetField(campo, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(alvo, valor);
}
