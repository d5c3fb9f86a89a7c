using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace wt1c
{
	/// <summary>
	/// A network adapter that virtual addresses can be bound to.
	/// </summary>
	public class network_adapter
	{
		/// <summary>
		/// Interface index passed to AddIPAddress.
		/// </summary>
		public int Index;
		/// <summary>
		/// Name saved in NAME.vir as Adapter=.
		/// </summary>
		public string Name;
		/// <summary>
		/// Text shown in the adapter list.
		/// </summary>
		public string Description;

		public network_adapter(int IndexV, string NameV, string DescriptionV){
			this.Index = IndexV;
			this.Name = NameV;
			this.Description = DescriptionV;
		}
	}

	/// <summary>
	/// Adds and removes IP addresses on adapters through the IP Helper functions.
	/// </summary>
	public class iphelper
	{
		[DllImport("iphlpapi.dll")]
		private static extern int AddIPAddress(uint Address, uint IpMask, int IfIndex, out uint NTEContext, out uint NTEInstance);

		[DllImport("iphlpapi.dll")]
		private static extern int DeleteIPAddress(uint NTEContext);

		/// <summary>
		/// Lists the adapters that carry IPv4, loopback left out.
		/// </summary>
		public static network_adapter[] getAdapters(){
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			foreach (NetworkInterface now in NetworkInterface.GetAllNetworkInterfaces()){
				if (now.NetworkInterfaceType == NetworkInterfaceType.Loopback || !now.Supports(NetworkInterfaceComponent.IPv4)){
					continue;
				}
				list.Add(new network_adapter(now.GetIPProperties().GetIPv4Properties().Index, now.Name, now.Description));
			}
			return (network_adapter[])list.ToArray(typeof(network_adapter));
		}

		/// <summary>
		/// Binds an address to an adapter.
		/// </summary>
		/// <returns>the context that deleteAddress takes, 0 on failure</returns>
		public static ulong addAddress(IPAddress address, IPAddress subnet, int adapterIndex){
			uint context, instance;
			// Address holds the bytes in network order, as IPAddr expects them.
			if (AddIPAddress((uint)address.Address, (uint)subnet.Address, adapterIndex, out context, out instance) != 0){
				return 0;
			}
			return context;
		}

		/// <summary>
		/// Removes an address added by addAddress; throws when it can't.
		/// </summary>
		public static void deleteAddress(ulong context){
			int result = DeleteIPAddress((uint)context);
			if (result != 0){
				throw new Exception("DeleteIPAddress failed with error " + result);
			}
		}
	}
}
