namespace User_Management_Screens
{
    /// <summary>
    /// Holds only a name and id, with no description.
    /// </summary>
    public struct CPvlgInfo
    {
        public stNameIdInfo m_stPriviligeID;            // Contains Privilege Name & Id
    }
}
