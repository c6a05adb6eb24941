/*
 * Gradient kinds for IGradient.Type and IRichEdit.CreateGradient, numbered 1 to 7, with no member
 * for zero.
 */
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public enum PDF_RE_GRADIENT_TYPE
	{
		TensorProductPatchMesh = 7,
		CoonsPatchMesh = 6,
		LatticeFormTriangleMesh = 5,
		FreeFormTriangleMesh = 4,
		Radial = 3,
		Linear = 2,
		Function = 1
	}
}
