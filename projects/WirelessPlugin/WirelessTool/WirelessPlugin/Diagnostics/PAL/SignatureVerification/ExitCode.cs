namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.SignatureVerification
{
    /// <summary>
    /// Exit code signifies the result of the signature verification.
    /// </summary>
    public enum ExitCode
    {
        /// <summary>
        /// Verification Success
        /// </summary>
        VerificationSuccess = 0,

        /// <summary>
        /// Verification Failed
        /// </summary>
        VerificationFailed = 1,

        /// <summary>
        /// Failed to open or read the file.
        /// </summary>
        FailedToOpenOrReadFile = 2,

        /// <summary>
        /// Unknown Error
        /// </summary>
        UnknownError = 1000
    }
}
