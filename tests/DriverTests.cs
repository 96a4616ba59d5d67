using System;
using ComSystem.BaseClasses.EditDriver;

namespace RALDETRO_MODS.Tests
{
	/// <summary>
	/// The driver as the host holds it, with the property store of driver ID 1.
	/// </summary>
	public abstract class DriverTests
	{
		protected ComSystem.Drivers.RALDETRO_MODS.DriverProperty property = new ComSystem.Drivers.RALDETRO_MODS.DriverProperty();
		protected DriverAPI api;

		protected DriverTests()
		{
			api = property.DriverAPIs( 1 );
		}

		/// <summary>
		/// Opens an address page as the host does.
		/// </summary>
		protected DeviceControl OpenAddressPage( string strGroup, string strModel, string strAddress )
		{
			api["dev,model"] = strModel;
			api["dev,address"] = strAddress;
			DeviceControl page = (DeviceControl)property.NewGUI( 1, strGroup );
			page.ControlInitialize( strGroup, Convert.ToUInt16( strModel ), strAddress );
			page.DoDataExchange( false );
			return page;
		}
	}
}
