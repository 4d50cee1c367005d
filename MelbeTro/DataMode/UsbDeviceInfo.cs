/*
 * Describes a USB device by product and vendor id. One fixed id pair gets its own display name,
 * and every other pair gets a generic one.
 */
namespace MelbeTro.DataMode
{
    public class UsbDeviceInfo : IDeviceBase
    {
        public int PID;
        public int VID;
        string StrShowName;
        public UsbDeviceInfo(int pid,int vid)
        {
            this.PID = pid;
            this.VID = vid;
            InitShowName();
        }
        private void InitShowName()
        {
            //目前通过VR2唤醒且显示的是VR2设备
            if (this.PID==0x108e && this.VID==0x12F1)
            {
                StrShowName = "华为VR2";
            }
            else
            {
                StrShowName = "未知设备";
            }
        }
        public string GetDevID()
        {
            // The ids are appended as decimal numbers with no separator, e.g. PID 0x108e and VID
            // 0x12F1 give USB:42384849.
            return "USB:" + this.PID+this.VID;
        }
        public EDevType GetDevType()
        {
            return EDevType.eUSBDevice;
        }
        public string GetDevItemName()
        {
            return this.StrShowName;
        }
    }
}
