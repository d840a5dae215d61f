/*
 * Drives an enemy that patrols by reversing direction on a timer and, when the Player-tagged
 * object is within range, jumps and fires projectiles on a cooldown. FixedUpdate applies the
 * patrol speed, while Update handles timing, facing and range checks. At zero health it destroys
 * itself and sends InimigoMorreu to the player object.
 */
using UnityEngine;

public class IniMovi : MonoBehaviour
{
    [Header("Movimento")]
    public float velocidade = 2f;
    public float tempoTrocaDirecao = 2f;
    public float forcaPulo = 6f;

    [Header("Vida")]
    public int vida = 25;

    [Header("Ataque")]
    public GameObject poderPrefab;
    public Transform pontoDisparo;

    [Header("Distância do Player")]
    public float distanciaMinima = 4f;   // distância máxima para pular e atacar
    public float tempoAtaque = 2f;       // intervalo entre ataques

    private float direcao = 1f;
    private Rigidbody2D rb;
    private Animator animator;
    private Transform player;

    private float tempoAtual;
    private float proximoAtaque;

    private bool morreu = false;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        // Without an object tagged Player this stays null, and Update returns early, so direction
        // never reverses and no attacks happen.
        player = GameObject.FindGameObjectWithTag("Player")?.transform;

        tempoAtual = tempoTrocaDirecao;
    }

    void Update()
    {
        if (player == null)
            return;

        Patrulhar();
        VerificarPlayer();
    }

    void FixedUpdate()
    {
        // Only x is overwritten; keeping the current y lets gravity and the jump impulse act.
        rb.velocity = new Vector2(direcao * velocidade, rb.velocity.y);
    }

    // CONFIG PATRULHA
    void Patrulhar()
    {
        tempoAtual -= Time.deltaTime;

        if (tempoAtual <= 0f)
        {
            direcao *= -1f;
            tempoAtual = tempoTrocaDirecao;
        }

        animator.SetBool("andando", true);

        float escalaX = Mathf.Abs(transform.localScale.x);
        transform.localScale = new Vector3(direcao > 0 ? escalaX : -escalaX,
                                           transform.localScale.y,
                                           transform.localScale.z);
    }

    // CONFIG DISTANCIA PULO E ATAQUE
    void VerificarPlayer()
    {
        float distancia = Vector2.Distance(transform.position, player.position);

        // Inside the range, a near-zero vertical speed counts as standing, so the impulse is
        // applied then; the attack has its own cooldown.
        if (distancia <= distanciaMinima)
        {
            // verificar se está no chão consultando velocity
            if (Mathf.Abs(rb.velocity.y) < 0.01f) // está no chão
            {
                // PULO COM IMPULSO
                rb.AddForce(Vector2.up * forcaPulo, ForceMode2D.Impulse);
            }

            // --- ATAQUE ---
            if (Time.time >= proximoAtaque)
            {
                Atacar();
                // proximoAtaque starts at 0, so the first attack fires as soon as the player is in
                // range, then once per tempoAtaque seconds.
                proximoAtaque = Time.time + tempoAtaque;
            }
        }
    }

    // ATAQUE
    void Atacar()
    {
        animator.SetTrigger("atacar");

        GameObject poderObj = Instantiate(poderPrefab, pontoDisparo.position, Quaternion.identity);
        PoderMov poder = poderObj.GetComponent<PoderMov>();

        if (poder != null)
        {
            // This is set right after Instantiate, before the projectile's Start reads it, so the
            // projectile launches toward the side given by the scale sign.
            poder.direcao = transform.localScale.x > 0 ? 1 : -1;
        }
    }

    public void TomarDano(int dano)
    {
        if (morreu) return;
        // With vida 25 and a projectile dano of 5, the fifth hit reaches 0 and triggers Morrer.
        vida -= dano;

        Debug.Log("Inimigo recebeu dano: " + dano + ", vida restante: " + vida);

        if (vida <= 0)
        {
            Morrer();
        }
    }
    public void Morrer()
    {
        if (morreu) return;
        morreu = true;
        Destroy(this.gameObject);
        player.gameObject.SendMessage("InimigoMorreu");
    }
}
