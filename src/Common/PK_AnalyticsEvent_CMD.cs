using System;
using System.Collections.Generic;

namespace Common
{
	/// <summary>
	/// 通知统计的事件
	/// </summary>
	[Serializable]
	public class PK_AnalyticsEvent_CMD:IUserPacket
	{
		/// <summary>
		/// 游戏名字
		/// </summary>
		public String GameName = "";
		/// <summary>
		/// 事件列表key： 事件名 value 发生次数
		/// </summary>
		public Dictionary<String,Int32> EventList = new Dictionary<String, Int32>();
	}
}
