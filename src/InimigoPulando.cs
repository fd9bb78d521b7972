using UnityEngine;

/// <summary>
/// Jumping behaviour is handled by Inimigo with Tipo 2.
/// </summary>
public class InimigoPulando : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
