/*
 * Holds the player's item list, which Item pickups fill through Adicionar and CraftingTable and
 * MenuInventario read through Items.
 */
using System.Collections.Generic;
using UnityEngine;

public class Inventario : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> items;

    void Start ()
    {
        // Keeps what Adicionar put in before Start.
        if(items == null)
        {
            items = new List<GameObject>();
        }
    }
    
    void Update ()
    {
        
    }

    /// <summary>
    /// Appends each given object in order; duplicates are kept, so one object can appear more than
    /// once.
    /// </summary>
    public void Adicionar (params GameObject[] gs)
    {
        if(items == null)
        {
            items = new List<GameObject>();
        }
        foreach (GameObject g in gs)
        {
            items.Add(g);
        }
    }

    /// <summary>
    /// Only the first occurrence is removed when the object appears more than once.
    /// </summary>
    public void Remover (GameObject g)
    {
        if (items.Contains(g))
        {
            items.Remove(g);
        }
    }

    public List<GameObject> Items
    {
        get { return items; }
    }
}
