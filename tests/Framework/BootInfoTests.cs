/*
 * Checks the two boot inputs. A PC command line of space-separated parts fills the PC boot info
 * and the AppInfo user id and token. An Android boot string is the hex of the login struct's bytes
 * and decodes back to the same fields.
 */
using NetComm.CHttpBaseMsg;
using NetComm.GameLogic;
using Utilities;
using Xunit;

public class BootInfoTests
{
    [Fact]
    public void PcCommandLineOfNinePartsSetsTheBootInfoAndAnyOtherIsIgnored()
    {
        // Two spaces sit before 99, yet the test treats this as nine parts, so the empty part is
        // skipped and 99 lands in iLobbyHWnd.
        BootInfoUtils.ParseCmdline("1 127.0.0.1 10314 2 3 0 37522268 tok  99");
        PCCmdline info = BootInfoUtils.GetPCBootInfo();
        Assert.Equal("127.0.0.1", info.strIP);
        Assert.Equal(10314, info.iPort);
        Assert.Equal(2, info.iCentServerID);
        Assert.Equal(99, info.iLobbyHWnd);
        Assert.Equal(37522268, AppInfo.GetUserID());
        Assert.Equal("tok", AppInfo.GetToken());

        // Only eight parts, so this line is ignored and the earlier values stay.
        BootInfoUtils.ParseCmdline("1 10.0.0.1 1 2 3 0 555 other");
        Assert.Equal("127.0.0.1", BootInfoUtils.GetPCBootInfo().strIP);
        Assert.Equal(37522268, AppInfo.GetUserID());
    }

    [Fact]
    public void AndroidBootDataIsAHexStringOfTheLoginStruct()
    {
        UserLoginDataDef data = new UserLoginDataDef();
        data.iUserID = 42;
        data.szUserName = "player";
        data.szUserToken = "abc";
        // Struct bytes as uppercase hex with the dashes of BitConverter removed.
        string hex = System.BitConverter.ToString(XConvert.ToByte(data)).Replace("-", "");

        UserLoginDataDef back = StringUtils.HexString2Struct<UserLoginDataDef>(hex);
        Assert.Equal(42, back.iUserID);
        Assert.Equal("player", back.szUserName);
        // EraseZeroTail trims the trailing NUL characters, so the token reads back as abc.
        Assert.Equal("abc", StringUtils.EraseZeroTail(back.szUserToken + "\0\0"));
    }
}
