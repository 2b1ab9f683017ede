/*
 * Holds static settings used across the program: a table of USB key driver details and a table of
 * server endpoints. It also provides an optional file logger used by the other helpers, a registry
 * key check and a plain HTTP GET. Its main logic is an NTP query: SetInternetTime tries several
 * hosts over one UDP socket, reads the transmit timestamp and converts it to local time. When
 * asked, it applies that time through SystemTime and the Kernel32 SetLocalTime import. Results
 * come back as an InternetTimeModel.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Text;
using ZXing;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Lifetime;

namespace ValnoNo
{
    /// <summary>
    /// 日志和通用
    /// </summary>
    public static class Tools
    {

        #region  华申
        /// <summary>
        /// 检查注册表
        /// </summary>
        public static readonly InitUsbModel[] initUsbModels = new InitUsbModel[]{
            new InitUsbModel{
                // Each entry describes one USB key driver: vendor and product ids, the registry
                // value to look up, installer package, process names, start paths for 64-bit and
                // XP layouts, and CSP name; any field an entry leaves unset, such as
                // ProviderModuleName in the second, stays null.
                Vid = 0x1D99 ,
                Pid=0x1 ,
                DeviceName="华申2048key",
                RegPath="SOFTWARE\\WOW6432NODE\\Microsoft\\Cryptography\\Defaults\\Provider\\HSIC SKF CSP For HD Provider" ,
                KeyName="Image Path" ,
                PackagePath="/Package/HSSKFCSPSetup.exe",
                ProcessName="SKF_CLT.exe" ,
                TrueProcessName="SKF_CLT" ,
                StartPath="C:\\Windows\\SysWOW64\\SKF_CLT.exe",
                StartPathXP="C:\\Windows\\system32\\SKF_CLT.exe" ,
                CspName="HSIC SKF CSP For HD Provider",
                ProviderModuleName="SKF_APP.dll" ,
                JsNum=1
            },
            new InitUsbModel{
                Vid = 0x5448 ,
                Pid=0x3,
                DeviceName="海泰30686Key",
                RegPath="SOFTWARE\\WOW6432NODE\\Microsoft\\Cryptography\\Defaults\\Provider\\HaiTai Cryptographic Service Provider 30686",
                KeyName="realPath",
                ProcessName="Haitai20003.exe",
                PackagePath="/Package/Haitai30686.exe",
                TrueProcessName="GEUU30686",
                StartPath="C:\\Program Files (x86)\\HTDriver\\30686\\GEUU30686.exe",
                StartPathXP="C:\\Program Files\\HTDriver\\30686\\GEUU30686.exe",
                CspName="HaiTai Cryptographic Service Provider 00001",
                JsNum=2
            }
        };
        #endregion

        /// <summary>
        /// 服务器地址
        /// </summary>
        public static readonly IpModel[] domains = new IpModel[]{
            new IpModel{ Domain = "203.0.113.10", TopName = "", Type = 0, Protocol = "https" },
            new IpModel{ Domain = "renewal-service.example", TopName = "www", Type = 1, Protocol = "http" },
            new IpModel{ Domain = "203.0.113.11", TopName = "", Type = 0, Protocol = "http" },
            new IpModel{ Domain = "203.0.113.12", TopName = "", Type = 0, Protocol = "http" },
            new IpModel{ Domain = "203.0.113.13", TopName = "", Type = 0, Protocol = "https" }
        };

        /// <summary>
        /// 程序子线程写日志
        /// </summary>
        /// <param name="str"></param>
        public static void WriteLog(string str, string method = "")
        {
            // Does nothing unless Program.IsLog is set; otherwise each call appends one entry to
            // Log\Log.txt under the startup folder, creating the folder first if it is missing.
            if (Program.IsLog)
            {
                if (!Directory.Exists(Application.StartupPath + @"\Log"))
                {
                    Directory.CreateDirectory(Application.StartupPath + @"\Log");
                }
                // The writer opens in append mode and is disposed after each entry, so the file is
                // not held open between calls; an entry is a timestamp, an optional method banner,
                // the text and a separator line.
                using (StreamWriter sw = new StreamWriter(Application.StartupPath + @"\Log\" + "Log.txt", true))
                {
                    sw.WriteLine(DateTime.Now.ToString());
                    if (method != "")
                    {
                        sw.WriteLine("=======" + method + "==========");
                    }
                    sw.WriteLine(str);
                    sw.WriteLine(@"---------------------------------------------------------");
                    sw.Close();
                }
            }
        }
        /// <summary>
        /// 检查控件注册
        /// </summary>
        /// <param name="sClSID"></param>
        /// <returns></returns>
        public static bool CheckRegisteredOcx(string sClSID)
        {
            // The argument is a key path under HKEY_CLASSES_ROOT; only whether the key exists is
            // tested, and the key is closed before returning.
            RegistryKey subkey = Registry.ClassesRoot.OpenSubKey(sClSID);

            if (subkey != null)
            {
                subkey.Close();
                return true;
            }
            else
            {
                return false;
            }
        }

        #region 远程读取
        public static string WebGet(string url)
        {
            // Sends a GET, the default method, with a JSON content type and a 60-second timeout;
            // errors, including HTTP error statuses, propagate to the caller.
            HttpWebRequest httpRequest = WebRequest.Create(url) as HttpWebRequest;
            httpRequest.ContentType = "application/json";
            httpRequest.Timeout = 60 * 1000;
            Stream responseStream = (httpRequest.GetResponse() as HttpWebResponse).GetResponseStream();
            var returnstr = string.Empty;
            using (var streamReader = new StreamReader(responseStream, Encoding.UTF8))
                returnstr = streamReader.ReadToEnd();
            return returnstr;
        }

        #endregion




        #region 设置系统时间
        /// <summary>
        /// 切换字节顺序
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        private static uint SwapEndianness(ulong x)
        {
            // Reverses the four low bytes, e.g. 0x12345678 becomes 0x78563412, and ignores higher
            // bits; BitConverter read the big-endian NTP word in little-endian order, so reversing
            // restores the server's value.
            return (uint)(((x & 0x000000ff) << 24) + ((x & 0x0000ff00) << 8) + ((x & 0x00ff0000) >> 8) + ((x & 0xff000000) >> 24));
        }

        /// <summary>
        /// 同步网络时间到本地
        /// </summary>
        public static InternetTimeModel SetInternetTime(bool isSet)
        {
            DateTime dateTime = DateTime.Now;//初始为系统时间
            Socket s = null;
            try
            {
                //国家时间NTP服务器的端口默认为123
                const int ntpPort = 123;

                // Hosts are tried in this order, and the first one that connects is used for the
                // single query.
                var ntpServerArr = new string[] { "pool.ntp.org", "edu.ntp.org.cn", "time.windows.com" };
                //创建套接字
                s = new
                    Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                //设置接收超时时间
                s.ReceiveTimeout = 3000;

                //*******************初始化客户端套接字  开始******************
                string exmsg = "";
                foreach (var item in ntpServerArr)
                {
                    try
                    {
                        //获得主机，可能有多个ip.
                        var ipHostEntry = Dns.GetHostEntry(item);
                        // Only the first resolved address of each host is tried; a resolution or
                        // connect error is kept in exmsg and the loop moves on to the next host.
                        var ipAddress = ipHostEntry.AddressList[0];
                        //创建端口
                        var ipEndPoint = new IPEndPoint(ipAddress, ntpPort);
                        //和远程主机建立连接，相当于客户端和服务建立连接
                        s.Connect(ipEndPoint);
                        // On a UDP socket, Connect only fixes the remote endpoint and sends
                        // nothing, so Connected shows that a host resolved, not that it will
                        // answer.
                        if (s.Connected)
                            break;
                    }
                    catch (Exception ex)
                    {
                        exmsg = ex.Message;
                    }
                }
                // TrueTime is left at DateTime.MinValue on this path and on the exception path,
                // and State is 0, not the 1 of a sync.
                if (!s.Connected)//表示连接失败
                    return new InternetTimeModel { Msg = "时间服务器连接失败！", State = 0 };
                //*****************初始化客户端套接字   结束********************

                byte[] ntpData = new byte[48];  //byte数组大小为48,此为国际惯例
                ntpData[0] = 0x1B;//设置协议版本号 //LeapIndicator = 0 ;Version = 3 ;Mode = 3   
                s.Send(ntpData); //向服务器发送Ntp验证代码
                // Blocks for up to the 3-second ReceiveTimeout. A timeout throws into the outer
                // catch, which reports the failure, and the remaining servers are not tried.
                s.Receive(ntpData);   //接收服务器返回的验证代码
                s.Close();  //关闭连接
                // Offsets 40 and 44 hold the NTP transmit timestamp: whole seconds since 1900,
                // then a 32-bit fraction of a second.
                ulong milliseconds1, milliseconds2;
                //获取发送时间戳
                milliseconds1 = BitConverter.ToUInt32(ntpData, 40);
                //获取接收时间戳
                milliseconds2 = BitConverter.ToUInt32(ntpData, 44);
                //字节顺序转换，网络协议采用大端方式，windowns采用小端方式
                milliseconds1 = SwapEndianness(milliseconds1);
                // Worked example for the next step: seconds 3,900,000,000 and fraction 0x80000000
                // give 3,900,000,000,000 ms plus 2^31*1000/2^32 = 500 ms; multiplying before
                // dividing keeps the sub-second part through integer division.
                milliseconds2 = SwapEndianness(milliseconds2);
                //计算总的毫秒数
                ulong milliseconds = milliseconds1 * 1000 + (milliseconds2 * 1000) / 0x100000000L;
                //将初始时间（Ntp规定从1900年1月1日0点开始） 加上计算出的秒，毫秒数
                var ntpTime = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds((long)milliseconds);
                // ToLocalTime uses the machine's current time zone, and the same local value goes
                // into SystemTime and TrueTime.
                var getDate = ntpTime.ToLocalTime();
                var st = new SystemTime();
                st.FromDateTime(getDate);
                // With isSet false, the server time is only returned and not applied.
                if (isSet)
                {
                    // Win32 SetLocalTime takes local rather than UTC time, which is why st is
                    // filled from getDate.
                    LocalDateTime.SetLocalTime(ref st);
                }
                return new InternetTimeModel { Msg = "同步成功！", State = 1, TrueTime = ntpTime.ToLocalTime() };
            }
            catch (Exception ex)
            {
                // Send, receive-timeout and clock-setting errors all end here, are logged, and
                // fall through to the failure result after the finally block runs.
                Tools.WriteLog(ex.Message, "SetInternetTime");
            }
            finally
            {
                // The socket is closed on every path, not only after a reply.
                if (s != null)
                    s.Close();
            }
            return new InternetTimeModel { Msg = "时间同步失败！", State = 0 };
        } 
        #endregion




    }

    /// <summary>
    /// 本地时间
    /// </summary>
    public class LocalDateTime
    {
        /// <summary>
        /// Win32 imports that read or set the local clock through a SystemTime passed by reference;
        /// SetLocalTime returns true on success.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "SetLocalTime")]
        public static extern bool SetLocalTime(ref SystemTime Time);

        [DllImport("Kernel32.dll", EntryPoint = "GetLocalTime")]
        public static extern void GetLocalTime(ref SystemTime Time);
    }

    /// <summary>
    /// 网络时间结果
    /// </summary>
    public class InternetTimeModel
    {
        /// <summary>
        /// State is 1 for a successful query and 0 otherwise, and Msg carries the matching status
        /// text.
        /// </summary>
        public int State { get; set; }
        public string Msg { get; set; }
        public DateTime TrueTime { get; set; }
    }

    #region 注册表检查用到的结构体
    /// <summary>
    /// In the domains table, entries with Type 0 leave TopName empty and the single Type 1 entry
    /// sets it; each entry names its own Protocol.
    /// </summary>
    public struct IpModel
    {
        /// <summary>
        /// 域名
        /// </summary>
        public string Domain { get; set; }
        /// <summary>
        /// 类型 0：ip 1域名
        /// </summary>
        public int Type { get; set; }
        /// <summary>
        /// 如果是ip地址第一个填IP 第二个填host 如果是域名 第一个带前缀写 第二个wwww后的域名
        /// </summary>
        public string TopName { get; set; }
        /// <summary>
        /// https?
        /// </summary>
        public string Protocol { get; set; }
    }
    /// <summary>
    /// usb
    /// </summary>
    public struct InitUsbModel
    {
        /// <summary>
        /// Vid and Pid are 16-bit values, set in initUsbModels from hex literals such as 0x1D99.
        /// </summary>
        public UInt16 Vid { get; set; }
        public UInt16 Pid { get; set; }
        public string DeviceName { get; set; }
        /// <summary>
        /// 读取驱动的注册表
        /// </summary>
        public string RegPath { get; set; }
        public string PackagePath { get; set; }
        /// <summary>
        /// KeyName and ProcessName have internal setters, so only code in this assembly can assign
        /// them, as the initUsbModels initializers do.
        /// </summary>
        public string KeyName { get; internal set; }
        /// <summary>
        /// 完整的进程名称带exe
        /// </summary>
        public string ProcessName { get; internal set; }
        /// <summary>
        /// 完整的进程名称
        /// </summary>
        public string TrueProcessName { get; set; }
        /// <summary>
        /// 启动路径
        /// </summary>
        public string StartPath { get; set; }
        /// <summary>
        /// xp 环境下启动路径
        /// </summary>
        public string StartPathXP { get; set; }
        /// <summary>
        /// 驱动名称
        /// </summary>
        public string CspName { get; set; }
        /// <summary>
        /// 适用于jsb
        /// </summary>
        public string ProviderModuleName { get; set; }
        public int JsNum { get; set; }
    }
    #endregion
}
