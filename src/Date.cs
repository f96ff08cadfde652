using System;

/// <summary>
/// A date as the inspector sets it.
/// </summary>
[Serializable]
public class Date
{
    public int year;
    public int month;
    public int day;
    public int hour;
    public int minute;
}
