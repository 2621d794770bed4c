/*
 * Checks what each info button of the Pray window brings up by comparing the texts of the labels
 * that appear after the click with a '|'-separated list. It also checks that card details open
 * without side buttons and that the history grows with each draw.
 */
using Xunit;

public class PrayInfoTests
{
    /// <summary>
    /// Split on '|' keeps empty parts, so "Scarlet Archer|0||" expects four labels, the last two
    /// with empty text.
    /// </summary>
    [Theory]
    [InlineData(1, "OnClickPointDetailsl", "Pray Points|Earned with every prayer.|Confirm")]
    [InlineData(2, "OnClickTicketDetailsl", "Moon Coupon|Pays for a prayer in the moon pool.|Confirm")]
    [InlineData(1, "OnClickNewCurrencyDetailsl", "Star Diamond|Star Diamonds pay for prayers and are sold in the store.|Confirm")]
    [InlineData(1, "OnClickLuckyDetailsl", "Luck|Luck grows with every prayer and raises the chance of a rare card.|Confirm")]
    [InlineData(1, "OnClickViewCardDetails1", "Star Maiden|15|30101|")]
    [InlineData(2, "OnClickViewCardDetails1", "Moon Witch|15|30105|Own Scarlet Archer")]
    [InlineData(2, "OnClickViewCardDetails2", "Scarlet Archer|0||")]
    [InlineData(3, "OnClickViewCardDetails1", "Sun Priest|0||Reach level 30")]
    [InlineData(1, "OnClickShop", "Star Diamond")]
    [InlineData(2, "OnClickPtExchange", "5|2026-12-10--2027-01-10")]
    [InlineData(3, "OnClickPrayDetails", "Limited pool: coupons first, then Star Diamonds; open until the end date.")]
    [InlineData(1, "OnRole", "Prayer rules: a ten-draw holds ten cards; duplicates can be decomposed.")]
    public void EachButtonShowsWhatItAsksFor(int tab, string method, string shown)
    {
        Pray pray = Game.Open();
        Game.Click(pray, "OnClickTab", tab.ToString());
        Assert.Equal(shown.Split('|'), Game.Shown(pray, method));
    }

    [Fact]
    public void CardDetailsOpenWithoutButtons()
    {
        Game.Click(Game.Open(), "OnClickViewCardDetails1");
        CardRuneDetailsWindow details = Game.Newest<CardRuneDetailsWindow>();
        Assert.False(details.m_objLeftButton.activeSelf || details.m_objRightButton.activeSelf);
    }

    [Fact]
    public void HistoryListsTheDrawsMadeSoFar()
    {
        Pray pray = Game.Open();
        // Before any draw, the history shows one label with empty text.
        Assert.Equal(new[] { "" }, Game.Shown(pray, "OnClickHistory"));
        Game.Click(pray, "OnClickPrayOnceTimes");
        Game.Click(Game.Newest<PropConsumeBox>(), "OnClickConfirm");
        string drawn = Game.Newest<PrayDrawCard>().m_labCards.text;
        // After one confirmed single draw, the history holds exactly the text of that result.
        Assert.Equal(new[] { drawn }, Game.Shown(pray, "OnClickHistory"));
    }
}
