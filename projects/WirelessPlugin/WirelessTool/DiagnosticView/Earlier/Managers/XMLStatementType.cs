namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    /// <summary>
    /// The type of statement represented by the parsed XML.
    /// </summary>
    public enum XMLStatementType
    {
        /// <summary>
        /// Statement forms: direct or range, with or without a variable definition; LOOP is
        /// separate, and NONE marks an unrecognised statement.
        /// </summary>
        DIRECT_WITHOUT_VAR_DEFN,
        DIRECT_WITH_VAR_DEFN,
        RANGE_WITHOUT_VAR_DEFN_WITH_ENUMS_DEFINED,
        RANGE_WITH_VAR_DEFN_WITH_ENUMS_DEFINED,
        RANGE_WITHOUT_VAR_DEFN_WITHOUT_ENUMS_DEFINED,
        LOOP,
        NONE
    }
}
