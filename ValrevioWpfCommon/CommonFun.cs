/*
 * Static helpers shared by the WPF apps. They identify the machine through WMI, build per-user
 * app-data and driver paths, read and write registry values, supply the helper server URL, start
 * an external error reporter, and switch which driver folder OpenVRPath registers. The Valrevio
 * driver path defaults to a folder beside the entry assembly, but a first command-line argument
 * overrides it. GetConfigPath builds on that path, so it follows the override too.
 */
using System;
using System.Management;
using Microsoft.Win32;
using System.IO;
using System.Reflection;
using System.Net.Http;
using Newtonsoft.Json;

namespace ValrevioWpfCommon
{
    public class CommonFun
    {

        /// <summary>
        /// Returns the MAC address of the first IP-enabled adapter in WMI's enumeration order. If
        /// no adapter is IP-enabled, the fixed fallback string is returned.
        /// </summary>
        public static string GetMacAddr()
        {
            string MacAddr = "F0F0F0F0";
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                if ((bool)mo["IPEnabled"] == true)
                {
                    MacAddr = mo["MacAddress"].ToString();
                    break;
                }
            }
            return MacAddr;
        }

        //获取应用名称
        public static string GetAPPName()
        {
            return "ValrevioAssistant";
        }

        //获取当前文件夹存储地址
        public static string GetAppDataDir()
        {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\" + GetAPPName() + "\\";
        }

        //储存文件夹创建
        public static void CreateAppDataDir()
        {
            // CreateDirectory does nothing when the folder already exists, so calling this
            // repeatedly is harmless.
            Directory.CreateDirectory(GetAppDataDir());
        }

        /// <summary>
        /// 根据注册表判断用户是否在中国
        /// </summary>
        public static bool IsChina() {
            // If the Geo key is missing, OpenSubKey returns null and the dereference throws. The
            // same happens if the Nation value is absent. Both cases end in the catch and return
            // false.
            try {
                RegistryKey retkey = Registry.CurrentUser;
                RegistryKey TheKey = retkey.OpenSubKey(@"Control Panel\International\Geo", true);
                if (TheKey.GetValue("Nation").ToString() == "45") {
                    retkey.Close();
                    TheKey.Close();
                return true;
                }
                retkey.Close();
                TheKey.Close();
                return false;
            }
            catch {
                return false;
            }
        }

        //设置注册表中WEBSERVICE浏览器兼容版本
        public static void BrowserVersionRegister()
        {
            RegistryKey retkey = Registry.CurrentUser;
            String sBrowserVer = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";
            RegistryKey key = retkey.CreateSubKey(sBrowserVer);

            // The value is named after the process executable under HKCU. CreateSubKey opens the
            // key when it already exists, so repeat calls simply overwrite the value.
            key.SetValue("MelbeTro.exe", 0x2328, RegistryValueKind.DWord);
            key.Close();
        }

        //获取驱动路径
        public static string GetDriverPath()
        {
            string driverPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)+"\\valrevio";
            // Index 0 is the program itself, so this branch runs only with at least one argument.
            // It then replaces the whole default: running with D:\drv makes GetConfigPath return
            // D:\drv\resources\settings\default.vrsettings.
            if (Environment.GetCommandLineArgs().Length >= 2)
            {
                driverPath = Environment.GetCommandLineArgs()[1];
            }
                             
            return driverPath;
        }

        //获取配置文件路径
        public static string GetConfigPath()
        {
            return GetDriverPath() + @"\resources\settings\default.vrsettings";
        }

        //获取助手服务器地址，环境变量 VALREVIO_SERVER_URL 可以指向另一台服务器
        public static string GetAssistantServerUrl()
        {
            string url = Environment.GetEnvironmentVariable("VALREVIO_SERVER_URL");
            // An unset variable and an empty one are treated alike; both fall back to the built-in
            // URL.
            if (string.IsNullOrEmpty(url))
            {
                url = "http://helper.example/PChelper/";
            }
            return url;
        }

        //启动错误报告程序，把异常信息作为参数传过去
        public static void ShowExceptionDlg(Exception ex)
        {
            string appDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.FileName = Path.Combine(appDir, "LanriNia.exe");
            startInfo.WorkingDirectory = appDir;
            // The whole exception text is passed as a single quoted argument. Double quotes inside
            // it become single quotes so they cannot end that argument early.
            startInfo.Arguments = "\"" + ex.ToString().Replace("\"", "'") + "\"";
            // With UseShellExecute off, the executable starts directly from the full path in
            // FileName, in the app folder as working directory.
            startInfo.UseShellExecute = false;
            System.Diagnostics.Process.Start(startInfo);
        }

        //获取华为驱动路径
        public static string GetHuaWeiDriverPath()
        {
            // Unlike GetDriverPath, this path ignores command-line arguments.
            return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\huawei";
        }

        //只注册Valrevio驱动
        public static void InstallValrevioOnly()
        {
            // Removing before adding leaves only one of the two driver folders registered;
            // InstallHuaWeiOnly mirrors this order.
            OpenVRPath.RemovePath(GetHuaWeiDriverPath());
            OpenVRPath.AddPath(GetDriverPath());
        }

        //只注册华为驱动
        public static void InstallHuaWeiOnly()
        {
            OpenVRPath.RemovePath(GetDriverPath());
            OpenVRPath.AddPath(GetHuaWeiDriverPath());
        }
    }
}
