using UnityEngine;
using Vectrosity;

namespace Vectrosity {
/// <summary>
/// Value type: assigning it copies both points, so edits made to a copy never reach the original.
/// </summary>
public struct Vector3Pair {
/// Two Vector3 variables in a struct
public Vector3 p1;
public Vector3 p2;

public Vector3Pair (Vector3 point1, Vector3 point2) {
	p1 = point1;
	p2 = point2;
}
}
} // end namespace Vectrosity
