using UnityEngine;
using Xunit;

public class BagTests
{
    [Fact]
    public void BagShowsThePropsInOrderUpdatesCountsAndTipsOnHover()
    {
        EngineHost.Reset();
        Utilities.BootInfoUtils.SetPCBootInfo(new Utilities.PCCmdline());
        PlatformAPIWrapper.CommandLine = null;
        PlayerHost.RegisterScenes();
        EngineHost.LoadScene("Game");
        EngineHost.Run(0.2f, 0.1f);
        // The counts go in before the bag opens. The first slot must then show 1200, and prop 77
        // must show in the third slot, index 2.
        PropProperty.AddPropNum(9999, 1200);
        PropProperty.AddPropNum(77, 3);

        LobbyController lobby = LobbyController.GetInstance();
        lobby.AddProp();
        lobby.Bag();
        EngineHost.Run(0.5f, 0.1f);
        BagPanel bag = lobby.BagPanel;
        Assert.True(bag.gameObject.activeSelf);
        Assert.Equal("page02", bag.props[0].picSprite.spriteName);
        Assert.Equal("1200", bag.props[0].numLabel.text);
        Assert.Equal("3", bag.props[2].numLabel.text);

        // UpdateBagNum must change both the shown label and the stored count, which is read back
        // through GetPropNum.
        lobby.UpdateBagNum(77, 5);
        Assert.Equal("5", bag.props[2].numLabel.text);
        Assert.Equal(5, PropProperty.GetPropNum(77));

        bag.props[2].objProp.SendMessage("OnHover", true);
        Assert.True(bag.bagTips.gameObject.activeSelf);
        Assert.Equal("大宝盒", bag.bagTips.propTips[1].nameLabel.text);
        bag.props[2].objProp.SendMessage("OnHover", false);
        Assert.False(bag.bagTips.gameObject.activeSelf);

        // Opening the settings must hide the bag.
        lobby.Setting();
        Assert.False(bag.gameObject.activeSelf);
    }
}
