/*
 * Spawns enemies at this object's position by frame count: after 3600 frames an Inimigo1 every 101
 * frames, after 7920 frames an Inimigo2 likewise, with one shared count capping both.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{
    
    public int timer;
    public int tempo1;
    public int tempo2;
    public int inimigos;

    public bool Wave1 = false;
    public bool Wave2 = false;
    public GameObject Inimigo1;
    public GameObject Inimigo2;

    
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        timer++;
        if(timer > 3600)
        {
            Wave1 = true;
        }
        if (timer > 7920)
        {
            Wave2 = true;
        }

        if (Wave1)
        {
            tempo1++;
            // inimigos is never lowered: wave 1 stops after 2 spawns, and wave 2 adds until the
            // total is 4, so it gets 2 more.
            if (tempo1 > 100 && inimigos < 2)
            {
                // Moving the template first makes Instantiate place the copy here.
                Inimigo1.gameObject.transform.position = this.gameObject.transform.localPosition;
                Instantiate(Inimigo1);
                tempo1 = 0;
                inimigos++;
            }
        }

        if (Wave2)
        {
            tempo2++;
            if (tempo2 > 100 && inimigos < 4)
            {
                Inimigo2.gameObject.transform.position = this.gameObject.transform.localPosition;
                Instantiate(Inimigo2);
                tempo2 = 0;
                inimigos++;
            }
        }
    }
}
