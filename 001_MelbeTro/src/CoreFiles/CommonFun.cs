using System;
using System.Management;
using Microsoft.Win32;
using System.IO;
using System.Reflection;
using System.Net.Http;
using Newtonsoft.Json;
using VRE.Vridge.API.Client.Messaging;
using VRE.Vridge.API.Client.Messaging.Events;
using VRE.Vridge.API.Client;
using VRE.Vridge.API.Client.Remoting.Authentication;

namespace MelbeTro.CoreFiles
{
    public class CommonFun
    {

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
            Directory.CreateDirectory(GetAppDataDir());
        }

        /// <summary>
        /// 根据注册表判断用户是否在中国
        /// </summary>
        public static bool IsChina() {
            try {
                RegistryKey retkey = Registry.CurrentUser;
                RegistryKey TheKey = retkey.OpenSubKey(@"Control Panel\International\Geo", true);
                TheKey.GetValue("Nation").ToString();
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

            key.SetValue("MelbeTro.exe", 0x2328, RegistryValueKind.DWord);
        }

        //获取驱动路径
        public static string GetDriverPath()
        {
            string driverPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)+"\\valrevio";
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


    }
}
