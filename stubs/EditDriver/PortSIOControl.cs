// Stand-in for the host settings editor's SDK (ComSystem.BaseClasses.EditDriver): the base of a
// serial port page.
namespace ComSystem.BaseClasses.EditDriver
{
	public class PortSIOControl : DriverControl
	{
	}
}
