using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace QUALABEX.Tests
{
    /// <summary>
    /// The device stand-in of stubs/ (built with the tests), run under Mono on a free port.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        readonly Process process;
        public readonly int Port;

        public StandIn() : this("") { }

        /// <summary>options: as on the stand-in's command line, such as "--firmware 3.1.0".</summary>
        internal StandIn(string options)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs", "bin")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            string exe = Directory.GetFiles(Path.Combine(dir, "stubs", "bin"), "UnitStandIn.exe", SearchOption.AllDirectories).First();

            process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Port + " " + options)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Its first line says that it listens.
            process.StandardOutput.ReadLine();
            process.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
        }
    }
}
