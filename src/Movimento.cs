/*
 * Controls the player: A and D set horizontal speed and facing, W jumps only after landing on a
 * chao-tagged object, and holding J spawns projectiles in the facing direction. It also spawns
 * enemies one at a time, up to three, 4 units to its right; each enemy's death message calls
 * InimigoMorreu, which spawns the next.
 */
using UnityEngine;

public class Movimento : MonoBehaviour
{
    [Header("Movimento")]
    [SerializeField] private float velocidade = 4f;
    [SerializeField] private float pulo = 5f;

    [Header("Animator")]
    [SerializeField] private Animator animator;

    [Header("Ataque do Player")]
    [SerializeField] private GameObject poderPrefabPlayer;
    [SerializeField] private Transform pontoDisparoPlayer;
    [SerializeField] private float velocidadePoderPlayer = 8f;

    [Header("Spawn de inimigos")]
    [SerializeField] private GameObject Inimigo1;

    

    private bool chao = false;
    private Rigidbody2D rb;

    // controle de spawn
    private int quantidadeSpawnada = 0;
    private int limiteSpawn = 3;
    private bool inimigoVivo = false;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        Ini();
    }

    void Update()
    {
        // chao is cleared by Pular and set again only by a collision with a chao-tagged object, so
        // there is one jump per landing.
        if (Input.GetKeyDown(KeyCode.W) && chao)
        {
            Pular();
        }

        bool andando = Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.A);
        animator.SetBool("andou", andando);

        // ATAQUE DO PLAYER COM J
        if (Input.GetKey(KeyCode.J))
        {
            // While J is held, Atacar runs every frame, so a projectile is created each frame.
            animator.SetBool("atacando", true); 
            Atacar();
        }
        else
        {
            animator.SetBool("atacando", false);
        }
    }

    void FixedUpdate()
    {
        float moveX = 0f;

        if (Input.GetKey(KeyCode.D))
            moveX = velocidade;
        else if (Input.GetKey(KeyCode.A))
            moveX = -velocidade;

        rb.velocity = new Vector2(moveX, rb.velocity.y);

        // controla o flip do jogador
        float scaleX = Mathf.Abs(transform.localScale.x);

        // Scale is left unchanged when moveX is 0, so the player keeps facing the last direction
        // and Atacar still shoots that way.
        if (moveX > 0)
            transform.localScale = new Vector3(scaleX, transform.localScale.y, transform.localScale.z);
        else if (moveX < 0)
            transform.localScale = new Vector3(-scaleX, transform.localScale.y, transform.localScale.z);
    }

    void Pular()
    {
        // Zeroing vertical speed first makes every jump reach the same height, however fast the
        // body was falling.
        rb.velocity = new Vector2(rb.velocity.x, 0);
        rb.AddForce(Vector2.up * pulo, ForceMode2D.Impulse);
        chao = false;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("chao"))
        {
            chao = true;
        }
    }

    // metodo que instancia o poder
    void Atacar()
    {
        if (poderPrefabPlayer == null || pontoDisparoPlayer == null)
            return;

        GameObject poderObj = Instantiate(poderPrefabPlayer, pontoDisparoPlayer.position, Quaternion.identity);
        Rigidbody2D poderRb = poderObj.GetComponent<Rigidbody2D>();

        if (poderRb != null)
        {
            int direction = transform.localScale.x > 0 ? 1 : -1;
            // Velocity is set here and again from the same values when PoderMov's Start runs.
            poderRb.velocity = Vector2.right * direction * velocidadePoderPlayer;

            PoderMov poder = poderObj.GetComponent<PoderMov>();
            if (poder != null)
            {
                poder.direcao = direction;
                poder.velocidade = velocidadePoderPlayer;
            }
        }
    }
    public void Ini()
    {
        // At most one enemy is alive at a time, and three are spawned in total; the third death
        // spawns nothing more.
        if (inimigoVivo) return;
        if (quantidadeSpawnada >= limiteSpawn) return;

        Vector3 posSpawn = transform.position + new Vector3(4, 0, 0);

        Instantiate(Inimigo1, posSpawn, Quaternion.identity);

        quantidadeSpawnada++;
        inimigoVivo = true;
    }

    public void InimigoMorreu()
    {
        inimigoVivo = false;
        Ini();
    }
}
