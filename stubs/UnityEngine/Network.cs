// Stand-in for Unity 4's UnityEngine.Network, only Network.player's addresses: this machine's first
// non-loopback IPv4 address ("127.0.0.1" if it has none). externalIP gives the same address, as no
// outside service is asked.
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace UnityEngine {
	public struct NetworkPlayer {
		public string ipAddress { get { return Network.LocalAddress(); } }
		public string externalIP { get { return Network.LocalAddress(); } }
	}

	public static class Network {
		public static NetworkPlayer player { get { return new NetworkPlayer(); } }

		internal static string LocalAddress() {
			foreach (NetworkInterface card in NetworkInterface.GetAllNetworkInterfaces()) {
				if (card.OperationalStatus != OperationalStatus.Up || card.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
				foreach (UnicastIPAddressInformation address in card.GetIPProperties().UnicastAddresses)
					if (address.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(address.Address))
						return address.Address.ToString();
			}
			return "127.0.0.1";
		}
	}
}
