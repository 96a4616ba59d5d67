/*
 * Checks the node page: what it saves for series and slave address, how an option file beside the
 * driver changes the saved model, how signal files lengthen the series list, its summary, and its
 * Default button. Each test starts from the store the constructor fills.
 */
using System.Collections;
using System.IO;
using System.Windows.Forms;
using ComSystem.BaseClasses.EditDriver;
using Xunit;

namespace RALDETRO_MODS.Tests
{
	public class MachineControlTests : DriverTests
	{
		/// <summary>
		/// The device keys are set here so that the save test can see whether the page puts them
		/// back.
		/// </summary>
		public MachineControlTests()
		{
			api["[node],SlvAddr"] = "1";
			api["[node],Series"] = "000";
			api["dev,address"] = "00100";
			api["dev,model"] = "8";
		}

		DriverControl LoadPage()
		{
			DriverControl page = (DriverControl)property.NewGUI( 1, "guimachinesio" );
			Assert.Equal( 0u, page.DoDataExchange( false ) );
			return page;
		}

		void Save( DriverControl page, int iSeries, int iSlaveAddr )
		{
			((ComboBox)page.ControlGet( "cbSeries" )).SelectedIndex = iSeries;
			((NumericUpDown)page.ControlGet( "udSlaveAddr" )).Value = iSlaveAddr;
			Assert.Equal( 0u, page.DoDataExchange( true ) );
		}

		[Fact]
		public void SavesSeriesSlaveAddressAndModelAndRestoresTheDeviceKeys()
		{
			DriverControl page = LoadPage();
			// The test expects the save to write back the device values that were present at load.
			api["dev,address"] = null;
			api["dev,model"] = null;
			Save( page, 1, 5 );
			Assert.Equal( "5", api["[node],SlvAddr"] );
			Assert.Equal( "001", api["[node],Series"] );
			Assert.Equal( "24", api["[node],model"] );
			Assert.Equal( "0", api["[node],HighSpeedTrend"] );
			Assert.Equal( "00100", api["dev,address"] );
			Assert.Equal( "8", api["dev,model"] );
		}

		[Fact]
		public void OptionFileTurnsOn50msModeForK1GOnly()
		{
			// The option file goes beside the driver, not into the SDF folder; finally deletes it
			// so that no later test reads it.
			string strOption = Path.Combine( TestFiles.DriverDirectory, "RALDETRO_MODS.opt" );
			File.WriteAllText( strOption, "[plc_setting]\nHighSpeedTrend = 1\n" );
			try
			{
				DriverControl page = LoadPage();
				Save( page, 1, 5 );
				Assert.Equal( "152", api["[node],model"] );
				Assert.Equal( "1", api["[node],HighSpeedTrend"] );
				// Reloading after the save is expected to read the saved model back into
				// uiPlcModel.
				Assert.Equal( 0u, page.DoDataExchange( false ) );
				Assert.Equal( 152u, ((ComSystem.Drivers.RALDETRO_MODS.RALDETRO_MODS_MachineControl)page).uiPlcModel );
				Save( page, 2, 5 );
				Assert.Equal( "40", api["[node],model"] );
				Assert.Equal( "0", api["[node],HighSpeedTrend"] );
			}
			finally
			{
				File.Delete( strOption );
			}
		}

		[Fact]
		public void SeriesListGrowsBySignalFilesUpToTheFirstGap()
		{
			using( TestFiles files = new TestFiles( "SER_003.sdf", "SER_004.sdf", "SER_006.sdf" ) )
			{
				ComboBox cb = (ComboBox)LoadPage().ControlGet( "cbSeries" );
				// SER_003 and SER_004 add two entries; SER_006 is left out because SER_005 is
				// missing.
				Assert.Equal( new object[] { "NX-D15/25/35", "K1G", "C1M", "Series 3", "Series 4" }, new ArrayList( cb.Items ).ToArray() );
			}
		}

		[Fact]
		public void SummaryListsSeriesAndSlaveAddress()
		{
			// No page is opened, so the summary comes from the values the constructor stored.
			ArrayList summary = (ArrayList)property.GetPropertySummary( 1, "[node,summary]" );
			Assert.Equal( new[] { "Series", "000" }, summary[0] );
			Assert.Equal( new[] { "Slave address", "1" }, summary[1] );
			Assert.Equal( 2, summary.Count );
		}

		[Fact]
		public void DefaultReturnsThePageToTheHostDefaults()
		{
			api.SetDefaultProperty( "[node],SlvAddr", "1" );
			api.SetDefaultProperty( "[node],Series", "000" );
			DriverControl page = LoadPage();
			Save( page, 2, 9 );
			((Button)page.ControlGet( "bnDefault" )).PerformClick();
			// The test expects Default to reset the loaded keys to the host defaults and reload
			// the controls.
			Assert.Equal( 0, ((ComboBox)page.ControlGet( "cbSeries" )).SelectedIndex );
			Assert.Equal( 1, ((NumericUpDown)page.ControlGet( "udSlaveAddr" )).Value );
			Assert.Equal( "1", api["[node],SlvAddr"] );
		}
	}
}
