/*
 * Checks small helpers the game uses: MD5 hex, time and date strings, card rows by seat, card
 * sorting and coding, and the number check.
 */
using System.Collections.Generic;
using Xunit;

public class UtilityTests
{
    [Fact]
    public void HashTimesCardsAndNumbersComeOutAsTheGameReadsThem()
    {
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5.Hash("abc"));
        // 3725 seconds is 1 hour, 2 minutes and 5 seconds.
        Assert.Equal("01:02:05", TimeUtil.TimeToStr(3725));
        Assert.Equal("1971/1/1", TimeUtil.GetLongDateByYearSecond(1, 3600));
        Assert.Equal(15, TimeUtil.DateTimeStr().Length);

        //rows of five cards by seat; a seat's row into a player's hand
        int[,] rows = NBConvert.SbytesToInts(new sbyte[] { 1, 2, 3, 4, 5, -1, 7, 8, 9, 10 }, 5);
        int[] hand = new int[5];
        NBConvert.IntsToInts(rows, 1, ref hand);
        Assert.Equal(new[] { -1, 7, 8, 9, 10 }, hand);

        //A high, then K, then the small joker above all
        Assert.Equal(new List<int> { 0x10, 0x01, 0x2D, 0x42 }, CardConvert.SortCard(new List<int> { 0x42, 0x01, 0x10, 0x2D }));
        Assert.Equal(new List<int> { 0x42, 0x2D, 0x01 }, CardConvert.SortCardReverse(new List<int> { 0x01, 0x42, 0x2D }));
        // 0x0E gives -1, the value for no card number.
        Assert.Equal(-1, CardConvert.MakeCharToCardNum(0x0E));
        Assert.Equal(0x21, CardConvert.MakeCardNumToChar(1, 14));

        Assert.True(RegexUtil.IsNumber("37522268"));
        Assert.False(RegexUtil.IsNumber("3752a"));
    }
}
