// 替身：证书客户端组件 certreqLib 的 SOFClient（读取已插入 U 盾的序列号）。
// U 盾本身是环境变量 UKEY_DIR 指向的目录（布局见 README.md）；没有该目录或目录为空表示没有插锁。
using System;
using System.IO;
using System.Linq;

namespace certreqLib
{
    public class SOFClient
    {
        /// <summary>
        /// 已插入 U 盾的序列号，每个后跟 ';'（一把锁为 "A;"，没有锁为 ""）
        /// </summary>
        public string GetAllDeviceSN()
        {
            if (!UKeyDir.Inserted)
            {
                return "";
            }
            return UKeyDir.ReadLine("sn") + ";";
        }
    }

    /// <summary>
    /// 替身 U 盾目录的读取，certreqLib、CryptoKitLib 与 System.Management 的替身共用
    /// </summary>
    internal static class UKeyDir
    {
        public static string Root
        {
            get { return Environment.GetEnvironmentVariable("UKEY_DIR") ?? ""; }
        }

        /// <summary>
        /// 目录存在且不为空
        /// </summary>
        public static bool Inserted
        {
            get { return Root != "" && Directory.Exists(Root) && Directory.EnumerateFileSystemEntries(Root).Any(); }
        }

        /// <summary>
        /// 锁内文件的第一行，没有时为 ""
        /// </summary>
        public static string ReadLine(string name)
        {
            string[] lines = Lines(name);
            return lines.Length > 0 ? lines[0] : "";
        }

        /// <summary>
        /// 锁内文件的非空行（如 csp：本锁应答的 CSP 名称，第一行为本锁自己的）
        /// </summary>
        public static string[] Lines(string name)
        {
            string file = Path.Combine(Root, name);
            if (!Inserted || !File.Exists(file))
            {
                return new string[0];
            }
            return File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l != "").ToArray();
        }

        /// <summary>
        /// 本锁是否应答该 CSP（csp 文件中列出）
        /// </summary>
        public static bool AnswersTo(string cspName)
        {
            return Array.IndexOf(Lines("csp"), cspName) >= 0;
        }

        /// <summary>
        /// 密钥容器名称（每个容器一个子目录），按名称排序
        /// </summary>
        public static string[] Containers()
        {
            if (!Inserted)
            {
                return new string[0];
            }
            return Directory.GetDirectories(Root).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }
    }
}
