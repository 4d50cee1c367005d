namespace MelbeTro.DataMode
{
    /// <summary>
    /// A found headset, Wi-Fi or USB, as the device list shows it.
    /// </summary>
    public interface IDeviceBase
    {
        string GetDevID();
        EDevType GetDevType();
        string GetDevItemName();
    }
}
