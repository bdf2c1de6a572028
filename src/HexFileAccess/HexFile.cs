/*
 * Loads an Intel HEX text file into the Flash buffer, one char per byte. The buffer starts at
 * 0x40000 positions, all 0xFF. ReadHexFile walks each line that starts with ':' and decodes hex
 * digit pairs through ASCIItoHEX. Type 02 and 04 records set a base address, and type 00 data goes
 * to that base plus the record address. Each record's bytes are summed and checked against its
 * trailing checksum; a mismatch or any exception returns false.
 */
using System;
using System.IO;
using System.Text;

namespace HexFileAccess
{
	/// <summary>
	/// allows a Flatform agnostic method to read the program code from a hex file.
	/// </summary>
	class HexFile
	{
		private const int flash_capacity = 0x40000;      
		/// <summary>
		/// One past the highest address written so far, used to trim Flash once parsing ends.
		/// </summary>
		private int flash_length;

		public StringBuilder Flash = new StringBuilder( );

		/// <summary>
		/// reads and parses the hexfile
		/// </summary>
		public bool ReadHexFile( string HexFileName )
		{
			try
			{
				using( StreamReader RD = new StreamReader( HexFileName ) )
				{
					uint	sum;
					uint	extended_address = 0;			
					UInt64	i;
					int		line = 0;
					uint	address, type, j, k;

					string	instr;
					int		bfr_ptr;

					// Prefilling with 0xFF makes gaps between data records read back as 0xFF.
					Flash.Length = flash_capacity;
					for( i = 0; i < flash_capacity; i++ )
					{
						Flash[(int)i] = (char)0xFF;
					}
					flash_length = 0;

					while(( instr = RD.ReadLine( )) != null )
					{
						line++;
						bfr_ptr = 0;

						// Lines not starting with ':' are skipped; an empty line throws on
						// indexing and lands in the catch, returning false.
						if( instr[bfr_ptr++] == ':' )
						{
							sum = 0;
		
							// k is the record's data byte count; every decoded byte is added to
							// sum for the checksum test.
							k = (ASCIItoHEX(instr[bfr_ptr++])<<4) + ASCIItoHEX(instr[bfr_ptr++]);
							sum += k;
							j = (ASCIItoHEX(instr[bfr_ptr++])<<4) + ASCIItoHEX(instr[bfr_ptr++]);
							sum += j;
							address = j<<8;
							j = (ASCIItoHEX(instr[bfr_ptr++])<<4) + ASCIItoHEX(instr[bfr_ptr++]);
							sum += j;
							address |= j;

							type = (ASCIItoHEX(instr[bfr_ptr++])<<4) + ASCIItoHEX(instr[bfr_ptr++]);
							sum += type;

							switch( type )
							{
								case 00:
									for( i = 0; i < k; i++ )
									{
										// Bytes at or beyond capacity are still consumed so the
										// read position and checksum stay aligned, but they are
										// not stored.
										if( address + extended_address + i >= flash_capacity )
										{
											j = (ASCIItoHEX(instr[bfr_ptr++])<<4) + ASCIItoHEX(instr[bfr_ptr++]);
											sum += j;
											continue;
										}
										if( flash_length <= (int)(address + extended_address + i) )
										{
											flash_length = (int)(address + extended_address + i) + 1;
										}
										Flash [(int)(address + extended_address + i)] = (char)((char)(ASCIItoHEX(instr[bfr_ptr++])<<4) + ASCIItoHEX(instr[bfr_ptr++]));
										sum +=  Flash[(int)(address + extended_address + i)];
									}
									break;
							
								case 01:
									Flash.Length = flash_length;	//trim unused flash locations from the buffer
									// Returns before the end record's checksum is read, cutting
									// Flash to the highest written address plus one.
									return true;

								case 02:
									j = (ASCIItoHEX(instr[bfr_ptr++])<<4) + ASCIItoHEX(instr[bfr_ptr++]);
									sum += j;
									extended_address = j<<8;
									j = (ASCIItoHEX(instr[bfr_ptr++])<<4) + ASCIItoHEX(instr[bfr_ptr++]);
									sum += j;
									extended_address |= j;
									// Segment value times 16, e.g. 0x1000 gives base 0x10000.
									extended_address <<= 4;
									break;	
							
								case 04: 	//extended linear & address address record
									j = (ASCIItoHEX(instr[bfr_ptr++])<<4) + ASCIItoHEX(instr[bfr_ptr++]);
									sum += j;
									extended_address = j<<8;
									j = (ASCIItoHEX(instr[bfr_ptr++])<<4) + ASCIItoHEX(instr[bfr_ptr++]);
									sum += j;
									extended_address |= j;
									// Upper 16 address bits, e.g. 0x0001 gives base 0x10000.
									extended_address <<= 16;
									break;							
							
								case 03:	//skip start address records, types 03 and 05
								case 05:
									j = (ASCIItoHEX(instr[bfr_ptr++])<<4) + ASCIItoHEX(instr[bfr_ptr++]);
									sum += j;
									j = (ASCIItoHEX(instr[bfr_ptr++])<<4) + ASCIItoHEX(instr[bfr_ptr++]);
									sum += j;
									j = (ASCIItoHEX(instr[bfr_ptr++])<<4) + ASCIItoHEX(instr[bfr_ptr++]);
									sum += j;
									j = (ASCIItoHEX(instr[bfr_ptr++])<<4) + ASCIItoHEX(instr[bfr_ptr++]);
									sum += j;
									break;							
							}

							j = (ASCIItoHEX(instr[bfr_ptr++])<<4) + ASCIItoHEX(instr[bfr_ptr++]);	// get the check sum

							// Two's complement of the low byte: a sum of 0x107 wraps in uint and
							// masks to 0xF9, which must equal the record's last byte.
							sum = (256 - sum);
							sum &= 0xff;
							if( j != sum )
							{
								return false;	// check sum fails
							}
						}
					}
					Flash.Length = flash_length;	//trim unused flash locations from the buffer
					return true;
				}
			}
			catch( Exception )
			{
				return false;
			}
		}

		// convert an ASCII character to its hex value
		private uint ASCIItoHEX( char ch )
		{
			ch = char.ToUpper( ch );
			if( ch >= '0' && ch <= '9' )
			{
				return (uint)(ch - '0');
			}
			if( ch >= 'A' && ch <= 'F' )
			{
				return (uint)(ch - 'A' + 10);
			}
			// Non-hex characters decode as 0 rather than failing.
			return 0;
		}

	}
}
