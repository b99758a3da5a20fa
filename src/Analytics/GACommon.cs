/*
 * Integer-backed analytics enums: the outcome of recording an event, the user's gender, and the
 * logging level, from None at 0 up to All at 3.
 */
namespace Analytics
{
    public enum EventRecordStatus : int
    {
        Failed = 0, Recorded = 1, UniqueCountExceeded = 2, ParamsCountExceeded = 3, LogCountExceeded = 4,
        LoggingDelayed = 5
    }

    public enum UserGender : int
    {
        None, Male, Female
    }

    public enum LogLevel : int
    {
        None = 0, CriticalOnly = 1, Debug = 2, All = 3
    }
}
