using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using Host;
using Unity.Notifications.Android;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// DataManager and SocialRankManager: the end of the tutorial (job 2), the leaderboard (job 24),
/// the scores they report and the analytics events.
/// </summary>
public class DataSocialTests
{
    static ButtonEvent B(string name)
    {
        return (ButtonEvent)Scene.Names[name];
    }

    // A new scene, its first frame, and the player's first naming (it founds the companies).
    static void Start(int seed)
    {
        Scene.Build(seed);
        Engine.Step();
        ((UnityEngine.UI.InputField)Scene.Names["PlayerNameInput"]).text = "Ann";
        B("NameConfirm").Player_ChangeName();
    }

    static void Invest(float share)
    {
        ((UnityEngine.UI.Slider)Scene.Names["InvestSlider"]).value = share;
        B("Invest").Player_InvestToCompany();
    }

    [Fact]
    public void ClosingTheFinalGuideEndsTheTutorial()
    {
        Scene.Build(1);
        Engine.Step();
        TutorialManager tutorial = TutorialManager.Instance;

        // Before step 11 closing only hides the guide.
        tutorial.TutorialNumber = 10.3f;
        B("FinalGuideClose").Player_ProfileClose();
        Assert.True(DataManager.Instance.isNew);
        Assert.Empty(AndroidNotificationCenter.Scheduled);

        // Step 11.1 is where the last training's free finish leaves the tutorial.
        tutorial.TutorialNumber = 11.1f;
        tutorial.FinalGuide.SetActive(true);
        B("FinalGuideClose").Player_ProfileClose();
        Engine.Run(1);

        Assert.False(DataManager.Instance.isNew);
        Assert.False(tutorial.FinalGuide.activeSelf);
        Assert.True(MenuManager.Instance.BottomPanel.activeSelf);
        Assert.True(Advertisement.Banner.isShowing);
        Assert.Equal(3, AndroidNotificationCenter.Scheduled.Count);
        Assert.All(AndroidNotificationCenter.Scheduled, n => Assert.True(AndroidNotificationCenter.Channels.ContainsKey(n.ChannelId)));
        Assert.True(AndroidNotificationCenter.Scheduled[0].FireTime > DateTime.Now);
        Assert.True(AndroidNotificationCenter.Scheduled.Zip(AndroidNotificationCenter.Scheduled.Skip(1), (a, b) => a.FireTime < b.FireTime).All(x => x));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LeaderboardListsTheCashOfTheStartingReward()
    {
        Start(2);
        B("Reward").Player_ProfileSelect_Reward();

        TextWriter console = Console.Out;
        StringWriter shown = new StringWriter();
        Console.SetOut(shown);
        try
        {
            B("Leaderboard").Setting_Rank();
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Contains(SocialRankManager.Instance.Billionaires + ": 5000", shown.ToString());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ReportedCashAndWorthFollowTheirChanges()
    {
        Start(3);
        B("Reward").Player_ProfileSelect_Reward();
        string cash = SocialRankManager.Instance.Billionaires;
        string worth = SocialRankManager.Instance.BestGameCompany;

        // 4,000 of the 5,000 go in; the first building has already cost the company 1,000.
        Invest(0.8f);
        Assert.Equal(5000, Social.Boards[cash]);
        Assert.Equal(3000, Social.Boards[worth]);
        Invest(1f);
        Assert.Equal(4000, Social.Boards[worth]);

        StandInStore.MarkPaid(IAPManager.productId2);
        ((IAP_Purchase)Scene.Names["BuyFab3"]).ProductPurchase();
        Engine.Run(1);
        Assert.Equal(100000, Social.Boards[cash]);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EachActionLogsItsEventOnce()
    {
        Start(4);
        ((UnityEngine.UI.InputField)Scene.Names["CompanyNameInput"]).text = "Acme";
        B("CompanyNameConfirm").Company_ChangeName();
        B("Reward").Player_ProfileSelect_Reward();
        Invest(0.8f);
        // The first building, started at the founding, is finished.
        Engine.Run(121);

        ViewportManager recruits = MenuManager.Instance.StaffRecruitViewportManager;
        for (int i = 0; i < 3; i++)
        {
            recruits.UIObject[0].GetComponentInChildren<ButtonEvent>().Staff_Hiring();
        }

        // Training one of them, from the staff tab.
        B("Tab7").ButtonEvent_CompanyInformationUI();
        ((GameObject)Scene.Names["StaffPanel"]).GetComponentInChildren<UIObjectBar>().EducationButton.GetComponent<ButtonEvent>().Staff_EducationOpen();
        B("TrainDev").Staff_EducationStart(1);

        // The training ends and new candidates come; the fourth is hired and the project launched.
        Engine.Run(301);
        recruits.UIObject[0].GetComponentInChildren<ButtonEvent>().Staff_Hiring();
        ((UnityEngine.UI.InputField)Scene.Names["ProjectNameInput"]).text = "Blocks";
        B("ProjectNameConfirm").Game_ChangeName();
        B("GenrePuzzle").Game_ChangeGenre();
        foreach (string slot in new[] { "Dev1", "Designer1", "PM1", "Marketer1" })
        {
            B("Add" + slot).Game_TeamOpen();
            MenuManager.Instance.ProjectViewportManager.UIObject[0].GetComponentInChildren<ButtonEvent>().Game_TeamSelect();
        }
        B("Launch").Game_Launch();

        Assert.Equal(new[]
        {
            "PlayerName", "CompanyName", "UpgradeBuilding", "HireStaff", "HireStaff", "HireStaff",
            "EducateStaff", "HireStaff", "GameName", "DevelopedGame",
        }, FB.LoggedEvents.Select(e => e.Name));
        Assert.Equal("Blocks", FB.LoggedEvents[8].Parameters["GameName"]);
        Assert.Empty(Engine.Exceptions);
    }
}
