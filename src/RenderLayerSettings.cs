 using UnityEngine;
 
 [RequireComponent (typeof(SpriteRenderer))]
 [RequireComponent (typeof(ParticleSystem))]
public class RenderLayerSettings : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer> ();
		// Another renderer on this object, such as the particle system's, may be returned first,
		// so this copies the sprite's sorting onto whichever renderer GetComponent returns.
		gameObject.GetComponent<Renderer>().sortingLayerID = spriteRenderer.sortingLayerID;
		gameObject.GetComponent<Renderer>().sortingOrder = spriteRenderer.sortingOrder;
	}

}
