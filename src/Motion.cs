using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

public class Motion : MonoBehaviour {
	/// <summary>
	/// The positions passed while enabled; the tail draws them.
	/// </summary>
	List<Vector3> points = new List<Vector3>();
	/// <summary>
	/// Keeps the tail line registered; null when there is no tail.
	/// </summary>
	VisibilityControlAlways tail;

	void Update(){
		if(tail == null){
			tail = gameObject.AddComponent<VisibilityControlAlways>();
			tail.Setup(new VectorPoints("Tail", points, null, 2f));
		}
		if(points.Count == 0 || Vector3.Distance(points[points.Count - 1], transform.position) > 0f){
			points.Add(transform.position);
		}
	}
	/// <summary>
	/// Removes the tail.
	/// </summary>
	public void undrawTails(){
		if(tail != null) Destroy(tail);
		tail = null;
		points.Clear();
	}
}
