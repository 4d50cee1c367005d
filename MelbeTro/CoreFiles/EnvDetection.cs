/*
 * Checks whether the machine meets the app's runtime needs and maps each result to a Chinese
 * message. Detection runs the checks in a fixed order and returns the first one that fails. The
 * order is: an NVIDIA adapter found through WMI, a driver version of at least 13.9077, a Windows
 * major version of 10 or more, then an existing SteamVR runtime folder. The driver version found
 * is stored in NvidiaDriverVersion before any check, so callers can read it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.Windows;

namespace MelbeTro.CoreFiles
{
    public class EnvDetection
    {
        public EnvDetection()
        {

        }
        public string GetErrorString(EEnvErrorType type)
        {
            // Returned unchanged for any type that has no case below.
            string str = "检测";
            switch (type)
            {
                case EEnvErrorType.ENoError:
                    str = "未发现异常环境";
                    break;
                case EEnvErrorType.ENotWin10:
                    str = "请在Windows10系统下运行。";
                    break;
                case EEnvErrorType.EGraphicsCardNotSuport:
                    str = "请使用NVIDIA显卡。";
                    break;
                case EEnvErrorType.EGraphicsCardDriverNeedUpdate:
                    str = "您的显卡驱动需要更新到最新版本，或您的显卡性能不足。";
                    break;
                case EEnvErrorType.ESteamVrNotInstall:
                    str = "请先安装好SteamVR";
                    break;
            }
            return str;
        }
        public Version NvidiaDriverVersion { get; private set; }
        public EEnvErrorType Detection()
        {
            var ver = GetNvidiaDardVersion();
            this.NvidiaDriverVersion = ver;
            // GetNvidiaDardVersion returns 0.0 when no NVIDIA adapter matched, and new Version()
            // equals 0.0, so that case counts as an unsupported card.
            if (ver == new Version())
            {
                return EEnvErrorType.EGraphicsCardNotSuport;
            }
            else
            {
                // Compares the two trailing numbers taken from the driver string, e.g. 14.4120
                // passes and 13.9000 fails.
                if(ver< new Version(13,9077))
                {
                    return EEnvErrorType.EGraphicsCardDriverNeedUpdate;
                }
                else
                {
                    if (!IsWin10())
                    {
                        return EEnvErrorType.ENotWin10;
                    }
                    else
                    {
                        if(!IsSteamVRInstalled())
                        {
                            return EEnvErrorType.ESteamVrNotInstall;
                        }
                    }
                }
            }
            return EEnvErrorType.ENoError;
        }
        private bool IsWin10()
        {
            var ver = Environment.OSVersion.Version;
            if (ver.Major < 10)
            {
                return false;
            }
            return true;
        }
        private Version GetNvidiaDardVersion()
        {
            // Every video controller is scanned, and the list is seeded with 0.0 so Max has a
            // value when none matches; with several NVIDIA adapters the highest version wins.
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_VideoController");
            ManagementObjectCollection items = searcher.Get();
            List<Version> vers = new List<Version>();
            Version defaultVersion = new Version(0, 0);
            vers.Add(defaultVersion);
            foreach (ManagementObject item in items)
            {
                var name = item["Name"] as string;
                name = name?.ToLower();
                var description = item["Description"] as string;
                description = description.ToLower();
                // A match in either the lowered name or the lowered description counts the adapter
                // as NVIDIA.
                if (name.Contains("nvidia") || description.Contains("nvidia"))
                {
                    //下面是正则抓出后面的数字然后转换成电脑能懂的
                    var numberRegex = new Regex(@"\d{1,5}.\d{1,5}$");
                    // The end-anchored match keeps the last two dot-separated numbers, e.g.
                    // 26.21.14.4120 gives 14.4120, which Version parses as major 14, minor 4120.
                    var matches = numberRegex.Match(item["DriverVersion"] as string);
                    var nvidiaDriverVersion = new Version(matches.Value);
                    vers.Add(nvidiaDriverVersion);
                }
            }
            return vers.Max();
        }
        private bool IsSteamVRInstalled()
        {
            string runtime = ValrevioWpfCommon.OpenVRPath.GetRuntimePath();
            // An empty path from the OpenVR lookup, or a path whose folder does not exist, both
            // count as not installed.
            return runtime != "" && System.IO.Directory.Exists(runtime);
        }
    }
}
