/*
 * Stamp entry: a settable appearance type and name.
 */
using System;

namespace SX_PDF_LIB_NET
{
    public interface IStamp
    {
        PDF_STAMP_TYPE AppearanceType { get; set; }
        String Name { get; set; }
    }
}
