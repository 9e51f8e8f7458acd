using System;
using main;

namespace data
{
	/// <summary>
	/// 区の文化の種類（教養など）。icon_ は RESCOM_ICON_CULTURE のフレーム。
	/// </summary>
	public class CultureData : BaseData
	{
		public int icon_;								// アイコン
	}
}
