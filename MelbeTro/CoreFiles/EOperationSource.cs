namespace MelbeTro.CoreFiles
{
    /// <summary>
    /// An unset value defaults to eUserOperation, so it reads as a user change.
    /// </summary>
    public enum EOperationSource
    {
        eUserOperation,         // User operate the UIs
        eSettingFileOperation,  // Setting file was changed
    }
}
