using System.IO;

namespace wt1c
{
	/// <summary>
	/// Computes a WFTE1 Checksum
	/// </summary>
	/// <remarks>
	/// Each block is 20 bytes long, with 16 bytes of data, and a 4 byte checksum block.
	/// Each block has the format
	/// D[16] x 0xFF x 0xFF x %d[2]
	/// Putting zeros in for empty bytes in the data sequence,
	/// and computing the checksum as 0xFFFF minus the sum of the data.
	/// </remarks>
	/// <example>
	/// <code>
	/// FileStream fs;
	/// wfte1_checksum csum = new wfte1_checksum(fs);
	/// csum.write(byte[] value, 0, value.Length);
	/// // the data with checksums is written to the filestream.
	/// // as the checksum is computed in blocks, once you are done writing data, flush it.
	/// csum.flush();
	/// fs.Close();
	/// </code>
	/// </example>
	/// 
	public class wfte1_checksum
	{
		/// <summary>
		/// Each 16 data bytes become one 20-byte record: the data, 0xFF 0xFF, then the checksum
		/// high byte first. The checksum starts at 0xFFFF and each byte is subtracted, so data 01
		/// 02 followed by 14 zeros ends with FF FC.
		/// </summary>
		Stream fs;
		byte[] buffer;
		int count = 0;
		ushort checksum = 0xFFFF;
		bool valid = false;
		/// <summary>
		/// Constructs the checksum device with a filestream
		/// </summary>
		public wfte1_checksum(Stream data){
			this.fs = data;
			this.buffer = new byte[20];
		}

		/// <summary>
		/// Writes a number of bytes to the checksum device
		/// 
		/// This does not give a return value yet, though one could easily compute one based
		/// on the final checksum and count.
		/// </summary>
		/// <param name="data">bytes to write to device, in blocks which don't end, padded to 16 bytes</param>
		/// <param name="start">where to begin data in byte array</param>
		/// <param name="count">how many bytes to write</param>
		public void write(byte[] data, int start, int count){
			for (int i = 0; i<count; ++i){
				this.writeByte(data[start + i]);
			}
		}
		/// <summary>
		/// Pads a partial record with zeros, which leave the checksum unchanged; with no pending
		/// bytes nothing is written, so no empty record is added.
		/// </summary>
		public void flush(){
			if (count!=0){
				while (count<16){
					this.buffer[count] = 0;
					++count;
				}
				this.buffer[16] = 0xFF;
				this.buffer[17] = 0xFF;
				this.buffer[18] = (byte)(this.checksum / 256);
				this.buffer[19] = (byte)(this.checksum % 256);
				fs.Write(this.buffer,0,20);
				checksum = 0xFFFF;
				count = 0;
			}
		}
		/// <summary>
		/// Computes the checksum for a byte, for raw byte-wise writing to the
		/// checksum device.
		/// </summary>
		/// <param name="val">value to checksum</param>
		public void writeByte(byte val){
			this.buffer[this.count++] = val;
			// Unchecked ushort arithmetic wraps below zero instead of throwing.
			this.checksum -= val;
			if (count>=16){
				this.buffer[16] = 0xFF;
				this.buffer[17] = 0xFF;
				this.buffer[18] = (byte)(checksum / 256);
				this.buffer[19] = (byte)(checksum % 256);
				fs.Write(this.buffer,0,20);
				this.checksum = 0xFFFF;
				this.count = 0;
			}
		}
		public void readBytes(byte[] data, int offset, int bytes){
			for (int i = 0;i<bytes;++i){
				data[i+offset] = this.readByte();
			}
		}
		/// <summary>
		/// Reading and writing share count and buffer, so one instance serves one direction only.
		/// Each read pulls a whole 20-byte record and hands out only its first 16 bytes; the
		/// trailer is skipped. A stream that ends inside a record throws EndOfStreamException.
		/// </summary>
		public byte readByte(){
			if (valid==false || count>=16){
				for (int got = 0, n; got<20; got += n){
					if ((n = fs.Read(this.buffer,got,20-got))==0) throw new EndOfStreamException();
				}
				count = 0;
				valid = true;
			}
			return this.buffer[this.count++];
		}
	}
}
