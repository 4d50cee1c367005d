/*
 * Maps each of the four tracked device types to its battery icon from the XAML. SetDevEnergy
 * writes a level into that icon's CurrentEnergy. ClearConnectStatusBut sets every other icon to 0.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using OBTAVEX;

namespace MelbeTro.Pages
{
    /// <summary>
    /// Battery rings of the headset, both controllers and the base station; the managers set the levels.
    /// </summary>
    public partial class DevStatusPage : Page
    {
        readonly Dictionary<EValrevioDeviceType, DevIconControlor> m_DevIcons;

        public DevStatusPage()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates the named icons; before it they
            // are null.
            m_DevIcons = new Dictionary<EValrevioDeviceType, DevIconControlor>
            {
                { EValrevioDeviceType.eHmd, HmdIcon },
                { EValrevioDeviceType.eLeftController, LeftControllerIcon },
                { EValrevioDeviceType.eRightController, RightControllerIcon },
                { EValrevioDeviceType.eBaseStation, BaseStationIcon },
            };
        }

        public void SetDevEnergy(EValrevioDeviceType type, int level)
        {
            // Types with no icon, such as eUnknownDevice, are ignored.
            if (m_DevIcons.TryGetValue(type, out DevIconControlor icon))
            {
                icon.CurrentEnergy = level;
            }
        }

        //除了 type 以外的设备都显示为没电（未连接）
        public void ClearConnectStatusBut(EValrevioDeviceType type)
        {
            // Passing a type with no icon, such as eUnknownDevice, clears all four.
            foreach (var item in m_DevIcons)
            {
                if (item.Key != type)
                {
                    item.Value.CurrentEnergy = 0;
                }
            }
        }
    }
}
