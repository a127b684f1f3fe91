/*
 * Small static helpers shared across the site: text cleanup and zero-padding, AES decryption of
 * Base64 text, lenient string-to-type conversion, current-date strings in Gregorian and ROC form,
 * null-to-empty conversion, and two mode name constants. None of the classes hold state. Each
 * method depends only on its arguments, and the date methods also read the local clock.
 */
using System;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace BaseClass
{
    /// <summary>
    /// 字串處理
    /// </summary>
    public static class Text
    {
        /// <summary>
        /// 去除前後空白及 ' " &lt; &gt; ; 字元
        /// </summary>
        public static string SecureText(string sText)
        {
            // Null becomes empty before trimming, so the result is never null. The regex then
            // drops every single quote, double quote, angle bracket and semicolon anywhere in the
            // text. For example, " a<b>'c; " gives "abc".
            return Regex.Replace((sText ?? "").Trim(), "['\"<>;]", "");
        }

        /// <summary>
        /// 數字補滿兩位，例：1 → 01
        /// </summary>
        public static string StrTo2Char(int iValue)
        {
            // The "00" format only sets a minimum width: 7 gives "07", 123 stays "123", and -5
            // gives "-05".
            return iValue.ToString("00");
        }

        /// <summary>
        /// 加解密
        /// </summary>
        public static class Encryption
        {
            /// <summary>
            /// AES-256-CBC 解密 Base64 字串；金鑰為金鑰文字的 SHA-256，IV 為其 MD5
            /// </summary>
            public static string AESDecode(string sCipher, string sKey)
            {
                // The same UTF-8 key bytes feed both hashes below, so one key text always yields
                // one key and IV pair. A null key throws here.
                byte[] keyText = System.Text.Encoding.UTF8.GetBytes(sKey);
                using (Aes aes = Aes.Create())
                using (SHA256 sha = SHA256.Create())
                using (MD5 md5 = MD5.Create())
                {
                    // A SHA-256 digest is 32 bytes, which selects AES-256. The MD5 digest on the
                    // next line is 16 bytes, which matches the AES block size that the IV needs.
                    aes.Key = sha.ComputeHash(keyText);
                    aes.IV = md5.ComputeHash(keyText);
                    // Invalid Base64 throws FormatException here, and a wrong key usually makes
                    // padding removal fail in TransformFinalBlock. Neither exception is caught, so
                    // callers see it.
                    byte[] cipher = System.Convert.FromBase64String(sCipher);
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                        return System.Text.Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
                }
            }
        }
    }

    /// <summary>
    /// 型別轉換
    /// </summary>
    public static class Convert
    {
        /// <summary>
        /// 轉換為指定型別，空值或無法轉換時回傳預設值
        /// </summary>
        public static T ChangeType<T>(string sValue, T defaultValue)
        {
            // Null or empty input returns the fallback without trying a conversion.
            // Whitespace-only text still reaches ChangeType.
            if (string.IsNullOrEmpty(sValue))
                return defaultValue;
            try
            {
                // Conversion uses the current culture. For T of int, "42" gives 42, while "4.2" or
                // "abc" throws and lands in the catch below.
                return (T)System.Convert.ChangeType(sValue, typeof(T));
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// 西元年月 yyyyMM 轉為 yyyy/MM
        /// </summary>
        public static string ConvAdYM(string sYM)
        {
            // Only exactly six digits are reformatted, e.g. "123456" becomes "1234/56". Anything
            // else is returned as passed, and null stays null.
            return Regex.IsMatch(sYM ?? "", @"^\d{6}$") ? sYM.Substring(0, 4) + "/" + sYM.Substring(4) : sYM;
        }
    }

    /// <summary>
    /// 日期處理
    /// </summary>
    public static class Date
    {
        public static string GetCurrentAdDate()
        {
            return DateTime.Now.ToString("yyyyMMdd");
        }

        public static string GetCurrentAdYM()
        {
            return DateTime.Now.ToString("yyyyMM");
        }

        /// <summary>
        /// 民國年日期 yyyMMdd
        /// </summary>
        public static string GetCurrentRocDate()
        {
            // The ROC year is the Gregorian year minus 1911, padded to three digits: year 2000
            // gives "089", followed by the month and day.
            return (DateTime.Now.Year - 1911).ToString("000") + DateTime.Now.ToString("MMdd");
        }
    }

    public static class converObject
    {
        /// <summary>
        /// null 或 DBNull 回傳空字串
        /// </summary>
        public static string ConvertToString(object oValue)
        {
            // Null would throw on ToString, so it is caught first. Every other value uses its own
            // ToString.
            return oValue == null || oValue == DBNull.Value ? "" : oValue.ToString();
        }
    }

    /// <summary>
    /// 操作模式
    /// </summary>
    public static class UpdateMode
    {
        public const string View = "View";
        public const string New = "New";
    }
}
