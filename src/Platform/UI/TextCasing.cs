namespace LorreVia.Platform.UI
{
    /// <summary>
    /// Serialized field type of CloudImageLoader._Casing, set in the inspector.
    /// </summary>
    public enum TextCasing
    {
        None,
        UpperCase,
        LowerCase,
        TitleCase
    }
}
