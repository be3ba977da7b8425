using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using Host;
using Unity.Notifications.Android;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;
using static Play;

/// <summary>
/// DataManager and SocialRankManager: the final guide before the tutorial's end, the scores they
/// report and the leaderboard, and the analytics events.
/// </summary>
public class DataSocialTests
{
    static void Invest(float share)
    {
        N<Slider>("InvestSlider").value = share;
        B("Invest").Player_InvestToCompany();
    }

    /// <summary>
    /// Before step 11 closing the final guide only hides it, and at step 11 closing another panel
    /// only closes it (TutorialPlaysThroughEachStepShowingOnlyItsGuide has the close that ends
    /// the tutorial).
    /// </summary>
    [Fact]
    public void TheTutorialEndsOnlyByClosingTheFinalGuideAtStep11()
    {
        Scene.Build(1);
        Engine.Step();
        TutorialManager tutorial = TutorialManager.Instance;
        tutorial.TutorialNumber = 10.3f;
        tutorial.FinalGuide.SetActive(true);
        B("FinalGuideClose").Player_ProfileClose();
        Assert.False(tutorial.FinalGuide.activeSelf);
        tutorial.TutorialNumber = 11.1f;
        Menu.EducationObject.SetActive(true);
        B("EducationClose").Player_ProfileClose();
        Assert.False(Menu.EducationObject.activeSelf);
        Assert.True(DataManager.Instance.isNew);
        Assert.Empty(AndroidNotificationCenter.Scheduled);
        Assert.False(Advertisement.Banner.isShowing);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>The cash and the worth reach their boards as they change, and the leaderboard shows them.</summary>
    [Fact]
    public void ReportedCashAndWorthFollowTheirChanges()
    {
        Found(3);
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
        N<IAP_Purchase>("BuyFab3").ProductPurchase();
        Engine.Run(1);
        Assert.Equal(100000, Social.Boards[cash]);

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
        Assert.Contains(cash + ": 100000", shown.ToString());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EachActionLogsItsEventOnce()
    {
        Found(4);
        N<InputField>("CompanyNameInput").text = "Acme";
        B("CompanyNameConfirm").Company_ChangeName();
        B("Reward").Player_ProfileSelect_Reward();
        Invest(0.8f);
        // The first building, started at the founding, is finished.
        Engine.Run(121);

        Hire();
        Hire();
        Hire();

        // Training one of them, from the staff tab.
        B("Tab7").ButtonEvent_CompanyInformationUI();
        N<GameObject>("StaffPanel").GetComponentInChildren<UIObjectBar>().EducationButton.GetComponent<ButtonEvent>().Staff_EducationOpen();
        B("TrainDev").Staff_EducationStart(1);

        // The training ends and new candidates come; the fourth is hired and the project launched.
        Engine.Run(301);
        Hire();
        N<InputField>("ProjectNameInput").text = "Blocks";
        B("ProjectNameConfirm").Game_ChangeName();
        B("GenrePuzzle").Game_ChangeGenre();
        foreach (string slot in new[] { "Dev1", "Designer1", "PM1", "Marketer1" })
        {
            B("Add" + slot).Game_TeamOpen();
            Menu.ProjectViewportManager.UIObject[0].GetComponentInChildren<ButtonEvent>().Game_TeamSelect();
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
