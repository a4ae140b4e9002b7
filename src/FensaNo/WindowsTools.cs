using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Runtime.ConstrainedExecution;

namespace FensaNo
{
    /// <summary>
    /// Static helpers used around sign-in: they snapshot and strip the accessibility hotkeys,
    /// install a low-level keyboard filter, and force a logoff.
    /// </summary>
    class WindowsTools
    {
        #region User32.dll/SetWindowsHookEx Dependant Code 
        //function to import so that we can log off user
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool ExitWindowsEx(uint uFlags, uint dwReason);

        //structure to get information abt keyboard input
        private struct KBDLLHOOKSTRUCT
        {
            /// <summary>
            /// Field order and widths follow the native low-level keyboard hook record, because
            /// captureKey reads it straight from the pointer the system passes in.
            /// </summary>
            public int vkCode;
            public int scanCode;
            public int flags;
            public int time;
            public IntPtr extra;
        }
        #endregion

        #region StickyKeys Support Routines

        //The structure that will store startup Sticky Key state
        private static SKEY StartupStickyKeys;
        private static SKEY StartupToggleKeys;
        private static FILTERKEY StartupFilterKeys;
        private static HIGHCONTRAST StartupHCKeys;
        private static MOUSEKEY StartupMouseKeys;

        //specifies that we want to get the StickyKeysState
        private const uint SPI_GETFILTERKEYS = 0x32;
        private const uint SPI_SETFILTERKEYS = 0x33;
        private const uint SPI_GETTOGGLEKEYS = 0x34;
        private const uint SPI_SETTOGGLEKEYS = 0x35;
        private const uint SPI_GETMOUSEKEYS = 0x36;
        private const uint SPI_SETMOUSEKEYS = 0x37;
        private const uint SPI_GETSTICKYKEYS = 0x003A;
        private const uint SPI_SETSTICKYKEYS = 0x003B;
        private const uint SPI_GETHIGHCONTRAST = 0x42;
        private const uint SPI_SETHIGHCONTRAST = 0x0043;

        //flag values
        private const uint SKF_STICKYKEYSON = 0x1;
        private const uint SKF_CONFIRMHOTKEY = 0x8;
        private const uint SKF_HOTKEYACTIVE = 0x4;
        private const uint TKF_TOGGLEKEYSON = 0x1;
        private const uint TKF_CONFIRMHOTKEY = 0x8;
        private const uint TKF_HOTKEYACTIVE = 0x4;
        private const uint FKF_FILTERKEYSON = 0x00000001;
        private const uint FKF_CONFIRMHOTKEY = 0x00000008;
        private const uint FKF_HOTKEYACTIVE = 0x00000004;
        private const uint HCK_HIGHCONTRASTKEYSON = 0x00000001;
        private const uint HCK_CONFIRMHOTKEY = 0x00000008;
        private const uint HCK_HOTKEYACTIVE = 0x00000004;
        private const uint MKF_MOUSEKEYSON = 0x00000001;
        private const uint MKF_CONFIRMHOTKEY = 0x00000008;
        private const uint MKF_HOTKEYACTIVE = 0x00000004;

        [DllImport("user32.dll")]
        public static extern bool SystemParametersInfo(uint uiAction, uint uiParam, ref SKEY pvParam, uint fWinIni);
        [DllImport("user32.dll")]
        public static extern bool SystemParametersInfo(uint uiAction, uint uiParam, ref FILTERKEY pvParam, uint fWinIni);
        [DllImport("user32.dll")]
        public static extern bool SystemParametersInfo(uint uiAction, uint uiParam, ref HIGHCONTRAST pvParam, uint fWinIni);
        [DllImport("user32.dll")]
        public static extern bool SystemParametersInfo(uint uiAction, uint uiParam, ref MOUSEKEY pvParam, uint fWinIni);

        //size of SKEY, TKEY structures
        private static uint SKEYSize = 8;
        private static uint HCKEYSize = (uint)Marshal.SizeOf(typeof(HIGHCONTRAST));
        private static uint FKEYSize = 24;
        private static uint MKEYSize = 28;
        //let us know if we have information abt sticky key state
        //at startup
        private static bool hasSettings = false;

        //A function to disable the sticky keys and Load the state  
        public static void DisableStickyKeys()
        {
            // cbSize must be set before each GET call, because the system checks it against the
            // size of the passed struct.
            StartupStickyKeys.cbSize = SKEYSize;
            StartupToggleKeys.cbSize = SKEYSize;
            StartupFilterKeys.cbSize = FKEYSize;
            StartupHCKeys.cbSize = HCKEYSize;
            StartupMouseKeys.cbSize = MKEYSize;

            //get the current sticky keys state & store it
            //so that we can restore the state while unhooking
            SystemParametersInfo(SPI_GETSTICKYKEYS, SKEYSize, ref StartupStickyKeys, 0);
            SystemParametersInfo(SPI_GETTOGGLEKEYS, SKEYSize, ref StartupToggleKeys, 0); 
            SystemParametersInfo(SPI_GETFILTERKEYS, FKEYSize, ref StartupFilterKeys, 0);
            SystemParametersInfo(SPI_GETHIGHCONTRAST, HCKEYSize, ref StartupHCKeys, 0);
            SystemParametersInfo(SPI_GETMOUSEKEYS, MKEYSize, ref StartupMouseKeys, 0);

            // The snapshot is complete at this point. Everything below works on copies, so the
            // Startup fields keep the original state for EnableStickyKeys. A second call before
            // EnableStickyKeys would snapshot the already-stripped flags.
            hasSettings = true;

            //now disable the sticky keys hotkey
            //first switch the hotkey off, then switch the 
            //hotkey confirmation off for sticky keys
            SKEY sk = StartupStickyKeys;
            // Clearing both bits turns off the hotkey and its confirmation but leaves the feature
            // itself as it was. For example, flags 0x7E become 0x7A and then 0x72.
            sk.dwFlags &= ~SKF_HOTKEYACTIVE;
            sk.dwFlags &= ~SKF_CONFIRMHOTKEY;
            //set the new state 
            SystemParametersInfo(SPI_SETSTICKYKEYS, SKEYSize, ref sk, 0);

            //then same with the toggle keys
            SKEY tk = StartupToggleKeys;
            tk.dwFlags &= ~TKF_HOTKEYACTIVE;
            tk.dwFlags &= ~TKF_CONFIRMHOTKEY;
            //set the new state 
            SystemParametersInfo(SPI_SETTOGGLEKEYS, SKEYSize, ref tk, 0);

            //then same with the filter keys
            FILTERKEY fk = StartupFilterKeys;
            fk.dwFlags &= ~FKF_HOTKEYACTIVE;
            fk.dwFlags &= ~FKF_CONFIRMHOTKEY;
            //set the new state 
            SystemParametersInfo(SPI_SETFILTERKEYS, FKEYSize, ref fk, 0);

            //then same with the hc keys
            HIGHCONTRAST hck = StartupHCKeys;
            hck.dwFlags &= ~HCK_HOTKEYACTIVE;
            hck.dwFlags &= ~HCK_CONFIRMHOTKEY;
            //set the new state 
            SystemParametersInfo(SPI_SETHIGHCONTRAST, HCKEYSize, ref hck, 0);

            //then same with the m keys
            MOUSEKEY mk = StartupMouseKeys;
            mk.dwFlags &= ~MKF_HOTKEYACTIVE;
            mk.dwFlags &= ~MKF_CONFIRMHOTKEY;
            //set the new state 
            SystemParametersInfo(SPI_SETMOUSEKEYS, MKEYSize, ref mk, 0);

        }

        //A function to unload the state and restore to the startup state
        public static void EnableStickyKeys()
        {
            // Without a prior DisableStickyKeys the snapshot structs are still zeroed, so nothing
            // is restored.
            if (hasSettings)
            {
                SystemParametersInfo(SPI_SETSTICKYKEYS, SKEYSize, ref StartupStickyKeys, 0);
                SystemParametersInfo(SPI_SETTOGGLEKEYS, SKEYSize, ref StartupToggleKeys, 0);
                SystemParametersInfo(SPI_SETFILTERKEYS, FKEYSize, ref StartupFilterKeys, 0);
                SystemParametersInfo(SPI_SETHIGHCONTRAST, HCKEYSize, ref StartupHCKeys, 0);
                SystemParametersInfo(SPI_SETMOUSEKEYS, MKEYSize, ref StartupMouseKeys, 0);
            }
        }
        #endregion

        #region SetWindowsHook/UnhookWindowsHook/CallNextHook Declarations

        //declaring one handler which will be used to store at the time of hooking 
        //and while unhooking  
        static IntPtr ptrHook;

        //our implementation of LowLevelKeyboardProc in user32.dll
        private static LowLevelKeyboardProc objKeyboardProcess;

        //declaring the function which we want to use LowLevelKeyBoardProc
        //the structure of this function is taken from MSDN
        [DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError=true)]
        private static extern IntPtr CallNextHookEx(IntPtr hook, int nCode, IntPtr wp, IntPtr lp);

        //declaring delegate which actually implements the LowLevelKeyboardProc (we will have 
        //these for setting windows hook, keyboard process, callnexthookex etc.
        private delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);

        //the actual hook procedure
        private static IntPtr captureKey(int nCode, IntPtr wp, IntPtr lp)
        {
            // A negative nCode must be passed on untouched, as the hook protocol requires.
            if (nCode >= 0)
            {
                //bind KeyboardInput frm lp 
                KBDLLHOOKSTRUCT objKeyInfo = (KBDLLHOOKSTRUCT)Marshal.PtrToStructure(lp, typeof(KBDLLHOOKSTRUCT));

                //win, right click, ctrl, alt, win table
                if (objKeyInfo.vkCode == KEY_LeftWin
                    || objKeyInfo.vkCode == KEY_RightCtxMenu
                    || objKeyInfo.vkCode == KEY_LeftCtrl
                    || objKeyInfo.vkCode == KEY_RightCtrl
                    || objKeyInfo.vkCode == KEY_LeftAlt
                    || objKeyInfo.vkCode == KEY_RightAlt
                    || HasAltModifier(objKeyInfo.flags)
                    )
                {
                    // A nonzero return stops the key from reaching any other hook or window.
                    return (IntPtr)1; // swallow the key
                }
            }
            //return the pointer to the next hook
            return CallNextHookEx(ptrHook, nCode, wp, lp);
        }

        // Check whether the alt key was down
        private static bool HasAltModifier(int flags) { return (flags & 0x20) == 0x20; }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct FILTERKEY
        {
            public uint cbSize;
            public uint dwFlags;
            public uint iWaitMSec;
            public uint iDelayMSec;
            public uint iRepeatMSec;
            public uint iBounceMSec;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct HIGHCONTRAST
        {
            public uint cbSize;
            public uint dwFlags;
            public IntPtr lpszDefaultScheme;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct MOUSEKEY
        {
            public uint cbSize;
            public uint dwFlags;
            public uint iMaxSpeed;
            public uint iTimeToMaxSpeed;
            public uint iCtrlSpeed;
            public uint dwReserved1;
            public uint dwReserved2;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SKEY
        {
            public uint cbSize;
            public uint dwFlags;
        }

        //pinvoking the function from user32.dll
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr SetWindowsHookEx(int id, LowLevelKeyboardProc callback, IntPtr hMod, uint dwThreadId);

        //pinvoking the function from user32.dll
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool UnhookWindowsHookEx(IntPtr hook);

        //pinvoking the function from kernel32.dll
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr GetModuleHandle(string name);

        #endregion

        #region Virtual Key Code Holders

        //a place to define the code for kill keys
        private const int KEY_PrintScreen = 44;
        private const int KEY_LeftWin = 91;
        private const int KEY_RightCtxMenu = 93;
        private const int KEY_LeftCtrl = 162;
        private const int KEY_RightCtrl = 163;
        private const int KEY_LeftAlt = 164;
        private const int KEY_RightAlt = 165;

        #endregion

        public static void WindowsLogOff()
        {
            // Flag 4 forces a logoff. The return value is ignored, and the shutdown command below
            // runs in every case.
            ExitWindowsEx(4, 0);
            // -l logs off, -f closes applications without prompting, and -t 0 removes the delay.
            Process.Start("shutdown", "-l -f -t 0");
        }

        public static void TrapSystemKeys()
        {
            ProcessModule objCurrentModule = Process.GetCurrentProcess().MainModule;
            // The delegate is kept in a static field so the garbage collector cannot reclaim it
            // while native code still holds the callback.
            objKeyboardProcess = new LowLevelKeyboardProc(captureKey);
            // 13 selects the low-level keyboard hook. Thread id 0 applies it to every thread on
            // the desktop. The returned handle is kept for CallNextHookEx.
            ptrHook = SetWindowsHookEx(13, objKeyboardProcess, GetModuleHandle(objCurrentModule.ModuleName), 0);
        }
    }
}
