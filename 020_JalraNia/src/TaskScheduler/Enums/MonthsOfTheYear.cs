/*
 * Months as single bits, January = 1 up to December = 2048, so they combine by OR; All = 4095
 * covers all twelve.
 */
namespace JalraNia.TaskScheduler.Enums
{
    public enum MonthsOfTheYear
    {
        January = 1,
        February = 2,
        March = 4,
        April = 8,
        May = 16,
        June = 32,
        July = 64,
        August = 128,
        September = 256,
        October = 512,
        November = 1024,
        December = 2048,
        All = 4095
    }
}
