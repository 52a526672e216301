// Stand-in for Unity's UnityEngine.SystemInfo (not Unity's code): deviceUniqueIdentifier is a
// made-up id, a hash of the machine and user names, so it stays the same across runs on one machine.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        private static string s_DeviceId;

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_DeviceId == null)
                {
                    byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes("stand-in device/" + Environment.MachineName + "/" + Environment.UserName));
                    s_DeviceId = Convert.ToHexString(hash, 0, 16).ToLowerInvariant();
                }
                return s_DeviceId;
            }
        }
    }
}
