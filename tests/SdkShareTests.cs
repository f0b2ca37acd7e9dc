using Xunit;

public class SdkShareTests : TestWorld
{
    [Fact]
    public void ShareChannelsStartOpenAndKeepTheStateSetAndUrlIsReplaced()
    {
        var share = NgShareDataMgr.GetInstance();
        string replacement = "http://localhost:1/share/" + System.Guid.NewGuid();
        Assert.NotEqual(replacement, share.GetURL());

        Assert.Equal(NgShareDataMgr.ChannelState.OPEN, share.GetState(NgShareDataMgr.ChannelType.WeiBo));
        share.SetState(NgShareDataMgr.ChannelType.WeChat_Circle, NgShareDataMgr.ChannelState.CLOSE);
        share.SetURL(replacement);

        Assert.Equal(NgShareDataMgr.ChannelState.CLOSE, share.GetState(NgShareDataMgr.ChannelType.WeChat_Circle));
        Assert.Equal(replacement, share.GetURL());
        share.SetState(NgShareDataMgr.ChannelType.WeChat_Circle, NgShareDataMgr.ChannelState.OPEN);
    }
}
