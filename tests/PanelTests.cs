/*
 * Drives the company and setting menus through their button handlers on a seeded game, then checks
 * which panels are open and what they show against the game model. Each test starts a fresh game
 * through Start and advances simulated time with Engine.Run. It reopens a tab so the panel redraws
 * from current data, and ends by asserting that Engine.Exceptions stayed empty. Panels and
 * Translate are shortcuts to the UI and text singletons the assertions read. OpenPanels reports
 * which of the thirteen menu panels are active.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// Company tabs and market share, my games and rankings, and the rules of UIAnimationManager's
/// tabs, staff list, pie and takeover result.
/// </summary>
public class PanelTests
{
    static UIAnimationManager Panels { get { return UIAnimationManager.Instance; } }
    static TranslateManager Translate { get { return TranslateManager.Instance; } }

    /// <summary>A new player names the player, opens the company menu and picks a picture (the CEO).</summary>
    static void Start(int seed)
    {
        Found(seed);
        B("Company").ButtonEvent_CompanyInformationUI();
        B("Picture1").Player_ProfileSelect();
    }

    static UIObjectBar StaffRow(StaffInformation staff)
    {
        // Single throws when the viewport holds no row, or more than one row, for this staff
        // member, so a test fails if the list dropped or duplicated someone.
        return Panels.StaffViewportManager.UIObject.Single(r => r.Staff == staff);
    }

    static List<GameObject> OpenPanels()
    {
        ScreenSize s = Menu.Resolution_Current;
        GameObject[] all = { s.Profile, s.Value, s.Asset, s.MarketShare, s.MA, s.NewProject, s.Staff, s.Game, s.Rank, s.User, s.Shop, s.Goal, s.Setting };
        // activeInHierarchy counts a panel as open only when it and every parent are active; the
        // result keeps the array's order, and the tests compare it with one-element arrays.
        return all.Where(p => p.activeInHierarchy).ToList();
    }

    [Fact]
    public void CompanyTabsShowTheCompany()
    {
        Start(1);
        // Right after Start only the profile panel is open, and it already shows the player name
        // Ann.
        Assert.Equal(new[] { Menu.Resolution_Current.Profile }, OpenPanels());
        Assert.Equal("Ann", Translate.Profile_PlayName.text);

        B("Tab3").ButtonEvent_CompanyInformationUI_Inside();
        // {0:#,##0} groups thousands and drops decimals: in an English culture 1234567.8 shows as
        // 1,234,568.
        Assert.Equal(string.Format("{0:#,##0}", Company.CompanyCash), Translate.Asset_Cash.text);

        B("Tab7").ButtonEvent_CompanyInformationUI_Inside();
        // The CEO's row must sit directly under StaffParent, and with only the CEO on staff the
        // count label reads 1 / 0.
        UIObjectBar ceo = StaffRow(Company.CompanyStaff[0]);
        Assert.Equal(Panels.StaffParent, ceo.transform.parent);
        Assert.Equal("1 / 0", Translate.Staff_MaxStaffNumber.text);

        B("Tab6").ButtonEvent_CompanyInformationUI_Inside();
        // Tabs 6 and 5 each switch on their own content; only the first development panel and the
        // local M&A viewport are checked.
        Assert.True(Menu.GameDevelopement[0].activeInHierarchy);
        B("Tab5").ButtonEvent_CompanyInformationUI_Inside();
        Assert.True(Menu.MA_LocalViewportManager.gameObject.activeInHierarchy);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MyGamesHaveBarsAgainstTheLargest()
    {
        Start(2);
        // The starting reward, all invested, pays for the team and the campaign.
        B("Reward").Player_ProfileSelect_Reward();
        InvestAll();
        Engine.Run(125);
        // Slot i takes team[i]: the CEO goes to Dev1, and the three hires fill Designer1, PM1 and
        // Marketer1.
        StaffInformation[] team = { Company.CompanyStaff[0], Hire(), Hire(), Hire() };
        N<InputField>("ProjectNameInput").text = "Blocks";
        B("ProjectNameConfirm").Game_ChangeName();
        B("GenreDice").Game_ChangeGenre();
        string[] slots = { "Dev1", "Designer1", "PM1", "Marketer1" };
        for (int i = 0; i < 4; i++) Assign(slots[i], team[i]);
        B("Launch").Game_Launch();

        B("Tab8").ButtonEvent_CompanyInformationUI_Inside();
        // Single fails unless the launched game is the only row in the my-games list; its campaign
        // button stays hidden until the game is finished.
        UIObjectGameBar row = Menu.GameViewportManager.MyGame.Single();
        Assert.Equal("Blocks", row.GameName.text);
        Assert.False(row.Campaign.activeSelf);

        // Finished early (free in the tutorial), then advertised with half the company's cash.
        B("DevelopingList").ButtonEvent_OnDevelopingOpenClose();
        Menu.OnDevelopingManager.GameDeveloping[0].GetComponentInChildren<ButtonEvent>().Admanager_Game_Complete();
        // Six steps let the completion take effect, after which the same row shows its campaign
        // button.
        Engine.Run(6);
        Assert.True(row.Campaign.activeSelf);
        row.Campaign.GetComponent<ButtonEvent>().ButtonEvent_OpenAdCampaign();
        // The slider value has to be set before SetBudget reads it, and AddBudget commits the
        // budget only after that.
        N<Slider>("AdBudgetSlider").value = 0.5f;
        B("AdBudgetSlide").ButtonEvent_SetBudget();
        B("AdBudgetAdd").ButtonEvent_AddBudget();
        Engine.Run(60);

        // Reopening tab 8 redraws the row from the game's numbers after sixty steps of campaign.
        B("Tab8").ButtonEvent_CompanyInformationUI_Inside();
        GameInformation game = row.Game;
        // Revenue and cost bars share one scale, the larger of the two, so one of them is full:
        // revenue 300 and cost 200 give fills 1 and 0.667.
        float top = Mathf.Max(game.Revenue, game.TotalCost);
        Assert.True(game.Download > 0);
        Assert.Equal(string.Format("{0:#,##0}", game.Download), row.DownloadNumber.text);
        // The only game is also the most downloaded, so its download bar is full.
        Assert.Equal(1f, row.Download.fillAmount);
        Assert.Equal(game.Revenue / top, row.Revenue.fillAmount, 4);
        Assert.Equal(game.TotalCost / top, row.Cost.fillAmount, 4);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RankingListsEveryReleasedGameByDownloads()
    {
        Start(3);
        // After 720 steps the simulation must have released games, so the ranking cannot be empty.
        Engine.Run(720);
        B("Tab9").ButtonEvent_CompanyInformationUI_Inside();

        List<UIObjectRankGameBar> rows = Menu.Rank_DownloadViewportManager.GameRank;
        Assert.NotEmpty(rows);
        Assert.Equal(GroupManager.Instance.RankGame.Count, rows.Count);
        // Equal counts plus equal sets tie the rows to GroupManager's RankGame list.
        Assert.True(new HashSet<GameInformation>(GroupManager.Instance.RankGame).SetEquals(rows.Select(r => r.Game)));
        int top = rows[0].Game.Download;
        for (int i = 0; i < rows.Count; i++)
        {
            Assert.Equal((i + 1).ToString(), rows[i].GameRank.text);
            Assert.True(i == 0 || rows[i - 1].Game.Download >= rows[i].Game.Download);
            // Bars scale to the top game: with 5000 downloads at rank 1, a game with 1250 fills
            // 0.25; the float cast keeps the integer division from truncating to zero.
            Assert.Equal((float)rows[i].Game.Download / top, rows[i].Download.fillAmount, 4);
        }

        B("RankRevenue").Rank_Revenue();
        List<UIObjectRankGameBar> byRevenue = Menu.Rank_RevenueViewportManager.GameRank;
        Assert.Equal(rows.Count, byRevenue.Count);
        // Only the order is checked for the revenue ranking: the revenues must equal themselves
        // sorted descending, so ties in either order pass.
        Assert.Equal(byRevenue.Select(r => r.Game.Revenue).OrderByDescending(r => r), byRevenue.Select(r => r.Game.Revenue));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Tabs_LeaveOnePanelOpenTitledInTheChosenLanguage()
    {
        Start(4);
        ScreenSize s = Menu.Resolution_Current;
        // Tabs 1 to 10 open these panels in order; Shop, Goal and Setting belong to the setting
        // menu.
        GameObject[] tabs = { s.Profile, s.Value, s.Asset, s.MarketShare, s.MA, s.NewProject, s.Staff, s.Game, s.Rank, s.User };
        for (int n = 1; n <= 10; n++)
        {
            B("Tab" + n).ButtonEvent_CompanyInformationUI_Inside();
            Assert.Equal(new[] { tabs[n - 1] }, OpenPanels());
            // Tab titles come from Translation at 8 + n: tab 1 reads entry 9 and tab 10 reads
            // entry 18.
            Assert.Equal(Translate.Translation[8 + n].text, Translate.CompanyTab_Text.text);
        }

        B("LanguageKorean").ButtonEvent_MyLanguage();
        B("Tab7").ButtonEvent_CompanyInformationUI_Inside();
        // After switching to Korean, tab 7's title must equal the trimmed 17th comma-separated
        // field on the second line of the Language text.
        Assert.Equal(Translate.Language.text.Split('\n')[1].Split(',')[16].Trim(), Translate.CompanyTab_Text.text);

        // The setting menu's tabs close the company menu, and the company button the setting menu.
        B("Goal").ButtonEvent_SettingInformationUI();
        Assert.Equal(new[] { s.Goal }, OpenPanels());
        // Opening Goal must also switch off the company menu's InformationTab; the company button
        // then does the reverse for InformationTab_Setting.
        Assert.False(Panels.InformationTab.activeSelf);
        B("Company").ButtonEvent_CompanyInformationUI();
        Assert.Equal(new[] { s.Profile }, OpenPanels());
        Assert.False(Menu.InformationTab_Setting.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void StaffList_HidesFireAndTrainingForAWorkingMember()
    {
        Start(5);
        StaffInformation ceo = Company.CompanyStaff[0];
        Engine.Run(125);
        StaffInformation hire = Hire();
        B("Tab7").ButtonEvent_CompanyInformationUI_Inside();
        // A new idle hire shows both the fire button and the training button.
        Assert.True(StaffRow(hire).Fire.activeSelf && StaffRow(hire).EducationButton.activeSelf);
        // The CEO counts as a specialist: trainable, never fired.
        Assert.True(!StaffRow(ceo).Fire.activeSelf && StaffRow(ceo).EducationButton.activeSelf);

        // Once assigned to Dev1 the hire is working, and redrawing tab 7 hides both of its buttons
        // while the CEO keeps training.
        Assign("Dev1", hire);
        B("Tab7").ButtonEvent_CompanyInformationUI_Inside();
        Assert.False(StaffRow(hire).Fire.activeSelf || StaffRow(hire).EducationButton.activeSelf);
        Assert.True(StaffRow(ceo).EducationButton.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MarketShare_SlicesAddUpToOne()
    {
        Start(6);
        B("Tab4").ButtonEvent_CompanyInformationUI_Inside();
        // With no downloads yet, every slice's fill is 0.
        Assert.All(Panels.MarketShareViewportManager.Company_PieGraph, p => Assert.Equal(0f, p.FillAmount.fillAmount));

        Engine.Run(720);
        B("Tab4").ButtonEvent_CompanyInformationUI_Inside();
        List<CompanyInformation> companies = GroupManager.Instance.CarPersonAnimation;
        List<PieGraph> slices = Panels.MarketShareViewportManager.Company_PieGraph;
        float total = companies.Sum(c => c.CompanyTotalDownload);
        // Nine slices, paired by index with the companies in CarPersonAnimation.
        Assert.Equal(9, slices.Count);
        Assert.True(total > 0);
        for (int i = 0; i < slices.Count; i++)
        {
            // Each slice is its company's share of all downloads: totals 600, 300 and 100 give
            // fills 0.6, 0.3 and 0.1.
            Assert.Equal(companies[i].CompanyTotalDownload / total, slices[i].FillAmount.fillAmount, 4);
            // Each slice is drawn in its company's CompanyBI, cast to Color for the comparison.
            Assert.Equal((Color)companies[i].CompanyBI, slices[i].FillAmount.color);
        }
        Assert.Equal(1f, slices.Sum(p => p.FillAmount.fillAmount), 4);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Takeover_ChainCountsFansGamesAssetAndEndsOnOk()
    {
        Start(7);
        Engine.Run(720);
        // The first competitor company with at least one game, so the game counter has something
        // to add.
        CompanyInformation rival = GroupManager.Instance.Competitor.Select(p => p.MyCompany).First(c => c.CompanyGame.Count > 0);
        // Fans and games are captured before the purchase, because the counters must show the
        // rival's numbers as they were.
        int fans = rival.TheNumber_Fan, games = rival.CompanyGame.Count;
        MarketManager.Instance.MALocalMarket.Add(rival);
        // The rival is listed on the local market, and cash one above its selling number lets the
        // purchase go through.
        Company.CompanyCash = rival.CompanySellingNumber + 1;
        B("Tab5").ButtonEvent_CompanyInformationUI_Inside();
        UIObjectMA row = Menu.MA_LocalViewportManager.MALocalMarket.Single(r => r.TradingCompany == rival);
        row.BuyButton.GetComponent<ButtonEvent>().MA_BuyingCompany();

        // Right after buying, the result shows only the fan counter; the game and asset counters
        // wait their turn.
        Assert.True(Panels.MA_Result.activeSelf && Panels.MA_PlusFan.gameObject.activeSelf);
        Assert.False(Panels.MA_PlusGame.gameObject.activeSelf || Panels.MA_PlusAsset.gameObject.activeSelf);
        Assert.Equal(fans, Panels.PlusFanNumber);
        Assert.Equal(games, Panels.PlusGameNumber);
        // After 30 steps the fan and game counters have given way to the asset counter. It sits at
        // MA_TargetPos[1], shows the company's totals after the takeover, and offers its Ok
        // button.
        Engine.Run(30);
        Assert.False(Panels.MA_PlusFan.gameObject.activeSelf || Panels.MA_PlusGame.gameObject.activeSelf);
        Assert.Equal(string.Format("{0:#,##0}", Company.CompanyGame.Count), Panels.MA_PlusGame.GameFinalNumber.text);
        Assert.Equal(string.Format("{0:#,##0}", Company.CompanyAsset), Panels.MA_PlusAsset.AssetFinalNumber.text);
        Assert.Equal(Panels.MA_TargetPos[1].position, Panels.MA_PlusAsset.transform.position);
        Assert.True(Panels.MA_PlusAsset.Ok.activeInHierarchy);

        // Ok closes the whole result panel, not only the asset counter.
        Panels.MA_PlusAsset.Ok.GetComponent<ButtonEvent>().MA_BuySuccessClose();
        Assert.False(Panels.MA_Result.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }
}
