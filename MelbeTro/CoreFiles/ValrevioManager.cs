/*
 * Drives the tracking device through native calls. Starting opens the device, maps the configured
 * turn button to the native button type, sets it, and starts a one-second DispatcherTimer. Each
 * tick reads the battery levels of the four polled devices into the watcher page. The m_bStarted
 * flag makes a second Start or Stop do nothing. Stop also resets every ring on the page. The four
 * native calls are virtual so a subclass can send them to another library. The watcher page may be
 * null or set later; each tick uses whatever is set then.
 */
using System;
using System.Windows.Threading;
using MelbeTro.Pages;
using OBTAVEX;

namespace MelbeTro.CoreFiles
{
    /// <summary>
    /// Opens the tracking device through the native library, applies the saved turn button and polls
    /// the batteries into the watcher page. ValrevioManagerUSB runs the same logic on the USB library.
    /// </summary>
    class ValrevioManager
    {
        /// <summary>
        /// The devices read on every tick, in this order, one native battery call each.
        /// </summary>
        static readonly EValrevioDeviceType[] m_PolledDevices =
        {
            EValrevioDeviceType.eHmd,
            EValrevioDeviceType.eLeftController,
            EValrevioDeviceType.eRightController,
            EValrevioDeviceType.eBaseStation,
        };

        DevStatusPage m_WatcherPage;
        DispatcherTimer m_BatteryTimer;
        bool m_bStarted;

        public void SetWatcherPage(DevStatusPage page)
        {
            m_WatcherPage = page;
        }

        public void StartValrevioDevice()
        {
            if (m_bStarted)
                return;
            m_bStarted = true;

            OpenDevice();
            SetTurnAroundKey(ToButtonType(TheApp.TheConfig.SettingData.TurnButton));
            if (m_BatteryTimer == null)
            {
                // A DispatcherTimer ticks on the dispatcher of the thread that created it, so the
                // page updates need Start to run on the UI thread; the timer is made once and
                // reused after Stop.
                m_BatteryTimer = new DispatcherTimer { Interval = new TimeSpan(0, 0, 1) };
                m_BatteryTimer.Tick += OnBatteryTimer;
            }
            m_BatteryTimer.Start();
        }

        public void StopValrevioDevice()
        {
            if (!m_bStarted)
                return;
            m_bStarted = false;

            m_BatteryTimer.Stop();
            CloseDevice();
            // eUnknownDevice has no ring on the page, so no device is spared and all four rings
            // drop to 0.
            m_WatcherPage?.ClearConnectStatusBut(EValrevioDeviceType.eUnknownDevice);
        }

        void OnBatteryTimer(object sender, EventArgs e)
        {
            foreach (var type in m_PolledDevices)
            {
                m_WatcherPage?.SetDevEnergy(type, GetBatteryNumber(type));
            }
        }

        /// <summary>
        /// eBtnGrip gives the grip button and eBtnTotch the touchpad; eBtnMenu and any other value
        /// fall to the menu button.
        /// </summary>
        static EControlerButtonType ToButtonType(ETurnButton button)
        {
            switch (button)
            {
                case ETurnButton.eBtnGrip:
                    return EControlerButtonType.eGripButton;
                case ETurnButton.eBtnTotch:
                    return EControlerButtonType.eTouchpadButton;
                default:
                    return EControlerButtonType.eMenuButton;
            }
        }

        protected virtual void OpenDevice()
        {
            ValrevioDevice.OpenValrevioDevice();
        }

        protected virtual void CloseDevice()
        {
            ValrevioDevice.CloseValrevioDevice();
        }

        protected virtual void SetTurnAroundKey(EControlerButtonType type)
        {
            ValrevioDevice.SetTurnAroundKey(type);
        }

        protected virtual int GetBatteryNumber(EValrevioDeviceType type)
        {
            return ValrevioDevice.GetBatteryNumber(type);
        }
    }
}
