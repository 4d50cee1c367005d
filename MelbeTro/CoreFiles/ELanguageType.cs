namespace MelbeTro.CoreFiles
{
    /// <summary>
    /// ToString() is sent to the server and compared with a message's language.
    /// </summary>
    public enum ELanguageType
    {
        zh_CN,
        en_US,
        ja_JP,
    }
}
