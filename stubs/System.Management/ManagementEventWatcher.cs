// 替身：Windows 的 WMI（System.Management）中 USB 插拔事件的监视，只有 USB.cs 调用的成员。编译进
// ValnoNo.exe，代替框架的 System.Management。监视器按查询的间隔查看替身 U 盾（UKEY_DIR，布局见
// README.md；没有该目录或目录为空表示没有插锁），锁插入时引发 __InstanceCreationEvent，拔出时引发
// __InstanceDeletionEvent，其 TargetInstance 为 Win32_USBControllerDevice，设备 ID 取锁内的 usb 文件
// （锁插着时记下，供拔出事件用）。事件与 WMI 一样在监视器自己的线程（计时器线程）上引发。
using System;
using System.Collections.Generic;
using System.Threading;
using certreqLib;

namespace System.Management
{
    public class ConnectionOptions
    {
        public bool EnablePrivileges { get; set; }
    }

    public class ManagementScope
    {
        public ManagementScope(string path)
        {
            Options = new ConnectionOptions();
        }

        public ConnectionOptions Options { get; set; }
    }

    public class WqlEventQuery
    {
        public WqlEventQuery(string eventClassName, TimeSpan withinInterval, string condition)
        {
            EventClassName = eventClassName;
            WithinInterval = withinInterval;
        }

        public string EventClassName { get; private set; }

        public TimeSpan WithinInterval { get; private set; }
    }

    public class ManagementPath
    {
        public string ClassName { get; set; }
    }

    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public ManagementBaseObject(string className)
        {
            ClassPath = new ManagementPath { ClassName = className };
        }

        public ManagementPath ClassPath { get; private set; }

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
            set { properties[propertyName] = value; }
        }
    }

    public class EventArrivedEventArgs : EventArgs
    {
        public EventArrivedEventArgs(ManagementBaseObject newEvent)
        {
            NewEvent = newEvent;
        }

        public ManagementBaseObject NewEvent { get; private set; }
    }

    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class ManagementEventWatcher
    {
        private readonly WqlEventQuery query;
        private Timer timer;
        // 锁插着时其设备 ID，没有锁时为 null
        private string device;

        public ManagementEventWatcher(ManagementScope scope, WqlEventQuery query)
        {
            this.query = query;
        }

        public event EventArrivedEventHandler EventArrived;

        public void Start()
        {
            device = Device();
            timer = new Timer(Poll, null, query.WithinInterval, query.WithinInterval);
        }

        public void Stop()
        {
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
        }

        private static string Device()
        {
            return UKeyDir.Inserted ? UKeyDir.ReadLine("usb") : null;
        }

        private void Poll(object state)
        {
            string was = device, now = Device();
            device = now;
            string eventClass = now != null ? "__InstanceCreationEvent" : "__InstanceDeletionEvent";
            // 没有插拔，或不是本监视器的事件
            if ((now == null) == (was == null) || eventClass != query.EventClassName)
            {
                return;
            }
            string changed = now ?? was;
            var target = new ManagementBaseObject("Win32_USBControllerDevice");
            string host = "\\\\" + Environment.MachineName + "\\root\\cimv2:";
            target["Antecedent"] = host + "Win32_USBController.DeviceID=\"USB\\\\ROOT_HUB\"";
            target["Dependent"] = host + "Win32_PnPEntity.DeviceID=\"" + changed.Replace("\\", "\\\\") + "\"";
            var newEvent = new ManagementBaseObject(eventClass);
            newEvent["TargetInstance"] = target;
            EventArrivedEventHandler handler = EventArrived;
            if (timer != null && handler != null)
            {
                handler(this, new EventArrivedEventArgs(newEvent));
            }
        }
    }
}
