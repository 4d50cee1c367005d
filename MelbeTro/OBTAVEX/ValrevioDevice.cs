using System;
using System.Runtime.InteropServices;


namespace OBTAVEX
{
    /// <summary>
    /// P/Invoke bindings to the native Valrevio_Device library. Argument and return types must match
    /// its exports exactly, because a mismatch corrupts the call and is not caught in managed code.
    /// </summary>
    public class ValrevioDevice
    {
        /// <summary>
        /// pCallBackFun is a raw function pointer. The delegate it came from must stay referenced
        /// while it is registered, or the garbage collector can collect it.
        /// </summary>
        [DllImport("Valrevio_Device")]
        public static extern void RegisterCallBack(ECallBackTypes callBackType, IntPtr pCallBackFun);

        [DllImport("Valrevio_Device")]
        public static extern void UnRegisterCallBacks();

        [DllImport("Valrevio_Device")]
        public static extern void OpenValrevioDevice();

        [DllImport("Valrevio_Device")]
        public static extern void ConnectMiByIp(string strIP);

        [DllImport("Valrevio_Device")]
        public static extern void DisConnectMi(string strIP);

        [DllImport("Valrevio_Device")]
        public static extern void CloseValrevioDevice();
        
        [DllImport("Valrevio_Device")]
        public static extern void QueryDeviceInfo();

        [DllImport("Valrevio_Device")]
        public static extern int GetBatteryNumber(EValrevioDeviceType type);
        
        /// <summary>
        /// The struct is returned by value, so ValrevioData's field layout must match the native
        /// definition.
        /// </summary>
        [DllImport("Valrevio_Device")]
        public static extern ValrevioData GetData();


        [DllImport("Valrevio_Device")]
        public static extern bool triggerHapticPulse(EValrevioDeviceType deviceType, int intensity);

        [DllImport("Valrevio_Device")]
        public static extern void setPlayMode(EValrevioPlayModel mode);

        [DllImport("Valrevio_Device")]
        public static extern void setHmdTrackingCenter(NVector3 vec, string strHmdTypeName);
        
        [DllImport("Valrevio_Device")]
        public static extern void setPermitHttp(bool bPermit);

        [DllImport("Valrevio_Device")]
        public static extern void SetTurnAroundKey(EControlerButtonType type);

        [DllImport("Valrevio_Device")]
        public static extern void EnableZMQData();

        [DllImport("Valrevio_Device")]
        public static extern void DisableZMQData();
    }
}
