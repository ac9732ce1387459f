/*
 * Declares static P/Invoke bindings to the native XLDownload.dll; callers must supply the task id
 * and the variables the engine writes into.
 */
using System;
using System.Runtime.InteropServices;

namespace PCdownload
{
    /// <summary>
    /// 高速下载引擎 XLDownload.dll（放在程序目录下）的调用声明
    /// </summary>
    public class thunder
    {
        [DllImport("XLDownload.dll")]
        public static extern bool XLInitDownloadEngine();

        /// <summary>
        /// CharSet.Unicode marshals Path, URL and RefURL as UTF-16 wide strings, and nTaskID is
        /// passed by reference to receive the new task id.
        /// </summary>
        [DllImport("XLDownload.dll", CharSet = CharSet.Unicode)]
        public static extern int XLURLDownloadToFile(string Path, string URL, string RefURL, ref int nTaskID);

        /// <summary>
        /// Each ref argument passes a pointer, so the native side writes status and 64-bit sizes
        /// into the caller's variables.
        /// </summary>
        [DllImport("XLDownload.dll")]
        public static extern int XLQueryTaskInfo(int nTaskID, ref int taskStatus, ref UInt64 nFileSize, ref UInt64 nDownloadSize);

        [DllImport("XLDownload.dll")]
        public static extern void XLStopTask(int nTaskID);

        [DllImport("XLDownload.dll")]
        public static extern bool XLUninitDownloadEngine();
    }
}
