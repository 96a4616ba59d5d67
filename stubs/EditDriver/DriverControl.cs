// Stand-in for the host settings editor's SDK (ComSystem.BaseClasses.EditDriver): the base of a
// driver's property page. Pages exchange their controls' values with the property store.
using System;
using System.Collections;
using System.Windows.Forms;

namespace ComSystem.BaseClasses.EditDriver
{
	public class DriverControl : UserControl, IDriverControl
	{
		protected DriverAPI m_api;
		/// <summary>
		/// Property key -> title, for the summary.
		/// </summary>
		protected SortedList m_TitleTbl = new SortedList();
		private ArrayList m_keys = new ArrayList();
		private string m_group;

		public DriverAPI DriverAPIs
		{
			set { m_api = value; }
		}

		public string Group
		{
			get { return m_group; }
			set { m_group = value; }
		}

		public virtual uint DoDataExchange( bool bSave )
		{
			return 0;
		}

		public uint UpdateData( bool bSave )
		{
			return DoDataExchange( bSave );
		}

		public Control ControlGet( string strName )
		{
			Control[] found = Controls.Find( strName, true );
			return found.Length > 0 ? found[0] : null;
		}

		public void ControlEnable( string strName, bool bEnable )
		{
			ControlGet( strName ).Enabled = bEnable;
		}

		public void ControlShow( string strName, bool bShow )
		{
			ControlGet( strName ).Visible = bShow;
		}

		/// <summary>
		/// The stored value of a key this page exchanges, or its default when nothing is stored.
		/// </summary>
		private string LoadValue( string strKey )
		{
			if( !m_keys.Contains( strKey ) )
				m_keys.Add( strKey );
			string strValue = (string)m_api[strKey];
			if( strValue == null )
				m_api.GetDefaultProperty( strKey, ref strValue );
			return strValue;
		}

		public void DDX_Radio( bool bSave, string strName, string strKey, string strValue )
		{
			RadioButton rd = (RadioButton)ControlGet( strName );
			if( !bSave )
				rd.Checked = strValue == LoadValue( strKey );
			else if( rd.Checked )
				m_api[strKey] = strValue;
		}

		/// <summary>
		/// Item index i is stored as strCodes[i].
		/// </summary>
		public void DDX_Combo( bool bSave, string strName, string strKey, string[] strCodes )
		{
			ComboBox cb = (ComboBox)ControlGet( strName );
			if( !bSave )
				cb.SelectedIndex = Array.IndexOf( strCodes, LoadValue( strKey ) );
			else if( cb.SelectedIndex >= 0 )
				m_api[strKey] = strCodes[cb.SelectedIndex];
		}

		public void DDX_Text( bool bSave, Control ctrl, string strKey )
		{
			if( bSave )
			{
				m_api[strKey] = ctrl.Text;
				return;
			}
			// An up-down loads its value, so that its Value and Text agree.
			string strValue = LoadValue( strKey );
			if( strValue == null )
				return;
			if( ctrl is NumericUpDown )
				((NumericUpDown)ctrl).Value = Decimal.Parse( strValue );
			else
				ctrl.Text = strValue;
		}

		/// <summary>
		/// Puts the keys this page exchanges back to their defaults, and reloads the page when
		/// bReload is set.
		/// </summary>
		public void SetDefaultValue( bool bReload )
		{
			foreach( string strKey in m_keys )
			{
				string strValue = null;
				m_api.GetDefaultProperty( strKey, ref strValue );
				m_api[strKey] = strValue;
			}
			if( bReload )
				UpdateData( false );
		}

		/// <summary>
		/// One string[] { title, stored value } per titled key, in key order.
		/// </summary>
		public ArrayList GetSummary()
		{
			ArrayList list = new ArrayList();
			foreach( DictionaryEntry entry in m_TitleTbl )
				list.Add( new string[] { (string)entry.Value, (string)m_api[(string)entry.Key] } );
			return list;
		}
	}
}
