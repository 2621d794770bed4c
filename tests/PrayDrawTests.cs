using LitJson;
using UnityEngine;
using Xunit;

public class PrayDrawTests
{
    const string Once = "OnClickPrayOnceTimes";
    const string Ten = "OnClickPrayTenTimes";

    /// <summary>
    /// tab is 1-based, while the server's Inori array is 0-based, hence tab - 1; only the selected
    /// pool's coupon count is set.
    /// </summary>
    static Pray Open(int tab, int stones, int coupons)
    {
        Pray pray = Game.Open(info =>
        {
            info["InoriStone"] = stones;
            info["Inori"][tab - 1]["UserPropNum"] = coupons;
        });
        // The tab number goes in as the name of the GameObject handed to OnClickTab.
        Game.Click(pray, "OnClickTab", tab.ToString());
        return pray;
    }

    /// <summary>
    /// Each row's balance is below the price, so the confirm box asks about the store instead.
    /// Example: pool 1's ten-draw costs 280 stones and only 100 are held; in the last row 5 coupons
    /// are too few for a ten-draw and 100 stones are too few for 450.
    /// </summary>
    [Theory]
    [InlineData(1, 10, 0, Once)]
    [InlineData(3, 10, 0, Once)]
    [InlineData(1, 100, 0, Ten)]
    [InlineData(3, 100, 5, Ten)]
    public void AShortfallOffersTheStarDiamondStore(int tab, int stones, int coupons, string draw)
    {
        Pray pray = Open(tab, stones, coupons);
        Game.Click(pray, draw);
        PropConsumeBox box = Game.Newest<PropConsumeBox>();
        Assert.Equal("Not enough Star Diamonds. Buy some in the store?", box.m_labContent.text);
        Assert.False(box.m_texPropIcon.gameObject.activeSelf);
        Assert.Equal(new[] { "Star Diamond" }, Game.Shown(box, "OnClickConfirm"));
    }

    /// <summary>
    /// Pool 2 is paid only with coupons, so with none, not even 300 stones open a confirm box.
    /// </summary>
    [Theory]
    [InlineData(Once)]
    [InlineData(Ten)]
    public void TooFewCouponsInACouponPoolOpensNothing(string draw)
    {
        Pray pray = Open(2, 300, 0);
        Assert.Empty(Game.Shown(pray, draw));
    }

    /// <summary>
    /// icon "00" marks a price paid in stones, any other icon a price paid in that pool's coupons.
    /// Example: pool 3, 500 stones, 3 coupons, ten-draw: 3 coupons are too few, so 450 stones are
    /// shown, 50 stones remain and the server keeps 3 coupons.
    /// </summary>
    [Theory]
    [InlineData(1, 300, 0, Once, 30, "00", 1)]
    [InlineData(2, 0, 12, Once, 1, "9102", 1)]
    [InlineData(3, 300, 3, Once, 1, "9103", 1)]
    [InlineData(3, 300, 0, Once, 50, "00", 1)]
    [InlineData(1, 300, 0, Ten, 280, "00", 10)]
    [InlineData(2, 0, 12, Ten, 10, "9102", 10)]
    [InlineData(3, 500, 10, Ten, 10, "9103", 10)]
    [InlineData(3, 500, 3, Ten, 450, "00", 10)]
    public void ConfirmingPaysTheShownPriceAndShowsTheCardsDrawn(int tab, int stones, int coupons, string draw, int price, string icon, int cards)
    {
        Pray pray = Open(tab, stones, coupons);
        Game.Click(pray, draw);
        PropConsumeBox box = Game.Newest<PropConsumeBox>();
        Assert.Equal("Spend " + price + " to pray?", box.m_labContent.text);
        Assert.Equal(icon, box.m_texPropIcon.mainTexture.name);
        Assert.True(box.m_objCheckBtn.activeSelf);
        Game.Click(box, "OnClickConfirm");
        PrayDrawCard result = Game.Newest<PrayDrawCard>();
        Assert.Equal(cards, result.m_labCards.text.Split(", ").Length);
        Assert.True(result.GetComponent<AudioSource>().isPlaying);
        // Background music stays off while the result window's sound plays.
        Assert.True(AudioSystem.DisableBGM);
        Game.Click(result, "OnClickClose");
        // The expected balances come from the icon: only the currency that was paid goes down by
        // price.
        bool stonesPaid = icon == "00";
        Assert.Equal((stones - (stonesPaid ? price : 0)).ToString(), pray.m_labNewCurrency.text);
        Assert.Equal((coupons - (stonesPaid ? 0 : price)).ToString(), Game.Server.Info["Inori"][tab - 1]["UserPropNum"].ToString());
    }

    [Theory]
    [InlineData("en", -36, 62, "Spend 30 to pray?")]
    [InlineData("zh", -18, 52, "消耗30进行祈愿？")]
    public void TheConfirmBoxIsLaidOutForTheLanguage(string language, float x, float y, string tips)
    {
        Pray pray = Open(1, 300, 0);
        GameClient.Instance.m_strLanguage = language;
        try
        {
            Game.Click(pray, Once);
        }
        finally
        {
            // Restored in finally, so a failing click still leaves "en" for the tests that follow.
            GameClient.Instance.m_strLanguage = "en";
        }
        PropConsumeBox box = Game.Newest<PropConsumeBox>();
        Assert.Equal(tips, box.m_labContent.text);
        // The icon moves with the language, because the prompt text has a different length.
        Assert.Equal(new Vector3(x, y, 0), box.m_texPropIcon.transform.localPosition);
    }

    [Fact]
    public void CancelDrawsNothing()
    {
        Pray pray = Open(1, 300, 0);
        Game.Click(pray, Once);
        Assert.Empty(Game.Shown(Game.Newest<PropConsumeBox>(), "OnClickCancel"));
        // The server's stone balance is unchanged, so cancelling sent no draw.
        Assert.Equal("300", Game.Server.Info["InoriStone"].ToString());
    }

    [Fact]
    public void TheDecomposeCheckIsSentAndRememberedForTheNextBox()
    {
        // Resets the remembered check, because PlayerPrefs keep values from earlier tests in the
        // same run.
        PlayerPrefs.SetInt(PrayData.DecomposeKey, 0);
        Pray pray = Open(1, 300, 0);
        Game.Click(pray, Ten);
        PropConsumeBox box = Game.Newest<PropConsumeBox>();
        // The check mark starts off; clicking it, drawing and closing must make the next box start
        // with it on.
        Assert.False(box.m_confirm.activeSelf);
        Game.Click(box, "OnClickCheck");
        Game.Click(box, "OnClickConfirm");
        Game.Click(Game.Newest<PrayDrawCard>(), "OnClickClose");
        Game.Click(pray, Once);
        Assert.True(Game.Newest<PropConsumeBox>().m_confirm.activeSelf);
    }

    [Fact]
    public void APendingAwardOpensTheResultWithThatAward()
    {
        JsonData draw = JsonMapper.ToObject("{\"Type\":\"2\",\"Batch\":1}");
        // The draw is requested during setup, before the window opens, so the window opens with
        // the award already waiting; ten cards and AwardInfoType "1" are expected.
        Game.Open(info => GameServer.Instance.Request("Inori.php?do=Inori", draw, res => Assert.True(res.Success)));
        Assert.Equal(10, Game.Newest<PrayDrawCard>().m_labCards.text.Split(", ").Length);
        Assert.Equal("1", Game.Server.Info["AwardInfoType"].ToString());
    }
}
