/*
 * Reads and edits SteamVR's openvrpaths.vrpath JSON file in the local app data folder.
 * GetRuntimePath returns the first "runtime" entry, or "" when the file or entry is missing.
 * AddPath and RemovePath load the file and make sure an "external_drivers" array exists. They
 * compare paths ignoring case and write the file back indented only when the list changed. Both do
 * nothing when the file does not exist, so this class never creates it.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ValrevioWpfCommon
{
    //读写SteamVR的驱动注册文件 openvrpaths.vrpath
    public class OpenVRPath
    {
        public static string GetVRPathFile()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\openvr\\openvrpaths.vrpath";
        }

        static JObject LoadVRPath()
        {
            if (!File.Exists(GetVRPathFile()))
            {
                return null;
            }
            // The file is read fresh on each call; malformed JSON throws out of the public
            // methods.
            return JObject.Parse(File.ReadAllText(GetVRPathFile()));
        }

        static JArray GetDrivers(JObject vrPath)
        {
            JArray drivers = vrPath["external_drivers"] as JArray;
            if (drivers == null)
            {
                drivers = new JArray();
                // The new empty array reaches disk only if AddPath or RemovePath then writes the
                // file.
                vrPath["external_drivers"] = drivers;
            }
            return drivers;
        }

        //SteamVR运行时的路径，没有安装时为空
        public static string GetRuntimePath()
        {
            JObject vrPath = LoadVRPath();
            JArray runtime = vrPath?["runtime"] as JArray;
            if (runtime == null || runtime.Count == 0)
            {
                return "";
            }
            return (string)runtime[0];
        }

        public static void AddPath(string strPath)
        {
            JObject vrPath = LoadVRPath();
            if (vrPath == null)
            {
                return;
            }
            JArray drivers = GetDrivers(vrPath);
            // "C:\Drv" and "c:\drv" count as the same path, so an already listed driver is not
            // added twice.
            if (!drivers.Any(item => string.Equals((string)item, strPath, StringComparison.OrdinalIgnoreCase)))
            {
                drivers.Add(strPath);
                File.WriteAllText(GetVRPathFile(), vrPath.ToString(Formatting.Indented));
            }
        }

        public static void RemovePath(string strPath)
        {
            JObject vrPath = LoadVRPath();
            if (vrPath == null)
            {
                return;
            }
            JArray drivers = GetDrivers(vrPath);
            // The matches are copied to a list before removal, because removing tokens while
            // enumerating the array would break the enumeration; every duplicate match is removed.
            var found = drivers.Where(item => string.Equals((string)item, strPath, StringComparison.OrdinalIgnoreCase)).ToList();
            if (found.Count > 0)
            {
                found.ForEach(item => item.Remove());
                File.WriteAllText(GetVRPathFile(), vrPath.ToString(Formatting.Indented));
            }
        }

        //退出时去掉本程序注册的两个驱动
        public static void RemoveSomePath()
        {
            // Removes the two driver paths CommonFun gives, each with its own load and write.
            RemovePath(CommonFun.GetDriverPath());
            RemovePath(CommonFun.GetHuaWeiDriverPath());
        }
    }
}
