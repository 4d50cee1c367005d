/*
 * Provides single-instance startup and app-wide error handling. The constructor wires Startup,
 * Exit and both unhandled-exception events. Startup takes a named system mutex, and Exit releases
 * it before ending the process. Errors on the UI dispatcher are logged, shown and marked handled
 * so the app keeps running. Errors from other threads are shown and logged, and shut the app down
 * when the runtime is terminating.
 */
using System;
using System.Threading;
using System.Windows;
using System.Diagnostics;
using System.Windows.Threading;
using ValrevioWpfCommon;
using MelbeTro.CoreFiles;

namespace MelbeTro
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        Mutex APPmutex;
        public App()
        {
            this.Startup += App_Startup;
            this.Exit += App_Exit;
            AppDomain.CurrentDomain.UnhandledException += App_UnHandled;
            Current.DispatcherUnhandledException += App_DispatcherUnHandled;
        }

        private void App_UnHandled(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = e.ExceptionObject as Exception;
            CommonFun.ShowExceptionDlg(ex);
            TheApp.TheLoger.Error(ex.StackTrace);

            if (e.IsTerminating)
            {
                // The exception may come from another thread; Shutdown must run on the UI thread.
                Dispatcher.Invoke(() => Shutdown());
            }
        }

        private void App_DispatcherUnHandled(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Exception ex = e.Exception;
            TheApp.TheLoger.Error(ex.StackTrace);
            CommonFun.ShowExceptionDlg(ex);
            // Setting Handled stops WPF from ending the app because of this exception.
            e.Handled = true;
        }

        private void App_Startup(object sender, StartupEventArgs e)
        {
            bool createdNew;
            // Passing true requests ownership; createdNew is false when another process already
            // created the mutex, and then ownership is not granted here.
            APPmutex = new Mutex(true, "ObtavexWPFAssistant", out createdNew);

            if (!createdNew)
            {
                // Waits up to 2000 ms for the earlier instance to release the mutex; on success
                // this instance owns it and continues.
                var bRest = APPmutex.WaitOne(2 * 1000, false); //等待两秒 等前一个程序结束
                if (!bRest)
                {
                    //直接激活并显示运行的实例
                   NativeInterfaces.ShowWnd("VALREVIO HOME");
                   System.Environment.Exit(0);
                }
            }
            TheApp.InitTheApp();
           
        }

        private void App_Exit(object sender, ExitEventArgs e)
        {
            // ReleaseMutex only works on the owning thread; Startup and Exit both run on the UI
            // thread.
            APPmutex.ReleaseMutex();
            System.Environment.Exit(0);  
        }
    }
}
