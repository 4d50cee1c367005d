/*
 * Holds the phone details that WifiDeviceInfo parses from a JSON name string; only serial is read
 * there, for the id and display name.
 */
namespace MelbeTro.DataMode
{
    public class PhoneNameStruct
    {
        public string battery { get; set; }
        public string serial { get; set; }
        public string device { get; set; }
        public PhoneNameStruct()
        {
        }
    }
}
