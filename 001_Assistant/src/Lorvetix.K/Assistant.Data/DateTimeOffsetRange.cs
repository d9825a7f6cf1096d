/*
 * Mutable date-time range with an optional format string used only by ToString; ranges order by
 * From and then To, and equality follows that ordering.
 */
namespace Assistant.Data;

public class DateTimeOffsetRange : IEquatable<DateTimeOffsetRange>, IComparable<DateTimeOffsetRange>
{
    private readonly string _dateTimeFormat;

    public DateTimeOffsetRange(DateTimeOffset from, DateTimeOffset to, string dateTimeFormat = null)
    {
        From = from;
        To = to;

        _dateTimeFormat = dateTimeFormat;
    }

    #region Properties

    public DateTimeOffset From { get; private set; }

    public DateTimeOffset To { get; private set; }

    public TimeSpan Duration => To - From;

    public bool IsEmpty => Duration == TimeSpan.Zero;

    public bool AreDatesFromAndToEqual => From.Date == To.Date;

    public bool AreIntervalsEqual => From == To;

    #endregion

    #region Overriden Methods

    /// <summary>
    /// Prints only From when both ends are equal, otherwise "From - To", using the stored format
    /// when one was given.
    /// </summary>
    public override string ToString()
    {
        return AreIntervalsEqual
            ? _dateTimeFormat != null ? From.ToString(_dateTimeFormat) : From.ToString()
            : _dateTimeFormat != null
                ? From.ToString(_dateTimeFormat) + @" - " + To.ToString(_dateTimeFormat)
                : From + @" - " + To;
    }

    #endregion

    #region Methods

    /// <summary>
    /// The DateTime converts implicitly to DateTimeOffset, so the resulting offset follows the
    /// value's Kind.
    /// </summary>
    public void SetFrom(DateTime fromValue)
    {
        From = fromValue;
    }

    public void SetTo(DateTime toValue)
    {
        To = toValue;
    }

    /// <summary>
    /// A null other sorts after this range (-1). Otherwise the earlier From comes first, and an
    /// equal From falls back to To: 9:00-10:00 against 9:00-11:00 gives -1.
    /// </summary>
    public int CompareTo(DateTimeOffsetRange other)
    {
        if (other is null)
            return -1;

        if (From == other.From && To == other.To)
            return 0;

        return From == other.From
            ? To < other.To ? -1 : 1
            : From < other.From
                ? -1
                : 1;
    }

    public bool Equals(DateTimeOffsetRange other)
    {
        return CompareTo(other) == 0;
    }

    public DateTimeOffsetRange DeepCopy()
    {
        return new DateTimeOffsetRange(From, To, _dateTimeFormat);
    }

    #endregion
}
