/*
 * Drives an enemy that walks along x toward the Lareira-tagged object, with Tipo setting health
 * and speed (1: 8 and 2, 2: 5 and 2, 3: 2 and 1), and Tipo 2 also hopping. Bullets, stones and
 * Lados triggers lower Vida, and at zero or below the enemy may drop an item and is destroyed.
 */
using UnityEngine;

public class Inimigo : MonoBehaviour
{
    [SerializeField]
    private int Vida;
    public int Tipo;
    public Vector2 direção;
    public float Velocidade;
    public GameObject Objetivo;
    public int timer;
    public int rnd;
    public GameObject item1;
    public GameObject item2;
    // Use this for initialization
    void Start()
    {
        Objetivo = GameObject.FindGameObjectWithTag("Lareira");
        
        if(this.Tipo == 1)
        {
            Vida = 8;
        }
        if(this.Tipo ==2)
        {
            Vida = 5;
        }
        if (this.Tipo == 3)
        {
            Vida = 2;
        }

        if (this.Tipo == 1 || this.Tipo == 2)
        {
            Velocidade = 2;
        }
        else if(this.Tipo == 3)
        {
            Velocidade = 1;
        }


    }

    // Update is called once per frame
    void Update ()
    {
        // rnd runs 0 to 3 each frame and decides the drop: 0 spawns item1, 3 spawns item2, and 1
        // or 2 drop nothing, a one-in-four chance each.
        rnd = Random.Range(0, 4);
        this.transform.Translate(direção * Velocidade * Time.deltaTime);
        if ((this.gameObject.transform.localPosition.x < Objetivo.transform.localPosition.x))
        {
            direção = Vector2.right;
            this.GetComponent<SpriteRenderer>().flipX= false;
        }
        if ((this.gameObject.transform.localPosition.x > Objetivo.transform.localPosition.x))
        {
            direção = Vector2.left;
            this.GetComponent<SpriteRenderer>().flipX = true;
        }

        // Hops every 101 frames, since timer restarts at 0 once it passes 100.
        if (this.Tipo == 2)
        {
            timer++;
            if (timer > 100)
            {
                Rigidbody2D rb = GetComponent<Rigidbody2D>();
                rb.AddForce(new Vector2(0, 1) * 300);
                timer = 0;
            }
        }
        // Both drop templates follow the enemy, so Instantiate makes the copy at the death
        // position.
        item1.transform.position = transform.position;
        item2.transform.position = transform.position;
        // Death comes at Vida 0, so a Tipo 3 enemy at 2 dies from one bullet.
        if (Vida <= 0)
        {
            if (rnd == 0)
            {
                Instantiate(item1);
            }
            if (rnd >= 3)
            {
                Instantiate(item2);
            }
            Destroy(this.gameObject);
        }
      
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag.Equals("Bala"))
        {
            // Knockback moves it opposite its walking direction, scaled by frame time.
            transform.Translate(direção * -50f * Time.deltaTime);
            Vida -= 2;
        }
        if (coll.gameObject.tag.Equals("Pedra"))
        {
            transform.Translate(direção * -50f * Time.deltaTime);
            Vida -= 3;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Lados")
        {
            print("?");
            Vida -= 4;
        }
    }

}
