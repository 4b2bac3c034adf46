// Stand-in for the Bus_UdpScan library (this machine's network adapters and the UDP device scan),
// with ScanDevice, a stand-in device that answers the scan. The scan goes only to the address in the
// app setting "UdpScanAddress" (127.0.0.1 when unset) and only from the adapter holding that
// address, so it never reaches another host and is never a broadcast. When the app setting
// "UdpScanDevice" names a device, the first scan starts one ScanDevice of that name on that address.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Bus_UdpScan
{
    public class NetAdapterInfo
    {
        public string Name;
        public string Ip;
        public PhysicalAddress Mac;
    }

    /// <summary>
    /// Ip comes in the device's word order: a.b.c.d is sent as b, a, d, c.
    /// </summary>
    public class DeviceInfo
    {
        public byte[] Id;
        public byte[] Ip;
        public byte[] Name;
    }

    public static class UdpScan
    {
        public const int Port = 28500;
        internal static readonly byte[] Request = Encoding.ASCII.GetBytes("UDPSCAN");
        public static string Address = ConfigurationManager.AppSettings["UdpScanAddress"] ?? "127.0.0.1";
        private static readonly string DeviceName = ConfigurationManager.AppSettings["UdpScanDevice"];
        private static ScanDevice _device;

        /// <summary>
        /// One entry per adapter that is not down and has an IPv4 address, keyed by adapter name.
        /// </summary>
        public static Dictionary<string, NetAdapterInfo> GetAdapterMap()
        {
            Dictionary<string, NetAdapterInfo> map = new Dictionary<string, NetAdapterInfo>();
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus == OperationalStatus.Down)
                    continue;
                foreach (UnicastIPAddressInformation addr in nic.GetIPProperties().UnicastAddresses)
                {
                    if (addr.Address.AddressFamily == AddressFamily.InterNetwork && !map.ContainsKey(nic.Name))
                        map.Add(nic.Name, new NetAdapterInfo { Name = nic.Name, Ip = addr.Address.ToString(), Mac = nic.GetPhysicalAddress() });
                }
            }
            return map;
        }

        /// <summary>
        /// Devices answering within 300 ms, keyed by their address; empty unless localIp is the set address.
        /// </summary>
        public static Dictionary<string, DeviceInfo> Scan(string localIp, PhysicalAddress mac)
        {
            Dictionary<string, DeviceInfo> devs = new Dictionary<string, DeviceInfo>();
            if (localIp != Address)
                return devs;
            if (DeviceName != null && _device == null)
            {
                try
                {
                    _device = new ScanDevice(Address, new byte[] { 0x00, 0x01 }, DeviceName);
                }
                catch (SocketException)
                {
                    // another program's stand-in device already answers on this address
                }
            }
            using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Parse(localIp), 0)))
            {
                udp.Client.ReceiveTimeout = 300;
                udp.Send(Request, Request.Length, new IPEndPoint(IPAddress.Parse(Address), Port));
                try
                {
                    while (true)
                    {
                        IPEndPoint from = null;
                        byte[] reply = udp.Receive(ref from);
                        int idLen = reply[0];
                        DeviceInfo dev = new DeviceInfo();
                        dev.Id = new byte[idLen];
                        dev.Ip = new byte[4];
                        dev.Name = new byte[reply.Length - 5 - idLen];
                        Array.Copy(reply, 1, dev.Id, 0, idLen);
                        Array.Copy(reply, 1 + idLen, dev.Ip, 0, 4);
                        Array.Copy(reply, 5 + idLen, dev.Name, 0, dev.Name.Length);
                        devs[from.ToString()] = dev;
                    }
                }
                catch (SocketException)
                {
                    // no more answers
                }
            }
            return devs;
        }
    }

    /// <summary>
    /// A device on ip that answers each scan with its id, address and name until disposed.
    /// </summary>
    public sealed class ScanDevice : IDisposable
    {
        private readonly UdpClient _udp;
        private readonly byte[] _reply;

        public ScanDevice(string ip, byte[] id, string name)
        {
            _udp = new UdpClient(new IPEndPoint(IPAddress.Parse(ip), UdpScan.Port));
            byte[] addr = IPAddress.Parse(ip).GetAddressBytes();
            byte[] nameBytes = Encoding.UTF8.GetBytes(name);
            _reply = new byte[5 + id.Length + nameBytes.Length];
            _reply[0] = (byte)id.Length;
            id.CopyTo(_reply, 1);
            new byte[] { addr[1], addr[0], addr[3], addr[2] }.CopyTo(_reply, 1 + id.Length);
            nameBytes.CopyTo(_reply, 5 + id.Length);
            new Thread(Answer) { IsBackground = true }.Start();
        }

        private void Answer()
        {
            try
            {
                while (true)
                {
                    IPEndPoint from = null;
                    byte[] request = _udp.Receive(ref from);
                    if (Encoding.ASCII.GetString(request) == Encoding.ASCII.GetString(UdpScan.Request))
                        _udp.Send(_reply, _reply.Length, from);
                }
            }
            catch (Exception)
            {
                // closed
            }
        }

        public void Dispose()
        {
            _udp.Close();
        }
    }
}
