/*
 * Controls the player: horizontal input moves the body, Space jumps while touching chao, J swings
 * for half a second by showing the hit box on the facing side, 1 spawns a Torreta and K places a
 * carried turret. Touching an Inimigo costs a life and a heart image, and the CT trigger opens and
 * closes the inventory menu. ladoCerto holds the facing side, which Turret reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerBehaviour : MonoBehaviour
{
    private Rigidbody2D rb;
    [SerializeField]
    private GameObject menuInv;
    [SerializeField]
    private int vida;
    [SerializeField]
    private float velPulo;
    [SerializeField]
    private float velMove;
    [SerializeField]
    private GameObject[] imgVida;
    private bool chao;
    [SerializeField]
    private GameObject esquerda;
    [SerializeField]
    private GameObject direita;
    public GameObject ladoCerto;
    private bool batendo;
    private GameObject Turret;
    public GameObject Torreta;
    private Animator animo;


    // Use this for initialization
    void Start ()
    {
        rb = GetComponent<Rigidbody2D>();
        ladoCerto = direita;
        batendo = false;
        animo = GetComponent<Animator>();
        
	}

    // Update is called once per frame
    void Update()
    {
        Turret = GameObject.FindGameObjectWithTag("Turret");
        // Scaled by frame time, so full input moves velMove units per second.
        float move = Input.GetAxis("Horizontal") * Time.deltaTime * velMove;
        Move(move);
        
        if (Input.GetKeyDown(KeyCode.Space) && chao)
        {
            print("a");
            float jump = Time.deltaTime * velPulo;
            Pula(jump);
        }

        // batendo also blocks spawning and placing turrets during a swing.
        if (Input.GetKeyDown(KeyCode.J) && !batendo)
        {
            StartCoroutine(Bater());
        }
        if (Input.GetKeyDown(KeyCode.Alpha1) && !batendo)
        {
            Instantiate(Torreta);
        }
        if (Input.GetKeyDown(KeyCode.K) && !batendo && Turret != null)
        {
            // Only a carried turret is placed; Turret is null when none exists.
            Turret.GetComponent<Turret>().Colocado = true;
        }

    }

    private void Move(float axis)
    {
        if (axis != 0 && !batendo)
        {
            // Cond is 1 when moving and not swinging, 2 while swinging, 0 otherwise.
            animo.SetInteger("Cond",1);
        }
        else if(batendo)
        {
            animo.SetInteger("Cond", 2);
        }
        else
        {
            animo.SetInteger("Cond", 0);
        }
        // Facing only changes outside a swing, so the shown hit box cannot switch sides mid-swing;
        // zero input keeps the last side.
        if (!batendo)
        {
            if (axis > 0)
            {
                ladoCerto = direita;
                GetComponent<SpriteRenderer>().flipX = false;
            }
            else if (axis < 0)
            {
                ladoCerto = esquerda;
                GetComponent<SpriteRenderer>().flipX = true;
            }
        }
        rb.position += new Vector2(axis, 0);
    }

    private void Pula(float axis)
    {
        rb.AddForce(new Vector2(0, axis), ForceMode2D.Impulse);
    }
    
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "chao")
        {
            chao = true;
        }
        if (col.gameObject.tag == "Inimigo")
        {
            Dor();
        }
    }
    
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "chao")
        {
            chao = false;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "CT")
        {
            menuInv.SetActive(true);
            menuInv.GetComponent<MenuInventario>().ShowMenu();
            // Runs after ShowMenu has set the icon, because PrintTotal looks up the item by that
            // icon.
            GameObject.FindGameObjectWithTag("CT").GetComponent<CraftingTable>().PrintTotal();
        }

    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "CT")
        {
            menuInv.SetActive(false);
            // Leaving the table drops any hits counted so far.
            GameObject.FindGameObjectWithTag("CT").GetComponent<CraftingTable>().Zerarbater();
        }

    }

    private void Dor()
    {
        // Hides the heart at vida - 1 before lowering vida: with vida 3, imgVida[2] goes first.
        imgVida[vida - 1].SetActive(false);
        vida -= 1;
        if (vida <= 0)
        {
            Destroy(this.gameObject);
        }
    }

    public int Vida
    {
        get { return vida; }
        // Values above 3 are ignored, so this setter cannot raise the life count past three.
        set { if (value <= 3) vida = value; }
    }
    
    /// <summary>
    /// Since Move leaves ladoCerto alone while batendo, the same hit box is shown and hidden after
    /// 0.5 seconds.
    /// </summary>
    IEnumerator Bater()
    {
        batendo = true;
        ladoCerto.SetActive(true);
        
        yield return new WaitForSeconds(.5f);
        
        ladoCerto.SetActive(false);
        batendo = false;
    }

    
    public GameObject Direita
    {
        get { return direita; }
    }

    public GameObject Esquerda
    {
        get { return esquerda; }
    }

}
