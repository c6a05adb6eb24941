/*
 * Sound entry with a name, rate, icon type and file path; raw data goes through a caller-supplied
 * Stream.
 */
using System;

namespace SX_PDF_LIB_NET
{
    public interface ISound
    {
        void GetData(System.IO.Stream pData);
        void SetData(System.IO.Stream pData);
        String FilePath { get; set; }
        Double Rate { get; set; }
        String Name { get; set; }
        PDF_SOUND_TYPE IconType { get; set; }
    }
}
