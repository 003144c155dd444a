/*
 * Destroys any object tagged GameController that collides with this one.
 */
using UnityEngine;

public class Disco_ballKill : MonoBehaviour {
	void OnCollisionEnter2D(Collision2D col)
	{
		if(col.gameObject.tag == "GameController")
		{
			DestroyObject(col.gameObject);
		}
	}
}
