/// <summary>
/// Kind of a result row: a plain number, or seconds shown as mm:ss.
/// </summary>
public enum ResultInfoDetailType
{
    NumberInfo,
    TimeSeperateInfo
}
