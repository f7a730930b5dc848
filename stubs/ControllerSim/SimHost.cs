// STAND-IN: starts the simulated controllers (see SimController.cs) and hands broadcast
// configuration packets to each of them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ControllerSim
{
    public class SimHost
    {
        public const int UdpConfigPort = 30718;

        public readonly List<SimController> Controllers = new List<SimController>();
        private UdpClient broadcast;

        public SimController Add(SimController controller)
        {
            Controllers.Add(controller);
            controller.Start();
            return controller;
        }

        /// <summary>Receives what is sent to 255.255.255.255 and passes it to every controller.</summary>
        public void ListenBroadcast()
        {
            broadcast = new UdpClient();
            broadcast.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            // bound to the broadcast address it gets broadcasts only: what is sent to an address no
            // controller has goes nowhere
            broadcast.Client.Bind(new IPEndPoint(IPAddress.Broadcast, UdpConfigPort));
            UdpClient b = broadcast;
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        IPEndPoint from = null;
                        byte[] d = b.Receive(ref from);
                        foreach (SimController c in Controllers.ToList())
                            c.OnUdp(d, from);
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>Serves the command port of a controller on a serial device (a pseudo-terminal).</summary>
        public static void ServeSerial(SimController controller, string device)
        {
            new Thread(() =>
            {
                try
                {
                    // reading and writing through one FileStream would drop read-ahead on a device
                    using (FileStream input = new FileStream(device, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (FileStream output = new FileStream(device, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
                        controller.Session(input, output);
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>Takes a controller off the network.</summary>
        public void Remove(SimController controller)
        {
            Controllers.Remove(controller);
            controller.Stop();
        }

        public void Stop()
        {
            broadcast?.Close();
            foreach (SimController c in Controllers)
                c.Stop();
        }

        /// <summary>
        /// ControllerSim TYPE,IP,MAC[,NAME][,boot] ... [--serial DEVICE] [--http-port N]
        /// </summary>
        public static void Main(string[] args)
        {
            SimHost host = new SimHost();
            string serial = null;
            int httpPort = 80;
            List<string[]> specs = new List<string[]>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--serial") serial = args[++i];
                else if (args[i] == "--http-port") httpPort = int.Parse(args[++i]);
                else specs.Add(args[i].Split(','));
            }
            foreach (string[] s in specs)
            {
                SimController c = new SimController(s[0], s[1], s[2], s.Length > 3 && s[3] != "boot" ? s[3] : null);
                c.InBootloader = s.Contains("boot");
                c.HttpPort = httpPort;
                host.Add(c);
                Console.WriteLine("controller " + c.Type + " at " + c.Ip + (c.InBootloader ? " (bootloader)" : ""));
            }
            host.ListenBroadcast();
            if (serial != null && host.Controllers.Count > 0)
                ServeSerial(host.Controllers[0], serial);
            while (true)
            {
                Thread.Sleep(2000);
                foreach (SimController c in host.Controllers)
                    lock (c.Log)
                    {
                        foreach (string l in c.Log) Console.WriteLine(c.Ip + " " + l);
                        c.Log.Clear();
                    }
            }
        }
    }
}
