/*
 * Checks the driver's entry class: its name and maker, the page type NewGUI gives for each group,
 * null for an unknown group or summary key, InQuiry before and after pages exist, and the order
 * myCompare puts function items in.
 */
using System.Collections;
using ComSystem.Drivers.RALDETRO_MODS;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace RALDETRO_MODS.Tests
{
	public class DriverPropertyTests
	{
		[Fact]
		public void NameAndMakerComeFromTheStringResource()
		{
			DriverProperty property = new DriverProperty();
			Assert.Equal( "RALDETRO_MODS", property.GetPropertyName( 1 ) );
			Assert.Equal( "RALDETRO", property.GetPropertyMakerName( 1 ) );
		}

		[Fact]
		public void NewGUIGivesThePageOfTheGroupAndNullForAnUnknownGroup()
		{
			DriverProperty property = new DriverProperty();
			Assert.Null( property.NewGUI( 1, "guiunknown" ) );
			Assert.Null( property.GetPropertySummary( 1, "[dev,summary]" ) );
			// The base InQuiry answers by whether a store exists for the ID, so the change
			// expected after the pages are made relies on NewGUI having created the store for ID
			// 1.
			Assert.Equal( DriverProperty.DRV_INQUIRY_OK, property.InQuiry( 1, "" ) );
			Assert.IsType<PortSIOControl>( property.NewGUI( 1, "guiportsio" ) );
			Assert.IsType<RALDETRO_MODS_MachineControl>( property.NewGUI( 1, "guimachinesio" ) );
			foreach( string strGroup in new[] { "guibitdevice", "guiworddevice", "guidsystemdevice" } )
				Assert.IsType<RALDETRO_MODS_DeviceControl>( property.NewGUI( 1, strGroup ) );
			Assert.Equal( DriverProperty.DRV_INQUIRY_NO_DRIVERID, property.InQuiry( 1, "" ) );
		}

		static RALDETRO_MODS_FuncItem Item( uint uiDevCode, uint uiAddress )
		{
			RALDETRO_MODS_FuncItem item = new RALDETRO_MODS_FuncItem();
			item.uiDevCode = uiDevCode;
			item.uiAddress = uiAddress;
			return item;
		}

		[Fact]
		public void MyCompareOrdersFuncItems()
		{
			ArrayList items = new ArrayList {
				Item( 3, 0 ), Item( 0x81, 0 ), Item( 0, 0 ), Item( 3, 20 ), Item( 0x7F, 0 ), Item( 0x80, 0 ), Item( 1, 0 ),
				Item( 0x82, 0 ), Item( 3, 10 ) };
			// Items with the same code end up in rising address order, as the three code 3 items
			// show, whatever their input order.
			items.Sort( new myCompare() );
			uint[][] expected = {
				new uint[] { 0x82, 0 }, new uint[] { 0x80, 0 }, new uint[] { 0x81, 0 }, new uint[] { 0x7F, 0 }, new uint[] { 3, 0 },
				new uint[] { 3, 10 }, new uint[] { 3, 20 }, new uint[] { 1, 0 }, new uint[] { 0, 0 } };
			for( int i = 0; i < expected.Length; i++ )
			{
				Assert.Equal( expected[i][0], ((RALDETRO_MODS_FuncItem)items[i]).uiDevCode );
				Assert.Equal( expected[i][1], ((RALDETRO_MODS_FuncItem)items[i]).uiAddress );
			}
		}
	}
}
