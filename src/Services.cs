using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SOSTools
{
    public sealed class Services
    {

        /// <summary>
        /// One shared instance, so successive calls draw from a single sequence instead of
        /// reseeding each time.
        /// </summary>
        private static Random _randObj = new Random();

        /// <summary>
        /// WarGaming.net FW11 bug fix for GDI+
        /// </summary>
        /// <param name="controlword"></param>
        /// <param name="mask"></param>
        /// <returns></returns>
        [DllImport("msvcrt.dll")]
        public static extern uint _controlfp(uint controlword, uint mask);

        /// <summary>
        /// hidden constructor, private pls!
        /// </summary>
        private Services() { }

        #region ApplicationPath

        /// <summary>
        /// Returns string containing location of the assembly file
        /// </summary>
        public static string AssemblyParh
        {
            get { return Assembly.GetAssembly(typeof(Services)).Location; }
        }

        /// <summary>
        /// Returns string containing the location of currently running assembly
        /// </summary>
        public static string SOSApplicationPath
        {
            // Location includes the file name; this keeps only its folder.
            get { return (new FileInfo(AssemblyParh)).DirectoryName; }
        }

        #endregion

        /// <summary>
        /// Obvious fix for WG's memory leak (GDI+ Out of memory exception with 100% memory residence RAM)
        /// </summary>
        public static void FW11_GDI_BugFix()
        {
            // The CRT control word applies only to the calling thread.
            _controlfp(0x8001F, 0x00000010);
        }

        /// <summary>
        /// Returns the current product version stored in HKLM\SOFTWARE\SOS\Version.
        /// 
        /// Empty string in case of error; the error is written to the log.
        /// </summary>
        /// <returns>Current product version number.</returns>
        public static string CurrentVersion
        {
            get
            {
                try
                {
                    RegistryKey hKeyVerNumber = Registry.LocalMachine
                                                        .OpenSubKey(@"SOFTWARE\SOS");
                    // A missing key gives an empty string, but a key without a Version value gives
                    // null through the cast.
                    if (hKeyVerNumber == null)
                        return string.Empty;
                    return (string)hKeyVerNumber.GetValue("Version");
                }
                catch (System.Security.SecurityException exc)
                {
                    SysLog.LogError(exc, "You don't have permissions to access version registry key");
                    return string.Empty;
                }
                catch (System.ObjectDisposedException exc)
                {
                    SysLog.LogError(exc, "Registry key containing version number is closed.");
                    return string.Empty;
                }
                catch (System.ArgumentNullException exc)
                {
                    SysLog.LogError(exc, "Cannot obtain version number. Registry key entry is empty");
                    return string.Empty;
                }
                catch (UnauthorizedAccessException exc)
                {
                    SysLog.LogError(exc, "You don't have permissions to access version registry key");
                    return string.Empty;
                }

            }
        }
            
        /// <summary>
        /// Returns a random Date/Time between two DateTime objects.
        /// </summary>
        /// <param name="leftBountTime">Earliest date/time posible</param>
        /// <param name="rightBountTime">Latest date/time posible</param>
        /// <remarks>For best results, set start and end to be zero'd milliseconds.</remarks>
        public static DateTime GetRandomTime(DateTime leftBountTime, DateTime rightBountTime)
        {
            TimeSpan ts = rightBountTime - leftBountTime;
            // NextDouble is in [0, 1), so the result runs from the left bound up to but not
            // including the right one. For bounds 10 seconds apart, a draw of 0.25 gives left +
            // 2.5 s. If the right bound is earlier, the span is negative and the result lands
            // between them, counting back from the left bound.
            double dblResult = _randObj.NextDouble() * ts.TotalSeconds;
            return leftBountTime.AddSeconds(dblResult);            
        }
    }
}
