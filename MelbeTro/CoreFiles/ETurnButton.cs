namespace MelbeTro.CoreFiles
{
    /// <summary>
    /// The controller button that turns the player around.
    /// </summary>
    public enum ETurnButton
    {
        eBtnMenu,
        eBtnGrip,
        eBtnTotch,
    }
}
