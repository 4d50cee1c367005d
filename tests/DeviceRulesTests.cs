/*
 * Checks how device records are built from a Wi-Fi hello message or from USB vendor and product
 * IDs, and how long a record stays valid.
 */
using System;
using MelbeTro.DataMode;
using Xunit;

namespace Valrevio.Tests
{
    public class DeviceRulesTests
    {
        const string HelloContent = "{\"battery\":\"76\",\"serial\":\"SN0042\",\"device\":\"vr\"}";

        [Fact]
        public void HelloContentGivesTheWifiDevice()
        {
            // The hello JSON supplies the serial, so the ID is "Wifi:" plus the serial and the
            // display name ends in "#" plus the serial; the ":9944" port is dropped from the IP
            // string.
            var device = new DeviceItemInfo(new WifiDeviceInfo(HelloContent, "127.0.0.1:9944", 60, true));
            Assert.Equal(EDevType.eWifiDevice, device.Type);
            Assert.Equal("Wifi:SN0042", device.GetDevID());
            Assert.Equal("小米VR一体机#SN0042", device.StrShowName);
            Assert.Equal("127.0.0.1", ((WifiDeviceInfo)device.TheDevObj).GetIPString());
        }

        [Fact]
        public void RequestWithPlainNameAndNoPortMatchesNoDevice()
        {
            var request = new WifiDeviceInfo("P", "127.0.0.1", 12, true);
            Assert.NotEqual("Wifi:SN0042", request.GetDevID());
            Assert.Equal("127.0.0.1", request.GetIPString());
        }

        [Fact]
        public void UsbIdsNameTheVr2AndNothingElse()
        {
            // Only vendor 0x108e with product 0x12F1 gets a model name; changing the vendor to
            // 0x108f gives the unknown-device label and a different ID.
            var vr2 = new UsbDeviceInfo(0x108e, 0x12F1);
            Assert.Equal("华为VR2", vr2.GetDevItemName());
            Assert.Equal(EDevType.eUSBDevice, vr2.GetDevType());
            Assert.Equal("未知设备", new UsbDeviceInfo(0x108f, 0x12F1).GetDevItemName());
            Assert.NotEqual(vr2.GetDevID(), new UsbDeviceInfo(0x108f, 0x12F1).GetDevID());
        }

        [Fact]
        public void EntryIsValidUpTo2100MillisecondsAfterItsStamp()
        {
            var device = new DeviceItemInfo(new UsbDeviceInfo(0x108e, 0x12F1));
            long stamp = device.TimeStampTicks;
            // The limit is inclusive: 2100 ms is 21,000,000 ticks and passes, while one more
            // millisecond fails.
            Assert.True(device.IsTimeValid(stamp + TimeSpan.FromMilliseconds(2100).Ticks));
            Assert.False(device.IsTimeValid(stamp + TimeSpan.FromMilliseconds(2101).Ticks));
        }
    }
}
