/*
 * Selects which parts of a pattern get printed, individually or all.
 */
namespace ABPrinting
{
    public enum ABPatternPrintMode
    {

        Pattern,
        Legend,
        TitlePage,
        All

    }

}
