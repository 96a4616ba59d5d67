// The host's part and no more: fills the driver's property store, opens one page of the driver
// in a window with OK and Cancel, and after OK prints what the page stored.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ComSystem.BaseClasses.EditDriver;

static class Program
{
	const uint DriverID = 1;

	static int Main( string[] args )
	{
		// The host holds the driver by the SDK's base class.
		DriverProperty property = new ComSystem.Drivers.RALDETRO_MODS.DriverProperty();
		DriverAPI api = property.DriverAPIs( DriverID );
		// Each key=value goes into the store and into the host's defaults table.
		for( int i = 1; i < args.Length; i++ )
		{
			int eq = args[i].IndexOf( '=' );
			string key = args[i].Substring( 0, eq ), value = args[i].Substring( eq + 1 );
			api[key] = value;
			api.SetDefaultProperty( key, value );
		}
		Console.WriteLine( property.GetPropertyName( DriverID ) );
		Console.WriteLine( property.GetPropertyMakerName( DriverID ) );

		string group = args.Length > 0 ? args[0] : "";
		IDriverControl page = property.NewGUI( DriverID, group );
		if( page == null )
		{
			Console.WriteLine( "groups: guiportsio guimachinesio guibitdevice guiworddevice guidsystemdevice" );
			return 1;
		}
		if( page is DeviceControl )
			((DeviceControl)page).ControlInitialize( group, Convert.ToUInt16( api["dev,model"] ), (string)api["dev,address"] );
		page.DoDataExchange( false );

		Control pageControl = (Control)page;
		Form form = new Form();
		form.Text = group;
		form.ClientSize = new Size( pageControl.Width, pageControl.Height + 40 );
		form.Controls.Add( pageControl );
		Button ok = new Button();
		ok.Text = "OK";
		ok.Location = new Point( pageControl.Width - 170, pageControl.Height + 8 );
		// OK closes only when the page saves.
		ok.Click += delegate { if( page.DoDataExchange( true ) == 0 ) form.DialogResult = DialogResult.OK; };
		Button cancel = new Button();
		cancel.Text = "Cancel";
		cancel.Location = new Point( pageControl.Width - 85, pageControl.Height + 8 );
		cancel.DialogResult = DialogResult.Cancel;
		form.Controls.Add( ok );
		form.Controls.Add( cancel );
		form.CancelButton = cancel;
		if( form.ShowDialog() != DialogResult.OK )
			return 0;

		ArrayList keys = new ArrayList( api.Keys );
		keys.Sort( StringComparer.Ordinal );
		foreach( string key in keys )
			Console.WriteLine( "{0}={1}", key, api[key] );
		string summaryKey = group == "guiportsio" ? "[sio,summary]" : group == "guimachinesio" ? "[node,summary]" : null;
		if( summaryKey != null )
		{
			foreach( string[] row in (ArrayList)property.GetPropertySummary( DriverID, summaryKey ) )
				Console.WriteLine( "{0}: {1}", row[0], row[1] );
		}
		return 0;
	}
}
