 /*
  * Copies the SpriteRenderer's sorting layer and order onto the ParticleSystemRenderer at Start,
  * so the particles draw in the same layer as the sprite. The RequireComponent attributes make
  * sure both components exist on the object.
  */
 using UnityEngine;
 
 [RequireComponent (typeof(SpriteRenderer))]
 [RequireComponent (typeof(ParticleSystem))]
public class RenderLayerSettings : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer> ();
		gameObject.GetComponent<ParticleSystemRenderer>().sortingLayerID = spriteRenderer.sortingLayerID;
		gameObject.GetComponent<ParticleSystemRenderer>().sortingOrder = spriteRenderer.sortingOrder;
	}

}
