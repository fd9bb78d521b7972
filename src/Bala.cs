/*
 * Moves a projectile sideways at 8 units per second, pointing it away from the Lareira-tagged
 * object along x, and destroys it after about 300 frames or when it hits an Inimigo or chao
 * object.
 */
using UnityEngine;

public class Bala : MonoBehaviour
{
    public int timer;
    public Vector2 direção;
    public GameObject Objetivo;

    // Use this for initialization
    void Start ()
    {
      

    }

    // Update is called once per frame
    void Update ()
    {
        timer++;
        if (timer > 300)
        {
            Destroy(this.gameObject);
        }

       Objetivo = GameObject.FindGameObjectWithTag("Lareira");
       // The move runs before the direction checks, so each frame uses the direction chosen on the
       // frame before; at equal x the old direction stays.
       this.transform.Translate(direção * 8f * Time.deltaTime);
       if ((this.gameObject.transform.localPosition.x < Objetivo.transform.localPosition.x))
        {
            direção = Vector2.left;
        }
       if ((this.gameObject.transform.localPosition.x > Objetivo.transform.localPosition.x ))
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
