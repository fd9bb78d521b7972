/*
 * Makes a pickup that, when a Player-tagged collider enters its trigger, adds euMsm to that
 * collider's Inventario and destroys itself; VirarBagulho spawns a copy of bagulho.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    string nome;
    [SerializeField]
    private GameObject euMsm;
    [SerializeField]
    private GameObject bagulho;
    [SerializeField]
    private int marteladaTotal;

    public int MarteladaTotal
    {
        get { return marteladaTotal; }
    }

    public GameObject VirarBagulho ()
    {
        return Instantiate(bagulho);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.GetComponent<Inventario>().Adicionar(euMsm);
            Destroy(gameObject);
        }
    }
}
