namespace ValrevioDefines
{
    /// <summary>
    /// The main page's connection state. eUninitialize must stay the default value: OnPageLoaded runs the environment check only while the status still holds it.
    /// </summary>
    public enum EServerStatus
    {
        eUninitialize,
        eStoped,
        eStartingSteamVR,
        eStarted,
        eConnected,
    }
}
