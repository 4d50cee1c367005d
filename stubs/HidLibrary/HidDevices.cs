// Stand-in for the HidLibrary package (not served by any registry): lists this machine's HID devices
// of one vendor where it can read them (/sys/bus/hid/devices on Linux), none elsewhere.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace HidLibrary
{
    public class HidDevices
    {
        const string SysHidDir = "/sys/bus/hid/devices";

        public static IEnumerable<HidDevice> Enumerate(int vendorId)
        {
            List<HidDevice> devices = new List<HidDevice>();
            if (!Directory.Exists(SysHidDir))
            {
                return devices;
            }
            // Each entry is named BUS:VID:PID.INSTANCE, the IDs in hexadecimal, e.g. 0003:12F1:108E.0001.
            foreach (string entry in Directory.GetDirectories(SysHidDir))
            {
                string[] parts = Path.GetFileName(entry).Split(':', '.');
                if (parts.Length < 3
                    || !int.TryParse(parts[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int vid)
                    || !int.TryParse(parts[2], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int pid))
                {
                    continue;
                }
                if (vid == vendorId)
                {
                    devices.Add(new HidDevice(new HidDeviceAttributes(vid, pid)));
                }
            }
            return devices;
        }
    }
}
