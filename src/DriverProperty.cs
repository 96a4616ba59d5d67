using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using ComSystem.BaseClasses.EditDriver;

namespace ComSystem.Drivers.RALDETRO_MODS
{
	/// <summary>
	/// PropertyDLgLib の概要の説明です。
	/// </summary>
	public class DriverProperty : ComSystem.BaseClasses.EditDriver.DriverProperty
	{
		/// <summary>
		/// ドライバIDの保持変数
		/// </summary>
		/// 
		public static uint DriverID_Native;

		/// <summary>
		/// Static, so it always holds the most recently constructed instance.
		/// </summary>
		public static DriverProperty DrvProperty;

		public DriverProperty()
		{
			DrvProperty = this;
		}

		//==============================================================================
		//	FUNCTION	:	NewGUI
		//	PURPOSE		:	指定したGroupのGUIのインスタンス化
		//	ARGUMENT	:	DriverID		ドライバID
		//					Group			ドライバーノードまたは通信ポートノードの[]付きキーワード名
		//	RETURN		:	対象となるGUIインスタンス
		//==============================================================================
		public override IDriverControl NewGUI( uint DriverID, string Group )
		{
			// Static, so it holds the ID from the latest NewGUI call, including calls made through
			// GetPropertySummary.
			DriverID_Native = DriverID;

			IDriverControl ctrl = null;

			// The three device groups share one control type. An unknown group returns null before
			// any API is attached.
			if( Group == "guiportsio" )
				ctrl = new PortSIOControl();
			else if( Group == "guimachinesio" )
				ctrl = new RALDETRO_MODS_MachineControl();
			else if( Group == "guibitdevice" )
				ctrl = new RALDETRO_MODS_DeviceControl();
			else if( Group == "guiworddevice" )
				ctrl = new RALDETRO_MODS_DeviceControl();
			else if( Group == "guidsystemdevice" )
				ctrl = new RALDETRO_MODS_DeviceControl();

			if( null == ctrl )
			{
				return null ;
			}

			((DriverControl)ctrl).DriverAPIs = DriverAPIs( DriverID );
			((DriverControl)ctrl).Group = Group;

			return ctrl;
		}

		//==============================================================================
		//	FUNCTION	:	InQuiry
		//	PURPOSE		:	指定したドライバIDが設定できるか
		//	ARGUMENT	:	DriverID		ドライバID
		//					Key
		//	RETURN		:	DRV_INQUIRY_OK			設定可能
		//					DRV_INQUIRY_NO_DRIVERID	同一IDのドライバが存在する
		//					DRV_INQUIRY_MAX_NODE	該当するドライバの最大個数がMAX
		//					DRV_INQUIRY_NG			上記以外
		//==============================================================================
		public override uint InQuiry( uint DriverID, string Key )
		{
			return base.InQuiry( DriverID, Key );
		}

		//==============================================================================
		//	FUNCTION	:	PropertySummary
		//	PURPOSE		:	登録値の情報取得
		//	ARGUMENT	:	DriverID	ドライバID
		//					strKey		[]付きキーワード名
		//	RETURN		:	登録値情報を格納したArrayListインスタンス
		//==============================================================================
		public override object GetPropertySummary( uint DriverID, string strKey )
		{
			DriverControl Ctrl = null;

			// Only the node and sio summary keys are handled. Any other key returns null. Each
			// summary is built from a newly created control.
			switch( strKey )
			{
				case "[node,summary]" :
					Ctrl = NewGUI( DriverID, "guimachinesio" ) as DriverControl;
					break;
				case "[sio,summary]" :
					Ctrl = NewGUI( DriverID, "guiportsio" ) as DriverControl;
					break;
			}
			if( Ctrl == null )
				return null;

			return Ctrl.GetSummary();
		}

		//==============================================================================
		//	FUNCTION	:	PropertyName
		//	PURPOSE		:	ドライバ名情報取得
		//	ARGUMENT	:	DriverID	ドライバID
		//	RETURN		:	ドライバ名が格納された文字列
		//==============================================================================
		public override object GetPropertyName( uint DriverID )
		{
			// The resource base name is the namespace plus ".RALDETRO_MODS_String". It must match
			// the embedded resource name, or GetString fails.
			string strDriverNameFileName = string.Format( "{0}.RALDETRO_MODS_String", GetType().Namespace );
			ResourceManager resMan = new ResourceManager( strDriverNameFileName, Assembly.GetExecutingAssembly() );

			return resMan.GetString( "Name" );
		}

		//==============================================================================
		//	FUNCTION	:	PropertyMakerName
		//	PURPOSE		:	メーカー名情報取得
		//	ARGUMENT	:	DriverID	ドライバID
		//	RETURN		:	メーカー名が格納された文字列
		//==============================================================================
		public override object GetPropertyMakerName( uint DriverID )
		{
			string strDriverNameFileName = string.Format( "{0}.RALDETRO_MODS_String", GetType().Namespace );
			ResourceManager resMan = new ResourceManager( strDriverNameFileName, Assembly.GetExecutingAssembly() );

			return resMan.GetString( "MakerName" );
		}
	}
}
