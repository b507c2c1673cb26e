// Stand-in for Norvovik.Util.NetUtil of the maker's library: an ICMP ping of a host.
// The appSetting "NetUtil.PingHost", when set, names the host pinged in place of the one the caller gives.
using System.Configuration;
using System.Net.NetworkInformation;

namespace Norvovik.Util
{
    public static class NetUtil
    {
        public static bool PingServer(string host)
        {
            host = ConfigurationManager.AppSettings["NetUtil.PingHost"] ?? host;
            try
            {
                using (var ping = new Ping())
                    return ping.Send(host, 3000).Status == IPStatus.Success;
            }
            catch (PingException)
            {
                return false;
            }
        }
    }
}
