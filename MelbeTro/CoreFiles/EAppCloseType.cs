namespace MelbeTro.CoreFiles
{
    /// <summary>
    /// What the main window's close button does: hide to the tray or exit.
    /// </summary>
    public enum EAppCloseType
    {
        eMinSize,
        eCloseInstance,
    }
}
