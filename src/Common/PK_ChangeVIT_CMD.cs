using System;

namespace Common
{
	/// <summary>
	/// 通知体力变化
	/// </summary>
	[Serializable]
	public class PK_ChangeVIT_CMD:IUserPacket
	{
		/// <summary>
		/// 现有体力
		/// </summary>
		public Int32 CurVIT = 0;
		/// <summary>
		/// 体力上限
		/// </summary>
		public Int32 MaxVIT = 0;
	}
}
