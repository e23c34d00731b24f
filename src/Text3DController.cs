/*
 * An empty component with no behaviour of its own.
 */
using UnityEngine;

public class Text3DController : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
