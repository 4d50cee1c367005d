/*
 * Describes a headset found over Wi-Fi. Its name argument is parsed as JSON into PhoneNameStruct,
 * and the serial from it forms the id and the list name. Only the four-argument constructor fills
 * the IP, refresh rate and version flag; the one-argument form leaves them empty, 0 and true.
 */
using Newtonsoft.Json;
using System;

namespace MelbeTro.DataMode
{
    public class WifiDeviceInfo : IDeviceBase
    {
        public string StrPhoneIP { get; set; }
        public int RefreshRate { get; set; }
        public bool VersionOk { get; set; }
        public PhoneNameStruct PNS;
        public WifiDeviceInfo(string _phoneName)
        {
            this.StrPhoneIP = "";
            this.RefreshRate = 0;
            this.VersionOk = true;
            try
            {
                // On a parse error the exception is swallowed and PNS keeps its default null.
                this.PNS = JsonConvert.DeserializeObject<PhoneNameStruct>(_phoneName);
            }
            catch (Exception e)
            {
            }
        }
        public WifiDeviceInfo(string _phoneName, string _phoneIP, int _refreshRate, bool _versionOK)
        {
            this.StrPhoneIP = _phoneIP;
            this.RefreshRate = _refreshRate;
            this.VersionOk = _versionOK;
            try
            {
                this.PNS = JsonConvert.DeserializeObject<PhoneNameStruct>(_phoneName);
            }
            catch (Exception e)
            {
                // A name that is no JSON gives a device without serial, which matches no listed one.
                this.PNS = new PhoneNameStruct();
            }
        }
        public string GetIPString()
        {
            if (!string.IsNullOrEmpty(this.StrPhoneIP))
            {
                int pos = this.StrPhoneIP.IndexOf(":");
                // Cuts off any port after the first colon, e.g. host:5555 gives host; a value with
                // no colon is returned whole.
                return pos < 0 ? this.StrPhoneIP : this.StrPhoneIP.Substring(0, pos);
            }
            return "";
        }
        public EDevType GetDevType()
        {
            return EDevType.eWifiDevice;
        }
        public string GetDevID()
        {
            // A PhoneNameStruct with no serial gives just the prefix Wifi:.
            return "Wifi:" + this.PNS.serial;
        }
        public string GetDevItemName()
        {
            return "小米VR一体机#" + this.PNS.serial;
        }
    }
}
