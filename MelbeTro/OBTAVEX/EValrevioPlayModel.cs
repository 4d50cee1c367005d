namespace OBTAVEX
{
    /// <summary>
    /// Play mode passed to setPlayMode; its values are the native library's, and nothing here sets one.
    /// </summary>
    public enum EValrevioPlayModel
    {
    }
}
