/*
 * Prints the library paths, applies the floating-point fix and shows the resulting control word,
 * then prints the version and a random time within today, and logs one entry.
 */
using System;
using SOSTools;

internal static class Program
{
    private static void Main()
    {
        Console.WriteLine("AssemblyParh: " + Services.AssemblyParh);
        Console.WriteLine("SOSApplicationPath: " + Services.SOSApplicationPath);
        Services.FW11_GDI_BugFix();
        // A zero mask only reads the control word.
        Console.WriteLine("FW11_GDI_BugFix: masked bits " + Services._controlfp(0, 0));
        Console.WriteLine("CurrentVersion: " + Services.CurrentVersion);
        Console.WriteLine("GetRandomTime: " + Services.GetRandomTime(DateTime.Today, DateTime.Today.AddDays(1)));
        SysLog.LogError(new Exception("example"), "Example entry");
        Console.WriteLine("SysLog.LogError: wrote SOSTools.log");
    }
}
