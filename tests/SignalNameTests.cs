/*
 * Drives the Details dialog of an address page against a signal file of model 24: the list shows
 * the word or bit section, a select writes the line's address into the box, search ignores case
 * and wraps, Cancel restores the box, and a missing file warns. A timer runs scripted steps on the
 * top window while the modal dialog holds the thread. Each test instance is disposed afterwards,
 * which closes the form and deletes the file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ComSystem.BaseClasses.EditDriver;
using Xunit;

namespace RALDETRO_MODS.Tests
{
	public class SignalNameTests : DriverTests, IDisposable
	{
		TestFiles files = new TestFiles( "KG.sdf" );
		Form host = new Form();
		List<string> captions = new List<string>();

		public SignalNameTests()
		{
			// Three lines in the word section and two in the -B section, which the bit page lists.
			files.Write( "KG.sdf", "[SigData]\n00100\tStart switch\n00200\tStop switch\n00300\tAlarm reset\n[SigDataEnd]\n" +
				"[SigData]-B\n00100,01\tRunning\n00200\tFault\n[SigDataEnd]-B\n" );
		}

		public void Dispose()
		{
			host.Dispose();
			files.Dispose();
		}

		/// <summary>
		/// Opens an address page of model 0x18 (KG.sdf) in a window, as the host does.
		/// </summary>
		DeviceControl Open( string strGroup, string strAddress )
		{
			DeviceControl page = OpenAddressPage( strGroup, "24", strAddress );
			// Showing the page in a real window and pumping messages once creates its handles
			// before Details is clicked.
			host.Controls.Add( page );
			host.Show();
			Application.DoEvents();
			return page;
		}

		/// <summary>
		/// Clicks Details and, while its windows are open, runs one step a timer tick on the
		/// window on top.
		/// </summary>
		void Details( DeviceControl page, params Action<Form>[] steps )
		{
			int next = 0;
			Timer timer = new Timer();
			timer.Interval = 50;
			// Ticks arrive through the modal dialog's message loop, because PerformClick returns
			// only once the dialog has closed.
			timer.Tick += delegate
			{
				// Ticks past the last step do nothing; the count check fails if the dialog closed
				// before every step had run.
				if( next < steps.Length )
					steps[next++]( Application.OpenForms[Application.OpenForms.Count - 1] );
			};
			timer.Start();
			((Button)page.ControlGet( "bnDetails" )).PerformClick();
			timer.Stop();
			Assert.Equal( steps.Length, next );
		}

		static ListBox List( Form dialog )
		{
			return (ListBox)dialog.Controls["lbSignalName"];
		}

		/// <summary>
		/// Clicks once the tick is over, so that a message box it opens sees the next ticks.
		/// </summary>
		static void Click( Form dialog, string strButton )
		{
			dialog.BeginInvoke( (MethodInvoker)( () => ((Button)dialog.Controls[strButton]).PerformClick() ) );
		}

		void CloseMessage( Form message )
		{
			captions.Add( message.Text );
			message.Close();
		}

		[Fact]
		public void SelectWritesTheLinesAddressIntoTheBox()
		{
			DeviceControl page = Open( "guiworddevice", "00200" );
			// The dialog opens on the line whose address matches the box: 00200 at index 1.
			Details( page, dialog => Assert.Equal( 1, List( dialog ).SelectedIndex ),
				dialog => List( dialog ).SelectedIndex = 2, dialog => Click( dialog, "btSelect" ) );
			Assert.Equal( "00300", page.ControlGet( "EditAddress" ).Text );
			Assert.Equal( 0u, page.DoDataExchange( true ) );
			Assert.Equal( "00300", api["dev,address"] );
		}

		[Fact]
		public void BitPageListsTheBitSectionAndWritesBitAddresses()
		{
			DeviceControl page = Open( "guibitdevice", "00100,01" );
			// Only the bit section's two lines are listed, and 00100,01, the first of them, is
			// selected.
			Details( page, dialog => Assert.Equal( new object[] { 2, 0 }, new object[] { List( dialog ).Items.Count, List( dialog ).SelectedIndex } ),
				dialog => List( dialog ).SelectedIndex = 1, dialog => Click( dialog, "btSelect" ) );
			Assert.Equal( "00200,00", page.ControlGet( "EditAddress" ).Text );
			Details( page, dialog => List( dialog ).SelectedIndex = 0, dialog => Click( dialog, "btSelect" ) );
			Assert.Equal( "00100,01", page.ControlGet( "EditAddress" ).Text );
		}

		[Fact]
		public void SelectWithAnEmptyListKeepsTheBox()
		{
			files.Write( "KG.sdf", "[SigData]\n00100\tStart switch\n[SigDataEnd]\n" );
			DeviceControl page = Open( "guibitdevice", "00100,01" );
			Details( page, dialog => Click( dialog, "btSelect" ) );
			Assert.Equal( "00100,01", page.ControlGet( "EditAddress" ).Text );
		}

		[Fact]
		public void SearchFindsCaseInsensitivelyAndWraps()
		{
			DeviceControl page = Open( "guiworddevice", "00200" );
			// ALARM finds "Alarm reset" at index 2; searching for switch from there wraps to index
			// 0; no match gives an Information message, and an empty text a Warning.
			Details( page,
				dialog => { dialog.Controls["tbSearch"].Text = "ALARM"; Click( dialog, "btSearch" ); },
				dialog => Assert.Equal( 2, List( dialog ).SelectedIndex ),
				dialog => { dialog.Controls["tbSearch"].Text = "switch"; Click( dialog, "btSearch" ); },
				dialog => Assert.Equal( 0, List( dialog ).SelectedIndex ),
				dialog => { dialog.Controls["tbSearch"].Text = "nothing"; Click( dialog, "btSearch" ); },
				CloseMessage,
				dialog => { dialog.Controls["tbSearch"].Text = ""; Click( dialog, "btSearch" ); },
				CloseMessage,
				dialog => Click( dialog, "btSelect" ) );
			Assert.Equal( new[] { "Information", "Warning" }, captions );
			Assert.Equal( "00100", page.ControlGet( "EditAddress" ).Text );
		}

		[Fact]
		public void CancelRestoresTheBox()
		{
			DeviceControl page = Open( "guiworddevice", "00200" );
			// Selecting a line writes its address into the box while the dialog is still open.
			Details( page, dialog => List( dialog ).SelectedIndex = 2,
				dialog => Assert.Equal( "00300", page.ControlGet( "EditAddress" ).Text ),
				dialog => Click( dialog, "btCancle" ) );
			Assert.Equal( "00200", page.ControlGet( "EditAddress" ).Text );
		}

		[Fact]
		public void MissingSignalFileWarns()
		{
			DeviceControl page = Open( "guiworddevice", "00200" );
			// The file is deleted after the page has opened, so Details can still be clicked; the
			// later Dispose deletes nothing, and File.Delete ignores a missing file.
			files.Dispose();
			Details( page, CloseMessage );
			Assert.Equal( new[] { "Warning" }, captions );
		}
	}
}
