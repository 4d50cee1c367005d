/*
 * Holds one device's display details, built from a name string that may be a JSON object with
 * battery and serial fields or a plain name. The constructor fills every property, and GetIPString
 * returns the address part of the stored address.
 */
using System;

namespace MelbeTro.DataMode
{
    public class PhoneInfo
    {
        public PhoneInfo(string _phoneName, string _phoneIP, int _refreshRate, bool _versionOK)
        {
            try
            {
                // Any failure here goes to the catch, including bad JSON or a non-numeric battery.
                // That resets the serial to "0", the battery to 80 and the name to the raw input,
                // even if the serial was already set.
                var ret = Newtonsoft.Json.JsonConvert.DeserializeObject<PhoneNameStruct>(_phoneName);
                this.Battery = int.Parse(ret.battery);
                this.StrPhoneSerialNo = ret.serial;
                this.StrPhoneName = "星河VR一体机#" + ret.serial;
            }
            catch (Exception)
            {
                this.StrPhoneSerialNo = "0";
                this.Battery = 80;
                this.StrPhoneName = _phoneName;
            }
            this.StrPhoneIP = _phoneIP;
            this.RefreshRate = _refreshRate;
            this.VersionOk = _versionOK;
            // Starts false whatever the inputs.
            this.BConnected = false;
        }
        public string GetIPString()
        {
            if (!string.IsNullOrEmpty(StrPhoneIP))
            {
                int x = StrPhoneIP.IndexOf(":");
                if (x < 0)
                {
                    return StrPhoneIP;
                }
                return StrPhoneIP.Substring(0, x);
            }
            return "";
        }
        public string StrPhoneName { get; set;}
        public string StrPhoneSerialNo { get; set;}
        public string StrPhoneIP { get; set; }
        public int RefreshRate { get; set; }
        public bool VersionOk { get; set; }
        public int Battery { get; set; }
        public bool BConnected { get; set; }

        public class PhoneNameStruct
        {
            public string battery;
            public string serial;
            /// <summary>
            /// Parsed but not read by this class.
            /// </summary>
            public string device;
        }
    }
}
