namespace DigitalOpus.MB.Core
{
    /// <summary>
    /// Whether to generate a UV2 set with a new layout.
    /// </summary>
    public enum MB2_LightmapOptions
    {
        /// <summary>
        /// Stored as integers, so reordering changes saved settings.
        /// </summary>
        preserve_current_lightmapping,
        ignore_UV2,
        copy_UV2_unchanged,
        generate_new_UV2_layout
    }
}
