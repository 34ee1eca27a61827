using System.Security;
using System.Security.Cryptography;

#if UNITY

using UnityEngine;
#endif

namespace Common
{
    public class ClientConfig
    {
        public string ServerIp;
        public int ServerPort;

        public string Download_IP;
        public string Download_Path;
    }
}
