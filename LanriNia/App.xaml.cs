/*
 * Lets only one instance run: startup takes a named system-wide mutex and shuts down if it cannot
 * own it, and exit releases it only when it is owned.
 */
using System;
using System.Windows;

namespace LanriNia
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            this.Startup += this.App_Startup;
            this.Exit += this.App_Exit;
        }


        System.Threading.Mutex APPmutex=null;
        bool mutexOwned = false;
        private void App_Startup(object sender, StartupEventArgs e)
        {
            bool created;
            APPmutex = new System.Threading.Mutex(true, "LanriNia:{CDBAEA99-5950-4189-8FB7-A32964B8CAA6}", out created);
            // created is true when this call made and took the mutex; otherwise the code waits up
            // to one second for another holder to release it, and ownership decides whether the
            // app keeps running.
            bool bHandle = created ? true : APPmutex.WaitOne(1000, false);
            mutexOwned = bHandle;
            if (!bHandle)
            {
                Console.WriteLine("VALREVIODebug: App is Running!");
                Shutdown();
                return;
            }
        }

        private void App_Exit(object sender, ExitEventArgs e)
        {
            if (mutexOwned)
            {
                APPmutex.ReleaseMutex();
            }
            Shutdown();
        }
    }
}
