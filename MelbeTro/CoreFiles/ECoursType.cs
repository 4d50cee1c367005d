namespace MelbeTro.CoreFiles
{
    /// <summary>
    /// The headset and connection the user chose in DeviceSelectDlg.
    /// </summary>
    public enum ECoursType
    {
        eCourseUnknown,
        eCarboardAndroidWireless,
        eCarboardAndroidUsb,
        eCarboardIphoneUsb,
        eGearVRWireless,
        eGearVRUSB,
        eSonyPsVR,
        eOthers,
    }
}
