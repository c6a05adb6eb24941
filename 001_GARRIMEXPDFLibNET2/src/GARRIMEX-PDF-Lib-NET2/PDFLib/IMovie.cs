/*
 * A movie item with a settable file path; GetData and SetData exchange its data through a Stream
 * the caller supplies.
 */
namespace SX_PDF_LIB_NET
{
    public interface IMovie
    {
        string FilePath { get; set; }

        void GetData(System.IO.Stream pData);
        void SetData(System.IO.Stream pData);
    }
}
