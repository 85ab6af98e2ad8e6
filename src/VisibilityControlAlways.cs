/*
 * Registers a VectorLine with VectorManager against this transform and draws it once in Setup; on
 * destruction it unregisters and destroys the line.
 */
using UnityEngine;
using Vectrosity;

[AddComponentMenu("Vectrosity/VisibilityControlAlways")]
public class VisibilityControlAlways : MonoBehaviour {
	RefInt m_objectNumber;
	VectorLine m_vectorLine;
	bool m_destroyed = false;
	
	public RefInt objectNumber {
		get {
			return m_objectNumber;
		}
	}
	
	public void Setup (VectorLine line) {
		VectorManager.VisibilitySetup (transform, line, out m_objectNumber);
		VectorManager.DrawArrayLine2 (m_objectNumber.i);
		
		m_vectorLine = line;
	}
	
	void OnDestroy () {
		// The guard makes removal and line destruction happen only once.
		if (m_destroyed)
			return;
		
		m_destroyed = true;
		VectorManager.VisibilityRemove (m_objectNumber.i);
		VectorLine.Destroy (ref m_vectorLine);
	}
}
