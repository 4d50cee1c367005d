/*
 * Static holder for the app's windows, pages, managers, config, HTTP client, browser window and
 * logger, so other classes reach them through TheApp. The static initializers create the services,
 * and with them the config, which reads settings from disk. InitTheApp then runs the startup steps
 * in order: the first-run language choice, the version-change report,
 * CommonFun.InstallValrevioOnly, and loading the language resources.
 */
using MelbeTro.Dialogs;
using ValrevioWpfCommon;
using System.Net.NetworkInformation;
using System.Timers;
using System.Windows;

namespace MelbeTro.CoreFiles
{
    class TheApp
    {
        /// <summary>
        /// These window and page fields start null and are not set here; ValrevioHttpClient checks
        /// TheSettingPage for null before using it.
        /// </summary>
        public static MainWindow TheMainWindow = null;
        public static Pages.MainPage TheMainPage = null;
        public static Pages.SettingContentControl TheSettingPage = null;
        public static Pages.MessagePage TheMsgPage = null;
        public static MiniStatusDlg TheMiniDialog = null;

        //初始化Nolomanager
        public static ValrevioManager TheValrevioManager = new ValrevioManager();
        public static ValrevioManagerUSB TheValrevioManagerUSB = new ValrevioManagerUSB();

        /// <summary>
        /// Building AppConfig here loads the settings file before InitTheApp reads any setting.
        /// </summary>
        public static AppConfig TheConfig = new AppConfig();
        
        //初始化网络客户端
        public static ValrevioHttpClient TheHttpClient = new ValrevioHttpClient();

        //网页窗口，软件启动就创建
        public static ValrevioWebBrowser TheValrevioBrowser = new ValrevioWebBrowser();

        //log
        public static ValrevioLoger TheLoger = new ValrevioLoger("ValrevioLog.txt");

        public static void InitTheApp()
        {
            TheLoger.Log("============程序开始运行了==========");
            // The flag is cleared and saved at once, so the language pick and
            // BrowserVersionRegister run only until a config with the flag cleared has been saved.
            if (TheApp.TheConfig.SettingData.IsAppFirstRun)
            {
                TheApp.TheConfig.SettingData.IsAppFirstRun = false;
                //第一次运行，读取本地语言
                if (CommonFun.IsChina())
                {
                    TheApp.TheConfig.SettingData.Language = ELanguageType.zh_CN;
                }
                else
                {
                    TheApp.TheConfig.SettingData.Language = ELanguageType.en_US;
                }
                TheApp.TheConfig.SaveConfigFile();

                CommonFun.BrowserVersionRegister();
            }
            // With the default stored code 0, this also fires on a first run, so a new install is
            // reported to the server like an upgrade.
            if (TheApp.TheConfig.SettingData.LastRunVersionCode != TheApp.TheConfig.AppVersionCode())
            {
                TheApp.TheConfig.SettingData.LastRunVersionCode = TheApp.TheConfig.AppVersionCode();
                TheApp.TheConfig.SaveConfigFile();
                //软件升级了，上报数据
                TheApp.TheHttpClient.RegistorMacUser();
            }
            CommonFun.InstallValrevioOnly();
            // Captured once per start: later changes to SettingData.Language affect neither the
            // loaded dictionary nor the language sent in HTTP requests, which read
            // g_StartUpLanguage.
            TheApp.TheConfig.g_StartUpLanguage = TheApp.TheConfig.SettingData.Language;
            TheApp.TheConfig.LoadLanguageFile(TheApp.TheConfig.g_StartUpLanguage);
        }

        private static void ShowWellComDlg()
        {
            wellcomeDlg dlg = new wellcomeDlg();
            dlg.ShowDialog();
        }
    }
}
