/*
 * Checks Services and SysLog against real effects: the built SOSTools.dll, the process
 * floating-point control word, a private Mono registry folder, and the log file beside the DLL.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace SOSTools.Tests
{
    public class ServicesTests
    {
        [Fact]
        public void PathsPointAtSOSToolsDllAndItsFolder()
        {
            Assert.Equal("SOSTools.dll", Path.GetFileName(Services.AssemblyParh));
            Assert.True(File.Exists(Services.AssemblyParh));
            Assert.Equal(Path.GetDirectoryName(Services.AssemblyParh), Services.SOSApplicationPath);
        }

        [Fact]
        public void FW11_GDI_BugFixMasksInvalidOperation()
        {
            Services.FW11_GDI_BugFix();
            // 0x10 is the invalid-operation mask bit of _controlfp; the other bits are masked off
            // so that unrelated settings cannot fail the test.
            Assert.Equal(0x10u, Services._controlfp(0, 0) & 0x10);
        }

        [Fact]
        public void CurrentVersionReadsRegistryAndIsEmptyWithoutKey()
        {
            // Mono keeps HKLM under MONO_REGISTRY_PATH: a new folder of this test's own
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            // The registry folder is brand new, so no SOS key exists yet and an empty string is
            // expected.
            Assert.Equal(string.Empty, Services.CurrentVersion);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SOS"))
                key.SetValue("Version", "1.2.3");
            Assert.Equal("1.2.3", Services.CurrentVersion);
        }

        [Fact]
        public void GetRandomTimeStaysWithinBounds()
        {
            DateTime left = new DateTime(2020, 1, 1), right = left.AddHours(1);
            // A single draw proves little, so 100 draws are checked against the closed range.
            for (int i = 0; i < 100; i++)
                Assert.InRange(Services.GetRandomTime(left, right), left, right);
            // Equal bounds leave no span, so the result must be exactly left.
            Assert.Equal(left, Services.GetRandomTime(left, left));
        }

        [Fact]
        public void LogErrorAppendsMessageAndException()
        {
            string log = Path.Combine(Services.SOSApplicationPath, "SOSTools.log");
            // Overwriting first gives known content, and the StartsWith check then proves that
            // LogError appends instead of truncating.
            File.WriteAllText(log, "earlier" + Environment.NewLine);
            SysLog.LogError(new InvalidOperationException("disk gone"), "Cannot save");
            string text = File.ReadAllText(log);
            Assert.StartsWith("earlier", text);
            Assert.Contains("Cannot save", text);
            Assert.Contains("System.InvalidOperationException: disk gone", text);
        }
    }
}
