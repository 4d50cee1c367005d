namespace OBTAVEX
{
    /// <summary>
    /// Kind of callback passed to RegisterCallBack; its values are the native library's, and nothing here registers one.
    /// </summary>
    public enum ECallBackTypes
    {
    }
}
