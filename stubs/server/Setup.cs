// Stand-in for the installer of a newer version, the file the version server's ADRESS names
// (UpdateForm downloads it beside the program and starts it). The stand-in server compiles it with
// the AppId and Version it offers. Run, it installs nothing: it appends one line saying that it ran
// and for which version to setup.log beside itself, and exits.
using System;
using System.IO;

static partial class Setup
{
    static void Main()
    {
        string exe = typeof(Setup).Assembly.Location;
        File.AppendAllText(Path.Combine(Path.GetDirectoryName(exe), "setup.log"),
            DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + Path.GetFileName(exe) + " ran: " + AppId + " version " + Version + "\n");
    }
}
