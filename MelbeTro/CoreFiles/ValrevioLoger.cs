/*
 * Appends timestamped, level-tagged lines to a named file in the app data folder. The writer opens
 * on the first write, creating the folder first. Close shuts it, and a later write opens it again
 * in append mode. Every write and close locks the instance, so lines from different threads do not
 * interleave.
 */
using System;
using System.IO;
using ValrevioWpfCommon;

namespace MelbeTro.CoreFiles
{
    //日志：按时间追加到数据目录下的文件里
    class ValrevioLoger
    {
        StreamWriter m_Writer;
        readonly string m_FileName;

        public ValrevioLoger(string fileName)
        {
            m_FileName = fileName;
        }

        public void Log(string strMsg)
        {
            Write("INFO", strMsg);
        }

        public void Error(string strMsg)
        {
            Write("ERROR", strMsg);
        }

        public void Close()
        {
            lock (this)
            {
                m_Writer?.Close();
                m_Writer = null;
            }
        }

        void Write(string strLevel, string strMsg)
        {
            lock (this)
            {
                if (m_Writer == null)
                {
                    CommonFun.CreateAppDataDir();
                    // AutoFlush puts each line on disk at once, so the log survives a crash
                    // without Close.
                    m_Writer = new StreamWriter(CommonFun.GetAppDataDir() + m_FileName, true) { AutoFlush = true };
                }
                // Each line is the local time to milliseconds, the level in brackets, then the
                // message.
                m_Writer.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + strLevel + "] " + strMsg);
            }
        }
    }
}
