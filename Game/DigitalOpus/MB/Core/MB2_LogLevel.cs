namespace DigitalOpus.MB.Core
{
    /// <summary>
    /// Different levels of logging.
    /// </summary>
    public enum MB2_LogLevel
    {   /// <summary>
        /// Suppresses all logging. Errors will fail silently.
        /// </summary>
        none,
        /// <summary>
        /// Only show log errors. Will show error messages but not warnings.
        /// </summary>
        error,
        /// <summary>
        /// Shows errors and warnings.
        /// </summary>
        warn,
        /// <summary>
        /// Log to the console information about every step.
        /// </summary>
        info,
        /// <summary>
        /// debug and trace come after info, with values 4 and 5.
        /// </summary>
        debug,
        trace
    }
}
