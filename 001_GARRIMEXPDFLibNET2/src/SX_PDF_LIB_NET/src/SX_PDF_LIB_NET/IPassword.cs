/*
 * Callback contract whose single method supplies a password string when asked.
 */
using System;

namespace SX_PDF_LIB_NET
{
    public interface IPassword
    {
        String PasswordRequest();
    }
}
