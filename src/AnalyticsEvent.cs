using UnityEngine;

/// <summary>
/// Counts analytics events. The analytics service is absent, so each event's count is kept in
/// PlayerPrefs and the formatted count is logged.
/// </summary>
public static class AnalyticsEvent
{
    const string countPrefix = "AnalyticsEventCount_";

    /// <summary>
    /// Logs the event "key format", e.g. ("shop", "tap times {0}") logs "shop tap times 3" on the
    /// third tap.
    /// </summary>
    public static void LogEventCount(string key, string format)
    {
        LogEventCount(key + " " + format);
    }

    /// <summary>
    /// textWithFormat names the event; {0} in it is replaced by how many times it has been logged,
    /// this time included.
    /// </summary>
    public static void LogEventCount(string textWithFormat)
    {
        int count = PlayerPrefs.GetInt(countPrefix + textWithFormat, 0) + 1;
        PlayerPrefs.SetInt(countPrefix + textWithFormat, count);
        Debug.Log("AnalyticsEvent: " + string.Format(textWithFormat, count));
    }

    public static string GetFullAnalyticsKeyName(string menuName, string itemName)
    {
        return menuName + " " + itemName;
    }
}
