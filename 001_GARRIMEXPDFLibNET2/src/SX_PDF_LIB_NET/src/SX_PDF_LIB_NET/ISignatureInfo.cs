/*
 * Signature details: the name, status, signing time and certificate status are read-only, while
 * the reason, location, contact info, sign type and a raw certificate context pointer are
 * settable.
 */
using System;
using SX_PDF_LIB_NET.Native;

namespace SX_PDF_LIB_NET
{
    public interface ISignatureInfo
    {
        String Name { get; }
        String Reason { get; set; }
        String Location { get; set; }
        String ContactInfo { get; set; }
        PDF_SIGN_STATUS Status { get; }
        DateTime SigningTime { get; }
        PDF_CERT_STATUS CertStatus { get; }
        IntPtr CertContext { get; set; }
        PDF_SIGN_TYPE SignType { get; set; }
    }
}
