// Stand-in for the Reporter log viewer: draws nothing, counts its draws.
using UnityEngine;

public class Reporter : MonoBehaviour {
	public int drawCount;

	public void OnGUIDraw() {
		drawCount++;
	}
}
