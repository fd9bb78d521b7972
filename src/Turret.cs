/*
 * Runs a turret that follows the player until placed, then for tipo 1 and 2 fires a copy of Tiro
 * every limite frames. While carried it sits half a unit on ladoCerto's side; once Colocado it
 * drops its Turret tag, so the player no longer finds it. Touching enemies wear down its three
 * lives, and enemies in its trigger are slowed.
 */
using UnityEngine;

public class Turret : MonoBehaviour
{
    private int timer;
    public GameObject Tiro;
    public int tipo;
    private int limite;

    public bool Colocado;
    public GameObject Player;
    private float offset;
    private int vida;
    private int dano;
    // Use this for initialization
    void Start ()
    {
        timer = 0;
        vida = 3;
        if (tipo == 1)
        {
            limite = 75;
        }
        else if (tipo == 2)
        {
            limite = 110;
        }
        Colocado = false;
        Player = GameObject.FindGameObjectWithTag("Player");
        // offset is still 0 here, so the turret starts on the player; Update adds the side offset.
        this.gameObject.transform.localPosition = new Vector3(Player.transform.localPosition.x + offset, Player.transform.localPosition.y);
        
    }
	
	// Update is called once per frame
	void Update ()
    {

        if(!Colocado)
        {
            if (Player.GetComponent<PlayerBehaviour>().ladoCerto == Player.GetComponent<PlayerBehaviour>().Direita)
            {
                offset = 0.5f;
            }
            if(Player.GetComponent<PlayerBehaviour>().ladoCerto == Player.GetComponent<PlayerBehaviour>().Esquerda)
            {
                offset = -0.5f;
            }

            if (tipo == 1 || tipo == 2)
            {
                this.gameObject.transform.localPosition = new Vector3(Player.transform.localPosition.x + offset, Player.transform.localPosition.y - 0.5f);
            }
            else if(tipo == 3)
            {
                this.gameObject.transform.localPosition = new Vector3(Player.transform.localPosition.x + offset, Player.transform.localPosition.y - 0.8f);
            }
        }
        else if(Colocado)
        {
            if (tipo != 3)
            {
                timer++;
                // Fires once timer passes limite, so tipo 1 shoots every 76 frames and tipo 2
                // every 111.
                if (timer > limite)
                {
                    if (tipo == 1)
                    {
                        Tiro.transform.position = this.transform.position;
                    }
                    else if (tipo == 2)
                    {
                        // Moving the Tiro template before Instantiate makes the copy appear there,
                        // 0.3 above the turret for tipo 2.
                        Tiro.transform.position = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + 0.3f);
                    }
                    Instantiate(Tiro);
                    timer = 0;
                }
            }
            this.tag = "Untagged";
        }

        if (vida <= 0)
        {
            Destroy(this.gameObject);
        }
    }

    private void OnCollisionStay2D(Collision2D coll)
    {
        if(coll.gameObject.tag.Equals("Inimigo"))
        {
            dano++;
            // dano counts contact steps with any enemy and is never reset, so after 20 of them
            // each further step takes a life, and three more end the turret.
            if (dano > 20)
            {
                vida--;
            }
            
        }
    }

    void OnTriggerStay2D (Collider2D coll)
    {
        if (coll.gameObject.tag.Equals("Inimigo"))
        {
            // On exit the speed is set to 2, whatever the enemy's own Velocidade was.
            coll.GetComponent<Inimigo>().Velocidade = 1.1f;
            Debug.Log("aaaaaaaaaaa");
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if(coll.gameObject.tag.Equals("Inimigo"))
        {
            coll.gameObject.GetComponent<Inimigo>().Velocidade = 2f;
            Debug.Log("bbbbbbbbbb");
        }
    }
}
