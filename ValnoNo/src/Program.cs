/*
 * Starts the desktop program. It first ends any copy already running from the same executable
 * path. When the machine reports an internet connection, it asks a web service for the latest
 * version number and, if that is higher than the configured one, offers an update form before the
 * main form. Settings come from the application config through static fields that are read once,
 * when Program is first used. RegCspHelper runs three native certificate registrations in turn;
 * one of them goes through NotHostingDLLHandler, which loads a library at run time and turns its
 * exported functions into delegates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Newtonsoft.Json;
namespace ValnoNo
{
    public static class Program
    {
        /// <summary>
        /// Parsed during type initialization, before Main's try block runs, so a missing or
        /// non-numeric APP_VERSION (or IsLog) value stops startup with an exception that no handler
        /// here catches.
        /// </summary>
        public static int APP_VERSION = int.Parse(System.Configuration.ConfigurationManager.AppSettings["APP_VERSION"]);
        public static string APP_VERSION_STR = System.Configuration.ConfigurationManager.AppSettings["APP_VERSION_STR"];
        public static string APP_NAME = System.Configuration.ConfigurationManager.AppSettings["APP_NAME"];
        public static string APP_TITLE = System.Configuration.ConfigurationManager.AppSettings["APP_TITLE"];
        public static string APP_PASS = System.Configuration.ConfigurationManager.AppSettings["APP_PASS"];
        public static List<string> lisCsp = new List<string>();
        public static string ContainerNames = "";
        public static int KeyNum = 0;
        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern int ShowWindowAsync(IntPtr hwnd, int nCmdShow);
        [DllImport("user32.dll")]
        public static extern IntPtr SetForegroundWindow(IntPtr hwnd);
        [DllImport("user32.dll")]
        static extern bool IsIconic(IntPtr hWnd);
        [DllImport("wininet")]
        public extern static bool InternetGetConnectedState(out int conState, int reder);  //获取本机是否上网的DLL 
        public static bool IsJc = false;
        /// <summary>
        /// BaseUrl from config with a slash appended; baseJUrl and NewPayUrl join a fixed host with
        /// the configured ports.
        /// </summary>
        public static string baseCUrl = System.Configuration.ConfigurationManager.AppSettings["BaseUrl"] + "/";
        public static string baseJUrl = "http://apply.certtool.example:" + System.Configuration.ConfigurationManager.AppSettings["BasePort"] + "/";
        public static string NewPayUrl = "http://apply.certtool.example:" + System.Configuration.ConfigurationManager.AppSettings["NewPort"] + "/";
        public static string OnlineHelp = System.Configuration.ConfigurationManager.AppSettings["OlineHelp"];//在线帮助
        public static string OnlinePhone = System.Configuration.ConfigurationManager.AppSettings["OlinePhone"];//客服电话
        public static string Projectname = System.Configuration.ConfigurationManager.AppSettings["Projectname"];
        public static string cxFree = "0";
        public static bool IsLog = bool.Parse(System.Configuration.ConfigurationManager.AppSettings["IsLog"]);
        /// <summary>
        /// Reads the same APP_TITLE key as APP_TITLE.
        /// </summary>
        public static string wxPayName = System.Configuration.ConfigurationManager.AppSettings["APP_TITLE"];
        public static string XMID = System.Configuration.ConfigurationManager.AppSettings["XMID"];//项目号:
        public static string XSFID = System.Configuration.ConfigurationManager.AppSettings["XSFID"];//购方编码
        public static string XSID = System.Configuration.ConfigurationManager.AppSettings["XSID"];//销方编码
        public static string APP_ID = System.Configuration.ConfigurationManager.AppSettings["APP_ID"]; //程序版本控制ID
        /// <summary>
        /// Set to whichever form Main runs; Main tests it for null at the end to decide whether
        /// MainForm still has to start.
        /// </summary>
        public static Form ActiveForm = null;
        public static bool isUpdate = false;//是否有更新
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // A copy from the same executable path is ended, so the newly started process is
                // the one that keeps running.
                Process instance = RunningInstance();
                if (instance == null) { }
                else
                {
                    instance.Kill();
                }
                int conState = 0;
                // The version service is queried only when a connection is reported; otherwise
                // nothing in the try block assigns ActiveForm, and the fallback below starts
                // MainForm.
                if (InternetGetConnectedState(out conState, 0))
                {
                    string strUrl = Tools.WebGet("http://manager.certtool.example/Admin/ToolsAPI.aspx?id=" + Program.APP_ID + "&select=SelectVersionbyId");
                    // The answer is expected as a JSON array of objects, and only the first entry
                    // is read: OUTVERSION as an integer and ADRESS as the location handed to
                    // UpdateForm. A null or empty list leaves ActiveForm null.
                    List<Hashtable> hsVer = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Hashtable>>(strUrl);

                    if (hsVer != null && hsVer.Count > 0)
                    {
                        //查询更新
                        int version = int.Parse(hsVer[0]["OUTVERSION"].ToString()); //获取数据库的版本号
                        string address = hsVer[0]["ADRESS"].ToString();
                        // Example: a configured version of 12 and a service version of 13 bring up
                        // the prompt, and on OK UpdateForm receives the address and the text
                        // 12-13; an equal or lower service version goes straight to MainForm.
                        if (Program.APP_VERSION < version)
                        {
                            isUpdate = true;
                            DialogResult result2 = MessageBox.Show("发现新的版本，要升级吗？", "提示信息", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                            if (result2 == DialogResult.Cancel)
                            {
                                Program.ActiveForm = new MainForm();
                                Application.Run(Program.ActiveForm);
                            }
                            else
                            {
                                Program.ActiveForm = new UpdateForm(address, Program.APP_VERSION.ToString() + "-" + version.ToString());
                                Application.Run(Program.ActiveForm);
                            }
                        }
                        else
                        {
                            Program.ActiveForm = new MainForm();
                            Application.Run(Program.ActiveForm);
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                // Errors from the query, the JSON parsing or a running form are only shown as a
                // message; if a form was already assigned, the fallback below does not start
                // another one.
                MessageBox.Show(ex.Message);
            }
            // Without a network, a version list or a readable answer the program starts as it is.
            if (Program.ActiveForm == null)
            {
                Program.ActiveForm = new MainForm();
                Application.Run(Program.ActiveForm);
            }
        }
        /// <summary>
        /// Ends every process whose name equals processName without regard to case, the current
        /// process included if its name matches.
        /// </summary>
        public static void KillProcess(string processName)
        {
            Process[] MyProcesses = Process.GetProcesses();
            foreach (Process MyProcess in MyProcesses)
            {
                if (MyProcess.ProcessName.ToLower() == processName.ToLower())
                {
                    MyProcess.Kill();
                }
            }
        }

        /// <summary>
        /// Searches the processes that share the current process name for another one whose main
        /// module path equals this assembly's location with forward slashes turned into
        /// backslashes. It returns the first such process, or null if none matches.
        /// </summary>
        public static Process RunningInstance()
        {
            Process currentProcess = Process.GetCurrentProcess();
            Process[] Processes = Process.GetProcessesByName(currentProcess.ProcessName);
            //查找相同的程序
            foreach (Process Process in Processes)
            {
                //忽略现有的
                if (Process.Id != currentProcess.Id)
                {
                    //确保两个进程运行在同一个路径下(exe执行路径)
                    if (System.Reflection.Assembly.GetExecutingAssembly().
                        Location.Replace("/", "\\") == Process.MainModule.FileName)
                    {
                        //返回已经存在的那个进程
                        return Process;
                    }
                }
            }
            return null;
        }
    }
    public class NotHostingDLLHandler
    {
        /// <summary>
        /// Module handle from LoadLibrary; it is zero when the library could not be loaded.
        /// </summary>
        private IntPtr libr;

        [DllImport("Kernel32.dll")]
        private static extern IntPtr LoadLibrary(string path);
        [DllImport("Kernel32.dll")]
        private static extern IntPtr GetProcAddress(IntPtr lib, string FunName);
        [DllImport("kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr lib);
        public NotHostingDLLHandler(string path)
        {
            libr = LoadLibrary(path);
        }
        /// <summary>
        /// Looks up funName in the loaded library and wraps its address in a delegate of the given
        /// type. When the lookup or the wrapping throws, the Win32 error text goes to the console
        /// and null is returned, so calling the result then throws in the caller.
        /// </summary>
        public Delegate Invoke(string funName, Type type)
        {
            Delegate func = null;
            try
            {
                IntPtr addr = GetProcAddress(libr, funName);
                func = Marshal.GetDelegateForFunctionPointer(addr, type);
            }
            catch (Exception)
            {
                Console.WriteLine(new Win32Exception().Message);
            }
            return func;
        }
        /// <summary>
        /// Frees the library only when the handler is finalized, so delegates taken from Invoke
        /// depend on the library still being loaded.
        /// </summary>
        ~NotHostingDLLHandler()
        {
            FreeLibrary(libr);
        }
    }

    public static class RegCspHelper
    {

        [DllImport(@"RegCert.dll")]
        private static extern bool RegCert();
        [DllImport(@"HenryTech_CertIECtrl.dll")]
        private static extern bool HD_RegisterAllCertToIE();
        public static void RegCsp()
        {
            // Each registration is tried on its own, so one that fails does not skip the others;
            // its failure is logged.
            try
            {
                RegCspHD1024();
            }
            catch (Exception ex)
            {
                Tools.WriteLog(ex.Message, "RegCspHD1024");
            }
            try
            {
                RegCspHD2048();
            }
            catch (Exception ex)
            {
                Tools.WriteLog(ex.Message, "RegCspHD2048");
            }
            try
            {
                RegCspHT30686();
            }
            catch (Exception ex)
            {
                Tools.WriteLog(ex.Message, "RegCspHT30686");
            }

        }
        /// <summary>
        /// Calls the RegCert export of RegCert.dll; if the DLL or the export cannot be found, the
        /// exception reaches RegCsp, which logs it.
        /// </summary>
        public static void RegCspHT30686()
        {
            var result = RegCert();
        }
        /// <summary>
        /// Calls HD_RegisterAllCertToIE in HenryTech_CertIECtrl.dll; a load failure surfaces in
        /// RegCsp the same way.
        /// </summary>
        public static void RegCspHD1024()
        {
            var result = HD_RegisterAllCertToIE();
        }
        public static void RegCspHD2048()
        {

            // The handler exists only inside this method, and the library stays loaded until its
            // finalizer runs.
            NotHostingDLLHandler handler = new NotHostingDLLHandler("SKF_CMD.dll");
            HD_Open open = (HD_Open)handler.Invoke("HD_Open", typeof(HD_Open));
            HD_Close close = (HD_Close)handler.Invoke("HD_Close", typeof(HD_Close));
            HD_StoreCert storecert = (HD_StoreCert)handler.Invoke("HD_StoreCert", typeof(HD_StoreCert));
            int ret;
            // Opens port 0. A zero handle means no device was opened, so nothing is stored and no
            // close is needed.
            int site = open(0);
            if (site == 0)
            {
                return;
            }
            // Passes no serial number, no container name and no certificate bytes, with a length
            // of 0, to the opened handle.
            ret = storecert(null, (IntPtr)site,
                                null,
                                null,
                                0);

            // Closes the handle returned by open; this is reached only when open succeeded.
            close((IntPtr)site);
        }

        /// <summary>
        /// These signatures must match the native exports of SKF_CMD.dll, because Invoke wraps each
        /// exported address in exactly this shape.
        /// </summary>
        public delegate int HD_Close(IntPtr hHandle);
        public delegate int HD_Open(int nUsbPort);
        public delegate int HD_StoreCert(string sSN, IntPtr hHandle, string szContainerName, byte[] szCert, int nCertLen);
    }
}
