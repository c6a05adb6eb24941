/*
 * Describes a form-submit action with a target URL, field options, submit method and format, plus
 * a field list and export to a stream.
 */
namespace SX_PDF_LIB_NET;

public interface IActionSubmitForm : IAction
{
    string URL { get; set; }
    PDF_FDF_OPTIONS Flags { get; set; }
    PDF_SUBMIT_METHOD SumbitMethod { get; set; }
    PDF_SUBMIT_FORMAT SubmitFormat { get; set; }

    IFieldsList GetList();
    void Export(System.IO.Stream pStream);
}
