/*
 * Updates the streaming driver's settings file at the path CommonFun gives. It parses the file if
 * it exists, or starts from an empty object, and replaces only the "enableSound" and
 * "controlListenPort" keys inside the "driver_valrevio" object. It then writes the whole document
 * back, so other sections and other keys in that section stay.
 */
using System;
using System.IO;
using MelbeTro.Properties;
using Newtonsoft.Json.Linq;
using ValrevioWpfCommon;

namespace ALVR
{
    /// <summary>
    /// Writes the streaming driver's settings into its default.vrsettings, keeping what else the file holds.
    /// </summary>
    public class ServerConfig
    {
        const string DriverSection = "driver_valrevio";

        //返回是否写入成功
        public bool Save()
        {
            string path = CommonFun.GetConfigPath();
            try
            {
                JObject config = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
                // A missing section, or one that is not a JSON object, is replaced by a new
                // object.
                JObject driver = config[DriverSection] as JObject ?? new JObject();
                driver["enableSound"] = Settings.Default.enableSound;
                driver["controlListenPort"] = Settings.Default.controlListenPort;
                config[DriverSection] = driver;
                File.WriteAllText(path, config.ToString());
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is Newtonsoft.Json.JsonException)
            {
                Console.WriteLine(e.ToString());
                return false;
            }
        }
    }
}
