/*
 * Node settings page holding a slave address and a controller series choice. The constructor fills
 * the series combo with three fixed entries, then adds one entry for each consecutive SDF file
 * found in a directory beside the assembly. It counts all of them in m_ControllerSeriesCount, so
 * that SetSeries can build one stored code per combo entry. DoDataExchange backs up or restores
 * two device-table values, then exchanges slave address, series and a packed model number, in that
 * order. On save the model number is built from the series index, a fixed bit and an optional 50
 * ms flag from an option file; on load it is read back.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using ComSystem.BaseClasses.EditDriver;

namespace ComSystem.Drivers.RALDETRO_MODS
{
	/// <summary>
	/// DriverControl の概要の説明です。
	/// </summary>
	public class RALDETRO_MODS_MachineControl : ComSystem.BaseClasses.EditDriver.DriverControl
	{
		private myCompare StartAddressCompare = new myCompare();

		private System.Windows.Forms.NumericUpDown udSlaveAddr;
		private System.Windows.Forms.Label lbSlaveAddr;
		private System.Windows.Forms.Button bnDefault;

		/// <summary>
		/// Packed model value: bit 3 is set on save, the series index is shifted into bits 4 and
		/// up, and bit 7 marks 50 ms mode.
		/// </summary>
		public uint uiPlcModel;
		private uint uiPlcModelOld;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Copies of "dev,address" and "dev,model", taken on each load and written back on save.
		/// </summary>
		private object oldDevModel;
		private string oldDevString;
		private System.Windows.Forms.ComboBox cbSeries;
		private System.Windows.Forms.Label lbSeries;

		private string path;

		// コントローラシリーズの最大数
		private int m_ControllerSeriesCount;

		public RALDETRO_MODS_MachineControl() : base()
		{
			// この呼び出しはデザイナ用です。
			InitializeComponent();

			Group = "guimachinesio";
			string strDriverNameFileName = string.Format( "{0}.RALDETRO_MODS_String", GetType().Namespace );
			ResourceManager resMan = new ResourceManager( strDriverNameFileName, Assembly.GetExecutingAssembly() );
			// Keys the two property names to the label captions loaded in InitializeComponent,
			// which must run first.
			m_TitleTbl[String.Format( "[node],{0}", "Series" )] = lbSeries.Text;
			m_TitleTbl[String.Format( "[node],{0}", "SlvAddr" )] = lbSlaveAddr.Text;

			// 選択肢の文字列を消去
			cbSeries.Items.Clear();

			// SDFファイルのディレクトリ
			Assembly assembly = Assembly.GetAssembly(GetType());
			// The directory holding the assembly, plus a separator, then the "SDFDir" resource
			// string.
			path = String.Format("{0}{1}"
								,System.IO.Path.GetDirectoryName(assembly.Location)
								,System.IO.Path.DirectorySeparatorChar);
			path += resMan.GetString( "SDFDir" );
			
			//コントローラシリーズの最大数初期化
			m_ControllerSeriesCount = 0;

			// 01 の場合は、SDF ファイルが無くても NX-D15 は選択可能です。
			cbSeries.Items.Add( "NX-D15/25/35" );
			// Each added item is counted so the combo index and the series code built in SetSeries
			// stay aligned.
			m_ControllerSeriesCount++;

			cbSeries.Items.Add( "K1G" );
			m_ControllerSeriesCount++;
			cbSeries.Items.Add( "C1M" );
			m_ControllerSeriesCount++;

			// The loop stops at the first series whose file is missing, so later series are not
			// offered even if their files exist.
			for ( RALDETRO_MOD_ControllerSeries series = RALDETRO_MOD_ControllerSeries.RALDETRO_MOD_SERIES_4;
				series <= RALDETRO_MOD_ControllerSeries.RALDETRO_MOD_MAX_SERIES;
				 series ++)
			{
				string sdf_path = path + string.Format("SER_{0:d3}.sdf", (int)series );
				if( ! System.IO.File.Exists(sdf_path)){
					break;
				}
				cbSeries.Items.Add(
					string.Format("Series {0:d}", (int)series));
				m_ControllerSeriesCount ++;
			}

			if( m_ControllerSeriesCount < 1 ){
				// SDFがないのでシリーズコンボを無効
				cbSeries.Enabled = false;
			}

		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RALDETRO_MODS_MachineControl));
			this.udSlaveAddr = new System.Windows.Forms.NumericUpDown();
			this.lbSlaveAddr = new System.Windows.Forms.Label();
			this.bnDefault = new System.Windows.Forms.Button();
			this.cbSeries = new System.Windows.Forms.ComboBox();
			this.lbSeries = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.udSlaveAddr)).BeginInit();
			this.SuspendLayout();
			// 
			// udSlaveAddr
			// 
			this.udSlaveAddr.AccessibleDescription = resources.GetString("udSlaveAddr.AccessibleDescription");
			this.udSlaveAddr.AccessibleName = resources.GetString("udSlaveAddr.AccessibleName");
			this.udSlaveAddr.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("udSlaveAddr.Anchor")));
			this.udSlaveAddr.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("udSlaveAddr.Dock")));
			this.udSlaveAddr.Enabled = ((bool)(resources.GetObject("udSlaveAddr.Enabled")));
			this.udSlaveAddr.Font = ((System.Drawing.Font)(resources.GetObject("udSlaveAddr.Font")));
			this.udSlaveAddr.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("udSlaveAddr.ImeMode")));
			this.udSlaveAddr.Location = ((System.Drawing.Point)(resources.GetObject("udSlaveAddr.Location")));
			this.udSlaveAddr.Maximum = new System.Decimal(new int[] {
																		247,
																		0,
																		0,
																		0});
			this.udSlaveAddr.Minimum = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.udSlaveAddr.Name = "udSlaveAddr";
			this.udSlaveAddr.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("udSlaveAddr.RightToLeft")));
			this.udSlaveAddr.Size = ((System.Drawing.Size)(resources.GetObject("udSlaveAddr.Size")));
			this.udSlaveAddr.TabIndex = ((int)(resources.GetObject("udSlaveAddr.TabIndex")));
			this.udSlaveAddr.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("udSlaveAddr.TextAlign")));
			this.udSlaveAddr.ThousandsSeparator = ((bool)(resources.GetObject("udSlaveAddr.ThousandsSeparator")));
			this.udSlaveAddr.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("udSlaveAddr.UpDownAlign")));
			this.udSlaveAddr.Value = new System.Decimal(new int[] {
																	  127,
																	  0,
																	  0,
																	  0});
			this.udSlaveAddr.Visible = ((bool)(resources.GetObject("udSlaveAddr.Visible")));
			// 
			// lbSlaveAddr
			// 
			this.lbSlaveAddr.AccessibleDescription = resources.GetString("lbSlaveAddr.AccessibleDescription");
			this.lbSlaveAddr.AccessibleName = resources.GetString("lbSlaveAddr.AccessibleName");
			this.lbSlaveAddr.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbSlaveAddr.Anchor")));
			this.lbSlaveAddr.AutoSize = ((bool)(resources.GetObject("lbSlaveAddr.AutoSize")));
			this.lbSlaveAddr.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbSlaveAddr.Dock")));
			this.lbSlaveAddr.Enabled = ((bool)(resources.GetObject("lbSlaveAddr.Enabled")));
			this.lbSlaveAddr.Font = ((System.Drawing.Font)(resources.GetObject("lbSlaveAddr.Font")));
			this.lbSlaveAddr.Image = ((System.Drawing.Image)(resources.GetObject("lbSlaveAddr.Image")));
			this.lbSlaveAddr.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbSlaveAddr.ImageAlign")));
			this.lbSlaveAddr.ImageIndex = ((int)(resources.GetObject("lbSlaveAddr.ImageIndex")));
			this.lbSlaveAddr.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbSlaveAddr.ImeMode")));
			this.lbSlaveAddr.Location = ((System.Drawing.Point)(resources.GetObject("lbSlaveAddr.Location")));
			this.lbSlaveAddr.Name = "lbSlaveAddr";
			this.lbSlaveAddr.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbSlaveAddr.RightToLeft")));
			this.lbSlaveAddr.Size = ((System.Drawing.Size)(resources.GetObject("lbSlaveAddr.Size")));
			this.lbSlaveAddr.TabIndex = ((int)(resources.GetObject("lbSlaveAddr.TabIndex")));
			this.lbSlaveAddr.Text = resources.GetString("lbSlaveAddr.Text");
			this.lbSlaveAddr.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbSlaveAddr.TextAlign")));
			this.lbSlaveAddr.Visible = ((bool)(resources.GetObject("lbSlaveAddr.Visible")));
			// 
			// bnDefault
			// 
			this.bnDefault.AccessibleDescription = resources.GetString("bnDefault.AccessibleDescription");
			this.bnDefault.AccessibleName = resources.GetString("bnDefault.AccessibleName");
			this.bnDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bnDefault.Anchor")));
			this.bnDefault.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bnDefault.BackgroundImage")));
			this.bnDefault.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bnDefault.Dock")));
			this.bnDefault.Enabled = ((bool)(resources.GetObject("bnDefault.Enabled")));
			this.bnDefault.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bnDefault.FlatStyle")));
			this.bnDefault.Font = ((System.Drawing.Font)(resources.GetObject("bnDefault.Font")));
			this.bnDefault.Image = ((System.Drawing.Image)(resources.GetObject("bnDefault.Image")));
			this.bnDefault.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDefault.ImageAlign")));
			this.bnDefault.ImageIndex = ((int)(resources.GetObject("bnDefault.ImageIndex")));
			this.bnDefault.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bnDefault.ImeMode")));
			this.bnDefault.Location = ((System.Drawing.Point)(resources.GetObject("bnDefault.Location")));
			this.bnDefault.Name = "bnDefault";
			this.bnDefault.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bnDefault.RightToLeft")));
			this.bnDefault.Size = ((System.Drawing.Size)(resources.GetObject("bnDefault.Size")));
			this.bnDefault.TabIndex = ((int)(resources.GetObject("bnDefault.TabIndex")));
			this.bnDefault.Text = resources.GetString("bnDefault.Text");
			this.bnDefault.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDefault.TextAlign")));
			this.bnDefault.Visible = ((bool)(resources.GetObject("bnDefault.Visible")));
			this.bnDefault.Click += new System.EventHandler(this.bnDefault_Click);
			// 
			// cbSeries
			// 
			this.cbSeries.AccessibleDescription = resources.GetString("cbSeries.AccessibleDescription");
			this.cbSeries.AccessibleName = resources.GetString("cbSeries.AccessibleName");
			this.cbSeries.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbSeries.Anchor")));
			this.cbSeries.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbSeries.BackgroundImage")));
			this.cbSeries.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbSeries.Dock")));
			this.cbSeries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSeries.Enabled = ((bool)(resources.GetObject("cbSeries.Enabled")));
			this.cbSeries.Font = ((System.Drawing.Font)(resources.GetObject("cbSeries.Font")));
			this.cbSeries.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbSeries.ImeMode")));
			this.cbSeries.IntegralHeight = ((bool)(resources.GetObject("cbSeries.IntegralHeight")));
			this.cbSeries.ItemHeight = ((int)(resources.GetObject("cbSeries.ItemHeight")));
			this.cbSeries.Items.AddRange(new object[] {
														  resources.GetString("cbSeries.Items"),
														  resources.GetString("cbSeries.Items1"),
														  resources.GetString("cbSeries.Items2"),
														  resources.GetString("cbSeries.Items3")});
			this.cbSeries.Location = ((System.Drawing.Point)(resources.GetObject("cbSeries.Location")));
			this.cbSeries.MaxDropDownItems = ((int)(resources.GetObject("cbSeries.MaxDropDownItems")));
			this.cbSeries.MaxLength = ((int)(resources.GetObject("cbSeries.MaxLength")));
			this.cbSeries.Name = "cbSeries";
			this.cbSeries.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbSeries.RightToLeft")));
			this.cbSeries.Size = ((System.Drawing.Size)(resources.GetObject("cbSeries.Size")));
			this.cbSeries.TabIndex = ((int)(resources.GetObject("cbSeries.TabIndex")));
			this.cbSeries.Text = resources.GetString("cbSeries.Text");
			this.cbSeries.Visible = ((bool)(resources.GetObject("cbSeries.Visible")));
			// 
			// lbSeries
			// 
			this.lbSeries.AccessibleDescription = resources.GetString("lbSeries.AccessibleDescription");
			this.lbSeries.AccessibleName = resources.GetString("lbSeries.AccessibleName");
			this.lbSeries.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbSeries.Anchor")));
			this.lbSeries.AutoSize = ((bool)(resources.GetObject("lbSeries.AutoSize")));
			this.lbSeries.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbSeries.Dock")));
			this.lbSeries.Enabled = ((bool)(resources.GetObject("lbSeries.Enabled")));
			this.lbSeries.Font = ((System.Drawing.Font)(resources.GetObject("lbSeries.Font")));
			this.lbSeries.Image = ((System.Drawing.Image)(resources.GetObject("lbSeries.Image")));
			this.lbSeries.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbSeries.ImageAlign")));
			this.lbSeries.ImageIndex = ((int)(resources.GetObject("lbSeries.ImageIndex")));
			this.lbSeries.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbSeries.ImeMode")));
			this.lbSeries.Location = ((System.Drawing.Point)(resources.GetObject("lbSeries.Location")));
			this.lbSeries.Name = "lbSeries";
			this.lbSeries.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbSeries.RightToLeft")));
			this.lbSeries.Size = ((System.Drawing.Size)(resources.GetObject("lbSeries.Size")));
			this.lbSeries.TabIndex = ((int)(resources.GetObject("lbSeries.TabIndex")));
			this.lbSeries.Text = resources.GetString("lbSeries.Text");
			this.lbSeries.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbSeries.TextAlign")));
			this.lbSeries.Visible = ((bool)(resources.GetObject("lbSeries.Visible")));
			// 
			// RALDETRO_MODS_MachineControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.cbSeries);
			this.Controls.Add(this.lbSeries);
			this.Controls.Add(this.bnDefault);
			this.Controls.Add(this.udSlaveAddr);
			this.Controls.Add(this.lbSlaveAddr);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "RALDETRO_MODS_MachineControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			((System.ComponentModel.ISupportInitialize)(this.udSlaveAddr)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region API
		//==============================================================================
		//	FUNCTION	:	DoDataExchange
		//	PURPOSE		:	ドライバ独自のコントロールの値やテーブル値のセーブ／ロード
		//	ARGUMENT	:	bSave			true:セーブ方向　false:ロード方向
		//	RETURN		:	STATUS_OK		正常終了
		//					STATUS_FALSE	異常終了
		//==============================================================================
		public override uint DoDataExchange( bool bSave ) 
		{
			// Save relies on an earlier load to have filled oldDevString and oldDevModel.
			if (bSave)
			{
				// プロパティ変更画面ではダミーでreload後にキャンセルされる場合がある
				// SetProperty の自動的な reload 後のためデバイス表が初期化される
				// 強制的に設定を戻す
				m_api["dev,address"] = oldDevString;
				m_api["dev,model"] = oldDevModel;
			}
			else{
				// セーブ方向以外はバックアップを取っておく
				oldDevString = (string)m_api["dev,address"];
				oldDevModel = m_api["dev,model"];
			}

			// On save, SetPlcModel reads cbSeries.SelectedIndex straight from the combo, not from
			// the stored series value.
			SetSlaveAddress( bSave );
			SetSeries( bSave );
			SetPlcModel( bSave );

			uiPlcModelOld = uiPlcModel;		// 比較用に保持しておく

			return 0;
		}
		
		// シリーズ
		private void SetSeries( bool bSave ){
			if (m_ControllerSeriesCount < 1){
				return ;
			}
			// One code per combo entry, by index: with four entries the codes are "000" to "003",
			// and K1G at index 1 is stored as "001".
			string[] items = new string[m_ControllerSeriesCount];
			for (int i = 0; i < m_ControllerSeriesCount; i ++){
				items[i] = string.Format("{0:d3}", i );
			}
			DDX_Combo( bSave, "cbSeries",	String.Format( "[node],{0}", "Series" ),items);
		}

		// スレーブアドレス
		private void SetSlaveAddress( bool bSave ){
			DDX_Text( bSave, udSlaveAddr,	String.Format( "[node],{0}", "SlvAddr" ) );
		}

		private void SetPlcModel( bool bSave )
		{
			string strDefModel;
			if ( bSave )
			{
				uiPlcModel = 0;

				uiPlcModel &= 0xed;
				// Bit 3 is always set, so every saved model is at least 8.
				uiPlcModel |= 8;			// 上位シリーズ通信

				// シリーズ
				uint series;
				// Any index outside 0..MAX_SERIES, such as -1 when nothing is selected, falls back
				// to series 0.
				if( 0 <= cbSeries.SelectedIndex && cbSeries.SelectedIndex <= (int)RALDETRO_MOD_ControllerSeries.RALDETRO_MOD_MAX_SERIES )	{
					series = (uint)cbSeries.SelectedIndex;
				}
				else{
					series = 0;
				}
				// Worked example: K1G at index 1 gives 8 | 0x10 = 24, and 152 once the 50 ms bit
				// is added.
				uiPlcModel |= series << 4;
				
				// 50ms モード
				int Mode50ms = 0;
				// UserOptionFileExists must run before GetPrivateProfileInt, because it sets
				// strUserOptionpFilePath; the && order ensures this. The 50 ms mode applies only
				// to series index 1 with HighSpeedTrend equal to 1.
				if ( series == 1									&&					// K1G
				     UserOptionFileExists()							&&					// RALDETRO_MODS.opt が存在し
					 GetPrivateProfileInt("PLC_SETTING",			// 50msモードの場合
					                      "HighSpeedTrend", 0, 
					                      strUserOptionpFilePath) == 1 )
				{	
					uiPlcModel |= 0x80;
					Mode50ms = 1;
				}
				// Written on every save, as "1" or "0".
				m_api[String.Format( "[node],{0}", "HighSpeedTrend" )] = Mode50ms.ToString();

				// Saved with at least two digits: 8 becomes "08" and 152 stays "152". The return
				// skips the parsing below.
				strDefModel = DDX_PlcModel( bSave,
					String.Format( "[node],{0}", "model" ), 
					string.Format( "{0:00}", uiPlcModel ) );
				return;
			}else{
				// On load DDX_PlcModel ignores strValue and returns the stored or default value.
				strDefModel = DDX_PlcModel( bSave,
					String.Format( "[node],{0}", "model" ),
					uiPlcModel.ToString() );

			}
			uiPlcModel = 0;
			try
			{
				// Keeps the stored model whole (bit 3, series bits 4-6, 50ms bit 7); a value past
				// one byte is saved again from the page. Null or non-numeric text lands in the
				// catch and leaves 0.
				uiPlcModel = UInt32.Parse( strDefModel );
				if( uiPlcModel > 0xff || ( uiPlcModel & 0x70 ) >> 4 > 7 )
				{
					// Rebuilds the model from the current combo and saves it, which also rewrites
					// HighSpeedTrend. The next line reloads it, because bSave is false here; a
					// stored "300" becomes, for example, 24.
					SetPlcModel( true );
					uiPlcModel = UInt32.Parse( DDX_PlcModel( bSave,String.Format( "[node],{0}", "model" ), uiPlcModel.ToString() ) );
				}
			}
			catch
			{
				uiPlcModel = 0;
			}
		}

		//==============================================================================
		//	FUNCTION	:	DDX_PlcModel
		//	PURPOSE		:	指定したプロパティ名のキーの値を変換してセーブ／ロード
		//	ARGUMENT	:	bSave			true:セーブ方向　false:ロード方向
		//					strPropertyName	プロパティ名
		//					strValue		文字列
		//	RETURN		:	BASE_OK			正常終了
		//					BASE_NG			異常終了
		//==============================================================================
		public virtual string DDX_PlcModel( bool bSave, string strPropertyName, string strValue )
		{
			if ( bSave )
			{
				m_api[strPropertyName] = strValue;

				return strValue;
			}
			else
			{
				// A missing key is filled with the default and kept in m_api, so the next load
				// finds it.
				if( null == m_api[strPropertyName] )
				{
					m_api[strPropertyName] = GetDefaultProperty( strPropertyName );
					return (string)m_api[strPropertyName];
				}
				if( null == m_api[strPropertyName] )
				{
					return GetDefaultProperty( strPropertyName ) ;
				}

				return (string)m_api[strPropertyName];
			}
		}

		//==============================================================================
		//	FUNCTION	:	GetDefaultProperty
		//	PURPOSE		:	DLLにプロパティキーで指定したデフォルト値を要求する
		//	ARGUMENT	:	strPropertyName		プロパティ名
		//	RETURN		:	文字列
		//==============================================================================
		public virtual string GetDefaultProperty( string strPropertyName )
		{
			if( null == m_api )
			{
				return null;
			}

			string value= null;
			m_api.GetDefaultProperty( strPropertyName, ref value );

			return value;
		}
		#endregion

		/// <summary>
		/// Set by UserOptionFileExists to RALDETRO_MODS.opt in the assembly's directory.
		/// </summary>
		public string strUserOptionpFilePath;

		/// <summary>
		/// Win32 call that reads an integer value from an INI-style file, returning nDefault when
		/// the key is absent.
		/// </summary>
		[DllImport("KERNEL32.DLL")]
		public static extern uint GetPrivateProfileInt(
												 String lpAppName,			// セクション名
												 String lpKeyName,			// キー名
												 Int32 nDefault,			// デフォルト値
												 String lpFileName			// 初期化ファイルのファイル名
												);

		private bool UserOptionFileExists()
		{
			Assembly assembly = Assembly.GetAssembly(GetType());
			strUserOptionpFilePath = String.Format("{0}{1}"
											,System.IO.Path.GetDirectoryName(assembly.Location)
											,System.IO.Path.DirectorySeparatorChar);
			strUserOptionpFilePath += "RALDETRO_MODS.opt";
			return System.IO.File.Exists(strUserOptionpFilePath);
		}
		private void bnDefault_Click(object sender, System.EventArgs e)
		{
			SetDefaultValue( true );
		}

	}
}
