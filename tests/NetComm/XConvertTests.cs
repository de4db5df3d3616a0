/*
 * Tests XConvert's fixed-layout serialisation of message structs. It checks the field offsets in a
 * nested message, and that strings are cut or padded to their fixed byte sizes and fixed arrays
 * padded with zeros. It also shows that reading several structs one after another moves a shared
 * offset, and that reading past the end throws. Sub and Concat are helpers that other test files
 * share for slicing bytes and building multi-part replies.
 */
using System;
using System.Net;
using System.Text;
using NetComm.CTcpBaseMsg;
using Utilities;
using Xunit;

public class XConvertTests
{
    [Fact]
    public void AuthenResWithNestedPlayerInfoRoundTripsAtItsByteOffsets()
    {
        AuthenResDef res = new AuthenResDef();
        // cResult is written at offset 4, just after the header.
        res.cResult = 17;
        // Network-order values are written as they are, so the bytes come out big-endian: 0, 0, 0,
        // 3.
        res.iServerID = IPAddress.HostToNetworkOrder(3);
        res.PlayerInfo = new PlayerInfoResExtraDef();
        res.PlayerInfo.iUserID = IPAddress.HostToNetworkOrder(37522268);
        res.PlayerInfo.szNickName = "牛牛";
        res.PlayerInfo.cTableNumExtra = -1;

        byte[] bytes = XConvert.ToByte(res);
        // header 4 + cResult 1 + eleven Int32, then PlayerInfo: iUserID 4, nickname 20 bytes
        Assert.Equal(4 + 1 + 44 + 130, bytes.Length);
        Assert.Equal(17, bytes[4]);
        Assert.Equal(new byte[] { 0, 0, 0, 3 }, Sub(bytes, 4 + 1 + 36, 4));
        // PlayerInfo starts at 49 and its nickname at 53; the two characters take 6 bytes of
        // UTF-8, followed by zero padding.
        Assert.Equal(Encoding.UTF8.GetBytes("牛牛"), Sub(bytes, 49 + 4, 6));
        Assert.Equal(0, bytes[49 + 4 + 6]);
        // Offset 82 is where the test expects cTableNumExtra, with −1 written as 0xFF.
        Assert.Equal(0xFF, bytes[49 + 4 + 20 + 8 + 1]);

        int offset = 0;
        AuthenResDef back = XConvert.ToObject<AuthenResDef>(bytes, ref offset);
        // The offset ends at the array's end, so nothing is left unread.
        Assert.Equal(bytes.Length, offset);
        Assert.Equal(3, IPAddress.NetworkToHostOrder(back.iServerID));
        Assert.Equal(37522268, IPAddress.NetworkToHostOrder(back.PlayerInfo.iUserID));
        Assert.Equal("牛牛", back.PlayerInfo.szNickName);
        Assert.Equal(-1, back.PlayerInfo.cTableNumExtra);
        Assert.Equal("", back.PlayerInfo.szAreaName);
    }

    [Fact]
    public void FixedArraysAndStringsKeepTheirSizeWhenShortOrLong()
    {
        AgainLoginResDef res = new AgainLoginResDef();
        res.szNickName = "一二三四五六七八";   // 24 bytes of UTF-8 into 16: cut at a character
        res.bOffLine = new sbyte[] { 1, 0, 1 };
        res.iDemandPoint = new int[] { 5, 10, 15, 20, 25 };
        byte[] bytes = XConvert.ToByte(res);

        AgainLoginResDef back = XConvert.ToObject<AgainLoginResDef>(bytes);
        // The 16-byte field holds five 3-byte characters (15 bytes); a sixth would cross the
        // limit, so it is dropped whole instead of split.
        Assert.Equal("一二三四五", back.szNickName);
        // A short array is padded with zeros to its fixed size of 10.
        Assert.Equal(new sbyte[] { 1, 0, 1, 0, 0, 0, 0, 0, 0, 0 }, back.bOffLine);
        Assert.Equal(res.iDemandPoint, back.iDemandPoint);
        // An array left unset still comes back at its fixed size.
        Assert.Equal(25, back.cCards.Length);
        // Writing again gives the same length, so the layout does not depend on the contents.
        Assert.Equal(bytes.Length, XConvert.ToByte(back).Length);
    }

    [Fact]
    public void ListsAreReadOneAfterAnotherWithTheOffsetAndShortDataThrows()
    {
        UserPropInfoResRadiusDef head = new UserPropInfoResRadiusDef();
        head.iNum = 2;
        PropInfoMDef a = new PropInfoMDef();
        a.iPropID = 7;
        a.iPropNum = 3;
        PropInfoMDef b = new PropInfoMDef();
        b.iPropID = 9;
        byte[] bytes = Concat(head, a, b);

        int offset = 0;
        Assert.Equal(2, XConvert.ToObject<UserPropInfoResRadiusDef>(bytes, ref offset).iNum);
        // Each ToObject call with a ref offset starts where the one before stopped.
        Assert.Equal(3, XConvert.ToObject<PropInfoMDef>(bytes, ref offset).iPropNum);
        Assert.Equal(9, XConvert.ToObject<PropInfoMDef>(bytes, ref offset).iPropID);
        Assert.Equal(bytes.Length, offset);
        // With the offset at the end, one more read throws ArgumentException instead of returning
        // a default.
        Assert.Throws<ArgumentException>(() => XConvert.ToObject<PropInfoMDef>(bytes, ref offset));
    }

    internal static byte[] Sub(byte[] bytes, int from, int count)
    {
        byte[] part = new byte[count];
        Array.Copy(bytes, from, part, 0, count);
        return part;
    }

    /// <summary>Messages and raw bytes one after another, as a reply carries them.</summary>
    internal static byte[] Concat(params object[] parts)
    {
        System.Collections.Generic.List<byte> all = new System.Collections.Generic.List<byte>();
        // A byte[] part is copied as raw bytes, such as a list count; any other part is serialised
        // with XConvert.
        foreach (object p in parts) all.AddRange(p is byte[] ? (byte[])p : XConvert.ToByte(p));
        return all.ToArray();
    }
}
