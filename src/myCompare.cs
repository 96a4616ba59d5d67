using System.Collections;

namespace ComSystem.Drivers.RALDETRO_MODS
{
	/// <summary>
	/// Sort rule for RALDETRO_MODS_FuncItem entries in a non-generic sort. Both arguments must be
	/// RALDETRO_MODS_FuncItem, or the casts throw InvalidCastException.
	/// </summary>
	public class myCompare : IComparer
	{
		#region IComparer メンバ

		public int Compare(object x, object y)
		{
			if( ((RALDETRO_MODS_FuncItem)x).uiDevCode == ((RALDETRO_MODS_FuncItem)y).uiDevCode ){
				// Entries with the same device code are ordered by address, lowest first.
				return (int)(((RALDETRO_MODS_FuncItem)x).uiAddress - ((RALDETRO_MODS_FuncItem)y).uiAddress);
			}else if( ((RALDETRO_MODS_FuncItem)x).uiDevCode == 0x80 || ((RALDETRO_MODS_FuncItem)x).uiDevCode == 0x81 ){
				// The pair 0x80 and 0x81 sorts ascending: x=0x81, y=0x80 gives 1.
				if( ((RALDETRO_MODS_FuncItem)y).uiDevCode == 0x80 || ((RALDETRO_MODS_FuncItem)y).uiDevCode == 0x81 ){
					return (int)(((RALDETRO_MODS_FuncItem)x).uiDevCode - ((RALDETRO_MODS_FuncItem)y).uiDevCode);
				}
			}else if( ((RALDETRO_MODS_FuncItem)x).uiDevCode == 0 || ((RALDETRO_MODS_FuncItem)x).uiDevCode == 1 ){
				if( ((RALDETRO_MODS_FuncItem)x).uiDevCode - ((RALDETRO_MODS_FuncItem)y).uiDevCode == 1 ||
					((RALDETRO_MODS_FuncItem)x).uiDevCode - ((RALDETRO_MODS_FuncItem)y).uiDevCode== 0xffffffff ){
					return (int)(((RALDETRO_MODS_FuncItem)y).uiDevCode - ((RALDETRO_MODS_FuncItem)x).uiDevCode);
				}
			}
			// By default higher device codes sort first. The wrapped difference cast to int gives
			// the sign, e.g. 0 - 1 becomes -1.
			return (int)(((RALDETRO_MODS_FuncItem)y).uiDevCode - ((RALDETRO_MODS_FuncItem)x).uiDevCode);
		}

		#endregion
	}
}
