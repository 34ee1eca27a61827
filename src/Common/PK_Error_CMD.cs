using System;

namespace Common
{
	/// <summary>
	/// 系统错误提示信息
	/// </summary>
	[Serializable]
	public class PK_Error_CMD:IUserPacket
	{
		/// <summary>
		/// 错误提示内容
		/// </summary>
		public String ErrorStr = "";
	}
}
