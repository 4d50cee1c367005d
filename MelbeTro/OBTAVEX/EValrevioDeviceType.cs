namespace OBTAVEX
{
    /// <summary>
    /// Tracked device, as the native Valrevio_Device library numbers it.
    /// </summary>
    public enum EValrevioDeviceType
    {
        eHmd,
        eLeftController,
        eRightController,
        eBaseStation,
        eUnknownDevice,
    }
}
