/*
 * Drives each kind of transfer the factory offers against a SimController on a loopback address.
 * Every test goes through the Run helper, which starts a transfer, waits for its single end event
 * and returns the error or null. xUnit makes a new instance for each test, so the constructor
 * gives each test its own controller on a fresh address and Dispose stops it. After a transfer,
 * the tests inspect the controller's Application, Images, Log, ResetCount and InBootloader. The
 * cases cover the firmware path through the bootloader, resets, a refused command, an unreachable
 * address and cancellation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using ControllerSim;
using TransferXENAXData.Data;
using Xunit;

namespace TransferXENAXData.Tests
{
    /// <summary>Each transfer from the public factory against the controller stand-in on loopback addresses.</summary>
    public class TransferTests : IDisposable
    {
        /// <summary>
        /// Static and raised with Interlocked, so every instance, even in parallel runs, gets a
        /// different host number; the first gets 21.
        /// </summary>
        private static int next = 20;
        private readonly SimController sim;
        private readonly IPEndPoint endPoint;

        public TransferTests()
        {
            int n = Interlocked.Increment(ref next);
            // The last MAC byte is the same number in hex: n = 21 gives "15".
            sim = new SimController("Xvi75V8S", "127.0.3." + n, "00-50-C2-00-03-" + n.ToString("X2"));
            // All instances share this port; it binds per IP, and Start opens the HTTP listener
            // only for Xvi48V8, not for this Xvi75V8S.
            sim.HttpPort = 18080;
            sim.Start();
            // These tests use the command port, SocketPort, not HTTP.
            endPoint = new IPEndPoint(sim.Ip, sim.SocketPort);
        }

        public void Dispose()
        {
            sim.Stop();
        }

        /// <summary>Runs a transfer to its end; the error, or null when it finished.</summary>
        internal static TransferXENAXError Run(ITransfer transfer, object data, List<int> progress = null, int timeoutMs = 40000)
        {
            ManualResetEvent done = new ManualResetEvent(false);
            TransferXENAXError error = null;
            int events = 0;
            // progress is optional; when it is null, percent reports are dropped.
            transfer.OnProgress += (t, p) => progress?.Add(p.Percent);
            // Both end events raise the same counter and signal the same event, so a transfer that
            // reports both finished and error, or either one twice, fails the check below.
            transfer.OnFinished += t => { events++; done.Set(); };
            transfer.OnError += (t, e) => { events++; error = e; done.Set(); };
            transfer.Start(data);
            Assert.True(done.WaitOne(timeoutMs), "transfer did not end");
            // The pause gives a late second end event time to arrive before the count is checked.
            Thread.Sleep(100);
            Assert.Equal(1, events);
            return error;
        }

        [Fact]
        public void LegacyApplicationLoadsAndReadsBackOverTcp()
        {
            LegacyApplication app = new LegacyApplication();
            app.parseData(TestData.LegacyLines());
            List<int> progress = new List<int>();
            Assert.Null(Run(TransferFactory.LoadApplication(endPoint), app, progress));
            Assert.Equal(TestData.LegacyLines(), sim.Application);
            // Only the last reported percent is checked here.
            Assert.Equal(100, progress.Last());

            List<string> read = new List<string>();
            Assert.Null(Run(TransferFactory.GetApplication(endPoint), read));
            Assert.Equal(TestData.LegacyLines(), read);
        }

        [Fact]
        public void JsonApplicationLoadsAndReadsBackOverTcp()
        {
            JsonApplication app = new JsonApplication();
            app.parseData(TestData.ControllerJson());
            Assert.Null(Run(TransferFactory.LoadApplication(endPoint), app));

            List<string> read = new List<string>();
            Assert.Null(Run(TransferFactory.GetApplication(endPoint), read));
            Assert.Equal(Transfer.Transfer.SplitLines(app.JsonString), read);
        }

        [Fact]
        public void BatchesGoInOrderWithProgress()
        {
            List<List<string>> batches = new List<List<string>> { new List<string> { "B1", "B2" }, new List<string> { "B3" }, new List<string> { "B4" }, new List<string> { "B5" } };
            List<int> progress = new List<int>();
            Assert.Null(Run(TransferFactory.LoadBusmodule(endPoint), batches, progress));
            // The lines of all batches land, in order, in one image under LBUS.
            Assert.Equal(new[] { "B1", "B2", "B3", "B4", "B5" }, sim.Images["LBUS"]);
            // Progress is expected once per batch, not per line: four batches give steps of 25,
            // even though there are five lines.
            Assert.Equal(new[] { 25, 50, 75, 100 }, progress);
        }

        [Fact]
        public void CoProcessorImageLoads()
        {
            Assert.Null(Run(TransferFactory.LoadCoProcessor(endPoint), new List<string> { "C1", "C2" }));
            Assert.Equal(new[] { "C1", "C2" }, sim.Images["LCOP"]);
        }

        [Fact]
        public void FirmwareGoesThroughTheBootloader()
        {
            string[] mot = { "S00600004844521B", "S1130000285F245F2212226A000424290008237C2A", "S9030000FC" };
            Assert.Null(Run(TransferFactory.LoadFirmware(endPoint), mot.ToList()));
            Assert.Equal(mot, sim.Images["FW"]);
            Assert.False(sim.InBootloader);
            // In SimController, RESO counts one restart and sets a boot window. A "ver" inside
            // that window puts it in the bootloader and clears the FW image. The bootloader's "s"
            // counts the second restart and leaves.
            Assert.Equal(2, sim.ResetCount);
        }

        [Fact]
        public void FirmwareToControllerAlreadyInBootloader()
        {
            // The controller starts in the bootloader, and the transfer is told so through
            // AlreadyInBootloader.
            sim.InBootloader = true;
            ITransfer transfer = TransferFactory.LoadFirmware(endPoint);
            transfer.AlreadyInBootloader = true;
            Assert.Null(Run(transfer, new List<string> { "S9030000FC" }));
            Assert.Equal(new[] { "S9030000FC" }, sim.Images["FW"]);
            Assert.False(sim.InBootloader);
        }

        [Fact]
        public void ResetRestartsTheController()
        {
            Assert.Null(Run(TransferFactory.ResetController(endPoint), null));
            Assert.Equal(1, sim.ResetCount);
            // Log holds every command line the controller received, so this shows RESO was
            // actually sent.
            Assert.Contains("RESO", sim.Log);
        }

        [Fact]
        public void ResetWaitsForALinkSlowToOpen()
        {
            // the port listens only half a second after Start, so the link opens on a retry
            sim.Stop();
            // Stop closes the command listener, and this thread reopens every side after 500 ms.
            new Thread(() => { Thread.Sleep(500); sim.Start(); }).Start();
            Assert.Null(Run(TransferFactory.ResetController(endPoint), null));
            Assert.Contains("RESO", sim.Log);
        }

        [Fact]
        public void ResetOfBootloaderStartsTheFirmware()
        {
            sim.InBootloader = true;
            ITransfer transfer = TransferFactory.ResetController(endPoint);
            transfer.AlreadyInBootloader = true;
            Assert.Null(Run(transfer, null));
            Assert.False(sim.InBootloader);
            // In SimController the bootloader leaves on "s" and would log any RESO; the test
            // expects none to be sent.
            Assert.DoesNotContain("RESO", sim.Log);
        }

        [Fact]
        public void RefusedStartCommandEndsInError()
        {
            sim.InBootloader = true;   // a bootloader refuses LAPP
            TransferXENAXError error = Run(TransferFactory.LoadApplication(endPoint), TestData.LegacyLines());
            // In SimController the bootloader answers "?" to LAPP; the test expects that to end
            // the transfer with code 90.
            Assert.Equal(90, error.Code);
        }

        [Fact]
        public void UnreachableControllerEndsInError()
        {
            // No controller is started at this address; the test expects code 92.
            TransferXENAXError error = Run(TransferFactory.LoadSMU(new IPEndPoint(IPAddress.Parse("127.0.3.250"), 10001)), new List<string> { "X" });
            Assert.Equal(92, error.Code);
        }

        [Fact]
        public void CancelStopsTheTransferWithoutFinishing()
        {
            // 200 one-line batches make the transfer long enough for Cancel, called right after
            // Start, to stop it partway.
            List<List<string>> batches = Enumerable.Range(0, 200).Select(i => new List<string> { "L" + i }).ToList();
            ITransfer transfer = TransferFactory.LoadSignateq(endPoint);
            bool finished = false;
            transfer.OnFinished += t => finished = true;
            transfer.Start(batches);
            transfer.Cancel();
            // Three seconds gives a transfer that ignored Cancel time to finish and set finished.
            // The LSIG image may be missing or partial, but it must hold fewer than 200 lines.
            Thread.Sleep(3000);
            Assert.False(finished);
            Assert.True(!sim.Images.ContainsKey("LSIG") || sim.Images["LSIG"].Count < 200);
        }
    }
}
