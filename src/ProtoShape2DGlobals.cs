/*
 * A ScriptableObject asset that only holds three Material references.
 */
using UnityEngine;

public class ProtoShape2DGlobals: ScriptableObject {
	public Material colorMaterialNoStencil;
	public Material colorMaterialStencilEqual;
	public Material colorMaterialStencilNotEqual;
}
