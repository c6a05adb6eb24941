/*
 * Declares four empty interfaces that name the text markup annotation kinds.
 */
namespace SX_PDF_LIB_NET;

public interface IHighlight : ITextMarkupAnnotation
{
}

public interface IUnderline : ITextMarkupAnnotation
{
}

public interface ISquiggly : ITextMarkupAnnotation
{
}

public interface IStrikeOut : ITextMarkupAnnotation
{
}
