namespace Utils.HotTesting
{
    /// <summary>
    /// Basic is 0, so an unassigned TestSeverity means Basic.
    /// </summary>
    public enum TestSeverity
    {
        /// <summary>
        /// Standardni testy, pokryvaji zakladni funkcionalitu neni v zasade co by se mohlo
        /// polomit a neni prilis cusovatelne
        /// </summary>
        Basic,

        /// <summary>
        /// Testy v nure, zde budou testy, ktere se mohly stat v habitualni praci v aplikaci spojenymi
        /// s cyklickymi uzavry, vlakny a vlaknovymi manipulacemi, metodami rekurzivnimi apod.
        /// </summary>
        Nightly
    }
}
