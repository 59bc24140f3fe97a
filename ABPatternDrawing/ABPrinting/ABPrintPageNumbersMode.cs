/*
 * Corner where page numbers are printed, or None for no numbering.
 */
namespace ABPrinting
{
    public enum ABPrintPageNumbersMode
    {

        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        None

    }

}
