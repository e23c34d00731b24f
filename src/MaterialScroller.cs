/*
 * Scrolls this renderer's main texture over time, horizontally or vertically.
 */
using UnityEngine;

public class MaterialScroller : MonoBehaviour {
	
	#region Public Variables
	public bool VERTICAL;
	public float SPEED = 0.05f;
	#endregion
	
	#region Start
	private void Start () {
	}
	#endregion
	
	#region Update
	private void Update () {
		// Based on Time.time, not accumulated per frame. At 0.05, the offset reaches 1, one full
		// texture width, after 20 s.
		float offset = Time.time * SPEED;
		if(!VERTICAL) {
			renderer.material.SetTextureOffset("_MainTex", new Vector2(-offset, 0));
		} else {
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0, -offset));
		}
	}
	#endregion
}
