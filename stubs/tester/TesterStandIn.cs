/*
 * STAND-IN for the tester instrument (not the real instrument). A plain UDP device, by default on
 * 127.0.0.1:5001, that answers the text commands PritaVel sends (one datagram per line, each
 * reply one line ending in "\r\n"):
 *   *IDN?            -> an identity the program accepts (model RWC5020B, firmware family 1.33)
 *   *SERIAL?         -> a serial number (not a demo unit)
 *   CONF:<path> <v>  -> stores v under <path> and answers ACK; a CONF line with more words stores
 *                       its last word under "<path> <the words before it>" (per-slot settings)
 *   READ:<path>? [a] -> the value stored under "<path> [a]", or NA when nothing is stored
 *                       (any query of an OPTION answers OFF: no option is licensed; the link
 *                       activation status starts as NO: no DUT has joined; the MAC send status
 *                       as IDLE: no MAC command is being sent)
 *   READ:SCREEN? s x y w h -> a blank w x h BMP file (1 bit per pixel), in as many datagrams
 *                       as it needs
 *   READ:INFO:REMOTE_NUM?   -> how many command lines it has received since the last clear
 *                       (these reads and the clear aside)
 *   READ:INFO:REMOTE_CMD? n -> the n-th of those lines (from 1), or NA
 *   EXEC:INFO:REMOTE_CLEAR  -> forgets those lines, ACK
 *   EXEC:<path>      -> ACK
 *   anything else    -> NAK
 * Given a link name (e.g. COM9), it also has a serial side: socat makes a pty with that link and
 * carries each line written to it to the UDP port and the reply back, so the same commands get
 * the same answers over RS232 (the program opens the link through Mono's SerialPort, which needs
 * LD_PRELOAD=<built stubs/ptyshim/shim.so>).
 * Start: dotnet build stubs/tester/TesterStandIn.csproj, then
 *   mono stubs/tester/bin/Debug/net48/TesterStandIn.exe [port] [loopback address] [pty link]
 * and point the program's tester IP (TB_IPADR, ini UTIL_ENV IP_ADDR) at 127.0.0.1. Tests use the
 * class in-process: new TesterStandIn(0) listens on a free port (see Port).
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.Tester
{
    public class TesterStandIn : IDisposable
    {
        public const string IDENTITY = "RWC5020B,TESTER STAND-IN,1.33";
        public const string SERIAL = "20B00512";

        private readonly UdpClient udp;
        private readonly Thread worker;
        private readonly Process serial;
        private readonly string link;
        private readonly Dictionary<string, string> stored = new Dictionary<string, string>();
        private readonly List<string> gathered = new List<string>();

        /// <summary>
        /// The UDP port the stand-in listens on.
        /// </summary>
        public int Port { get; private set; }

        public TesterStandIn(int port = 5001, string address = "127.0.0.1", string link = null)
        {
            udp = new UdpClient(new IPEndPoint(IPAddress.Parse(address), port));
            Port = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
            stored["SYSTEM:IP_ADDR"] = address;
            stored["SYSTEM:IP_TYPE"] = "STATIC";
            stored["LINK:ACTIVATION_STATUS"] = "NO";
            stored["LINK:MAC_SEND_STATUS"] = "IDLE";
            worker = new Thread(Serve) { IsBackground = true };
            worker.Start();
            if (link == null) return;

            // the serial side: a pty linked as link, each line written there sent to this port
            this.link = link;
            File.Delete(link);
            serial = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + link + " udp:" + address + ":" + Port) { UseShellExecute = false });
            for (int i = 0; i < 100 && !File.Exists(link); i++) Thread.Sleep(50);
        }

        private void Serve()
        {
            while (true)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] request;
                try
                {
                    request = udp.Receive(ref from);
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (SocketException)
                {
                    continue;
                }
                try
                {
                    List<byte[]> replies = Answer(Encoding.ASCII.GetString(request));
                    for (int i = 0; i < replies.Count; i++)
                    {
                        // a pause between the parts of a screen lets the reader empty its buffer
                        if (i > 0) Thread.Sleep(5);
                        udp.Send(replies[i], replies[i].Length, from);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The datagrams that answer one command line.
        /// </summary>
        public List<byte[]> Answer(string line)
        {
            line = line.Replace("\r", "").Replace("\n", "").Trim();
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string head = (words.Length > 0) ? words[0] : "";

            if (line.Length > 0 && !head.StartsWith("READ:INFO:REMOTE") && head != "EXEC:INFO:REMOTE_CLEAR")
            {
                lock (gathered)
                {
                    gathered.Add(line);
                }
            }
            if (head == "READ:SCREEN?" && words.Length == 6)
            {
                return Split(BlankBmp(int.Parse(words[4]), int.Parse(words[5])));
            }
            return new List<byte[]> { Encoding.ASCII.GetBytes(Reply(head, words) + "\r\n") };
        }

        private string Reply(string head, string[] words)
        {
            if (head == "*IDN?")
            {
                return IDENTITY;
            }
            if (head == "*SERIAL?")
            {
                return SERIAL;
            }
            if (head == "READ:INFO:REMOTE_NUM?" || head == "READ:INFO:REMOTE_CMD?" || head == "EXEC:INFO:REMOTE_CLEAR")
            {
                lock (gathered)
                {
                    int n;
                    if (head == "READ:INFO:REMOTE_NUM?")
                    {
                        return gathered.Count.ToString();
                    }
                    if (head == "EXEC:INFO:REMOTE_CLEAR")
                    {
                        gathered.Clear();
                        return "ACK";
                    }
                    return (words.Length == 2 && int.TryParse(words[1], out n) && n >= 1 && n <= gathered.Count) ? gathered[n - 1] : "NA";
                }
            }
            if (head.StartsWith("READ:") || ((head.StartsWith("CONF:") || head.StartsWith("EXEC:")) && head.EndsWith("?")))
            {
                string key = Key(head.Substring(5).TrimEnd('?'), words, words.Length);
                if (key.Contains("OPTION"))
                {
                    return "OFF";
                }
                lock (stored)
                {
                    return stored.ContainsKey(key) ? stored[key] : "NA";
                }
            }
            if (head.StartsWith("CONF:"))
            {
                if (words.Length < 2)
                {
                    return "NAK";
                }
                lock (stored)
                {
                    stored[Key(head.Substring(5), words, words.Length - 1)] = words[words.Length - 1];
                }
                return "ACK";
            }
            if (head.StartsWith("EXEC:"))
            {
                return "ACK";
            }
            return "NAK";
        }

        // The path followed by the words 1 .. end-1 of the line.
        private static string Key(string path, string[] words, int end)
        {
            StringBuilder key = new StringBuilder(path);
            for (int i = 1; i < end; i++)
            {
                key.Append(' ').Append(words[i]);
            }
            return key.ToString();
        }

        // A w x h black bitmap, 1 bit per pixel, rows padded to 4 bytes.
        private static byte[] BlankBmp(int w, int h)
        {
            int stride = ((w + 31) / 32) * 4;
            int size = 62 + stride * h;
            byte[] bmp = new byte[size];
            bmp[0] = (byte)'B';
            bmp[1] = (byte)'M';
            BitConverter.GetBytes(size).CopyTo(bmp, 2);
            BitConverter.GetBytes(62).CopyTo(bmp, 10);
            BitConverter.GetBytes(40).CopyTo(bmp, 14);
            BitConverter.GetBytes(w).CopyTo(bmp, 18);
            BitConverter.GetBytes(h).CopyTo(bmp, 22);
            BitConverter.GetBytes((short)1).CopyTo(bmp, 26);
            BitConverter.GetBytes((short)1).CopyTo(bmp, 28);
            BitConverter.GetBytes(stride * h).CopyTo(bmp, 34);
            BitConverter.GetBytes(2).CopyTo(bmp, 46);
            // palette: entry 0 black, entry 1 white
            bmp[58] = 255; bmp[59] = 255; bmp[60] = 255;
            return bmp;
        }

        private static List<byte[]> Split(byte[] data)
        {
            const int chunk = 60000;
            List<byte[]> parts = new List<byte[]>();
            for (int ofs = 0; ofs < data.Length; ofs += chunk)
            {
                byte[] part = new byte[Math.Min(chunk, data.Length - ofs)];
                Array.Copy(data, ofs, part, 0, part.Length);
                parts.Add(part);
            }
            return parts;
        }

        public void Dispose()
        {
            udp.Close();
            if (serial == null) return;
            if (!serial.HasExited) serial.Kill();
            serial.WaitForExit(2000);
            // killed, socat leaves its link behind
            File.Delete(link);
        }

        public static void Main(string[] args)
        {
            int port = (args.Length > 0) ? int.Parse(args[0]) : 5001;
            string address = (args.Length > 1) ? args[1] : "127.0.0.1";
            string link = (args.Length > 2) ? args[2] : null;
            using (TesterStandIn standIn = new TesterStandIn(port, address, link))
            {
                Console.WriteLine("Tester stand-in on " + address + ":" + standIn.Port + ((link != null) ? " and " + link : "") + ", Ctrl+C to stop");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
