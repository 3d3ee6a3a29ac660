// Stand-in for the updater ("Update Utility.exe") that the update site serves beside the installer: the maker's own
// program, which can't be had, not part of WorkBench. It does only the part WorkBench relies on: WorkBench downloads it
// with the installer into its tempUpdateDir, writes updateRef.xml there and starts it; the stand-in reads the program's
// folder and exe name from that updateRef.xml and starts the program again with "postUpdate" (it installs nothing).
// Start: Update Utility.exe (WorkBench starts it; it reads updateRef.xml where WorkBench wrote it)
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace Stubs
{
    public static class UpdateUtility
    {
        public static int Main(string[] args)
        {
            XmlDocument updateRef = new XmlDocument();
            updateRef.Load(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sample Vendor", "tempUpdateDir", "updateRef.xml"));
            XmlNode info = updateRef["UpdateInfo"];
            string program = info["WorkingDir"].InnerText + info["ExeName"].InnerText;
            Process.Start(program, "postUpdate");
            return 0;
        }
    }
}
