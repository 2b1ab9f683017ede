/*
 * Watches WMI for Win32_USBControllerDevice instances being created or deleted in root\CIMV2,
 * which happens as USB devices are plugged in or removed. AddUSBEventWatcher starts up to two
 * watchers and keeps them in fields so RemoveUSBEventWatcher can stop them. WhoUSBControllerDevice
 * turns an event from either watcher into the pair of device IDs.
 */
using System;
using System.Management;
using ValnoNo;
using ValnoNo.Helper;

namespace uni_certreq_test
{
    /// <summary>
    /// USB插拔监视（WMI）
    /// </summary>
    public class USB
    {
        private ManagementEventWatcher insertWatcher = null;

        private ManagementEventWatcher removeWatcher = null;

        /// <summary>
        /// 添加USB插入和拔出事件监视，WMI不可用时返回false
        /// </summary>
        /// <param name="usbInsertHandler">插入事件处理</param>
        /// <param name="usbRemoveHandler">拔出事件处理</param>
        /// <param name="withinInterval">查询间隔</param>
        public bool AddUSBEventWatcher(EventArrivedEventHandler usbInsertHandler, EventArrivedEventHandler usbRemoveHandler, TimeSpan withinInterval)
        {
            try
            {
                ManagementScope scope = new ManagementScope("root\\CIMV2");
                // Lets the WMI connection use the process's privileges.
                scope.Options.EnablePrivileges = true;

                // A null handler means that watcher is not created.
                if (usbInsertHandler != null)
                {
                    // withinInterval is the polling interval WMI uses for these events; with 3
                    // seconds, a plug-in may be reported up to about 3 seconds late.
                    WqlEventQuery insertQuery = new WqlEventQuery("__InstanceCreationEvent", withinInterval, "TargetInstance isa 'Win32_USBControllerDevice'");
                    insertWatcher = new ManagementEventWatcher(scope, insertQuery);
                    insertWatcher.EventArrived += usbInsertHandler;
                    insertWatcher.Start();
                }

                if (usbRemoveHandler != null)
                {
                    WqlEventQuery removeQuery = new WqlEventQuery("__InstanceDeletionEvent", withinInterval, "TargetInstance isa 'Win32_USBControllerDevice'");
                    removeWatcher = new ManagementEventWatcher(scope, removeQuery);
                    removeWatcher.EventArrived += usbRemoveHandler;
                    removeWatcher.Start();
                }
                return true;
            }
            catch (Exception ex)
            {
                // WMI不可用时不监视插拔
                Tools.WriteLog(ex.Message, "AddUSBEventWatcher");
                // Stops any watcher already started, so a half-finished setup does not keep
                // running.
                RemoveUSBEventWatcher();
                return false;
            }
        }

        /// <summary>
        /// 移除USB插入和拔出事件监视
        /// </summary>
        public void RemoveUSBEventWatcher()
        {
            // Fields are set to null, so repeated calls or a call before setup do nothing.
            if (insertWatcher != null)
            {
                insertWatcher.Stop();
                insertWatcher = null;
            }
            if (removeWatcher != null)
            {
                removeWatcher.Stop();
                removeWatcher = null;
            }
        }

        /// <summary>
        /// 定位发生插拔的USB设备
        /// </summary>
        /// <param name="e">USB插拔事件参数</param>
        /// <returns>发生插拔现象的USB控制设备ID</returns>
        public static USBControllerDevice[] WhoUSBControllerDevice(EventArrivedEventArgs e)
        {
            ManagementBaseObject mbo = e.NewEvent["TargetInstance"] as ManagementBaseObject;
            if (mbo != null && mbo.ClassPath.ClassName == "Win32_USBControllerDevice")
            {
                // 形如 \\HOST\root\cimv2:Win32_PnPEntity.DeviceID="USB\\VID_1D99&PID_0001\\..."，取等号后的设备ID
                string antecedent = (mbo["Antecedent"] as string).Replace("\"", string.Empty).Split('=')[1];
                // For a Dependent ending in DeviceID="X", removing quotes gives DeviceID=X and
                // Split('=')[1] gives X.
                string dependent = (mbo["Dependent"] as string).Replace("\"", string.Empty).Split('=')[1];
                return new USBControllerDevice[] { new USBControllerDevice { Antecedent = antecedent, Dependent = dependent } };
            }
            // Events of any other class give an empty array rather than null.
            return new USBControllerDevice[0];
        }
    }
}
