/*
 * Wraps two user32 calls. EnableBlur copies an AccentPolicy set to blur-behind into unmanaged
 * memory. It passes a pointer to it, with its size, as attribute 19 to
 * SetWindowCompositionAttribute on the window's handle, then frees the memory. ShowWnd finds a
 * top-level window by its exact title and posts message 1025 to it without waiting. Only a window
 * that handles that message reacts.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ValrevioWpfCommon
{
    //Windows 原生接口：窗口模糊背景、唤醒已运行的窗口
    public class NativeInterfaces
    {
        enum EAccentState
        {
            /// <summary>
            /// Native accent state numbers; only blur-behind is set.
            /// </summary>
            eAccentDisabled = 0,
            eAccentEnableBlurBehind = 3,
        }

        /// <summary>
        /// Sequential layout keeps the four ints in the order user32 reads them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct AccentPolicy
        {
            public EAccentState AccentState;
            public int AccentFlags;
            public int GradientColor;
            public int AnimationId;
        }

        [StructLayout(LayoutKind.Sequential)]
        struct WindowCompositionAttributeData
        {
            public int Attribute;
            public IntPtr Data;
            public int SizeOfData;
        }

        //WCA_ACCENT_POLICY
        const int WcaAccentPolicy = 19;

        [DllImport("user32.dll")]
        static extern int SetWindowCompositionAttribute(IntPtr hwnd, ref WindowCompositionAttributeData data);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public static void EnableBlur(Window window)
        {
            // The handle is zero until the window's native source exists, so this only works once
            // the window has been shown or its source initialized.
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            AccentPolicy accent = new AccentPolicy { AccentState = EAccentState.eAccentEnableBlurBehind };
            int accentSize = Marshal.SizeOf(accent);
            IntPtr accentPtr = Marshal.AllocHGlobal(accentSize);
            // fDeleteOld is false because the freshly allocated block holds no earlier structure
            // to release.
            Marshal.StructureToPtr(accent, accentPtr, false);
            WindowCompositionAttributeData data = new WindowCompositionAttributeData
            {
                Attribute = WcaAccentPolicy,
                Data = accentPtr,
                SizeOfData = accentSize,
            };
            SetWindowCompositionAttribute(hwnd, ref data);
            Marshal.FreeHGlobal(accentPtr);
        }

        //找到标题为 strTitle 的窗口，发 1025 消息让它显示出来
        public static void ShowWnd(string strTitle)
        {
            // A null class name matches windows of any class; only the first window with this
            // title is found.
            IntPtr hwnd = FindWindow(null, strTitle);
            if (hwnd != IntPtr.Zero)
            {
                // 1025 is WM_USER + 1, a private message number, so only a window that handles it
                // reacts; PostMessage queues it and returns at once.
                PostMessage(hwnd, 1025, IntPtr.Zero, IntPtr.Zero);
            }
        }
    }
}
