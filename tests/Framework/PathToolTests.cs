/*
 * Checks PathTool joining paths with one separator, adding a suffix before the extension, and
 * folding . and .. parts.
 */
using System;
using Utilities;
using Xunit;

public class PathToolTests
{
    [Fact]
    public void ConcatDirJoinsWithOneSeparator()
    {
        Assert.Equal("a/b", PathTool.ConcatDir("a/", "/b"));
        Assert.Equal("a/b", PathTool.ConcatDir("a", "b"));
        Assert.Equal("b", PathTool.ConcatDir("", "b"));
        // The suffix goes before the extension; separators are normalised before the compare.
        Assert.Equal("c:/dir/a-128.txt", PathTool.GetModifiedPath("c:/dir/a.txt", "-128").Replace('\\', '/'));
    }

    [Fact]
    public void ExpandDirFoldsDotsAndRejectsClimbingAboveTheRoot()
    {
        Assert.Equal("a/c/d", PathTool.ExpandDir("a/./b/../c/d"));
        Assert.Equal("/x/a", PathTool.ExpandDir("/x/y/../a/."));
        // Climbing above the first part throws a plain Exception.
        Assert.Throws<Exception>(() => PathTool.ExpandDir("a/../../b"));
    }
}
