namespace DigitalOpus.MB.Core
{
    /// <summary>
    /// Where to put baked assets.
    /// </summary>
    public enum MB2_OutputOptions
    {
        /// <summary>
        /// Stored as integers, so reordering changes saved settings.
        /// </summary>
        bakeIntoSceneObject,
        bakeMeshAssetsInPlace,
        bakeIntoPrefab,      
    }
}
