using System;
using System.Windows.Forms;   //操作form的类
using System.Runtime.InteropServices; //导出dll

namespace ComSystem.Drivers.RALDETRO_MODS
{
    /// <summary>
    /// RALDETRO_MOD_ControllerSeries 控制器系统的系列类型
    /// </summary>
    public enum RALDETRO_MOD_ControllerSeries
    {
        RALDETRO_MOD_MIN_SERIES = 0,
        /// <summary>
        /// This shares the value 0 with RALDETRO_MOD_MIN_SERIES, so a switch cannot list both as
        /// cases, and converting 0 back to a name yields only one of them.
        /// </summary>
        RALDETRO_MOD_SERIES_1 = 0,
        RALDETRO_MOD_SERIES_2 = 1,
        RALDETRO_MOD_SERIES_3 = 2, 
        RALDETRO_MOD_SERIES_4 = 3,
        /// <summary>
        /// The bound 7 leaves values 4 to 6 without a name, so a cast from a number in that range
        /// gives an unnamed value.
        /// </summary>
        RALDETRO_MOD_MAX_SERIES = 7,
    };

    /// <summary>
    /// As a struct, each assignment or pass copies every field, so edits to a copy do not reach the
    /// original.
    /// </summary>
    public struct RALDETRO_MODS_FuncItem
    {
        public uint uiDevCode;
        public uint uiAddress;
        public uint uiRange;
        public uint uiReadFunc;
        public uint uiReadBoundary;
        public uint uiWriteFunc;
        public uint uiWriteBoundary;
    };

    internal enum XMLFunCodeInfor
    {
        FunctionCode = 0,
        ReadFunCode = 1,
        WriteFunCode = 2,
    };

    internal enum XMLCheckElement
    {
        XmlDeclaration_Encode = 0,     //xml file definition
        ModbusConfiguration,           //modbus Configuration element
        ClearBits,                     //clear bits element
        AddressMode,                   //address mode defined in ModbusConfiguration element
        DWORD,                         //byte sequence defined in ModbusConfiguration element
        FunctionCode,                  //function code element
        Mode,                          //mode element defined in the function code element
        FrameLength,                   //frame length element defined in the function code element
        Setting,
        Address,                       //address element defined in the setting element
        Range,                         //range element defined in the setting element
        Read,                          //read  element defined in the setting element
        Read_FunCode,                  //function code element para defined in the read element
        Read_Boundary,                 //boundary element para defined in the read element
        Write,                         //write element defined in the setting element
        Write_FunCode,                 //function code element para defined in the write element
        Write_Boundary,                //boundary element para defined in the write element
        /// <summary>
        /// Members take consecutive values from 0, so this one equals the item count (17) and can
        /// size an array. A new item must go before it, and inserting one mid-list shifts every
        /// later value.
        /// </summary>
        Max_Check_Item,                //max check Item
    };
}
