using System;
using System.IO;
using System.Text;
using System.Net;
using System.Windows.Forms;
namespace wt1c
{
	/// <summary>
	/// format for a virtual interface file,
	/// lines of name=value
	/// 
	/// required values are address and subnet, meaning apipa settings don't need to be specified
	/// optional value adapter for which adapter the virtual address will be bound to
	/// name specifications optional, defaults to adapter0
	/// 
	/// call release() to remove virtual address, destructor also removes it.
	/// </summary>
	public class virtualAddress
	{
		/// <summary>
		/// A context of 0 means no address is currently added; valid, delete and the finalizer all
		/// test for it.
		/// </summary>
		ulong context = 0;
		IPAddress address;
		IPAddress subnet;
		string name = "adapter0";
		network_adapter adepter;

		/// <summary>
		/// Shorthand that binds the address to the adapter immediately.
		/// </summary>
		public virtualAddress(string NameV, IPAddress AddressV, IPAddress SubnetV, network_adapter AdapterV) : this(NameV, AddressV, SubnetV, AdapterV, true){
		}

		/// <summary>
		/// Adds a virtual interface to a given adapter, interface info can be saved to NameV.vir
		/// </summary>
		/// <param name="NameV">name of virtual adapter, used for filename of virtual interface info</param>
		/// <param name="AddressV">address to use</param>
		/// <param name="SubnetV">subnet to use</param>
		/// <param name="AdapterV">which adapter to use</param>
		/// <param name="startNow">whether to start the address now, or wait for save and load.</param>
		public virtualAddress(string NameV, IPAddress AddressV, IPAddress SubnetV, network_adapter AdapterV, bool startNow){
			// With startNow false the context stays 0, so nothing is bound until commit is called.
			if (startNow){
				this.context = iphelper.addAddress(AddressV, SubnetV, AdapterV.Index);
			}
			this.name = NameV;
			this.address = AddressV;
			this.subnet = SubnetV;
			this.adepter = AdapterV;
		}

		public virtualAddress(string NameV) : this(NameV, true){
		}

		/// <summary>
		/// loads an address if neccesary
		/// </summary>
		/// <param name="NameV">adapter name, saved to NameV.vir</param>
		/// <param name="startNow">whether to start the address now</param>
		public virtualAddress(string NameV, bool startNow){
			this.name = NameV;
			// When the file is missing, address, subnet and adapter stay null and the object is
			// not started.
			if (File.Exists(NameV + ".vir")){
				string buf;
				string localip = "";
				string localsubnet = "";
				string adapter = "";
				try {
					StreamReader sr = new StreamReader(NameV + ".vir", Encoding.ASCII);
					while ((buf=sr.ReadLine())!=null){
						// Keys match in any case, so the "Address=" lines written by save read
						// back; if a key repeats, the last line wins.
						if (buf.ToLower().StartsWith("address=")){
							localip = buf.Substring(8);
						}else if (buf.ToLower().StartsWith("subnet=")){
							localsubnet = buf.Substring(7);
						}else if (buf.ToLower().StartsWith("adapter=")){
							adapter = buf.Substring(8);
						}
					}
					sr.Close();
					// Parse throws on an empty or malformed value; the catch below then leaves the
					// object with context 0.
					this.address = IPAddress.Parse(localip);
					this.subnet = IPAddress.Parse(localsubnet);
					// The adapter must be chosen before addAddress, which reads its Index.
					this.AdapterName = adapter;
					if (startNow){
						this.context = iphelper.addAddress(this.address, this.subnet, this.adepter.Index);
					}
				}catch {
				}
			}
		}

		/// <summary>
		/// scans current directory for any *.vir files, returns array of virtual address objects
		/// </summary>
		/// <returns>loaded virtual address objects</returns>
		public static virtualAddress[] configureAddresses(){
			// Paths come back with the directory prefix, so ".\cam.vir" becomes ".\cam", which the
			// constructor extends with ".vir" again to reopen the same file.
			string[] files = Directory.GetFiles(".","*.vir");
			virtualAddress[] retval = new virtualAddress[files.Length];
			for (int i = 0; i < files.Length; ++i){
				retval[i] = new virtualAddress(files[i].Replace(".vir",""));
			}
			return retval;
		}

		/// <summary>
		/// The address is removed when the object is collected, so callers must keep a reference
		/// for as long as the address should stay bound.
		/// </summary>
		~virtualAddress(){
			if (this.context!=0){
				iphelper.deleteAddress(this.context);
			}
		}
		/// <summary>
		/// Is the virtual ip address structure valid?
		/// </summary>
		public bool valid {
			get{
				if (this.context==0){
					return false;
				}else{
					return true;
				}
			}
		}
		/// <summary>
		/// Name of the interface, used for saved file location
		/// </summary>
		public string Name {
			get{ return this.name; }
			set{ this.name = value; }
		}

		/// <summary>
		/// IP address for the interface
		/// </summary>
		public IPAddress Address {
			get{ return this.address; }
			set{ this.address = value; }
		}
		/// <summary>
		/// Subnet mask of the interface
		/// </summary>
		public IPAddress Subnet {
			get{ return this.subnet; }
			set{ this.subnet = value; }
		}

		/// <summary>
		/// network adapter to bind IP address to
		/// </summary>
		public network_adapter Adapter {
			get{ return this.adepter; }
			set{ this.adepter = value; }
		}

		/// <summary>
		/// special lookup for adapter name structure
		/// </summary>
		public string AdapterName {
			// Requires Adapter to be set, since the getter dereferences it.
			get {
				return this.adepter.Name;
			}
			set {
				// A name that matches no adapter falls back to the first one; with no adapters at
				// all the current adapter is kept.
				network_adapter[] adapters = iphelper.getAdapters();
				if (adapters.Length > 0){
					this.adepter = adapters[0];
					foreach (network_adapter adapter in adapters){
						if (adapter.Name==value){
							this.adepter = adapter;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// commits changes to the address, does not save the address to an address file
		/// </summary>
		public void commit(){
			// The old address is removed before the new one is added, so after a commit only one
			// address is bound for this object; when the add fails none is, and valid is false.
			try {
				if (this.context!=0){
					iphelper.deleteAddress(this.context);
					this.context = 0;
				}
				this.context = iphelper.addAddress(address, subnet, adepter.Index);
			}catch {}
		}

		/// <summary>
		/// releases resources associated with the virtual address
		/// we don't unbind the name.vir association
		/// </summary>
		public void release(){
			try {
				iphelper.deleteAddress(this.context);
				// Cleared only when deleteAddress returns normally.
				this.context = 0;
			}catch{}
		}

		/// <summary>
		/// saves any changes to the address file
		/// </summary>
		/// <returns>false when the file could not be written</returns>
		public bool save(){
			StreamWriter sw = null;
			try {
				// Overwrites the file; the key spellings match what the loading constructor
				// accepts.
				sw = new StreamWriter(this.name + ".vir",false,Encoding.ASCII);
				sw.WriteLine("Address=" + this.address.ToString());
				sw.WriteLine("Subnet=" + this.subnet.ToString());
				sw.WriteLine("Adapter=" + this.adepter.Name);
				sw.Close();
			}catch {
				if (sw!=null){
					sw.Close();
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Removes the virtual IP address, and removes config file
		/// </summary>
		public void delete(){
			// The file is removed even when no address is bound.
			if (this.context!=0){
				this.release();
			}
			try {
				if (File.Exists(this.name + ".vir")){
					File.Delete(this.name + ".vir");
				}
			}catch {}
		}
	}
}
