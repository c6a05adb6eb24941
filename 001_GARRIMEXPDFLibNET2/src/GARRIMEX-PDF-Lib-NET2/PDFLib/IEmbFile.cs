/*
 * Embedded file with a read-only time and size, a settable name, and data exchanged through a
 * stream.
 */
using System;
namespace SX_PDF_LIB_NET;

public interface IEmbFile
{
    DateTime Time { get; }
    ulong Size { get; }
    string Name {set;get;}

    void GetData(System.IO.Stream pData);
    void SetData(System.IO.Stream pData);
}
