/*
 * Screen entry with a title, file path and media type; raw data goes through a caller-supplied
 * Stream.
 */
using System;

namespace SX_PDF_LIB_NET
{
    public interface IScreen
    {
        String Title { get; set; }
        String FilePath { get; set; }
        String MediaType { get; set; }
        void GetData(System.IO.Stream pData);
        void SetData(System.IO.Stream pData);
    }
}
