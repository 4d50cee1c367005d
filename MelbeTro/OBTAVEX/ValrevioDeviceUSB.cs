/*
 * Holds P/Invoke bindings to the USB variant of the native device library. They cover opening and
 * closing the device, callbacks, queries, haptics, play mode and the tracking center. Argument
 * types, enums and the layout of ValrevioData must match the native exports exactly.
 */
using System;
using System.Runtime.InteropServices;


namespace OBTAVEX
{
    /// <summary>
    /// Same entry points as ValrevioDevice, bound to Valrevio_DeviceUSB instead. This class has no
    /// ConnectMiByIp or DisConnectMi, so connecting by IP is only possible through ValrevioDevice.
    /// </summary>
    public class ValrevioDeviceUSB
    {
        /// <summary>
        /// If pCallBackFun comes from a delegate, keep that delegate referenced for as long as
        /// native code can call it, or the garbage collector may free it.
        /// </summary>
        [DllImport("Valrevio_DeviceUSB")]
        public static extern void RegisterCallBack(ECallBackTypes callBackType, IntPtr pCallBackFun);

        [DllImport("Valrevio_DeviceUSB")]
        public static extern void UnRegisterCallBacks();

        [DllImport("Valrevio_DeviceUSB")]
        public static extern void OpenValrevioDevice();
        
        [DllImport("Valrevio_DeviceUSB")]
        public static extern void CloseValrevioDevice();
        
        [DllImport("Valrevio_DeviceUSB")]
        public static extern void EnableZMQData();

        [DllImport("Valrevio_DeviceUSB")]
        public static extern void DisableZMQData();

        [DllImport("Valrevio_DeviceUSB")]
        public static extern void SetTurnAroundKey(EControlerButtonType type);
        
        [DllImport("Valrevio_DeviceUSB")]
        public static extern void QueryDeviceInfo();

        [DllImport("Valrevio_DeviceUSB")]
        public static extern int GetBatteryNumber(EValrevioDeviceType type);
        
        /// <summary>
        /// The struct is returned by value, so a layout mismatch corrupts the result without any
        /// managed error.
        /// </summary>
        [DllImport("Valrevio_DeviceUSB")]
        public static extern ValrevioData GetData();

        /// <summary>
        /// Without a MarshalAs attribute, the bool return is read as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("Valrevio_DeviceUSB")]
        public static extern bool triggerHapticPulse(EValrevioDeviceType deviceType, int intensity);

        [DllImport("Valrevio_DeviceUSB")]
        public static extern void setPlayMode(EValrevioPlayModel mode);

        /// <summary>
        /// With no CharSet given, the string is passed to native code as an ANSI character pointer.
        /// </summary>
        [DllImport("Valrevio_DeviceUSB")]
        public static extern void setHmdTrackingCenter(NVector3 vec, string strHmdTypeName);
        
        [DllImport("Valrevio_DeviceUSB")]
        public static extern void setPermitHttp(bool bPermit);
    }
}
