using System;

namespace Common
{
	/// <summary>
	/// 请求服务器时间 返回服务器时间
	/// </summary>
	[Serializable]
	public class PK_GetServerTime_CMD:IUserPacket
	{
		/// <summary>
		/// 服务器时间
		/// </summary>
		public DateTime ServerTime = DateTime.MinValue ;
	}
}
