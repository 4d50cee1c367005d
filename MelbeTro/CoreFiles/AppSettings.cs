/*
 * Plain settings record that AppConfig serializes to disk. Its constructor sets the defaults used
 * on a first run or when no file loads: first-run true, Chinese language, menu turn button, popups
 * allowed and close type eMinSize.
 */
using System;

namespace MelbeTro.CoreFiles
{
    //是否第一次运行，语言，课程地址等设置
    [Serializable]
    class AppSettings
    {
        public bool IsAppFirstRun;
        public ECoursType CoursType;
        public string StrCoursUrl;
        public ELanguageType Language;
        public bool bCellingMode;
        public ETurnButton TurnButton;
        public bool bAllowMsgPopup;
        public EAppCloseType AppCloseType;

        public string strRiftcatpath;
        public string strTrinuspath;

        public string IgnoreVersion;

        public Dialogs.ErroInfo theErrorInfo;

        /// <summary>
        /// TheApp compares this with AppVersionCode at startup, and the default 0 makes a first run
        /// count as a version change.
        /// </summary>
        public int LastRunVersionCode;
        public AppSettings()
        {
            this.IsAppFirstRun = true;
            this.CoursType = ECoursType.eCourseUnknown;
            this.StrCoursUrl = "Unknown";
            this.Language = ELanguageType.zh_CN;
            this.bCellingMode = false;
            this.TurnButton = ETurnButton.eBtnMenu;
            this.bAllowMsgPopup = true;
            this.AppCloseType = EAppCloseType.eMinSize;
            this.strRiftcatpath = "";
            this.strTrinuspath = "";
            this.IgnoreVersion = "0.0.0";
            this.LastRunVersionCode = 0;
        }
    }
}
