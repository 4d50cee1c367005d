// Stand-in for the HidLibrary package: one HID device found by HidDevices.Enumerate.
namespace HidLibrary
{
    public class HidDevice
    {
        public HidDeviceAttributes Attributes { get; }

        public HidDevice(HidDeviceAttributes attributes)
        {
            Attributes = attributes;
        }
    }
}
