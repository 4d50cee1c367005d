namespace MelbeTro.CoreFiles
{
    /// <summary>
    /// Result of EnvDetection.Detection; ENoError when the PC can run the headset.
    /// </summary>
    public enum EEnvErrorType
    {
        ENoError,
        ENotWin10,
        EGraphicsCardNotSuport,
        EGraphicsCardDriverNeedUpdate,
        ESteamVrNotInstall,
    }
}
