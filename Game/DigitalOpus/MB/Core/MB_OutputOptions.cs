namespace DigitalOpus.MB.Core
{
    /// <summary>
    /// Where to put baked assets.
    /// </summary>
    public enum MB_OutputOptions
    {
        /// <summary>
        /// bakeIntoPrefab is 0 here but 2 in MB2_OutputOptions, so values do not carry between the
        /// two.
        /// </summary>
        bakeIntoPrefab,
        bakeMeshsInPlace,
        bakeTextureAtlasesOnly,
        bakeIntoSceneObject,
    }
}
