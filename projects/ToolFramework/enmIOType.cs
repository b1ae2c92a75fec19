namespace ToolFramework
{
    /// <summary>
    /// Kind of a block connector (input, output, ...) and its drawing style.
    /// </summary>
    public enum enmIOType
    {
        Undefined,
        I,
        O,
        Bidirect,
        BidirectOut,
        Gnd,
        Internal,
        InternalOut,
        Jumper,
        JumperOut,
        Power,
        clientedge,
        lollipopxor,
        negateclientedge,
        operationaledge,
        operationalnegate,
        operationalnegateedge,
        rolenegate,
        rolexor
    }
}
