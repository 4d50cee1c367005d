/*
 * Keeps the app's AppSettings in memory and stores them as DataContract XML in the app data
 * folder. The constructor loads the file when it exists, and SaveConfigFile and the two path
 * setters write it back. A loading flag starts true and is cleared at the end of the constructor,
 * so no save runs while loading is still under way. The class also returns the fixed version
 * values that other code sends to the server, and at startup it swaps in the language resource
 * dictionary.
 */
using ValrevioWpfCommon;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Windows;
using System.Xml;

namespace MelbeTro.CoreFiles
{
    //App设置本地化用的类
    class AppConfig
    {
        public AppSettings SettingData;
        public ELanguageType g_StartUpLanguage; //记录启动软件时候的语言

        public string AppVersion()
        {
            return "1.3.5";
        }
        public int AppVersionCode()
        {
            return 65;
        }
        
        public string AppVersionChanel()
        {
            return "bratelix";
        }
        /// <summary>
        /// Starts true, so SaveConfigFile returns at once until the constructor clears it, whether
        /// or not a file was loaded.
        /// </summary>
        public bool g_bLoadingConfig = true;
        public AppConfig()
        {
            this.SettingData = new AppSettings();
            // The data folder is created before the file check, so a later save has a directory to
            // write into.
            CommonFun.CreateAppDataDir();
            if (File.Exists(GetAppSettingFileName()))
            {
                LoadConfigFile();
            }
            this.g_bLoadingConfig = false;
        }
        public static string GetAppSettingFileName()
        {
            return CommonFun.GetAppDataDir() + "AppSettings.dat";
        }
        //启动的时候加载语言
        public void LoadLanguageFile(ELanguageType type)
        {
            // Any type other than zh_CN or ja_JP, en_US included, falls back to the Chinese
            // dictionary.
            string language = "Language/Chinese.xaml";
            if (type == ELanguageType.zh_CN)
            {
                language = "Language/Chinese.xaml";
            }
            else if (type == ELanguageType.ja_JP)
            {
                language = "Language/Japanese.xaml";
            }
            ResourceDictionary res = (ResourceDictionary)System.Windows.Application.LoadComponent(new Uri(language, UriKind.Relative));
            if (res != null)
            {
                // Replaces slot 1 of the application's merged dictionaries, so the app resources
                // must already hold at least two merged dictionaries.
                System.Windows.Application.Current.Resources.MergedDictionaries[1] = res;
            }
        }
        //保存配置文件
        public void SaveConfigFile()
        {
            if (g_bLoadingConfig) return;

            DataContractSerializer serializer = new DataContractSerializer(typeof(AppSettings));
            // FileMode.Create truncates an existing file, so each save rewrites the whole settings
            // object.
            FileStream fStream = new FileStream(GetAppSettingFileName(), FileMode.Create, FileAccess.Write);
            serializer.WriteObject(fStream, this.SettingData);
            fStream.Close();
        }
        public void SetRiftCatPath(string strPath)
        {
            this.SettingData.strRiftcatpath = strPath;
            SaveConfigFile();
        }
        public void SetTrinusPath(string strPath)
        {
            this.SettingData.strTrinuspath = strPath;
            SaveConfigFile();
        }
        //从本地文件加载信息过来
        void LoadConfigFile()
        {
            FileStream fStream = new FileStream(GetAppSettingFileName(), FileMode.Open, FileAccess.Read);
            DataContractSerializer serializer = new DataContractSerializer(typeof(AppSettings));
            try
            {
                // On a SerializationException or XmlException, SettingData stays the default
                // AppSettings built in the constructor.
                this.SettingData = serializer.ReadObject(fStream) as AppSettings;
            }
            catch (SerializationException)
            {
            }
            catch (XmlException)
            {
            }
            fStream.Close();
        }
    }
}
