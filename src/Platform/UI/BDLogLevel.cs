namespace LorreVia.Platform.UI
{
    /// <summary>
    /// Highest priority that BDUtils.Log prints
    /// </summary>
    public enum BDLogLevel
    {
        /// <summary>
        /// As the only member, its integer value is zero.
        /// </summary>
        APPDATA
    }
}
