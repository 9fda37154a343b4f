/*
 * Mirrors the Win32 FLASHWINFO structure and the flag that flashes both the window caption and its
 * taskbar button.
 */
using System;
using System.Security;


namespace Renlerix.Isq.Utilities.Win32.User32
{
    public struct FLASHWINFO
    {
        public uint cbSize;
        public IntPtr hwnd;
        public uint dwFlags;
        public uint uCount;
        public uint dwTimeout;
    }

    public static class User32Constants
    {
        public const uint FLASHW_ALL = 0x00000003;
    }
}
