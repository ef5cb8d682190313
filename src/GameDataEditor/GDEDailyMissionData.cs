namespace GameDataEditor
{
    /// <summary>
    /// A daily mission: the same fields as an achievement mission, in its own schema.
    /// </summary>
    [System.Serializable]
    public class GDEDailyMissionData : GDEMissionData
    {
    }
}
