/*
 * Keeps the current account's id, tokens and profile in one lazily created shared instance,
 * reached as AccountMgr.Instance or App.AccountMgr.
 */
using UnityEngine;
using System;

namespace AppFrameWork
{
    public class AccountMgr
    {
        private static AccountMgr _instance;
        public static AccountMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AccountMgr();
                }
                return _instance;
            }
        }

        public UInt32 uid { get; set; }
        /// <summary>
        /// Strings default to empty rather than null, Sex defaults to -1 and uid to 0 until they
        /// are set.
        /// </summary>
        public string OpenId { get; set; } = "";
        public string SessionKey { get; set; } = "";
        public string AccountType { get; set; } = "";
        public string Token { get; set; } = "";
        public string NickName { get; set; } = "";
        public string Image { get; set; } = "";
        public int Sex { get; set; } = -1;
    }
}
