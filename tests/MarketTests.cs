using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>Takeovers and the rules of buying, a bought rival and a cancelled listing.</summary>
public class MarketTests
{
    static PlayerInformation Rival(int n) { return N<PlayerInformation>("Rival" + n); }
    static MarketManager Market { get { return MarketManager.Instance; } }

    /// <summary>
    /// A new player names the player (which founds the nine companies) and picks a picture (the
    /// CEO), then plays on after the tutorial with the M&A tab open.
    /// </summary>
    static void Start(int seed)
    {
        Found(seed);
        B("Picture1").Player_ProfileSelect();
        DataManager.Instance.isNew = false;
        B("Company").ButtonEvent_CompanyInformationUI();
        B("Tab5").ButtonEvent_CompanyInformationUI_Inside();
    }

    static void Invest(float cash)
    {
        Player.PlayerCash = cash;
        InvestAll();
    }

    /// <summary>
    /// What released games leave a company with: downloads, active users, revenue and fans, so its
    /// value (users times profit per download) is 200,000, over the IPO value.
    /// </summary>
    static void Played(CompanyInformation company)
    {
        company.CompanyTotalDownload = 1000;
        company.TheNumber_ActiveUser = 1000;
        company.CompanyRevenue = 200000;
        company.TheNumber_Fan = 300;
    }

    /// <summary>The rows of a market list: its trading companies.</summary>
    static UIObjectMA Row(ViewportManager list, CompanyInformation company)
    {
        return list.MALocalMarket.Concat(list.MAGlobalMarket).FirstOrDefault(r => r.TradingCompany == company);
    }

    [Fact]
    public void ListBuyAndSellTheCompany()
    {
        Start(1);
        ViewportManager local = Menu.MA_LocalViewportManager;
        ViewportManager global = Menu.MA_GlobalViewportManager;

        // Under the IPO value: refused; no connection: notice 9.
        Invest(50000);
        B("IPO").Initial_IPO();
        Assert.True(Notice(7).activeSelf);
        Application.internetReachability = NetworkReachability.NotReachable;
        B("IPO").Initial_IPO();
        Assert.True(Notice(9).activeSelf);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.Empty(Market.MALocalMarket);

        // Two rivals with their offices built and a played history list themselves.
        Engine.Run(125);
        Played(Rival(1).MyCompany);
        Played(Rival(2).MyCompany);
        Engine.Run(2);
        B("MALocal").MA_Local();
        Assert.Equal(2, local.MALocalMarket.Count);

        // Buying the first moves its fans and games to the player, counts them up, advances goal 11.
        Invest(5000000);
        CompanyInformation bought = Rival(1).MyCompany;
        int games = bought.CompanyGame.Count;
        Assert.True(games > 0);
        Row(local, bought).BuyButton.GetComponent<ButtonEvent>().MA_BuyingCompany();
        Assert.Equal(300, Company.TheNumber_Fan);
        Assert.Equal(games, Company.CompanyGame.Count);
        Assert.Equal("1 / 1", AcheivementManager.Instance.Progress_11.text);
        Engine.Run(20);
        Assert.Equal("300", (N<Animation_Number>("Animation_Fan")).FanFinalNumber.text);
        B("BuySuccessClose").MA_BuySuccessClose();

        // Listed: both markets; the local list shows the rival (buy) and the player (cancel), the
        // global list the global companies and the player once its server check is over.
        Played(Company);
        Engine.Run(1);
        B("IPO").Initial_IPO();
        Assert.True(Notice(8).activeSelf);
        B("MALocal").MA_Local();
        Assert.True(Row(local, Rival(2).MyCompany).BuyButton.activeSelf);
        Assert.True(Row(local, Company).CancelButton.activeSelf);
        B("MAGlobal").MA_Global();
        Assert.True(global.Server.activeSelf);
        Engine.Run(6);
        Assert.False(global.Server.activeSelf);
        Assert.Equal(Market.MAGlobalMarket.Count, global.MAGlobalMarket.Count);
        Assert.NotNull(Row(global, Company));
        Assert.Contains(global.MAGlobalMarket, r => r.TradingCompany.Owner == null && r.OwnerName.text == r.TradingCompany.OwnerNameIfGlobal);

        // A global company buys it in time; the price is counted up, then the next company starts
        // with half of the player's cash.
        CompanyInformation sold = Company;
        Engine.Run(Market.SellingTime + 15);
        Assert.NotSame(sold, Company);
        Assert.DoesNotContain(sold, Market.MAGlobalMarket);
        Assert.True(Player.PlayerCash > 0);
        Assert.Equal(string.Format("{0:#,##0}", Player.PlayerCash), Market.PlusPlayerAsset.PlayerAssetFinalNumber.text);
        Assert.True(Market.PlusPlayerAsset.NextCompany.activeInHierarchy);
        B("SellSuccessClose").MA_SellSuccessClose();
        float cash = Player.PlayerCash;
        N<Slider>("NewStartSlider").value = 0.5f;
        B("NewStartSlide").Player_InvestNumberChange();
        B("NewStart").MA_BuildNextCompany();
        Assert.Equal(cash / 2, Player.PlayerCash, 0);
        Assert.Equal(cash / 2 - Company.Building_Price[1], Company.CompanyCash, 0);
        Assert.Equal(string.Format("{0:#,##0} fab", Company.CompanyCash), TranslateManager.Instance.Profile_CompanyAssetNumber.text);
        Assert.False(N<GameObject>("NewStartPanel").activeSelf);
        Assert.True(Company.isOnConstruction);
        Assert.Contains(Company, GroupManager.Instance.CarPersonAnimation);
        Assert.Equal("Ann", Company.CompanyStaff[0].StaffName);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ABoughtRivalsGames_KeepTheirAdSpendingAsACost_AndAreRankedOnce()
    {
        Start(5);
        Engine.Run(1100);
        CompanyInformation bought = Rival(1).MyCompany;
        Played(bought);
        Engine.Run(2);
        B("MALocal").MA_Local();
        Invest(5000000);
        // The buyer's own spending, then the bought games' spending: both costs, each game ranked once.
        Company.CompanyAdCost = -100;
        float spent = bought.CompanyGame.Sum(g => g.TotalCost);
        Assert.True(spent > 0);
        Row(Menu.MA_LocalViewportManager, bought).BuyButton.GetComponent<ButtonEvent>().MA_BuyingCompany();
        Assert.Equal(-100 - spent, Company.CompanyAdCost, 0);
        Assert.Equal(GroupManager.Instance.RankGame.Distinct().Count(), GroupManager.Instance.RankGame.Count);
        Assert.Contains(Company.CompanyGame[0], GroupManager.Instance.RankGame);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// The seller's company starts a game and lists itself; a rival with cash buys it while the
    /// game is still in development. Returns that game.
    /// </summary>
    static GameInformation BoughtInDevelopment(PlayerInformation seller, PlayerInformation buyer)
    {
        CompanyInformation sold = seller.MyCompany;
        sold.DevelopCompetitiorGame(false);
        GameInformation game = sold.CompanyGame.Last();
        Assert.True(game.AdBudget > 0);
        buyer.MyCompany.CompanyCash = 10000000;
        Played(sold);
        Engine.Run(3);
        Assert.NotSame(sold, game.MyCompany);
        Assert.True(game.isOnDevelopement);
        return game;
    }

    [Fact]
    public void ABoughtGameInDevelopment_AdvertisesFromItsRelease_AndNeverForThePlayer()
    {
        Start(6);
        Engine.Run(125);

        // Bought by a rival, then by the player: released without an ad campaign.
        GameInformation game = BoughtInDevelopment(Rival(2), Rival(4));
        Played(game.MyCompany);
        Engine.Run(2);
        B("MALocal").MA_Local();
        Invest(100000000);
        Row(Menu.MA_LocalViewportManager, game.MyCompany).BuyButton.GetComponent<ButtonEvent>().MA_BuyingCompany();
        Assert.Same(Company, game.MyCompany);
        float adCost = Company.CompanyAdCost;
        Engine.Run(game.TimeToDevelpement + 60);
        Assert.False(game.isOnDevelopement);
        Assert.Equal(0, game.TotalCost);
        Assert.Equal(adCost, Company.CompanyAdCost);

        // Bought by a rival: no downloads and no spending until its release, then advertised.
        game = BoughtInDevelopment(Rival(1), Rival(3));
        Engine.Run(game.TimeToDevelpement - 5);
        Assert.True(game.isOnDevelopement);
        Assert.Equal(0, game.Download);
        Assert.Equal(0, game.TotalCost);
        Engine.Run(60);
        Assert.False(game.isOnDevelopement);
        Assert.True(game.TotalCost > 0);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Buying_NeedsMoreCashThanThePrice_AndTheRivalStartsAgain()
    {
        Start(2);
        Engine.Run(125);
        Played(Rival(3).MyCompany);
        Engine.Run(2);
        B("MALocal").MA_Local();
        CompanyInformation bought = Rival(3).MyCompany;
        ButtonEvent buy = Row(Menu.MA_LocalViewportManager, bought).BuyButton.GetComponent<ButtonEvent>();

        Company.CompanyCash = bought.CompanySellingNumber;
        buy.MA_BuyingCompany();
        Assert.True(Notice(10).activeSelf);
        Assert.Same(bought, Rival(3).MyCompany);
        Assert.Contains(bought, Market.MALocalMarket);

        Company.CompanyCash = bought.CompanySellingNumber + 1;
        buy.MA_BuyingCompany();
        Assert.Equal(1, Company.CompanyCash, 1);
        CompanyInformation next = Rival(3).MyCompany;
        Assert.NotSame(bought, next);
        Assert.False(bought.gameObject.activeSelf);
        Assert.DoesNotContain(bought, Market.MALocalMarket);
        Assert.DoesNotContain(bought, GroupManager.Instance.CarPersonAnimation);
        Assert.Contains(next, GroupManager.Instance.CarPersonAnimation);
        Assert.False(string.IsNullOrEmpty(next.CompanyName));
        Assert.Equal(Rival(3).transform.position, next.transform.position);
        Assert.True(next.isOnConstruction);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CancelledListing_IsNeverBought()
    {
        Start(3);
        Invest(500000);
        Played(Company);
        B("IPO").Initial_IPO();
        B("MAGlobal").MA_Global();
        Engine.Run(6);
        ViewportManager global = Menu.MA_GlobalViewportManager;
        CompanyInformation listed = Company;

        // Cancelling from the global list takes it off both markets and checks the server again.
        Row(global, listed).CancelButton.GetComponent<ButtonEvent>().MA_CancelCompany();
        Assert.DoesNotContain(listed, Market.MALocalMarket);
        Assert.DoesNotContain(listed, Market.MAGlobalMarket);
        Assert.True(global.Server.activeSelf);
        Engine.Run(6);
        Assert.Null(Row(global, listed));

        Engine.Run(Market.SellingTime * 2);
        Assert.Same(listed, Company);
        Assert.Equal(0, Player.PlayerCash);
        Assert.False(N<GameObject>("SaleResult").activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ARivalBuysTheListedPlayersCompany_AsAGlobalCompanyWould()
    {
        Start(4);
        Invest(500000);
        Engine.Run(125);
        CompanyInformation sold = Company;
        sold.DevelopCompetitiorGame(false);
        Played(sold);
        Engine.Run(1);
        B("IPO").Initial_IPO();
        CompanyInformation buyer = Rival(1).MyCompany;
        buyer.CompanyCash = 1000000000;

        Engine.Run(3);
        Assert.NotSame(sold, Company);
        Assert.True(buyer.CompanyMACost < 0);
        Assert.Equal(-buyer.CompanyMACost, Player.PlayerCash);
        Assert.Equal(300, buyer.TheNumber_Fan);
        Assert.Empty(Company.CompanyGame);
        Assert.Equal("Ann", Company.CompanyStaff[0].StaffName);
        Assert.True(N<GameObject>("SaleResult").activeSelf);
        Assert.Empty(Engine.Exceptions);
    }
}
