/*
 * Base gradient contract exposing only its kind from PDF_RE_GRADIENT_TYPE.
 */
using System;
using SX_PDF_LIB_NET;

namespace SX_PDF_LIB_NET.RichEdit
{
	public interface IGradient : IBaseObject
	{
		PDF_RE_GRADIENT_TYPE Type { get; }
	}
}
