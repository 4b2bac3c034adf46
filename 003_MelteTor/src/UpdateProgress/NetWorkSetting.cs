/*
 * Moves the PC's network adapter onto a device's subnet and back. GetSrcNetWorkConfig captures,
 * once, the settings of the adapter whose address shares a subnet with the device, using WMI data
 * plus the UdpScan adapter map for the name. SetNetWorkConfig then gives that adapter a static
 * address through netsh and waits for it to appear, and RecoverNetWorkConfig reapplies the
 * captured settings. The captured config and _currentIP are static and shared, and an empty
 * _currentIP turns both set and recover into no-ops, so capture must come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Management;
using System.Net.Sockets;
using System.Net;
using Bus_UdpScan;
using System.Threading;
using System.Diagnostics;
using System.Text.RegularExpressions;
using MelteTor.Common;

namespace MelteTor.UpdateProgress
{
    /// <summary>
    /// One adapter's settings as read from WMI; the private SetNetWorkConfig turns it into a netsh
    /// command and does not use DNS.
    /// </summary>
    struct NetWorkConfig
    {
        /// <summary>
        /// 是否自动获取IP
        /// </summary>
        public bool DHCP;
        /// <summary>
        /// IP地址
        /// </summary>
        public string IP;
        /// <summary>
        /// 子网掩码
        /// </summary>
        public string SubNetMask;
        /// <summary>
        /// 网关
        /// </summary>
        public string GateWay;
        /// <summary>
        /// DNS
        /// </summary>
        public string[] DNS;
        /// <summary>
        /// 网卡名
        /// </summary>
        public string AdapterName;
    }

    class NetWorkSetting
    {
        /// <summary>
        /// 初始的网络设置
        /// </summary>
        static NetWorkConfig m_SrcNetWorkConfig;
        /// <summary>
        /// Address that subnet checks compare against: the device address after capture, the new PC
        /// address after a switch, the captured PC address after recovery.
        /// </summary>
        static string _currentIP;
        /// <summary>
        /// 记录初始的网络设置，并赋值给m_SrcNetWorkConfig
        /// </summary>
        /// <param name="devIp">在udp协议时用</param>
        public static void GetSrcNetWorkConfig(string devIp)
        {
            // Captures only once: later calls, or a null or empty devIp, return at once. If no
            // adapter matched, IP stays null and a later call tries again.
            if (!string.IsNullOrEmpty(m_SrcNetWorkConfig.IP)|| string.IsNullOrEmpty(devIp))
                return;
            GetNetWorkConfig(devIp, out m_SrcNetWorkConfig);
            _currentIP = devIp;
        }

        /// <summary>
        /// 配置PC网络
        /// </summary>
        /// <param name="mask">掩码</param>
        public static bool SetNetWorkConfig(string devIp, string mask)
        {
            return SetNetWorkConfig(devIp, mask, null, null);
        }

        public static bool SetNetWorkConfig(string devIp, string mask,Common.Action BeginSetIP,Common.Action EndSetIP)
        {
            if (string.IsNullOrEmpty(_currentIP) || IsSameNetworkSegment(devIp, _currentIP, mask))
                return false;
            if (BeginSetIP != null)
                BeginSetIP();

            // Static address on the captured adapter with no gateway, so netsh gets an empty
            // gateway value; needWait makes the call block until the adapter reports devIp or the
            // timeout passes.
            SetNetWorkConfig(new NetWorkConfig()
            {
                AdapterName = m_SrcNetWorkConfig.AdapterName,
                DHCP = false,
                IP = devIp,
                SubNetMask = mask
            }, true);
            _currentIP = devIp;

            if (EndSetIP != null)
                EndSetIP();
            return true;
        }

        public static void RecoverNetWorkConfig()
        {
            // Capture sets _currentIP too, so this reapplies the captured settings even when no
            // switch was made.
            if (string.IsNullOrEmpty(_currentIP))
                return;
            // Restores DHCP or the captured static address. needWait is false, so this returns
            // right after netsh runs.
            SetNetWorkConfig(m_SrcNetWorkConfig, false);
            // Null when capture found no matching adapter, which makes the next recover a no-op.
            _currentIP = m_SrcNetWorkConfig.IP;
        }


        /// <summary>
        /// 获取在同一网段下的ip
        /// </summary>
        /// <param name="devIP"></param>
        /// <param name="ip"></param>
        /// <param name="netmask"></param>
        public static void GetIpInSameNetworkSegment(string devIP,bool isconnect, out string ip, out string netmask)
        {
            ip = "";
            // The captured mask is used only with isconnect true and only if one was captured;
            // every other case uses 255.255.255.0.
            netmask = isconnect ? m_SrcNetWorkConfig.SubNetMask != null ? m_SrcNetWorkConfig.SubNetMask : "255.255.255.0" : "255.255.255.0";
            string[] ipSub = devIP.Split('.');
            // Takes the first value from 2 that differs from the device's last octet, so the loop
            // runs at most twice: a device ending in .2 gives .3, any other gives .2. devIP needs
            // four dotted numbers or the indexing or parse throws.
            for (int i = 2; i < 255; i++)
            {
                if (int.Parse(ipSub[3]) == i)
                    continue;
                ipSub[3] = i.ToString();
                ip = String.Join(".", ipSub);
                return;
            }
        }

        #region private method

        /// <summary>
        /// Walks IP-enabled adapters and each address and mask pair in order; the first pair with a
        /// valid address and mask on devIP's subnet fills nc and ends the search. When none
        /// matches, nc keeps its defaults with a null IP.
        /// </summary>
        private static void GetNetWorkConfig(string devIP, out NetWorkConfig nc)
        {
            Dictionary<string, NetAdapterInfo> dict = UdpScan.GetAdapterMap();
            nc = new NetWorkConfig();
            ManagementClass MC = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = MC.GetInstances();
            foreach (ManagementObject MO in moc)
            {
                if (!Convert.ToBoolean(MO["IPEnabled"]))
                    continue;                

                Array IPs = MO["IPAddress"] as string[]; //获取IP地址
                Array Masks = MO["IPSubnet"] as string[]; //获取子网掩码
                if (IPs != null && IPs.Length > 0 && Masks != null && Masks.Length > 0)
                {
                    for (int i = 0; i < IPs.Length && i < Masks.Length; i++)
                    {
                        string ip = IPs.GetValue(i) as string;
                        string mask = Masks.GetValue(i) as string;
                        if (!IsIPAddress(ip) || !IsIPAddress(mask) || !IsSameNetworkSegment(devIP, ip, mask))
                            continue;
                        
                        nc.DHCP = (bool)MO["DHCPEnabled"];
                        nc.IP = ip;
                        nc.SubNetMask = mask;
                        string[] gates = MO["DefaultIPGateway"] as string[];
                        if (gates != null && gates.Length > 0)
                            nc.GateWay = gates[0];
                        nc.DNS = MO["DNSServerSearchOrder"] as string[];

                        // The name comes from the UdpScan map, matched by address; if no entry has
                        // this address the name stays null.
                        foreach(var item in dict.Values)
                        {
                            if(item.Ip == ip)
                            {
                                nc.AdapterName = item.Name;
                                break;
                            }
                        }
                        return;
                    }
                }
            }
        }

        private static void SetNetWorkConfig(NetWorkConfig config, bool needWait)
        {
            // DHCP is applied without waiting, whatever needWait says.
            if (config.DHCP)
            {
                string args = string.Format( "interface ip set address name=\"{0}\" source=dhcp", config.AdapterName);
                CmdProcess(args);
            }
            else
            {
                string args = string.Format(  "interface ip set address name=\"{0}\" source=static addr={1} mask={2} gateway={3}", config.AdapterName, config.IP, config.SubNetMask, config.GateWay == null ? "" : config.GateWay);
                CmdProcess(args);

                if (!needWait)
                    return;

                if (Appconfig.LogMode == 1)
                    Log.WriteUILog("excute:" + args);
                DateTime beginTime = DateTime.Now;
                // Polls the adapter map once a second until the captured adapter reports the new
                // address or the timeout passes; either way the method just stops waiting and
                // returns nothing.
                while (true)
                {
                    Dictionary<string, NetAdapterInfo> dict = UdpScan.GetAdapterMap();

                    StringBuilder sb = new StringBuilder();

                    foreach (var item in dict.Values)
                    {
                        sb.AppendLine(string.Format("{0},{1}", item.Name, item.Ip));
                    }
                    if (Appconfig.LogMode == 1)
                    Log.WriteUILog("scaned:\r\n" + sb.ToString());

                    NetAdapterInfo actual;
                    // Looks the adapter up by the captured name, not by config.AdapterName.
                    if (dict.TryGetValue(m_SrcNetWorkConfig.AdapterName, out actual) && actual.Ip == config.IP)
                    {
                        break;
                    }
                    if (IsTimeOut(beginTime, 10000))
                    {
                        break;
                    }
                    Thread.Sleep(1000);
                }
                if (Appconfig.LogMode == 1)
                    Log.WriteUILog("excute end");
            }
        }

        private static bool IsTimeOut(DateTime begin, int timeout)
        {
            TimeSpan ts = DateTime.Now - begin;
            // The limit is stretched by a third, so 10000 becomes 13333 ms: at 13.4 s, 13*1000+400
            // = 13400 exceeds it and counts as a timeout.
            return ts.Seconds * 1000 + ts.Milliseconds > (timeout * 4.0/3.0);
        }

        /// <summary>
        /// Runs netsh with no window and waits for it to exit; output is redirected but not read,
        /// and a failure to start is only written to the console, so callers get no result.
        /// </summary>
        private static void CmdProcess(string args)
        {
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = "netsh";
                process.StartInfo.Arguments = args;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.CreateNoWindow = true;
                process.Start();
                process.StandardInput.Close();

                process.WaitForExit();
                process.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private static bool IsIPAddress(string ip)
        {
            // Needs exactly four dotted parts and a first part other than "0". The pattern only
            // needs a digit somewhere in a part; leading zeros are trimmed before the 255 limit,
            // so "010" counts as 10, while "00" trims to empty and fails.
            string[] segArr = ip.Split('.');
            if (segArr.Length != 4)
                return false;
            string regexStr = @"\d{1,3}";
            for (int i = 0; i < segArr.Length; i++)
            {
                string seg = segArr[i];
                if (i == 0 && seg == "0")
                    return false;
                if (!Regex.IsMatch(seg, regexStr))
                    return false;
                if (seg != "0")
                {
                    seg = seg.TrimStart('0');
                    if (seg == "")
                        return false;
                    if (int.Parse(seg) > 255)
                        return false;
                }
            }
            return true;
        }

        private static bool IsSameNetworkSegment(string devIP, string ip, string mask)
        {
            // A missing address, mask or device address counts as the same segment.
            if (ip == null)
                return true;
            if (mask == null)
                return true;
            if (devIP == null)
                return true;
            string[] ipSegs = ip.Split('.');
            string[] maskSegs = mask.Split('.');
            string[] devSegs = devIP.Split('.');

            for (int i = 0; i < ipSegs.Length; i++)
            {
                if ((int.Parse(ipSegs[i]) & int.Parse(maskSegs[i])) != (int.Parse(devSegs[i]) & int.Parse(maskSegs[i])))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
    }

   
}
