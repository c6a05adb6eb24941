/*
 * Progress callback: Status receives a UInt64 completion value.
 */
using System;

namespace SX_PDF_LIB_NET
{
    public interface IProgress
    {
        void Status(UInt64 iComplete);
    }
}
