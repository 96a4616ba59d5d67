// Stand-in for the host settings editor's SDK (ComSystem.BaseClasses.EditDriver): the driver
// entry point the host calls, and the interface it holds a page by.
using System.Collections;

namespace ComSystem.BaseClasses.EditDriver
{
	/// <summary>
	/// What the host holds a property page by.
	/// </summary>
	public interface IDriverControl
	{
		uint DoDataExchange( bool bSave );
	}

	/// <summary>
	/// Base of a driver's entry class. Keeps one API object (property store) per driver ID.
	/// </summary>
	public class DriverProperty
	{
		public const uint DRV_INQUIRY_OK = 0;
		public const uint DRV_INQUIRY_NO_DRIVERID = 1;

		private Hashtable m_apis = new Hashtable();

		public virtual IDriverControl NewGUI( uint DriverID, string Group )
		{
			return null;
		}

		public virtual uint InQuiry( uint DriverID, string Key )
		{
			return m_apis.ContainsKey( DriverID ) ? DRV_INQUIRY_NO_DRIVERID : DRV_INQUIRY_OK;
		}

		public virtual object GetPropertySummary( uint DriverID, string strKey )
		{
			return null;
		}

		public virtual object GetPropertyName( uint DriverID )
		{
			return null;
		}

		public virtual object GetPropertyMakerName( uint DriverID )
		{
			return null;
		}

		public DriverAPI DriverAPIs( uint DriverID )
		{
			if( !m_apis.ContainsKey( DriverID ) )
				m_apis[DriverID] = new DriverAPI();
			return (DriverAPI)m_apis[DriverID];
		}
	}
}
