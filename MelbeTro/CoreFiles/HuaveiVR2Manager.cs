/*
 * While started, polls HID devices once a second on a System.Timers.Timer and raises TheConncet
 * with a new DeviceItemInfo for each device that matches a fixed vendor and product id.
 * BeginSearch and Stop only start and stop the timer. The event fires again on every tick for as
 * long as the device stays attached, on a pool thread rather than the UI thread.
 */
using MelbeTro.DataMode;
using System;
using System.Security.Cryptography;
using System.Timers;

namespace MelbeTro.CoreFiles
{
    class HuaveiVR2Manager
    {
        public delegate void OnDeviceConnect(DeviceItemInfo devinfo);
        public event OnDeviceConnect TheConncet;

        System.Timers.Timer MTimer = new System.Timers.Timer();
        public HuaveiVR2Manager()
        {
            this.MTimer.Interval = 1000;
            this.MTimer.Elapsed += new System.Timers.ElapsedEventHandler(WorkFind);
        }
        public void BeginSearch()
        {
            this.MTimer.Start();
        }
        public void Stop()
        {
            this.MTimer.Stop();
        }
        private void WorkFind(object sender, System.EventArgs e)
        {
            //Vir2 ID
            int pid = 0x108e;
            int vid = 0x12F1;
            // Enumerate filters by vendor id only, so the product id is checked inside the loop.
            var devices = HidLibrary.HidDevices.Enumerate(vid);
            foreach (var device in devices)     
            {
                if (device.Attributes.ProductId == pid)
                {
                    var item = new DeviceItemInfo(new UsbDeviceInfo(device.Attributes.ProductId, device.Attributes.VendorId));
                    TheConncet(item);
                }
            }
        }
    }
}
