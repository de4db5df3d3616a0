/*
 * Helpers for text from fixed-width message fields: trimming zero padding, MD5 hashing, and
 * turning hex text or UTF-8 bytes into objects and strings.
 */
using System;
using System.Text;

namespace Utilities
{
    public class StringUtils
    {
        //去掉第一个 '\0' 及其后的内容
        public static string EraseZeroTail(string str)
        {
            if (str == null)
            {
                return "";
            }
            int iIndex = str.IndexOf('\0');
            return iIndex < 0 ? str : str.Substring(0, iIndex);
        }

        //小写十六进制 MD5
        public static string StrToMD5(string str)
        {
            return global::MD5.Hash(str);
        }

        //十六进制字符串 -> 消息对象
        public static T HexString2Struct<T>(string strHex)
        {
            // Two hex digits make one byte, and an odd last digit is ignored; e.g. "0A1" gives the
            // single byte 0x0A.
            byte[] bytes = new byte[strHex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(strHex.Substring(i * 2, 2), 16);
            }
            return XConvert.ToObject<T>(bytes);
        }

        //UTF-8 解码, 去掉 BOM
        public static string GetStringUtf8NoBom(byte[] bytes, int iIndex, int iCount)
        {
            return new UTF8Encoding(false).GetString(bytes, iIndex, iCount).TrimStart('\uFEFF');
        }
    }
}
