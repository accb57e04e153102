/*
 * Sets render queue values on this object's renderer materials once, at Start.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
[AddComponentMenu("Effects/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour {
	public int[] queues;
	public int queue = 1;
	
	protected void Start() {
		if(!GetComponent<Renderer>() || !GetComponent<Renderer>().sharedMaterial || queues==null)
			return;
		
		GetComponent<Renderer>().sharedMaterial.renderQueue = queue;
		// Stops at the shorter array; queues[0] overrides queue, because the first shared material
		// is the same one.
		for(var i = 0; i < queues.Length && i < GetComponent<Renderer>().sharedMaterials.Length; i++)
			GetComponent<Renderer>().sharedMaterials[i].renderQueue = queues[i];
	}
}
