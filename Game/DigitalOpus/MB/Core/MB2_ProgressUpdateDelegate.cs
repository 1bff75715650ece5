namespace DigitalOpus.MB.Core
{
    /// <summary>
    /// Delegate for receiving progress updates from MB2_MeshBaker and MB2_TextureBaker.
    /// </summary>
    /// <param name="msg">A progress message</param>
    /// <param name="progress">A number between 0f and 1f where 1f indicates the process has completed.</param>
    public delegate void ProgressUpdateDelegate(string msg, float progress);
}
