/*
 * Runs a command line through cmd.exe /c without a window. Returns its standard output followed by
 * its standard error as one string, or the exception message if the process cannot be started.
 */
using System;
using System.Diagnostics;

namespace ValnoNo.Helper
{
    /// <summary>
    /// 命令行
    /// </summary>
    public static class CmdHelper
    {
        /// <summary>
        /// 由系统命令行执行，返回输出或错误信息
        /// </summary>
        public static string ExeCommand(string commandText)
        {
            ProcessStartInfo info = new ProcessStartInfo("cmd.exe", "/c \"" + commandText + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.CreateNoWindow = true;
            try
            {
                using (Process p = Process.Start(info))
                {
                    // Both streams are read fully before WaitForExit, so the text is complete,
                    // with error text after output rather than interleaved.
                    string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    return output;
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
