namespace torneTec.PlatformManagement.FeatureProvider
{
    /// <summary>
    /// Specifies if a system menu node will be shown for a hierarchical menu entry.
    /// </summary>
    public enum MenuItemVisibleAttribute
    {
        miaNone
    }
}
