// Stand-in for the host settings editor's SDK (ComSystem.BaseClasses.EditDriver): the base of a
// serial port page. It holds the page's named controls; each radio group has its own box, and
// the box and label texts title the [sio] keys. Timeout and retries take three digits, so the
// driver's own range check decides. The driver fills the speeds and hides or moves what it does
// not use.
using System.Drawing;
using System.Windows.Forms;

namespace ComSystem.BaseClasses.EditDriver
{
	public class PortSIOControl : DriverControl
	{
		public PortSIOControl()
		{
			AddBox( "siotype", "Type", 8, 8, "rdRS232c", "RS-232C", "rdRS422_2", "RS-422 (2-wire)", "rdRS422_4", "RS-422 (4-wire)" );
			AddBox( "parity", "Parity", 156, 8, "rdParityNone", "None", "rdParityEven", "Even", "rdParityOdd", "Odd" );
			AddBox( "flow", "Flow control", 304, 8, "rdFlowNone", "None", "rdFlowEr", "ER", "rdFlowXONXOFF", "XON/XOFF" );
			AddBox( "length", "Data length", 8, 108, "rdLength7", "7 bits", "rdLength8", "8 bits" );
			AddBox( "stop", "Stop bits", 156, 108, "rdStop1", "1 bit", "rdStop2", "2 bits" );

			ComboBox cb = new ComboBox();
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
			AddField( "speed", "Speed", cb, "cbSpeed", 8, 188 );
			AddField( "timeout", "Timeout (s)", NewUpDown( 0, 999 ), "udTimeout", 190, 188 );
			AddField( "retry", "Retries", NewUpDown( 0, 999 ), "udRetry", 8, 216 );
			AddField( "txwait", "Send delay (ms)", NewUpDown( 0, 0 ), "udTxWait", 190, 216 );
			AddField( null, "Station", NewUpDown( 0, 31 ), "udStation", 8, 244 );

			Button bn = new Button();
			bn.Name = "bnDefault";
			bn.Text = "Default";
			bn.Size = new Size( 75, 23 );
			bn.Click += new System.EventHandler( bnDefault_Click );
			Controls.Add( bn );
		}

		/// <summary>
		/// A titled box of radios, given as name and text pairs.
		/// </summary>
		private void AddBox( string strKey, string strTitle, int x, int y, params string[] radios )
		{
			GroupBox gb = new GroupBox();
			gb.Text = strTitle;
			gb.SetBounds( x, y, 140, 20 + 24 * radios.Length / 2 );
			for( int i = 0; i < radios.Length; i += 2 )
			{
				RadioButton rd = new RadioButton();
				rd.Name = radios[i];
				rd.Text = radios[i + 1];
				rd.SetBounds( 8, 16 + 12 * i, 128, 22 );
				gb.Controls.Add( rd );
			}
			Controls.Add( gb );
			m_TitleTbl["[sio]," + strKey] = strTitle;
		}

		private static NumericUpDown NewUpDown( int iMin, int iMax )
		{
			NumericUpDown ud = new NumericUpDown();
			ud.Minimum = iMin;
			ud.Maximum = iMax;
			return ud;
		}

		/// <summary>
		/// A label and its control, side by side; the label titles the key when there is one.
		/// </summary>
		private void AddField( string strKey, string strTitle, Control ctrl, string strName, int x, int y )
		{
			Label lb = new Label();
			lb.Name = "lb" + strName.Substring( 2 );
			lb.Text = strTitle;
			lb.SetBounds( x, y + 3, 100, 20 );
			ctrl.Name = strName;
			ctrl.SetBounds( x + 100, y, 72, 20 );
			Controls.Add( lb );
			Controls.Add( ctrl );
			if( strKey != null )
				m_TitleTbl["[sio]," + strKey] = lb.Text;
		}

		private void bnDefault_Click( object sender, System.EventArgs e )
		{
			SetDefaultValue( true );
		}
	}
}
