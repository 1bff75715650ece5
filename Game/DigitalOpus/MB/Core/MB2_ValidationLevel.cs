namespace DigitalOpus.MB.Core
{
    /// <summary>
    /// Determines how much error checking will be done when baking. Usually it is desirable to do validation
    /// but it can be turned off. Running the validation will __not__ alter your objects in any way, it just does
    /// a number of checks on the objects before doing the combine. The validation will take a small amount of time.
    /// </summary>
    public enum MB2_ValidationLevel
    {
        /// <summary>
        /// Turns off the validation step. Validation will alert you to common setup problems like mesh has read/write
        /// access disabled or a combining a skinned mesh that needs to specify a root bone with other meshes on
        /// no root bone.
        /// </summary>
        none,
        /// <summary>
        /// Fastest validation but will not detect many common setup problems. Good if you always set up things up the
        /// same way.
        /// </summary>
        quick,
        /// <summary>
        /// Performs all the validation and gives you the best checking. But this setting will take much longer to run.
        /// </summary>
        robust
    }
}
