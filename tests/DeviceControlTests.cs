/*
 * Checks the address page: a save normalises the typed address or refuses it and keeps the stored
 * one, a load shows the stored address or stores the default, and the Details button depends on a
 * signal file. Every page is opened through OpenAddressPage.
 */
using ComSystem.BaseClasses.EditDriver;
using Xunit;

namespace RALDETRO_MODS.Tests
{
	public class DeviceControlTests : DriverTests
	{
		/// <summary>
		/// Types into the address box and saves, returning the page's result.
		/// </summary>
		uint Save( DeviceControl page, string strText )
		{
			page.ControlGet( "EditAddress" ).Text = strText;
			return page.DoDataExchange( true );
		}

		[Fact]
		public void SavesTheTypedAddressNormalised()
		{
			Assert.Equal( 0u, Save( OpenAddressPage( "guiworddevice", "24", null ), "100" ) );
			Assert.Equal( "00100", api["dev,address"] );
			Assert.Equal( 0u, Save( OpenAddressPage( "guibitdevice", "24", null ), "100,3" ) );
			Assert.Equal( "00100,03", api["dev,address"] );
		}

		[Fact]
		public void RefusesAnInvalidAddressAndKeepsTheStoredOne()
		{
			DeviceControl word = OpenAddressPage( "guiworddevice", "24", "00007" );
			// Each text breaks the rule once: no digits, a letter, a word over 65535, bit 16, and
			// 33 digits.
			foreach( string strText in new[] { "", "1a", "65536", "100,16", new string( '1', 33 ) } )
			{
				Assert.Equal( uint.MaxValue, Save( word, strText ) );
				Assert.Equal( "00007", api["dev,address"] );
			}
			// A bit page takes only the bit form, and a system page only word items, so "5,1" is
			// refused there.
			Assert.Equal( uint.MaxValue, Save( OpenAddressPage( "guibitdevice", "24", "00007,01" ), "100" ) );
			Assert.Equal( uint.MaxValue, Save( OpenAddressPage( "guidsystemdevice", "24", "00007" ), "5,1" ) );
			Assert.Equal( "00007", api["dev,address"] );
		}

		[Fact]
		public void LoadShowsTheStoredAddressOrStoresTheDefault()
		{
			// With nothing stored, the page is expected to store the bit default, not leave the
			// key null.
			Assert.Equal( "00000,00", OpenAddressPage( "guibitdevice", "24", null ).ControlGet( "EditAddress" ).Text );
			Assert.Equal( "00000,00", api["dev,address"] );
			Assert.Equal( "00000", OpenAddressPage( "guidsystemdevice", "24", "5,1" ).ControlGet( "EditAddress" ).Text );
			Assert.Equal( "00007,01", OpenAddressPage( "guibitdevice", "24", "7,1" ).ControlGet( "EditAddress" ).Text );
		}

		[Fact]
		public void DetailsIsEnabledOnlyWhenTheModelsSignalFileExists()
		{
			// The files exist only inside the block, so the last page, opened after they are
			// deleted, finds none.
			using( new TestFiles( "KG.sdf", "C1M.sdf", "SER_003.sdf" ) )
			{
				foreach( string strModel in new[] { "24", "40", "56" } )
					Assert.True( OpenAddressPage( "guiworddevice", strModel, null ).ControlGet( "bnDetails" ).Enabled );
			}
			Assert.False( OpenAddressPage( "guiworddevice", "24", null ).ControlGet( "bnDetails" ).Enabled );
		}
	}
}
