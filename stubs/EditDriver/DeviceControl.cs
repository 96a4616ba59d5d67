// Stand-in for the host settings editor's SDK (ComSystem.BaseClasses.EditDriver): the base of an
// address page.
namespace ComSystem.BaseClasses.EditDriver
{
	public class DeviceControl : DriverControl
	{
		public virtual void ControlInitialize( string strGroup, ushort usModel, string strAddress )
		{
		}

		public void SetSeparator( string strSeparator )
		{
		}
	}
}
