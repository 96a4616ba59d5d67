// Stand-in for the host settings editor's SDK (ComSystem.BaseClasses.EditDriver): the driver's
// property store, the host's defaults table and the host's address conversion.
//
// Address rule of this stand-in: a word address is NNNNN (0..65535), a bit address NNNNN,BB
// (bit BB 0..15 of that word); both are written back zero-padded ("100,3" gives "00100,03").
// The text's form gives the item's kind; a page that asks for bits (isbit) takes only the bit
// form, the others take either. Only word items are system items. The default address of a
// kind is 0: a bit item for kind 1, a word item otherwise. The model does not change the rule.
// An item is { kind (1 bit, 2 word), word high byte, word low byte, bit }.
using System;
using System.Collections;
using System.Globalization;

namespace ComSystem.BaseClasses.EditDriver
{
	public class DriverAPI
	{
		private Hashtable m_store = new Hashtable();
		private Hashtable m_defaults = new Hashtable();

		/// <summary>
		/// A stored property; null when unset.
		/// </summary>
		public object this[string strKey]
		{
			get { return m_store[strKey]; }
			set { m_store[strKey] = value; }
		}

		public ICollection Keys
		{
			get { return m_store.Keys; }
		}

		/// <summary>
		/// Fills the host's defaults table.
		/// </summary>
		public void SetDefaultProperty( string strKey, string strValue )
		{
			m_defaults[strKey] = strValue;
		}

		/// <summary>
		/// Returns 0 and the default when the table holds one, else 1.
		/// </summary>
		public uint GetDefaultProperty( string strKey, ref string strValue )
		{
			if( !m_defaults.ContainsKey( strKey ) )
				return 1;
			strValue = (string)m_defaults[strKey];
			return 0;
		}

		/// <summary>
		/// Returns 0 and the item when the text follows the address rule, else 1.
		/// </summary>
		public uint StringToDeviceItem( ushort usModel, string strAddress, ref byte[] item, bool isbit )
		{
			string[] parts = strAddress.Split( ',' );
			ushort usWord;
			byte bBit = 0;
			// NumberStyles.None: digits only, no sign or white space.
			if( parts.Length > 2 || ( isbit && parts.Length != 2 ) ||
				!UInt16.TryParse( parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out usWord ) )
				return 1;
			if( parts.Length == 2 && ( !Byte.TryParse( parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out bBit ) || bBit > 15 ) )
				return 1;
			item = new byte[] { (byte)( parts.Length == 2 ? 1 : 2 ), (byte)( usWord >> 8 ), (byte)usWord, bBit };
			return 0;
		}

		/// <summary>
		/// Writes the item back zero-padded in its own kind's form. Returns 0, or 1 for no item.
		/// </summary>
		public uint DeviceItemToString( ushort usModel, byte[] item, ref string strAddress, bool isbit )
		{
			if( item == null || item.Length != 4 )
				return 1;
			strAddress = ( ( item[1] << 8 ) | item[2] ).ToString( "D5" );
			if( item[0] == 1 )
				strAddress += "," + item[3].ToString( "D2" );
			return 0;
		}

		public bool IsSystemDeviceItem( byte[] item )
		{
			return item[0] == 2;
		}

		/// <summary>
		/// Address 0 of the kind asked (1 bit, otherwise word). Returns 0.
		/// </summary>
		public uint GetDefaultAddress( ushort usModel, byte kind, ref byte[] item )
		{
			item = new byte[] { (byte)( kind == 1 ? 1 : 2 ), 0, 0, 0 };
			return 0;
		}
	}
}
