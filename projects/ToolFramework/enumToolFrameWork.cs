namespace ToolFramework
{
    /// <summary>
    /// Codes of the framework events the user manager raises (as ToolEventMgr numbers them); SaveChangesNo marks a close where the user declined to save (a code no event uses).
    /// </summary>
    public enum enumToolFrameWork
    {
        LogOnBegin = 138,
        LogOnCompleted = 181,
        ConfigureUsersAndRolesCompleted = 161,
        ChangePasswordCompleted = 155,
        CloseFile = 156,
        SaveChangesNo = 300
    }
}
