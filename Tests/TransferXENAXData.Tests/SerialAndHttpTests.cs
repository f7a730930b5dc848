/*
 * Runs transfers over the two links other than TCP. The first is a serial line built from a socat
 * pseudo-terminal pair, with SimHost serving the controller on one end. The second is HTTP to an
 * Xvi48V8 controller on its own port. Each test checks what the controller stored, and stops socat
 * or the controller in finally so a failed assertion leaves no process or listener running. A
 * third test sends an HTTP read to an address where no controller was started and expects error
 * code 95.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using ControllerSim;
using TransferXENAXData.Data;
using Xunit;

namespace TransferXENAXData.Tests
{
    public class SerialAndHttpTests
    {
        /// <summary>A pseudo-terminal pair made by socat: the program's end and the controller's end.</summary>
        private static Process PtyPair(string a, string b)
        {
            // socat must be on the PATH; it creates two raw, non-echoing pseudo-terminals and a
            // symlink to each at the given paths.
            Process socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + a + " pty,raw,echo=0,link=" + b) { UseShellExecute = false });
            // Waits at most 50 × 100 ms = 5 s for both links to appear; the process is returned
            // either way.
            for (int i = 0; i < 50 && !(File.Exists(a) && File.Exists(b)); i++)
                Thread.Sleep(100);
            return socat;
        }

        [Fact]
        public void ApplicationAndFirmwareLoadOverSerialPort()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string port = Path.Combine(dir, "ttyProgram"), device = Path.Combine(dir, "ttyController");
            Process socat = PtyPair(port, device);
            try
            {
                SimController sim = new SimController("Xvi75V8S", "127.0.4.1", "00-50-C2-00-04-01");
                SimHost.ServeSerial(sim, device);
                Assert.Null(TransferTests.Run(TransferFactory.LoadApplication(port, 115200), TestData.LegacyLines()));
                Assert.Equal(TestData.LegacyLines(), sim.Application);

                // The firmware load must leave the controller out of its bootloader afterwards.
                Assert.Null(TransferTests.Run(TransferFactory.LoadFirmware(port, 115200), new List<string> { "S9030000FC" }));
                Assert.Equal(new[] { "S9030000FC" }, sim.Images["FW"]);
                Assert.False(sim.InBootloader);
            }
            finally
            {
                socat.Kill();
            }
        }

        [Fact]
        public void Xvi48ApplicationLoadsAndReadsBackOverHttp()
        {
            // HttpPort is set before Start because Start opens the HTTP listener on it, and only
            // for the Xvi48V8 type.
            SimController sim = new SimController("Xvi48V8", "127.0.4.2", "00-50-C2-00-04-02") { HttpPort = 18081 };
            sim.Start();
            try
            {
                IPEndPoint http = new IPEndPoint(sim.Ip, sim.HttpPort);
                JsonApplication app = new JsonApplication();
                app.parseData(TestData.ControllerJson());
                Assert.Null(TransferTests.Run(TransferFactory.LoadApplication(http, true), app));

                List<string> read = new List<string>();
                Assert.Null(TransferTests.Run(TransferFactory.GetApplication(http, true), read));
                // Read back over HTTP, the application must equal JsonString split into lines, the
                // same result the TCP test expects.
                Assert.Equal(Transfer.Transfer.SplitLines(app.JsonString), read);
            }
            finally
            {
                sim.Stop();
            }
        }

        [Fact]
        public void HttpToSilentControllerEndsInError()
        {
            TransferXENAXError error = TransferTests.Run(TransferFactory.GetApplication(new IPEndPoint(IPAddress.Parse("127.0.4.250"), 18082), true), new List<string>());
            Assert.Equal(95, error.Code);
        }
    }
}
