/*
 * STAND-IN for the device under test (a LoRaWAN end device on a serial line; not a real device).
 * It starts socat to make a pseudo-terminal pair: the program opens the link (default /tmp/ttyDUT)
 * as its DUT port, and the stand-in answers on the other end (the link name + "_dev"). Each
 * command line, ended by CR, LF or both, gets a reply ending in "\r\n", as an AT-style test DUT
 * answers:
 *   AT+<NAME>=<value>  -> stores the value, "OK"
 *   AT+<NAME>?         -> "+<NAME>: <stored value, or 0>" and "OK"
 *   any other line     -> "OK"
 * Start (socat needed):
 *   dotnet build stubs/dut/DutStandIn.csproj && mono stubs/dut/bin/Debug/net48/DutStandIn.exe [/tmp/ttyDUT]
 * then run the program with LD_PRELOAD=<built stubs/ptyshim/shim.so> (Mono's SerialPort cannot
 * open a pty without it) and open /tmp/ttyDUT as the DUT port. Tests use the class in-process:
 * new DutStandIn(link).
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Stubs.Dut
{
    public class DutStandIn : IDisposable
    {
        private readonly Process socat;
        private readonly string devPath;
        private readonly FileStream dev;
        private readonly Thread worker;
        private readonly StringBuilder received = new StringBuilder();
        private readonly Dictionary<string, string> stored = new Dictionary<string, string>();

        /// <summary>
        /// The path the program opens as its DUT port.
        /// </summary>
        public string PortPath { get; private set; }

        /// <summary>
        /// Every character received so far, line endings included.
        /// </summary>
        public string Received
        {
            get { lock (received) { return received.ToString(); } }
        }

        /// <summary>
        /// True when socat can be found on the PATH.
        /// </summary>
        public static bool SocatAvailable()
        {
            foreach (string dir in (Environment.GetEnvironmentVariable("PATH") ?? "").Split(':'))
            {
                if (dir.Length > 0 && File.Exists(Path.Combine(dir, "socat"))) return true;
            }
            return false;
        }

        public DutStandIn(string link = "/tmp/ttyDUT")
        {
            PortPath = link;
            devPath = link + "_dev";
            // a pair left by a socat that was killed would pass for the new one
            File.Delete(link);
            File.Delete(devPath);
            ProcessStartInfo psi = new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + link + " pty,raw,echo=0,link=" + devPath);
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = true;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            socat = Process.Start(psi);

            for (int i = 0; i < 100 && !(File.Exists(link) && File.Exists(devPath)); i++)
            {
                Thread.Sleep(50);
            }
            if (!(File.Exists(link) && File.Exists(devPath)))
            {
                Dispose();
                throw new IOException("socat made no pty pair at " + link);
            }
            dev = new FileStream(devPath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            worker = new Thread(Serve) { IsBackground = true };
            worker.Start();
        }

        private void Serve()
        {
            byte[] buf = new byte[256];
            StringBuilder line = new StringBuilder();
            while (true)
            {
                int n;
                try
                {
                    n = dev.Read(buf, 0, buf.Length);
                }
                catch (Exception)
                {
                    return;
                }
                if (n <= 0) return;

                string text = Encoding.ASCII.GetString(buf, 0, n);
                lock (received) { received.Append(text); }
                foreach (char c in text)
                {
                    if (c != '\r' && c != '\n')
                    {
                        line.Append(c);
                        continue;
                    }
                    if (line.Length == 0) continue;
                    byte[] reply = Encoding.ASCII.GetBytes(Answer(line.ToString()));
                    line.Clear();
                    try
                    {
                        dev.Write(reply, 0, reply.Length);
                        dev.Flush();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The reply to one command line.
        /// </summary>
        public string Answer(string cmd)
        {
            cmd = cmd.Trim();
            if (cmd.StartsWith("AT+") && cmd.EndsWith("?"))
            {
                string name = cmd.Substring(3, cmd.Length - 4);
                string value;
                lock (stored)
                {
                    value = stored.ContainsKey(name) ? stored[name] : "0";
                }
                return "+" + name + ": " + value + "\r\nOK\r\n";
            }
            if (cmd.StartsWith("AT+") && cmd.Contains("="))
            {
                int eq = cmd.IndexOf('=');
                lock (stored)
                {
                    stored[cmd.Substring(3, eq - 3)] = cmd.Substring(eq + 1);
                }
            }
            return "OK\r\n";
        }

        public void Dispose()
        {
            try
            {
                if (!socat.HasExited) socat.Kill();
                socat.WaitForExit(2000);
            }
            catch (Exception)
            {
            }
            if (dev != null) dev.Dispose();
            // killed, socat leaves its links behind
            File.Delete(PortPath);
            File.Delete(devPath);
        }

        public static void Main(string[] args)
        {
            using (DutStandIn standIn = new DutStandIn((args.Length > 0) ? args[0] : "/tmp/ttyDUT"))
            {
                Console.WriteLine("DUT stand-in: open " + standIn.PortPath + " as the DUT port, Ctrl+C to stop");
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
        }
    }
}
