/*
 * Sends the four native calls to ValrevioDeviceUSB. The start and stop guard, the turn-button
 * mapping and the one-second battery polling come unchanged from ValrevioManager.
 */
using OBTAVEX;

namespace MelbeTro.CoreFiles
{
    /// <summary>
    /// ValrevioManager on the USB tracking library.
    /// </summary>
    class ValrevioManagerUSB : ValrevioManager
    {
        protected override void OpenDevice()
        {
            ValrevioDeviceUSB.OpenValrevioDevice();
        }

        protected override void CloseDevice()
        {
            ValrevioDeviceUSB.CloseValrevioDevice();
        }

        protected override void SetTurnAroundKey(EControlerButtonType type)
        {
            ValrevioDeviceUSB.SetTurnAroundKey(type);
        }

        protected override int GetBatteryNumber(EValrevioDeviceType type)
        {
            return ValrevioDeviceUSB.GetBatteryNumber(type);
        }
    }
}
