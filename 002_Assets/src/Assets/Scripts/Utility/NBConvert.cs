/*
 * Small conversion helpers between byte, sbyte and int values and arrays, built on Convert and
 * BitConverter. The ref overloads fill a caller-supplied array sized by ri. The two-argument
 * overloads reshape a flat array into rows of len elements.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Security.Cryptography;

/// <summary>
/// 格式转换类
/// </summary>
public class NBConvert
{
    /// <summary>
    /// 将byte类型转换为bool类型
    /// </summary>
    /// <param name="b"></param>
    /// <returns></returns>
    public static bool ByteToBool(byte b)
    {
        // Any non-zero byte gives true.
        return Convert.ToBoolean(NBConvert.ByteToInt(b));
    }

    /// <summary>
    /// 将byte类型转换为int类型
    /// </summary>
    /// <param name="b">系统byte</param>
    /// <returns>系统int</returns>
    public static int ByteToInt(byte b)
    {
        return Convert.ToInt32(b);
    }

    public static int SbyteToInt(sbyte b)
    {
        return Convert.ToInt32(b);
    }

    /// <summary>
    /// 将指定的字节数组转换为int（双字）数值
    /// </summary>
    /// <param name="b">系统字节数组</param>
    /// <returns>系统 Int 32位数值</returns>
    public static int BytesToInt(byte[] b)
    {
        // Reads the first four bytes in the platform's byte order, which is little-endian on
        // common platforms. Fewer than four bytes throws ArgumentException.
        return BitConverter.ToInt32(b, 0);
    }

    /// <summary>
    /// 将int（双字）数值转换为byte系统字节
    /// </summary>
    /// <param name="i">系统中Int32有符号数值</param>
    /// <returns>系统byte字节形式</returns>
    public static byte IntToByte(int i)
    {
        // Convert.ToByte throws OverflowException outside 0..255 instead of truncating as a cast
        // would.
        return Convert.ToByte(i);
    }

    /// <summary>
    /// 将int数值转换为字节数组形式
    /// </summary>
    /// <param name="i">系统中Int32有符号数值</param>
    /// <returns>系统字节数组</returns>
    public static byte[] IntToBytes(int i)
    {
        // Returns four bytes in the order BytesToInt reads them, so the two methods round-trip.
        return BitConverter.GetBytes(i);
    }
    public static int[] BytesToInts(byte[] b)
    {
        int[] ri = new int[b.Length];

        for (int i = 0; i < b.Length; i++)
        {
            ri[i] = NBConvert.ByteToInt(b[i]);
        }
        return ri;
    }
    /// <summary>
    /// 把byte型数组转换为int型数组
    /// </summary>
    /// <param name="b">系统byte数组</param>
    /// <param name="ri">int数组，通过输出参数输出转换后的数据</param>
    /// <returns>无</returns>
    public static void BytesToInts(byte[] b, ref int[] ri)
    {
        // Converts ri.Length elements, so b must be at least that long; extra bytes are ignored.
        for (int i = 0; i < ri.Length; i++)
        {
            ri[i] = NBConvert.ByteToInt(b[i]);
        }
    }

    /// <summary>
    /// 把sbyte型数组转换为int型数组
    /// </summary>
    /// <param name="b">系统sbyte数组</param>
    /// <param name="ri">int数组，通过输出参数输出转换后的数据</param>
    /// <returns>无</returns>
    public static void SbytesToInts(sbyte[] b, ref int[] ri)
    {
        for (int i = 0; i < ri.Length; i++)
        {
            // The sign is kept: sbyte -1 becomes int -1, not 255.
            ri[i] = NBConvert.SbyteToInt(b[i]);
        }
    }

    /// <summary>
    /// 把byte数组转化为int二维数组.
    /// </summary>
    /// <param name="b">系统byte数组</param>
    /// <param name="len">每行长度</param>
    /// <returns>系统int数组</returns>
    public static int[,] BytesToInts(byte[] b, int len)
    {
        // The row count is b.Length / len by integer division, so b.Length should be a multiple of
        // len; otherwise the last partial row indexes past the array. Example: 6 bytes with len 3
        // give a 2x3 array, and b[4] lands at [1,1].
        int[,] ri = new int[b.Length / len, len];

        for (int i = 0; i < b.Length; i++)
        {
            ri[i / len, i % len] = NBConvert.ByteToInt(b[i]);
        }
        return ri;
    }

    /// <summary>
    /// 把sbyte数组转化为int二维数组.
    /// </summary>
    /// <param name="b">系统sbyte数组</param>
    /// <param name="len">每行长度</param>
    /// <returns>系统int数组</returns>
    public static int[,] SbytesToInts(sbyte[] b, int len)
    {
        int[,] ri = new int[b.Length / len, len];

        for (int i = 0; i < b.Length; i++)
        {
            ri[i / len, i % len] = NBConvert.SbyteToInt(b[i]);
        }
        return ri;
    }

    public static int[,] IntsToInts(int[] rri, int len)
    {
        // Same reshaping as the byte overloads, for int input.
        int[,] ri = new int[rri.Length / len, len];
        for (int i = 0; i < rri.Length; i++)
        {
            ri[i / len, i % len] = rri[i];
        }
        return ri;
    }

    public static void SbytesToSbytes(sbyte[] b, ref sbyte[] ri)
    {
        for (int i = 0; i < ri.Length; i++)
        {
            ri[i] = b[i];
        }
    }

    public static void IntsToInts(int[,] rri, int index, ref int[] ri)
    {
        // rri.Length counts all elements, so i runs over rows times columns, but only i == index
        // copies anything. The copied row goes into ri, whose length must not exceed the column
        // count. Example: for a 2x5 array with index 1, ri receives rri[1,0] through rri[1,4].
        for (int i = 0; i < rri.Length; i++)
        {
            if (i == index)
            {
                for (int j = 0; j < ri.Length; j++)
                {
                    ri[j] = rri[i, j];
                }
            }
        }
    }
}
