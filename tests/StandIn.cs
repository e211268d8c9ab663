using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsForms06
{
    /// <summary>
    /// Runs stubs/bootloader.py on a pty path of its own for one test, and a Form1 that has opened
    /// it and connected.
    /// </summary>
    sealed class StandIn : IDisposable
    {
        public readonly string Port = "/tmp/ttySTM32-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        public readonly Form1 Form = new Form1();
        private readonly Process process;
        private readonly StringBuilder output = new StringBuilder();

        public StandIn(string chip = "STM32F407")
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Goes up from the build output until a folder holding stubs is found.
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            ProcessStartInfo info = new ProcessStartInfo("python3", Path.Combine(dir, "stubs", "bootloader.py") + " " + Port + " " + chip);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            process = Process.Start(info);
            // Output lines arrive on another thread, so each write and each read of the buffer
            // takes the lock.
            process.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            Assert.True(Wait(() => File.Exists(Port)), "the stand-in did not start");
            // Passing true selects the STM32F100 and false the STM32F407, for Form1's
            // chip-dependent commands.
            Form.SelectChip(chip == "STM32F100");
            Form.OpenPort(Port, 115200, 1000);
            Assert.Equal(MyClass01.ACK, Form.Connect());
        }

        public string Output
        {
            get { lock (output) return output.ToString(); }
        }

        public string[] Log
        {
            get { return LogOf(Form); }
        }

        public static string[] LogOf(Form1 form)
        {
            return form.listBoxLog.Items.Cast<string>().ToArray();
        }

        public static bool Wait(Func<bool> done)
        {
            // Polls up to 100 times, 50 ms apart, which is about five seconds. A last check after
            // the loop still counts a condition met late.
            for (int i = 0; i < 100 && !done(); i++)
            {
                Thread.Sleep(50);
            }
            return done();
        }

        public static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
        }

        public void Dispose()
        {
            // The port is closed before the process is killed and its pty path is deleted.
            Form.ClosePort();
            Form.Dispose();
            process.Kill();
            process.WaitForExit();
            File.Delete(Port);
        }
    }
}
