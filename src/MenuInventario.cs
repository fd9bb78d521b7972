using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one inventory item in the crafting icon; E and R step backward and forward.
/// </summary>
public class MenuInventario : MonoBehaviour
{
    [SerializeField]
    private GameObject icon;
    /// <summary>
    /// Place in the inventory of the item the icon shows.
    /// </summary>
    private int atual;

    void Start ()
    {
		
	}
	
	void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            TrocarItem(-1);
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            TrocarItem(1);
        }
    }

    public void ShowMenu()
    {
        List<GameObject> itens = GameObject.FindGameObjectWithTag("Player").GetComponent<Inventario>().Items;
        // With an empty inventory the icon keeps whatever it showed before.
        if (itens.Count > 0)
        {
            AtualizarImg(itens, 0);
        }

    }

    private void AtualizarImg (List<GameObject> items, int index)
    {
        atual = index;
        icon.GetComponent<SpriteRenderer>().sprite = items[index].GetComponent<SpriteRenderer>().sprite;
        icon.GetComponent<SpriteRenderer>().color = items[index].GetComponent<SpriteRenderer>().color;
    }

    public void TrocarItem (int i )
    {
        // Any step attempt resets the blow count, even one that hits the list ends.
        GameObject.FindGameObjectWithTag("CT").GetComponent<CraftingTable>().Zerarbater();
        List<GameObject> itens = GameObject.FindGameObjectWithTag("Player").GetComponent<Inventario>().Items;
        // When the icon matches nothing the index is -1, so R jumps to the first item and E does
        // nothing.
        // Identical copies all match the icon, so the shown place is kept while it still matches.
        System.Predicate<GameObject> mostrado = item => item.GetComponent<SpriteRenderer>().sprite == icon.GetComponent<SpriteRenderer>().sprite && item.GetComponent<SpriteRenderer>().color == icon.GetComponent<SpriteRenderer>().color;
        int index = atual < itens.Count && mostrado(itens[atual]) ? atual : itens.FindIndex(mostrado);
        // Stepping past either end is ignored rather than wrapping around.
        if((index+i >= 0) && (index+i < itens.Count))
        {
            AtualizarImg(itens, index + i);
            GameObject.FindGameObjectWithTag("CT").GetComponent<CraftingTable>().PrintTotal();
        }
    }
}
