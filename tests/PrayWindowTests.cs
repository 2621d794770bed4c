/*
 * Tests how the Pray window opens, builds one tab per pool, and sets prices, panels and banners
 * for the selected pool. It also tests leaving the window. Tabs collects the grid's live tab
 * components. Most tests open the window through Game.Open, changing the server's data first, and
 * then select tabs by clicking OnClickTab with the tab number as the button name.
 */
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class PrayWindowTests
{
    static PrayTabImg[] Tabs(Pray pray)
    {
        Transform grid = pray.m_grid.transform;
        // A destroyed tab stays in the grid's child list but compares equal to null through
        // Object's ==, so the filter drops tabs torn down by a rebuild.
        return Enumerable.Range(0, grid.childCount).Select(grid.GetChild).Where(tab => tab != null).Select(tab => tab.GetComponent<PrayTabImg>()).ToArray();
    }

    [Fact]
    public void OpeningShowsTheAccountAndOneTabPerPoolWithTheFirstSelected()
    {
        Pray pray = Game.Open();
        Assert.True(pray.gameObject.activeSelf);
        Assert.Equal(new[] { "15", "20", "300" }, new[] { pray.m_labLuckyValue.text, pray.m_labPoint.text, pray.m_labNewCurrency.text });
        PrayTabImg[] tabs = Tabs(pray);
        Assert.Equal(new[] { "tab1.png", "tab2.png", "tab3.png" }, tabs.Select(tab => tab.m_texIcon.mainTexture.name));
        // Tabs are laid out 200 apart along x, starting at 0.
        Assert.Equal(new[] { 0f, 200f, 400f }, tabs.Select(tab => tab.transform.localPosition.x));
        Assert.Equal(new[] { true, false, false }, tabs.Select(tab => tab.m_objSelect.activeSelf));
    }

    [Fact]
    public void WithoutALuckValueTheLabelShowsZero()
    {
        Assert.Equal("0", Game.Open(info => info.Remove("LucyNum")).m_labLuckyValue.text);
    }

    [Fact]
    public void AFailedRequestBacksTheWindowOut()
    {
        // Appending "missing/" to the server address in setup makes the window's first request
        // fail, and the window is destroyed.
        Pray pray = Game.Open(info => GameServer.Instance.m_strServerUrl += "missing/");
        Assert.True(pray == null);
    }

    [Fact]
    public void ComingBackFromThePrayShopRebuildsTheTabsAndSelectsThePoolAgain()
    {
        Pray pray = Game.Open();
        Game.Click(pray, "OnClickTab", "3");
        PrayTabImg[] before = Tabs(pray);
        Game.Click(pray, "OnClickPrayShop");
        UIWindow shop = Game.Newest<UIWindow>();
        // The exact type check shows that the shop is a plain UIWindow rather than a subclass.
        Assert.Equal(typeof(UIWindow), shop.GetType());
        // DisableBGM is set first so the assert after Backward proves that returning turns it off.
        AudioSystem.DisableBGM = true;
        UISystem.Instance.Backward(shop.gameObject);
        Assert.False(AudioSystem.DisableBGM);
        // The tabs seen before the shop are all destroyed; the rebuilt set selects pool 3 again.
        Assert.All(before, tab => Assert.True(tab == null));
        Assert.Equal(new[] { false, false, true }, Tabs(pray).Select(tab => tab.m_objSelect.activeSelf));
    }

    /// <summary>
    /// A price prefixed by [FF0000] is one the balance cannot cover. Example: pool 3 with 300
    /// stones and 3 coupons: one draw costs 1 coupon, but 3 coupons cannot pay a ten-draw, so it
    /// costs 450 stones, and 300 stones show it red.
    /// </summary>
    [Theory]
    [InlineData(1, 300, 0, "30", "280", "00", "00")]
    [InlineData(1, 100, 0, "30", "[FF0000]280", "00", "00")]
    [InlineData(1, 10, 0, "[FF0000]30", "[FF0000]280", "00", "00")]
    [InlineData(2, 0, 12, "1", "10", "9102", "9102")]
    [InlineData(2, 0, 5, "1", "[FF0000]10", "9102", "9102")]
    [InlineData(2, 0, 0, "[FF0000]1", "[FF0000]10", "9102", "9102")]
    [InlineData(3, 0, 10, "1", "10", "9103", "9103")]
    [InlineData(3, 500, 3, "1", "450", "9103", "00")]
    [InlineData(3, 300, 3, "1", "[FF0000]450", "9103", "00")]
    [InlineData(3, 500, 0, "50", "450", "00", "00")]
    [InlineData(3, 100, 0, "50", "[FF0000]450", "00", "00")]
    [InlineData(3, 10, 0, "[FF0000]50", "[FF0000]450", "00", "00")]
    public void PricesAndTheirIconsFollowThePaymentModeAndTheBalance(int tab, int stones, int coupons, string once, string ten, string onceIcon, string tenIcon)
    {
        Pray pray = Game.Open(info =>
        {
            info["InoriStone"] = stones;
            info["Inori"][tab - 1]["UserPropNum"] = coupons;
        });
        Game.Click(pray, "OnClickTab", tab.ToString());
        Assert.Equal(new[] { once, ten }, pray.m_texPrayPrice.Select(price => price.text));
        Assert.Equal(new[] { onceIcon, tenIcon }, pray.m_sprConsumeProp.Select(icon => icon.mainTexture.name));
    }

    [Fact]
    public void PanelsEndTimeAndFeaturedCardsFollowThePool()
    {
        // PTStatus "1" on the first pool turns on its PT panel.
        Pray pray = Game.Open(info => info["Inori"][0]["PTStatus"] = "1");
        GameObject[] cards = pray.m_pobjViewCardDetails;
        Assert.Equal(new[] { true, true, false, false, true, false }, new[] { pray.m_pobjPT.activeSelf, pray.m_objNewCurrency.activeSelf,
            pray.m_objFreeCoupon.activeSelf, pray.m_labOverTime.gameObject.activeSelf, cards[0].activeSelf, cards[1].activeSelf });
        Assert.Equal(new Vector3(288, -130, 0), cards[0].transform.localPosition);

        Game.Click(pray, "OnClickTab", "2");
        Assert.Equal(new[] { "5", "12", "2027-01-10" }, new[] { pray.m_labPTNum.text, pray.m_labFreeCoupon.text, pray.m_labOverTime.text });
        Assert.Equal(new[] { true, false, true, true, true, true }, new[] { pray.m_pobjPT.activeSelf, pray.m_objNewCurrency.activeSelf,
            pray.m_objFreeCoupon.activeSelf, pray.m_labOverTime.gameObject.activeSelf, cards[0].activeSelf, cards[1].activeSelf });
        // With two featured cards on pool 2, both cards take positions other than pool 1's single
        // card.
        Assert.Equal(new[] { new Vector3(162, -108, 0), new Vector3(407, -83, 0) }, cards.Select(card => card.transform.localPosition));

        Game.Click(pray, "OnClickTab", "3");
        Assert.Equal("8", pray.m_labPTNum.text);
        Assert.Equal(new[] { false, true, true, true }, new[] { pray.m_pobjPT.activeSelf, pray.m_objNewCurrency.activeSelf,
            pray.m_objFreeCoupon.activeSelf, pray.m_labOverTime.gameObject.activeSelf });
    }

    [Fact]
    public void TheBannerComesFromTheCacheElseFromTheServerAndAFailureKeepsThePlaceholder()
    {
        // The texture cache is shared by all tests, so it is emptied first.
        NewMenuData.Instance.m_objTextureWeather.Clear();
        // Pool 2's banner points at a file the server lacks, so its tab keeps the placeholder
        // texture.
        Pray pray = Game.Open(info => info["Inori"][1]["ImageUrl"] = Game.Server.Url + "missing.png");
        Assert.Equal("banner1.png", pray.m_texPrayBanner.mainTexture.name);
        Game.Click(pray, "OnClickTab", "2");
        Assert.Equal("jiazaizhong_di", pray.m_texPrayBanner.mainTexture.name);
        Texture2D cached = new Texture2D();
        NewMenuData.Instance.AddTexture("banner3.png", cached);
        Game.Click(pray, "OnClickTab", "3");
        // A cached banner is shown as the same instance, without a request.
        Assert.Same(cached, pray.m_texPrayBanner.mainTexture);
    }

    [Fact]
    public void ABannerThatArrivesAfterTheTabChangedIsCachedUnderItsOwnNameAndNotShown()
    {
        NewMenuData.Instance.m_objTextureWeather.Clear();
        Pray pray = Game.Open();
        // The reply for pool 1's banner is delivered only after tab 2 is selected, so the window
        // must keep pool 2's banner and its cache entry.
        UnityWebRequest late = UnityWebRequestTexture.GetTexture(Game.Server.Url + "banner1.png");
        late.SendWebRequest();
        Game.Click(pray, "OnClickTab", "2");
        pray.gameObject.SendMessage("OnBanner", late);
        Assert.Equal("banner2.png", pray.m_texPrayBanner.mainTexture.name);
        Assert.Equal("banner2.png", NewMenuData.Instance.m_objTextureWeather["banner2.png"].name);
    }

    [Fact]
    public void CloseBacksTheWindowOut()
    {
        Pray pray = Game.Open();
        Game.Click(pray, "OnClickClose");
        // Closing destroys the window, so the reference compares equal to null.
        Assert.True(pray == null);
    }
}
