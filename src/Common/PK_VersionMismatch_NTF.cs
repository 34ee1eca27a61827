using System;

namespace Common
{
	/// <summary>
	/// 客户端版本不匹配，强制更新版本
	/// </summary>
	[Serializable]
	public class PK_VersionMismatch_NTF:IUserPacket
	{
		/// <summary>
		/// 客户端应更新到的版本号:格式为：年.月.日
		/// </summary>
		public String ServerVersion = "";
		/// <summary>
		/// Download location sent with the required version in the same notice.
		/// </summary>
		public String DownLoadUrl = "";
	}
}
