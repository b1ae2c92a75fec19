namespace User_Management_Screens
{
    /// <summary>
    /// Unlike CPvlgInfo, this also carries a description and a byte array.
    /// </summary>
    public struct CPrvlgInfo
    {
        public stNameIdInfo stPrvlgNameID;              // contain Privilege ID & Name 
        public string strDescription;                   // Privilege Description
        public byte[] bytPrvlgUIDetails;                // reserved for future use
    }
}
