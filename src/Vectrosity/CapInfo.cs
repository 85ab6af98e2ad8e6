/*
 * Plain holder for an end cap's type, material, texture, two ratios and offset, all set by the
 * constructor and publicly writable afterwards.
 */
using UnityEngine;
using Vectrosity;

namespace Vectrosity {
public class CapInfo {
	public EndCap capType;
	public Material material;
	public Texture2D texture;
	public float ratio1;
	public float ratio2;
	public float offset;

	public CapInfo (EndCap capType, Material material, Texture2D texture, float ratio1, float ratio2, float offset) {
		this.capType = capType;
		this.material = material;
		this.texture = texture;
		this.ratio1 = ratio1;
		this.ratio2 = ratio2;
		this.offset = offset;
	}
}
} // end namespace Vectrosity
