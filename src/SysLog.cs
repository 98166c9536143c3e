using System;
using System.IO;

namespace SOSTools
{
    public static class SysLog
    {
        /// <summary>
        /// Appends the time, the message and the exception to SOSTools.log beside SOSTools.dll
        /// </summary>
        public static void LogError(Exception exc, string message)
        {
            // AppendAllText creates the file when missing and keeps earlier entries; the "s"
            // format gives a sortable local time without zone.
            File.AppendAllText(Path.Combine(Services.SOSApplicationPath, "SOSTools.log"),
                               DateTime.Now.ToString("s") + " " + message + Environment.NewLine + exc + Environment.NewLine);
        }
    }
}
