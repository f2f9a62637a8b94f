/*
 * STAND-IN for the gateway under test (a LoRa gateway's UDP packet forwarder; not a real
 * gateway). It sends, from its own address, to the program's gateway host port (TB_GW_HOST_PORT,
 * ini UTIL_ENV DUT_GW_HOST_PORT) as a packet forwarder does (protocol version 2, header: version,
 * 2-byte token, identifier, then the 8-byte gateway EUI):
 *   PULL_DATA        at the start and every 10 s
 *   PUSH_DATA        one rxpk (stat 1, LORA SF7BW125 4/5) with the frequency, RSSI, SNR and
 *                    payload (base64) it is given; the payload is by default the program's test
 *                    payload, 16 zero bytes
 * and prints what comes back: PUSH_ACK, PULL_ACK, and a PULL_RESP with its txpk JSON.
 * Start: dotnet build stubs/gateway/GatewayStandIn.csproj, then
 *   mono stubs/gateway/bin/Debug/net48/GatewayStandIn.exe [host] [port] [own address]
 * (default 127.0.0.1 1700 127.0.0.1); each line read then sends one PUSH_DATA:
 *   <freq MHz> [rssi dBm] [snr dB] [payload]      e.g. 868.1 -80 7.5
 * The program parses packets only from its gateway IP (TB_DUT_GW_IP, ini UTIL_ENV DUT_GW_ADDR),
 * which is the own address. Tests use the class in-process: new GatewayStandIn(...).Push(...).
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.Gateway
{
    public class GatewayStandIn : IDisposable
    {
        public const string TEST_PAYLOAD = "AAAAAAAAAAAAAAAAAAAAAA==";
        private const byte VERSION = 2, PUSH_DATA = 0, PUSH_ACK = 1, PULL_DATA = 2, PULL_RESP = 3, PULL_ACK = 4;
        private static readonly byte[] EUI = { 0xAA, 0x55, 0x5A, 0x00, 0x00, 0x00, 0x00, 0x01 };

        private readonly UdpClient udp;
        private readonly IPEndPoint host;
        private readonly Random random = new Random();
        private readonly Timer puller;
        private readonly StringBuilder received = new StringBuilder();

        /// <summary>
        /// One line per datagram received so far: PUSH_ACK, PULL_ACK or PULL_RESP and its JSON.
        /// </summary>
        public string Received
        {
            get { lock (received) { return received.ToString(); } }
        }

        public GatewayStandIn(string host = "127.0.0.1", int port = 1700, string address = "127.0.0.1")
        {
            udp = new UdpClient(new IPEndPoint(IPAddress.Parse(address), 0));
            this.host = new IPEndPoint(IPAddress.Parse(host), port);
            new Thread(Listen) { IsBackground = true }.Start();
            puller = new Timer(_ => Send(PULL_DATA, ""), null, 0, 10000);
        }

        /// <summary>
        /// Sends one PUSH_DATA whose rxpk carries the frequency (MHz), RSSI (dBm), SNR (dB) and
        /// base64 payload.
        /// </summary>
        public void Push(double freq, double rssi = -80, double snr = 7.5, string payload = TEST_PAYLOAD)
        {
            string json = string.Format(CultureInfo.InvariantCulture,
                "{{\"rxpk\":[{{\"time\":\"{0:yyyy-MM-ddTHH:mm:ss.ffffffZ}\",\"tmst\":{1},\"chan\":0,\"rfch\":0,\"freq\":{2},\"stat\":1," +
                "\"modu\":\"LORA\",\"datr\":\"SF7BW125\",\"codr\":\"4/5\",\"rssi\":{3},\"lsnr\":{4},\"size\":{5},\"data\":\"{6}\"}}]}}",
                DateTime.UtcNow, (uint)Environment.TickCount * 1000u, freq, rssi, snr, Convert.FromBase64String(payload).Length, payload);
            Send(PUSH_DATA, json);
        }

        private void Send(byte id, string json)
        {
            byte[] head = { VERSION, (byte)random.Next(256), (byte)random.Next(256), id };
            byte[] body = Encoding.ASCII.GetBytes(json);
            byte[] packet = new byte[head.Length + EUI.Length + body.Length];
            head.CopyTo(packet, 0);
            EUI.CopyTo(packet, head.Length);
            body.CopyTo(packet, head.Length + EUI.Length);
            try
            {
                udp.Send(packet, packet.Length, host);
            }
            catch (Exception)
            {
            }
        }

        private void Listen()
        {
            while (true)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] packet;
                try
                {
                    packet = udp.Receive(ref from);
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (SocketException)
                {
                    continue;
                }
                if (packet.Length < 4) continue;
                string line = (packet[3] == PUSH_ACK) ? "PUSH_ACK" : (packet[3] == PULL_ACK) ? "PULL_ACK"
                    : (packet[3] == PULL_RESP) ? "PULL_RESP " + Encoding.ASCII.GetString(packet, 4, packet.Length - 4) : "identifier " + packet[3];
                lock (received)
                {
                    received.Append(line).Append('\n');
                }
                Console.WriteLine("Received: " + line);
            }
        }

        public void Dispose()
        {
            puller.Dispose();
            udp.Close();
        }

        public static void Main(string[] args)
        {
            string host = (args.Length > 0) ? args[0] : "127.0.0.1";
            int port = (args.Length > 1) ? int.Parse(args[1]) : 1700;
            string address = (args.Length > 2) ? args[2] : "127.0.0.1";
            using (GatewayStandIn standIn = new GatewayStandIn(host, port, address))
            {
                Console.WriteLine("Gateway stand-in " + address + " -> " + host + ":" + port + "; lines: <freq MHz> [rssi] [snr] [payload]");
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (w.Length == 0) continue;
                    CultureInfo c = CultureInfo.InvariantCulture;
                    standIn.Push(double.Parse(w[0], c), (w.Length > 1) ? double.Parse(w[1], c) : -80, (w.Length > 2) ? double.Parse(w[2], c) : 7.5,
                        (w.Length > 3) ? w[3] : TEST_PAYLOAD);
                    Console.WriteLine("Sent: PUSH_DATA freq=" + w[0]);
                }
            }
        }
    }
}
