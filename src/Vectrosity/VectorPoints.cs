/*
 * VectorLine variant whose four constructors take 2D or 3D points as arrays or lists and pass true
 * as the base constructor's first argument, along with name, material and width.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

namespace Vectrosity {
public class VectorPoints : VectorLine {
	public VectorPoints (string name, Vector2[] points, Material material, float width) : base (true, name, points, material, width) {}
	public VectorPoints (string name, List<Vector2> points, Material material, float width) : base (true, name, points, material, width) {}
	public VectorPoints (string name, Vector3[] points, Material material, float width) : base (true, name, points, material, width) {}
	public VectorPoints (string name, List<Vector3> points, Material material, float width) : base (true, name, points, material, width) {}
}
} // end namespace Vectrosity
