// Stand-in for the host settings editor's SDK (ComSystem.BaseClasses.EditDriver): the base of an
// address page: the address box, the device type combo and the letter buttons A-F, which a
// driver may hide.
using System.Windows.Forms;

namespace ComSystem.BaseClasses.EditDriver
{
	public class DeviceControl : DriverControl
	{
		public DeviceControl()
		{
			TextBox edit = new TextBox();
			edit.Name = "EditAddress";
			edit.SetBounds( 8, 8, 120, 20 );
			Controls.Add( edit );
			ComboBox cb = new ComboBox();
			cb.Name = "ComboDeviceType";
			cb.SetBounds( 8, 36, 120, 21 );
			Controls.Add( cb );
			for( int i = 0; i < 6; i++ )
			{
				Button bn = new Button();
				bn.Name = "Btn" + (char)( 'A' + i );
				bn.Text = ( (char)( 'A' + i ) ).ToString();
				bn.SetBounds( 8 + 28 * i, 64, 24, 23 );
				Controls.Add( bn );
			}
		}

		public virtual void ControlInitialize( string strGroup, ushort usModel, string strAddress )
		{
		}

		/// <summary>
		/// The stand-in's address rule (DriverAPI) always takes ',' between word and bit.
		/// </summary>
		public void SetSeparator( string strSeparator )
		{
		}
	}
}
