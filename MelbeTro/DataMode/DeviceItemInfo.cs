/*
 * Wraps an IDeviceBase for a device list. It copies the device's type and name at construction and
 * stamps the creation time, so IsTimeValid can detect stale entries.
 */
using System;

namespace MelbeTro.DataMode
{
    public class DeviceItemInfo
    {
        //USB或wifi
        public EDevType Type { get; set; }
        //展示的预览名字，给列表用的
        public string StrShowName { get; set; }
        //是否连接
        public bool BShowConnected { get; set; }
        //是否显示断开连接的UI
        public bool BShowDisConnected { get; set; }
        //时间戳用于记录修改的时间，单位为Tick，用于判断超时用的
        public long TimeStampTicks { get; set; }
        //保存真正的值
        public IDeviceBase TheDevObj;
        public DeviceItemInfo(IDeviceBase devBase)
        {
            TheDevObj = devBase;
            this.Type = devBase.GetDevType();
            this.StrShowName = devBase.GetDevItemName();
            // The stamp is only set here, but callers can refresh it through the public setter to
            // restart the timeout.
            this.TimeStampTicks = DateTime.Now.Ticks;
        }
        public string GetDevID()
        {
            return TheDevObj.GetDevID();
        }
        public bool IsTimeValid(long tickTime)
        {
            // Milliseconds since the stamp, e.g. 2.5 s gives 2500 and the entry is invalid;
            // exactly 2100 ms is still valid, and a tickTime before the stamp gives a negative,
            // valid result.
            long dif = (tickTime - this.TimeStampTicks) / TimeSpan.TicksPerMillisecond;
            if(dif>2100)
            {
                return false;
            }
            return true;
        }
    }
}
