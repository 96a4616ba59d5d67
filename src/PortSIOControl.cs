/*
 * Serial-port settings page that reshapes a shared base page and moves each setting between its
 * controls and the "[sio]" keys, in the direction chosen by bSave. The constructor edits the
 * inherited controls by name. DoDataExchange maps the radio buttons and the speed combo to fixed
 * stored codes. Timeout, retry and transmit delay are first checked, the last accepted value is
 * put back if the text is unusable, and only then are they exchanged. The last accepted values
 * live in three fields that every exchange updates, so a rejected entry falls back to whatever the
 * previous load or save left.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ComSystem.BaseClasses.EditDriver;

namespace ComSystem.Drivers.RALDETRO_MODS
{
	/// <summary>
	/// PortSIOControl の概要の説明です。
	/// </summary>
	public class PortSIOControl : ComSystem.BaseClasses.EditDriver.PortSIOControl
	{
		/// <summary>
		/// Last accepted values, restored when entered text is too long, not a number or out of
		/// range on save. Each is replaced by the control's value after every exchange.
		/// </summary>
		private decimal decTimeoutOldVal = 3;	// タイムアウト時間
		private decimal decRetryOldVal = 2; // リトライ回数
		/// <summary>
		/// The default of 10 lies inside the 0..5000 range that the constructor sets on udTxWait.
		/// </summary>
		private decimal decTxWaitOldVal = 10;	// 送信ディレイ

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PortSIOControl()
		{
			// この呼び出しはデザイナ用です。
			InitializeComponent();

			ComboBox cb;
			cb = (ComboBox)ControlGet( "cbSpeed" );
			
			// 送信ディレイコントロールの最大、最小値設定
			NumericUpDown ud;
			ud = (NumericUpDown)ControlGet( "udTxWait" );
			ud.Minimum = 0;
			ud.Maximum = 5000;

			// デフォルトボタンの場所を移動する
			Button bn;
			bn = (Button)ControlGet( "bnDefault" );

			// 選択肢の文字列を消去
			cb.Items.Clear();
			// The display order must match the code array in DoDataExchange, index for index:
			// "9600" at index 2 is stored as "0096", and "115200" at index 6 as "1152".
			cb.Items.AddRange( new object[]{
											   "2400",
											   "4800",
											   "9600",
											   "19200",
											   "38400",
											   "57600",
											   "115200"} );

			// フロー制御Xon-Xoffは無効
			ControlEnable( "rdFlowXONXOFF", false );
			ControlShow( "lbStation", false );
			ControlShow( "udStation", false );

			// Puts the button in the bottom-right corner. It uses the size loaded from resources
			// in InitializeComponent, so it must run after that call.
			bn.Location = new Point( base.Size.Width-bn.Size.Width,
				base.Size.Height-bn.Size.Height );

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PortSIOControl));
			// 
			// PortSIOControl
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PortSIOControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		}
		#endregion

		//==============================================================================
		//	FUNCTION	:	DoDataExchange
		//	PURPOSE		:	ドライバ独自のコントロールの値やテーブル値のセーブ／ロード
		//	ARGUMENT	:	bSave			true:セーブ方向　false:ロード方向
		//	RETURN		:	STATUS_OK		正常終了
		//					STATUS_FALSE	異常終了
		//==============================================================================
		public override uint DoDataExchange( bool bSave )
		{
			// Each radio of a group writes its own code to the same key, so the selected one
			// decides the stored value; choosing rdRS422_4 stores "4".
			DDX_Radio( bSave, "rdRS232c",	String.Format( "[sio],{0}", "siotype" ), "1" );
			DDX_Radio( bSave, "rdRS422_2",	String.Format( "[sio],{0}", "siotype" ), "2" );
			DDX_Radio( bSave, "rdRS422_4",	String.Format( "[sio],{0}", "siotype" ), "4" );

			DDX_Combo( bSave, "cbSpeed",	String.Format( "[sio],{0}", "speed" ),
				new string[] { "0024", "0048", "0096", "0192", "0384", "0576", "1152" } );

			DDX_Radio( bSave, "rdLength7",	String.Format( "[sio],{0}", "length" ), "1" );
			DDX_Radio( bSave, "rdLength8",	String.Format( "[sio],{0}", "length" ), "2" );

			DDX_Radio( bSave, "rdParityNone",String.Format( "[sio],{0}", "parity" ), "1" );
			DDX_Radio( bSave, "rdParityEven",String.Format( "[sio],{0}", "parity" ), "2" );
			DDX_Radio( bSave, "rdParityOdd",String.Format( "[sio],{0}", "parity" ), "4" );

			DDX_Radio( bSave, "rdStop1",	String.Format( "[sio],{0}", "stop" ), "1" );
			DDX_Radio( bSave, "rdStop2",	String.Format( "[sio],{0}", "stop" ), "2" );

			DDX_Radio( bSave, "rdFlowNone",	String.Format( "[sio],{0}", "flow" ), "1" );
			// rdFlowXONXOFF, disabled in the constructor, has no binding here, so flow is
			// exchanged only as "1" or "4".
			DDX_Radio( bSave, "rdFlowEr",	String.Format( "[sio],{0}", "flow" ), "4" );

			SetTimeout( bSave );
			SetRetry( bSave );
			SetTxWait( bSave );

			return 0;
		}

		/// <summary>
		/// Text of up to 3 characters is parsed. On save, a value outside 1..127 reverts to the
		/// last accepted value. Longer text, or text that is not a number, always reverts.
		/// </summary>
		private void SetTimeout( bool bSave )
		{
			NumericUpDown ud;
			ud = (NumericUpDown)ControlGet( "udTimeout" );
			uint uiNum;
			// The length test runs before parsing, so "1000" fails and reverts even on load, while
			// "200" passes here and is range-checked only on save.
			if( 3 >= ud.Text.Length && UInt32.TryParse( ud.Text, out uiNum ) ){
				if( true == bSave && ( 1 > uiNum || 127 < uiNum) ){
					ud.Text = decTimeoutOldVal.ToString();
					ud.Value = decTimeoutOldVal;
				}
			}else{
				// Text and Value are both set so the shown text and the numeric value agree before
				// DDX_Text is given the control.
				ud.Text = decTimeoutOldVal.ToString();
				ud.Value = decTimeoutOldVal;
			}
			DDX_Text( bSave, ud, String.Format( "[sio],{0}", "timeout" ) );
			decTimeoutOldVal =  ud.Value;
		}
		private void SetRetry( bool bSave )
		{
			NumericUpDown ud;
			ud = (NumericUpDown)ControlGet( "udRetry" );
			uint uiNum;
			if( 3 >= ud.Text.Length && UInt32.TryParse( ud.Text, out uiNum ) ){
				// For an unsigned number only the upper bound can trip, so on save anything above
				// 255 reverts.
				if( true == bSave && ( 0 > uiNum || 255 < uiNum) ){
					ud.Text = decRetryOldVal.ToString();
					ud.Value = decRetryOldVal;
				}
			}else{
				ud.Text = decRetryOldVal.ToString();
				ud.Value = decRetryOldVal;
			}
			DDX_Text( bSave, ud, String.Format( "[sio],{0}", "retry" ) );
			decRetryOldVal = ud.Value;
		}
		private void SetTxWait( bool bSave )
		{
			NumericUpDown ud;
			ud = (NumericUpDown)ControlGet( "udTxWait" );
			uint uiNum;
			// Up to four characters pass here, one more than the other two checks allow: "5000" is
			// kept, "5001" reverts on save, and "50000" always reverts.
			if( 5 > ud.Text.Length && UInt32.TryParse( ud.Text, out uiNum ) ){
				if( true == bSave && ( 0 > uiNum || 5000 < uiNum) ){
					ud.Text = decTxWaitOldVal.ToString();
					ud.Value = decTxWaitOldVal;
				}
			}else{
				ud.Text = decTxWaitOldVal.ToString();
				ud.Value = decTxWaitOldVal;
			}
			DDX_Text( bSave, ud, String.Format( "[sio],{0}", "txwait" ) );
			decTxWaitOldVal = ud.Value;
		}
	}
}
