/*
 * Moves a stone sideways at 9 units per second, pointing it away from the Lareira-tagged object
 * along x, pushes it upward on its first frames, and destroys it after about 300 frames or on
 * hitting an Inimigo or chao object.
 */
using UnityEngine;

public class Pedra : MonoBehaviour
{
    private int timer;
    private int tempo;
    public Vector2 direção;
    public GameObject Objetivo;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        tempo++;
        if (tempo > 300)
        {
            Destroy(this.gameObject);
        }

        this.timer++;
        Objetivo = GameObject.FindGameObjectWithTag("Lareira");
        this.transform.Translate(direção * 9f * Time.deltaTime);
        // timer is 1 and then 2 on the first two frames, so the upward force of 150 is added
        // exactly twice.
        if (timer < 3)
        {
            Rigidbody2D rb = GetComponent<Rigidbody2D>();
            rb.AddForce(new Vector2(0, 1) * 150);
        }
        if ((this.gameObject.transform.localPosition.x < Objetivo.transform.localPosition.x))
        {
            direção = Vector2.left;
        }
        if ((this.gameObject.transform.localPosition.x > Objetivo.transform.localPosition.x))
        {
            direção = Vector2.right;
        }

    }
    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag.Equals("Inimigo") || coll.gameObject.tag.Equals("chao"))
        {
            Destroy(this.gameObject);
        }

    }
}
