/*
 * Week of the month: 1 to 4, plus LastWeek as 5.
 */
namespace JalraNia.TaskScheduler.Enums
{
    public enum WeekOfTheMonth
    {
        FirstWeek = 1,
        SecondWeek = 2,
        ThirdWeek = 3,
        FourthWeek = 4,
        LastWeek = 5
    }
}
