/*
 * Reads and writes a profile of wireless LAN, IPv4, DNS and FTP settings in the .nif layout, and
 * converts it to and from a wt1file. save writes a 24-byte local-time header, then passes every
 * field in a fixed order through wfte1_checksum, which packs each 16 data bytes into a 20-byte
 * record with a checksum trailer. load skips the header and reads the same fields back in the same
 * order and sizes, so a field added to one method must be added to the other at the same position.
 * The public fields are the state shared by the file methods and the two conversion methods.
 */
using System;
using System.Net;
using System.Text;
using System.IO;

namespace wt1c
{
	/// <summary>
	/// Summary description for wfte1file.
	/// </summary>
	public class wfte1file
	{

		/// <summary>
		/// Only these two values are written; load maps stored byte 1 to AdHoc and any other byte
		/// to Infrastructure.
		/// </summary>
		public enum WLanMode
		{
			AdHoc = 1,
			Infrastructure = 2
		}

		/// <summary>
		/// The numbers 0 to 2 are both the bytes stored in the file and the ints exchanged with
		/// wt1file in both conversion methods.
		/// </summary>
		public enum WLanAuth
		{
			Open = 0,
			SharedKey = 1,
			WPA_PSK = 2
		}

		/// <summary>
		/// The numbers are the stored encryption bytes, and setKey's key-length rules depend on
		/// which mode is set here.
		/// </summary>
		public enum EncryptionMode
		{
			None = 0,
			WEP = 1,
			TKIP = 2
		}

		/// <summary>
		/// The base name save() uses when no profile was loaded; load replaces it with the profile
		/// name.
		/// </summary>
		public string name = "nprofile";
		/// <summary>
		/// Stays null until load or a conversion sets it; load gives it the same profile name as
		/// name.
		/// </summary>
		public string oldname = null;
		public WLanMode WvLanMode = WLanMode.AdHoc;
		public int WvLanChannel = 1;
		public WLanAuth WvLanAuthType = WLanAuth.Open;
		public string WvLanEssId = "WFT-E1";

		public EncryptionMode WvLanEncryptionMode = EncryptionMode.None;

		/// <summary>
		/// After a successful setKey only one of these two strings has text; save writes the ASCII
		/// one when it is non-empty, otherwise the hex one.
		/// </summary>
		public string WvLanWepKeyCodeHex = "";
		public string WvLanWepKeyCodeAscii = "";

		// DHCP用 Start
		public bool   IsDhcpOn = true;
		// DHCP用 End

		// IPv4設定用 スタート
		public string LocalIpAddress = "";
		public string SubnetMask = "";
		/// <summary>
		/// Has no slot in the .nif layout: load leaves it unchanged and save ignores it, and only
		/// the wt1file conversions carry it.
		/// </summary>
		public bool   IsGatewayUse = false;
		public string GatewayIpAddress = "";
		// IPv4設定用 エンド
		
		// DNS用 スタート
		public bool   IsDnsUse = false;
		public string DnsIpAddress = "";
		// DNS用 エンド
		
		// FTP用 スタート
		public string FtpServerName = "";
		public string FtpServerPath = "";
		public string FtpUserName = "";
		public string FtpPassword = "";
		public bool   FtpIsProxyUse = false;
		public string FtpProxyIpAddress = "";
		public int    FtpProxyPortNumber = 21;
		public bool   FtpIsPassiveModeOn = false;
		public int    FtpPortNumber = 21;
		public bool FtpOverwrite = true;
		// FTP用 エンド

		public wfte1file()
		{
		}

		/// <summary>
		/// Reads profilename.nif; if the marker is wrong or a read fails, the fields not yet read
		/// keep their defaults.
		/// </summary>
		public wfte1file(string profilename)
		{
			load(profilename);
		}

		public void load(string profilename){
			load(profilename,profilename + ".nif");
		}

		/// <summary>
		/// The fixed name "WLANSET1" goes to wt1file.load, and the resulting name and oldname are
		/// whatever the loaded wt1file holds.
		/// </summary>
		public static wfte1file convertWT1Profile(string filename){
			wt1file WT1 = new wt1file();
			WT1.load("WLANSET1", filename);

			wfte1file NProfile = new wfte1file();
			NProfile.ConvertFromWT1(WT1);
			return NProfile;
		}

		/// <summary>
		/// Returns save's result for dest.
		/// </summary>
		public static bool convertWT1Profile(string source, string dest){
			wfte1file NProfile = convertWT1Profile(source);
			return NProfile.save(dest);
		}

		/// <summary>
		/// The 2-byte reads that store nothing consume the padding or constant bytes that save puts
		/// between fields. Any exception, including the EndOfStreamException the checksum reader
		/// throws on a short file, is swallowed after the file is closed. Fields read before the
		/// failure keep their new values and the rest keep their old ones.
		/// </summary>
		public void load(string profilename ,string filename)
		{
			byte[] btemp = new byte[256];
			byte[] ttemp = new byte[4];
			IPAddress adr;
			FileStream fs = null;

			try{
				this.oldname = this.name = profilename;
				fs = new FileStream(@filename,FileMode.Open,FileAccess.Read,FileShare.None);
				// Skips the 24-byte timestamp header that save writes before the checksummed
				// records.
				fs.Seek(24,SeekOrigin.Begin);

				wfte1_checksum nf = new wfte1_checksum(fs);

				nf.readBytes(btemp, 0, 2);
				// A file without the 0x1A,0x00 marker is not read further, but name and oldname
				// have already been replaced by this point.
				if (btemp[0] != 0x1A || btemp[1] != 0x00) { fs.Close(); return; }

				nf.readBytes( btemp, 0, 2);
				if (btemp[0] == 1) {
					this.IsDhcpOn = true;
				}else {
					this.IsDhcpOn = false;
				}

				// ローカルIPアドレス
				nf.readBytes( ttemp, 0, 4);
				adr = setAddress(ttemp);
				this.LocalIpAddress = adr.ToString();

				// サブネットマスク
				nf.readBytes( ttemp, 0, 4);
				adr = setAddress(ttemp);
				this.SubnetMask = adr.ToString();

				// デフォルトゲートウェイ
				nf.readBytes( ttemp, 0, 4);
				adr = setAddress(ttemp);
				this.GatewayIpAddress = adr.ToString();

				// DNS使用
				nf.readBytes(btemp, 0, 2);
				if (btemp[0] == 1) {
						this.IsDnsUse = true;
				} else {
						this.IsDnsUse = false;
				}

				// プライマリDNS用IPアドレス
				nf.readBytes( ttemp, 0, 4);
				adr = setAddress(ttemp);
				this.DnsIpAddress = adr.ToString();

				
				// セカンダリDNS用IPアドレス
				nf.readBytes( ttemp, 0, 4);

				// FTPサーバ名
				nf.readBytes(btemp, 0, 2); // XXXXXXX
				nf.readBytes(ttemp, 0, 4);
				adr = setAddress(ttemp);
				this.FtpServerName = adr.ToString();
				nf.readBytes(btemp, 0, 32); 
				if (ttemp[0] == 0 && ttemp[1] == 0 && ttemp[2] == 0 && ttemp[3] == 0) {
					this.FtpServerName = setString(btemp, 0, 32);
				}

				// FTPサーバ接続ユーザ名
				nf.readBytes(btemp, 0, 2); // XXXXXXX
				nf.readBytes(btemp, 0, 32);
				this.FtpUserName = setString(btemp, 0, 32);

				// FTPサーバパスワード
				nf.readBytes(btemp, 0, 2); // XXXXXXX
				nf.readBytes(btemp, 0, 32);
				this.FtpPassword = setString(btemp, 0, 32);

				// カード側のサーバパス名
				nf.readBytes(btemp, 0, 2); // XXXXXXX
				nf.readBytes(btemp, 0, 256);
				this.FtpServerPath = setString(btemp, 0, 256);

				// xxxx  XXXest05.wft には存在しない？
				nf.readBytes(btemp, 0, 2);

				// PASSiVフラグ
				nf.readBytes(btemp, 0, 2);
				// save writes 2 for passive and 1 otherwise, so only 2 turns passive mode on.
				if (btemp[0] == 2) {
						this.FtpIsPassiveModeOn = true;
				} else {
						this.FtpIsPassiveModeOn = false;
				}

				// 上書きフラグ（常に１）
				nf.readBytes(btemp, 0, 2);
				// Only a zero byte turns overwrite off; save writes 1 or 0.
				if (btemp[0] == 0) {
						this.FtpOverwrite = false;
				} else {
						this.FtpOverwrite = true;
				}

				// ポート番号  21等
				nf.readBytes( btemp, 0, 2);
				// Two bytes in BitConverter order, the same order save uses with GetBytes; on a
				// little-endian machine port 21 is stored as 21,0.
				this.FtpPortNumber = BitConverter.ToUInt16(btemp,0);

				// ファイアウォールフラグ・常に’１’？
				nf.readBytes(btemp, 0, 2);
				if (btemp[0] == 1) {
						this.FtpIsProxyUse = true;
				} else {
						this.FtpIsProxyUse = false;
				}

				// cffffffff
				nf.readBytes(ttemp, 0, 4);
				adr = setAddress(ttemp);
				this.FtpProxyIpAddress = adr.ToString();

				// プロキシ設定　sss1st.xxt --> cffffffff
				nf.readBytes( btemp, 0, 32);
				if (ttemp[0] == 0 && ttemp[1] == 0 && ttemp[2] == 0 && ttemp[3] == 0) {
					// ファイヤーウォール越え（プロキシ）ありの場合、
					// ホストネームの併記にて入力されている可能性がある為。
					// 先頭４バイトがＩＰアドレス範囲に無い場合のみ
					// ホスト名追加する
					this.FtpProxyIpAddress = setString(btemp, 0, 32);
				}

				// xxxx
				nf.readBytes(btemp, 0, 2);

				// ポート番号
				nf.readBytes(btemp, 0, 2);
				this.FtpProxyPortNumber = BitConverter.ToUInt16(btemp,0);

				// プロキシパス:因みにプロキシパスはＦＴＰのカードディレクトリパス欄の後方に連結する
				nf.readBytes(btemp, 0, 2);

				// ワイヤレスモード
				nf.readBytes(btemp, 0, 2);
				if (btemp[0] == 1) {
						this.WvLanMode = WLanMode.AdHoc;
				} else {
						this.WvLanMode = WLanMode.Infrastructure;
				}

				// band mode
				nf.readBytes(btemp, 0, 2);

				// 通信チャンネル
				nf.readBytes(btemp, 0, 2);
				this.WvLanChannel = BitConverter.ToUInt16(btemp,0); // C# byte はunsignedだからバグなし。 

				// ESSID
				nf.readBytes(btemp, 0, 32);  
				this.WvLanEssId = setString(btemp, 0, 32);

				// 暗号化設定
				nf.readBytes(btemp, 0, 2); 

				// 認証
				nf.readBytes(btemp, 0, 2);
				// Bytes 1 and 2 map to SharedKey and WPA_PSK, and any other byte becomes Open.
				if (btemp[0] == 2) {
						this.WvLanAuthType = WLanAuth.WPA_PSK;
				} else if (btemp[0] == 1) {
						this.WvLanAuthType = WLanAuth.SharedKey;
				} else {
						this.WvLanAuthType = WLanAuth.Open;
				}

				// 暗号化・無効・WEP・WPA
				nf.readBytes(btemp, 0, 2);
				if (btemp[0] == 2) {
						this.WvLanEncryptionMode = EncryptionMode.TKIP;
				} else if (btemp[0] == 1) {
						this.WvLanEncryptionMode = EncryptionMode.WEP;
				} else {
						this.WvLanEncryptionMode = EncryptionMode.None;
				}

				// キーコード値
				nf.readBytes(btemp, 0, 64);

				// Must come after the encryption mode is read, because setKey picks the hex or
				// ASCII slot by mode and key length. A key that fits neither slot, or any key
				// under mode None, leaves both key strings as they were.
				this.setKey(setString(btemp, 0, 64));

				fs.Close();
			}catch(Exception){
				if (fs != null) { fs.Close(); }
			}
		}

		/// <summary>
		/// Saves the profile to name.nif
		/// </summary>
		public bool save()
		{
			// Pairs with load(name): both use name + ".nif" relative to the current directory.
			return this.save(this.name+".nif");
		}
		
		/// <summary>
		/// Writes an NProfile-compatible NIF file to the disk
		/// </summary>
		/// <param name="filename">path to file output</param>
		/// <returns>false when the file could not be written</returns>
		public bool save(string filename){
			FileStream fs = null;
			try{
				byte[] btemp = new byte[256];
				byte[] ttemp = new byte[4];
				fs = new FileStream(filename,FileMode.OpenOrCreate,FileAccess.Write,FileShare.None);
				//first 24 bytes are a timestamp.
				DateTime now = DateTime.Now;
				// Six ints of local time, four bytes each from BitConverter, make up the 24 bytes
				// that load skips.
				btemp = BitConverter.GetBytes(now.Year);
				fs.Write(btemp,0,4);
				btemp = BitConverter.GetBytes(now.Month);
				fs.Write(btemp,0,4);
				btemp = BitConverter.GetBytes(now.Day);
				fs.Write(btemp,0,4);
				btemp = BitConverter.GetBytes(now.Hour);
				fs.Write(btemp,0,4);
				btemp = BitConverter.GetBytes(now.Minute);
				fs.Write(btemp,0,4);
				btemp = BitConverter.GetBytes(now.Second);
				fs.Write(btemp,0,4);
				// Everything after the header goes through the checksum writer, which emits one
				// 20-byte record for each 16 bytes written.
				wfte1_checksum nf = new wfte1_checksum(fs);

				nf.writeByte(0x1A);nf.writeByte(0x00);

				if (this.IsDhcpOn==true){
					nf.writeByte(1);
				}else{
					nf.writeByte(0);
				}
				// Each one-byte flag is followed by a zero, so every flag fills the two bytes load
				// reads for it.
				nf.writeByte(0);

				nf.write(this.getAddress(this.LocalIpAddress),0,4);
				nf.write(this.getAddress(this.SubnetMask),0,4);
				nf.write(this.getAddress(this.GatewayIpAddress),0,4);
				if (this.IsDnsUse==true){
					nf.writeByte(1);
				}else{
					nf.writeByte(0);
				}
				nf.writeByte(0);
				nf.write(getAddress(this.DnsIpAddress),0,4);
				nf.write(new byte[4],0,4); // secondary DNS unused (blank)

				// Constant bytes with no field behind them; load reads and discards them.
				nf.writeByte(158); nf.writeByte(1); // moving on
				ttemp = getAddress(this.FtpServerName);
				nf.write(ttemp,0,4);
				if (ttemp[0] != 0 || ttemp[1] != 0
					 || ttemp[2] != 0 || ttemp[3] != 0) {
					ttemp = new byte[32];
					for (int s = 0; s < 32; s++) {
						ttemp[s] = 0;
					}
				}else{
					// ホストネームの併記入力がされている可能性がある為、
					// 先頭４バイトがＩＰアドレス範囲ではない場合
					// ホスト名追加する。
					ttemp = this.getString(this.FtpServerName, 32);
				}
				nf.write(ttemp,0,32);
				nf.write(new byte[2],0,2);

				nf.write(this.getString(this.FtpUserName,32),0,32);
				nf.writeByte(0);nf.writeByte(0);
				nf.write(this.getString(this.FtpPassword,32),0,32);
				nf.writeByte(0);nf.writeByte(0);				
				nf.write(this.getString(this.FtpServerPath,256),0,256);
				nf.writeByte(0);nf.writeByte(0);
				// Written as 2 or 1; load only tests for 2.
				if (this.FtpIsPassiveModeOn==true){
					nf.writeByte(2);
				}else{
					nf.writeByte(1);
				}
				nf.writeByte(0);
				if (this.FtpOverwrite==true){
					nf.writeByte(1);
				}else{
					nf.writeByte(0);
				}
				nf.writeByte(0);
				nf.write(BitConverter.GetBytes((ushort)this.FtpPortNumber),0,2);

				if (this.FtpIsProxyUse==true){ nf.writeByte(1); }else{ nf.writeByte(0); }
				nf.writeByte(0);
				ttemp = getAddress(this.FtpProxyIpAddress);
				nf.write(ttemp,0,4);
				if (ttemp[0] == 0 && ttemp[1] == 0
						 && ttemp[2] == 0 && ttemp[3] == 0) {
						// ファイアーウォール越えがなしの場合
						// ホストネーム併記が入力されている可能性がある為。
						// ４バイト目がＩＰアドレス範囲である場合のみ
						// ホスト名も記入する。
						nf.write(this.getString(this.FtpProxyIpAddress, 32),0,32);
				} else {
						// A proxy given as a valid non-zero address gets an all-zero name field,
						// as the server name does.
						for (int s = 0; s < 32; s++) {
							nf.writeByte(0);
						}
				}
				nf.writeByte(0);
				nf.writeByte(0);
				nf.write(BitConverter.GetBytes((ushort)this.FtpProxyPortNumber),0,2);

				// A constant pair that load skips before the wireless mode.
				nf.writeByte(220);nf.writeByte(0);

/* XXX: moving on */
				if (this.WvLanMode == WLanMode.AdHoc) {
					nf.writeByte(1);
				} else {
					nf.writeByte(2);
				}
				nf.writeByte(0);
				// bandmode
				nf.writeByte(4);
				// Pads the constant band-mode byte 4 written just before; load reads this pair and
				// ignores it.
				nf.writeByte(0);

				// チャンネル
				nf.write(BitConverter.GetBytes((ushort)this.WvLanChannel),0,2);

				nf.write(this.getString(WvLanEssId,32),0,32);
				nf.writeByte(0);nf.writeByte(0);

				// 認証
				if (this.WvLanAuthType == WLanAuth.Open) {
					nf.writeByte(0);
				} else if (this.WvLanAuthType == WLanAuth.SharedKey) {
					nf.writeByte(1);
				} else {
					nf.writeByte(2);
				}
				nf.writeByte(0);
				// 暗号化
				if (this.WvLanEncryptionMode==EncryptionMode.None){
					nf.writeByte(0);
				}else if (this.WvLanEncryptionMode==EncryptionMode.WEP){
					nf.writeByte(1);
				}else{
					nf.writeByte(2);
				}
				nf.writeByte(0);

				// キーコード
				if (this.WvLanWepKeyCodeAscii.Length != 0) {
					// The ASCII key wins when both strings have text. getString pads it to 64 with
					// zeros, which load's setString trims off again.
					nf.write(this.getString(WvLanWepKeyCodeAscii,64),0,64);
				} else {
					nf.write(this.getString(WvLanWepKeyCodeHex,64),0,64);
				}
				nf.writeByte(0);nf.writeByte(0);


				// Fixed trailer bytes that load never reads. They bring the data to 688 bytes,
				// exactly 43 blocks of 16.
				nf.writeByte(1);nf.writeByte(0);
				for(int s = 0; s < 106; s++) { nf.writeByte(0); } //unknown
				nf.writeByte(6);
				for(int s = 0; s < 11; s++) { nf.writeByte(0); } //unknown
				for(int s = 0; s <12; s++) { nf.writeByte(255); } //unknown
				nf.writeByte(128); // XXXXXX
				nf.writeByte(0);
				nf.writeByte(2);
				nf.writeByte(25);
				// With 688 data bytes, flush finds an empty block and writes nothing, so the file
				// is 24 + 43 × 20 = 884 bytes. If the layout's length stops being a multiple of
				// 16, this call zero-pads and writes the last record.
				nf.flush();

				fs.Close();
			}catch{
				if (fs != null) { fs.Close(); }
				// Any exception closes the stream and reports false.
				return false;
			}
			return true;
		}

		/// <summary>
		/// WEP takes 10 or 26 characters as hex and 5 or 13 as ASCII; TKIP takes 64 as hex and 8 to
		/// 63 as ASCII. For example, WEP with "abcde" sets the ASCII key and clears the hex one.
		/// Any other length, or mode None, changes neither string.
		/// </summary>
		public bool setKey(string key){
			// Encryption mode must be set to the desired value before calling this function.
			// Returns false if there is a compatibility mismatch.
			if ((this.WvLanEncryptionMode == EncryptionMode.WEP  && (key.Length==10 || key.Length==26))
				 || (this.WvLanEncryptionMode == EncryptionMode.TKIP && key.Length==64)){
				this.WvLanWepKeyCodeHex = key;
				this.WvLanWepKeyCodeAscii = "";
				return true;
			}else if ((this.WvLanEncryptionMode == EncryptionMode.WEP && (key.Length==5 || key.Length==13))
					|| (this.WvLanEncryptionMode == EncryptionMode.TKIP && key.Length>=8 && key.Length <=63)){
				this.WvLanWepKeyCodeHex = "";
				this.WvLanWepKeyCodeAscii = key;
				return true;
			}else{
				return false;
			}
		}

		/// <summary>
		/// takes a string address, and converts it to a 4-byte array
		/// </summary>
		/// <param name="addr">IPv4 address string</param>
		/// <returns>array of bytes of address, or all-zeroes on error.</returns>
		private byte[] getAddress(string addr){
			IPAddress tmp = IPAddress.Any;
			if (addr.Length!=0){
				try{
					tmp = IPAddress.Parse(addr);
				}catch{
				}
			}
			return tmp.GetAddressBytes();
		}

		/// <summary>
		/// Converts a 4-byte array to an address, and returns it
		/// </summary>
		/// <param name="addr">IPv4 address represented as an array of bytes</param>
		/// <returns>the IP address.</returns>
		private IPAddress setAddress(byte[] addr){
			long laddr = addr[3] * 16777216L + addr[2] * 65536L + addr[1] * 256L + addr[0];
			return new IPAddress(laddr);
		}

		/// <summary>
		/// gets a name the way NProfile represents it.
		/// strings are padded to fieldlength bytes with \0 at the end
		/// </summary>
		/// <param name="name">name to pad</param>
		/// <param name="fieldlength">representation length</param>
		private byte[] getString(string name, int fieldlength){
			byte[] tmp = new byte[fieldlength];
			for (int i = 0; i < fieldlength; ++i){
				if (i<name.Length){
					// Each char keeps only its low byte, and text longer than fieldlength is cut
					// off; "abc" with 32 gives a, b, c and 29 zeros.
					tmp[i] = (byte)name[i];
				}else{
					tmp[i] = 0;
				}
			}
			//returns the string padded with \0 at the end, and is fieldlength big.
			return tmp;
		}
		/// <summary>
		/// Reverses getString: reads at most length bytes from offset, stops at the first zero and
		/// maps each byte straight to a char. A field with no zero yields all length characters.
		/// </summary>
		private string setString(byte[] buffer, int offset, int length){
			StringBuilder now = new StringBuilder();
			for (int i = offset; i < offset + length; ++i){
				if (buffer[i]==0) break;
				now.Append((char)buffer[i]);
			}
			return now.ToString();
		}

		/// <summary>
		/// Copies every setting except FtpOverwrite, which keeps its current value. The auth value
		/// is cast by number, so 0, 1 and 2 become Open, SharedKey and WPA_PSK. When both the WEP
		/// and WPA flags are set, WEP wins because it is tested first.
		/// </summary>
		public void ConvertFromWT1(wt1file file){
			this.name = file.name;
			this.oldname = file.oldname;
			if (file.WvLanMode) { // AdHoc (True) || Infrastructure (False)
				this.WvLanMode = WLanMode.AdHoc;
			}else{
				this.WvLanMode = WLanMode.Infrastructure;
			}
			this.WvLanAuthType = (WLanAuth)file.WvLanAuthType;
			this.WvLanEssId = file.WvLanEssId;

			//ENCRYPTION. 
			if (!file.WvLanIsWepOn && !file.WvLanIsWpaOn) { 
				//NONE
				this.WvLanEncryptionMode = EncryptionMode.None;
			}else if (file.WvLanIsWepOn){
				// and we are using WEP!
				this.WvLanEncryptionMode = EncryptionMode.WEP;
			}else if (file.WvLanIsWpaOn){
				// and we are using WPA!
				this.WvLanEncryptionMode = EncryptionMode.TKIP;
			}

			this.WvLanChannel = file.WvLanChannel;
			// Keys are copied as they are, without setKey's length check.
			this.WvLanWepKeyCodeHex = file.WvLanWepKeyCodeHex;
			this.WvLanWepKeyCodeAscii = file.WvLanWepKeyCodeAscii;

			// DHCP usage.
			this.IsDhcpOn = file.IsDhcpOn;

			// IPv4 settings
			this.LocalIpAddress = file.LocalIpAddress;
			this.SubnetMask = file.SubnetMask;
			this.IsGatewayUse = file.IsGatewayUse;
			this.GatewayIpAddress = file.GatewayIpAddress;

			// DNS.
			this.IsDnsUse = file.IsDnsUse;
			this.DnsIpAddress = file.DnsIpAddress;

			//FTP
			this.FtpServerName = file.FtpServerName;
			this.FtpServerPath = file.FtpServerPath;
			this.FtpUserName = file.FtpUserName;
			this.FtpPassword = file.FtpPassword;

			// FTP Proxy options
			this.FtpIsProxyUse = file.FtpIsProxyUse;
			this.FtpProxyIpAddress = file.FtpProxyIpAddress;
			this.FtpProxyPortNumber = file.FtpProxyPortNumber;
			this.FtpIsPassiveModeOn = file.FtpIsPassiveModeOn;

			//FTP port.
			this.FtpPortNumber = file.FtpPortNumber;
		}

		/// <summary>
		/// The reverse of ConvertFromWT1. Encryption sets at most one of the two flags, and
		/// FtpOverwrite is not passed on.
		/// </summary>
		public wt1file ConvertToWT1(){
			wt1file file = new wt1file();
			file.name = this.name;
			file.oldname = this.oldname;
			if (this.WvLanMode == WLanMode.Infrastructure) {
				file.WvLanMode = false;
			}else{
				file.WvLanMode = true;
			}
			file.WvLanAuthType = (int)this.WvLanAuthType;
			file.WvLanEssId = this.WvLanEssId;

			//ENCRYPTION. Doesn't mix wep/wpa.
			if (this.WvLanEncryptionMode == EncryptionMode.None) { 
				//NONE
				file.WvLanIsWepOn = false;
				file.WvLanIsWpaOn = false;
			}else if (this.WvLanEncryptionMode == EncryptionMode.WEP){
				// and we are using WEP!
				file.WvLanIsWepOn = true;
				file.WvLanIsWpaOn = false;
			}else if (this.WvLanEncryptionMode == EncryptionMode.TKIP){
				// and we are using WPA!
				file.WvLanIsWpaOn = true;
				file.WvLanIsWepOn = false;
			}

			file.WvLanChannel = this.WvLanChannel;
			file.WvLanWepKeyCodeHex = this.WvLanWepKeyCodeHex;
			file.WvLanWepKeyCodeAscii = this.WvLanWepKeyCodeAscii;

			// DHCP usage.
			file.IsDhcpOn = this.IsDhcpOn;

			// IPv4 settings
			file.LocalIpAddress = this.LocalIpAddress;
			file.SubnetMask = this.SubnetMask;
			file.IsGatewayUse = this.IsGatewayUse;
			file.GatewayIpAddress = this.GatewayIpAddress;

			// DNS.
			file.IsDnsUse = this.IsDnsUse;
			file.DnsIpAddress = this.DnsIpAddress;

			//FTP
			file.FtpServerName = this.FtpServerName;
			file.FtpServerPath = this.FtpServerPath;
			file.FtpUserName = this.FtpUserName;
			file.FtpPassword = this.FtpPassword;

			// FTP Proxy options
			file.FtpIsProxyUse = this.FtpIsProxyUse;
			file.FtpProxyIpAddress = this.FtpProxyIpAddress;
			file.FtpProxyPortNumber = this.FtpProxyPortNumber;
			file.FtpIsPassiveModeOn = this.FtpIsPassiveModeOn;

			//FTP port.
			file.FtpPortNumber = this.FtpPortNumber;
			return file;
		}
	}
}
