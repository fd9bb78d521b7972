/*
 * Runs the hammering step of crafting: each Lados-tagged trigger entering the table adds one hit
 * to the inventory item matching the table's icon, and after MarteladaTotal hits that item spawns
 * its bagulho, leaves the player's Inventario and is cleared from the icon. The hit count bater is
 * shared with Zerarbater and PrintTotal, which the menu and player call to reset it and show the
 * total.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CraftingTable : MonoBehaviour
{
    [SerializeField]
    private GameObject direita;
    [SerializeField]
    private GameObject esquerda;
    [SerializeField]
    private GameObject icon;
    [SerializeField]
    private GameObject text;

    private int bater=0;

    void Start ()
    {
        Physics2D.IgnoreCollision(this.GetComponent<CircleCollider2D>(), direita.GetComponent<BoxCollider2D>());
        Physics2D.IgnoreCollision(this.GetComponent<CircleCollider2D>(), esquerda.GetComponent<BoxCollider2D>());
    }
    
    void Update ()
    {
        
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Lados")
        {
            Crafting();
        }
    }

    private void Crafting()
    {
        
        if(icon.GetComponent<SpriteRenderer>().sprite != null)
        {
            GameObject g = getItemByIcon();
            if (g != null)
            {
                print(bater);
                // With MarteladaTotal 3, the first three hits raise bater to 3 and show 2, 1 and 0
                // left; the fourth hit crafts.
                if (bater < g.GetComponent<Item>().MarteladaTotal)
                {
                    bater++;
                    text.GetComponent<Text>().text = "Marteladas: " + (g.GetComponent<Item>().MarteladaTotal - bater);
                } else
                {
                    g.GetComponent<Item>().VirarBagulho();
                    GameObject.FindWithTag("Player").GetComponent<Inventario>().Items.Remove(g);
                    icon.GetComponent<SpriteRenderer>().sprite = null;
                    text.GetComponent<Text>().text = "Marteladas: 0";
                }

            }

            
        }
    }

    private GameObject getItemByIcon ()
    {
        List<GameObject> itens = GameObject.FindGameObjectWithTag("Player").GetComponent<Inventario>().Items;
        // Takes the first item whose sprite and color both equal the icon's, so identical copies
        // are not told apart.
        int index = itens.FindIndex(item => item.GetComponent<SpriteRenderer>().sprite == icon.GetComponent<SpriteRenderer>().sprite && item.GetComponent<SpriteRenderer>().color == icon.GetComponent<SpriteRenderer>().color);
        return index >= 0 ? itens[index] : null;
    }

    public void Zerarbater ()
    {
        bater = 0;
        text.GetComponent<Text>().text = "Marteladas: 0";
    }

    public void PrintTotal ()
    {
        GameObject g = getItemByIcon();
        if (g != null)
        {
            text.GetComponent<Text>().text = "Marteladas: " + g.GetComponent<Item>().MarteladaTotal;
        }
    }
}
