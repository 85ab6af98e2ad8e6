// Stand-in for Vectrosity: a registry of lines; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity {
	public enum EndCap { None, Front, Back, Both, Mirror }

	public class RefInt {
		public int i;
		public RefInt(int value) { i = value; }
	}

	public class VectorLine {
		public string name;
		public bool usePoints;
		public List<Vector2> points2;
		public List<Vector3> points3;
		public Material material;
		public float lineWidth;
		public bool drawn;

		public VectorLine(bool usePoints, string name, Vector2[] points, Material material, float width) : this(usePoints, name, new List<Vector2>(points), null, material, width) {}
		public VectorLine(bool usePoints, string name, List<Vector2> points, Material material, float width) : this(usePoints, name, points, null, material, width) {}
		public VectorLine(bool usePoints, string name, Vector3[] points, Material material, float width) : this(usePoints, name, null, new List<Vector3>(points), material, width) {}
		public VectorLine(bool usePoints, string name, List<Vector3> points, Material material, float width) : this(usePoints, name, null, points, material, width) {}

		VectorLine(bool usePoints, string name, List<Vector2> p2, List<Vector3> p3, Material material, float width) {
			this.usePoints = usePoints;
			this.name = name;
			points2 = p2;
			points3 = p3;
			this.material = material;
			lineWidth = width;
		}

		/// <summary>
		/// Only removes the line from VectorManager. Vectrosity's Destroy also destroys the line's
		/// mesh and object.
		/// </summary>
		public static void Destroy(ref VectorLine line) {
			VectorManager.Unregister(line);
			line = null;
		}
	}

	public static class VectorManager {
		static readonly Dictionary<int, VectorLine> lines = new Dictionary<int, VectorLine>();
		static int next;

		static VectorManager() {
			Engine.Resetting += () => { lines.Clear(); next = 0; };
		}

		// The registered lines, in no set order.
		public static List<VectorLine> Lines { get { return new List<VectorLine>(lines.Values); } }

		public static void VisibilitySetup(Transform thisTransform, VectorLine line, out RefInt objectNumber) {
			objectNumber = new RefInt(next++);
			lines[objectNumber.i] = line;
		}

		public static void DrawArrayLine2(int i) {
			VectorLine line;
			if (lines.TryGetValue(i, out line)) line.drawn = true;
		}

		public static void VisibilityRemove(int i) {
			lines.Remove(i);
		}

		internal static void Unregister(VectorLine line) {
			foreach (KeyValuePair<int, VectorLine> e in new List<KeyValuePair<int, VectorLine>>(lines))
				if (e.Value == line) VisibilityRemove(e.Key);
		}
	}
}
