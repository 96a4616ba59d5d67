/*
 * Checks the serial port page: a loaded page saves a changed speed and parity and leaves the other
 * keys, text typed into the up-downs is kept only when the driver's range check accepts it, and
 * the summary pairs titles with stored values. Each test gets a fresh store filled from Stored and
 * a page loaded from it.
 */
using System.Collections;
using System.Windows.Forms;
using ComSystem.BaseClasses.EditDriver;
using Xunit;

namespace RALDETRO_MODS.Tests
{
	public class PortSIOControlTests : DriverTests
	{
		/// <summary>
		/// Speed is stored as a code, which the combo shows as the speed itself: "0096" appears as
		/// 9600.
		/// </summary>
		static readonly string[][] Stored = {
			new[] { "siotype", "2" }, new[] { "speed", "0096" }, new[] { "length", "1" }, new[] { "parity", "1" },
			new[] { "stop", "2" }, new[] { "flow", "4" }, new[] { "timeout", "5" }, new[] { "retry", "4" }, new[] { "txwait", "100" } };

		DriverControl page;

		public PortSIOControlTests()
		{
			foreach( string[] pair in Stored )
				api["[sio]," + pair[0]] = pair[1];
			page = (DriverControl)property.NewGUI( 1, "guiportsio" );
			Assert.Equal( 0u, page.DoDataExchange( false ) );
		}

		[Fact]
		public void SavesChangedSpeedAndParityAndKeepsTheRest()
		{
			Assert.Equal( "9600", ((ComboBox)page.ControlGet( "cbSpeed" )).Text );
			((ComboBox)page.ControlGet( "cbSpeed" )).SelectedItem = "19200";
			((RadioButton)page.ControlGet( "rdParityEven" )).Checked = true;
			Assert.Equal( 0u, page.DoDataExchange( true ) );
			Assert.Equal( "0192", api["[sio],speed"] );
			Assert.Equal( "2", api["[sio],parity"] );
			foreach( string[] pair in Stored )
			{
				if( pair[0] != "speed" && pair[0] != "parity" )
					Assert.Equal( pair[1], api["[sio]," + pair[0]] );
			}
		}

		/// <summary>
		/// Types into the up-down's own text box, as a user does.
		/// </summary>
		void Type( string strName, string strText )
		{
			// The value goes in as typed text rather than through Value, so the save has to deal
			// with the raw text.
			foreach( Control c in page.ControlGet( strName ).Controls )
			{
				if( c is TextBox )
					c.Text = strText;
			}
		}

		void Save( string strTimeout, string strRetry, string strTxWait )
		{
			Type( "udTimeout", strTimeout );
			Type( "udRetry", strRetry );
			Type( "udTxWait", strTxWait );
			page.DoDataExchange( true );
		}

		[Fact]
		public void TooLongEmptyOrOutOfRangeRevertsToTheLastAcceptedValue()
		{
			// Each value is one above the largest one accepted, 127, 255 and 5000, which the last
			// call shows are taken.
			Save( "128", "256", "5001" );
			Assert.Equal( new object[] { "5", "4", "100" }, new[] { api["[sio],timeout"], api["[sio],retry"], api["[sio],txwait"] } );
			Save( "", "-", "" );
			Assert.Equal( new object[] { "5", "4", "100" }, new[] { api["[sio],timeout"], api["[sio],retry"], api["[sio],txwait"] } );
			// Four or five digits are too long, even though "1270" begins with the valid 127.
			Save( "1270", "2550", "50000" );
			Assert.Equal( new object[] { "5", "4", "100" }, new[] { api["[sio],timeout"], api["[sio],retry"], api["[sio],txwait"] } );
			Save( "127", "255", "5000" );
			Assert.Equal( new object[] { "127", "255", "5000" }, new[] { api["[sio],timeout"], api["[sio],retry"], api["[sio],txwait"] } );
		}

		[Fact]
		public void SummaryListsTitlesWithStoredValues()
		{
			ArrayList summary = (ArrayList)property.GetPropertySummary( 1, "[sio,summary]" );
			// Nine rows: five radio boxes and four labelled fields; the station field has no key
			// and so no title.
			Assert.Equal( Stored.Length, summary.Count );
			Assert.Contains( summary.ToArray(), row => ((string[])row)[0] == "Speed" && ((string[])row)[1] == "0096" );
			Assert.Contains( summary.ToArray(), row => ((string[])row)[0] == "Timeout (s)" && ((string[])row)[1] == "5" );
		}
	}
}
