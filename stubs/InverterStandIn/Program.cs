// Stand-in for the inverter: starts the Device (Device.cs) as a console program.
// Usage: mono InverterStandIn.exe [port] [--bootloader]   (port 47001 by default; --bootloader
// starts it in bootloader mode, as a device left there by an earlier update).
using System;
using System.IO;
using System.Threading;

namespace InverterStandIn
{
    class Program
    {
        static void Main(string[] args)
        {
            int port = 47001;
            bool bootloaderMode = false;
            foreach (string arg in args)
            {
                if (arg == "--bootloader")
                    bootloaderMode = true;
                else
                    port = int.Parse(arg);
            }

            Device device = new Device(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.txt"), bootloaderMode);
            device.Start();
            Console.WriteLine("Inverter stand-in on udp:127.0.0.1:" + port + (bootloaderMode ? " (bootloader mode)" : ""));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
