using System;

namespace Common
{
	/// <summary>
	/// 检查服务器端游戏版本
	/// </summary>
	[Serializable]
	public class PK_GetServerVersion_CMD:IUserPacket
	{
		/// <summary>
		/// 服务器端游戏版本号:格式为：年.月.日
		/// </summary>
		public String ServerVersion = "";
	}
}
