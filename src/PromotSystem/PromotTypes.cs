namespace PromotSystem
{
    public enum PromotPlatformType
    {
        Android,
        IOS
    }

    /// <summary>
    /// Kinds of resource a promoted game may have; the value is its column after bundle and title
    /// in the promotion list file.
    /// </summary>
    public enum PromotResourceType
    {
        Icon,
        Banner,
        Video
    }
}
