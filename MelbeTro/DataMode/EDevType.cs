namespace MelbeTro.DataMode
{
    /// <summary>
    /// How a headset is reached: over Wi-Fi (streaming driver) or USB.
    /// </summary>
    public enum EDevType
    {
        eWifiDevice,
        eUSBDevice,
    }
}
