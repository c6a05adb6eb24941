/*
 * Named tag object that also exposes a read-only covering tag.
 */
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface ITag : IBaseObject
	{
		string Name { get; set; }

		ITag CoveringTag { get; }
	}
}
