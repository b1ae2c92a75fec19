/*
 * Contract for reporting error and information messages and locating its log file. Unlike most
 * managers here, it connects to the configuration manager, not the tool infrastructure. Each
 * HandleInfo overload names the source file and method, then takes either a message string or an
 * Exception, with optional help text.
 */
namespace ToolFramework
{
    public interface IExceptionMgr : IMgr, ILocalizable, IHandler
    {
        #region Methods

        void Connect(IConfigMgr objIConfigManager);

        void HandleInfo(
            string strFileName,
            string strMethodName,
            string strMessage,
            enmExceptionType eExceptionType,
            string strHelp);

        /// <summary>
        /// Overload without a help text.
        /// </summary>
        void HandleInfo(
            string strFileName,
            string strMethodName,
            string strMessage,
            enmExceptionType eExceptionType);

        /// <summary>
        /// Overload that logs an exception object, without a help text.
        /// </summary>
        void HandleInfo(string strFileName, string strMethodName, System.Exception ex, enmExceptionType eExceptionType);

        /// <summary>
        /// The extra type string comes after the help text, so a caller using this overload must
        /// also pass help text.
        /// </summary>
        void HandleInfo(
            string strFileName,
            string strMethodName,
            string strMessage,
            enmExceptionType eExceptionType,
            string strHelp,
            string type);

        void HandleInfo(string strFileName, string strMethodName, System.Exception ex, enmExceptionType eExceptionType, string strHelp);
        string GetLogFilePath();
        bool IsLogUsedByAnotherInstance();
        #endregion
    }
}
