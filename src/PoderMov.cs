using UnityEngine;

public class PoderMov : MonoBehaviour
{
    public float velocidade = 6f; // velocidade da bala
    public float tempoVida = 5f; // vida em segundos
    public int dano = 5;         // dano que causa no inimigo

    [HideInInspector] public int direcao = 1; // 1 = direita, -1 = esquerda

    private Rigidbody2D rb;

    /// <summary>
    /// Kinematic with zero gravity, so the shot flies straight and can only hit through triggers.
    /// </summary>
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();

        // se por algum motivo não existir Rigidbody2D
        if (rb == null)
        {
            rb = gameObject.AddComponent<Rigidbody2D>();
        }

        rb.gravityScale = 0f;
        rb.isKinematic = true; // faz a bala não empurrar o inimigo
    }

    void Start()
    {
        // Runs after the spawner has set direcao; 1 × 6 gives 6 units per second to the right.
        rb.velocity = Vector2.right * direcao * velocidade;

        // The shot always vanishes after tempoVida seconds, even if it never hits anything.
        Destroy(gameObject, tempoVida);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Inimigo1"))
        {
            IniMovi inimigo = collision.GetComponent<IniMovi>();
            if (inimigo != null)
            {
                // Destroy is deferred to the end of the frame, so the damage call below still
                // runs.
                Destroy(gameObject); // destrói a bala imediatamente
                inimigo.TomarDano(dano); // aplica dano
            }
            Destroy(gameObject); // destrói a bala
        }

        if (collision.CompareTag("parede"))
        {
            Destroy(gameObject);
        }
        
    }
}
