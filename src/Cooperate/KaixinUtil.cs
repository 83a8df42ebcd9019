/*
 * Holds an application id and key as constants, plus a helper that substitutes characters in a
 * string.
 */
using System;
using System.Security.Cryptography;

namespace Selnotec.www.Rules.Cooperate
{
    public class KaixinUtil : CooperateUtil
    {
        public const string APPID = "YOUR_APP_ID";
        public const string KAIXIN_KEY = "YOUR_KAIXIN_KEY";

        /// <summary>
        /// Replaces '+' with '*' and '/' with '-' and removes '=': "a+b/c==" becomes "a*b-c".
        /// </summary>
        public static string FilterString(string s)
        {
            return s.Replace("+", "*")
                .Replace("/", "-")
                .Replace("=", "");
        }
    }

    
}
