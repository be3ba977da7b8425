using Host;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// AdManager: the free review and subsidy panels and the rewarded videos of the other buttons.
/// </summary>
public class AdTests
{
    // A player past the tutorial: named (which founds the companies), with cash in the company.
    static void Start(int seed)
    {
        Found(seed);
        B("Reward").Player_ProfileSelect_Reward();
        InvestAll();
        DataManager.Instance.isNew = false;
    }

    [Fact]
    public void ReviewAndSubsidyPanelsPayAfterTheirVideos()
    {
        Start(21);
        // A game in development, its team drawn from the candidates.
        GameInformation draft = Menu.GameOnDevelopement;
        draft.GameName = "Hit";
        draft.GameGenre = Scene.Genres[0];
        draft.TimeToDevelpement = 1000;
        draft.Dev1 = draft.Designer1 = draft.PM1 = draft.Marketer1 = GroupManager.Instance.Candidate[0];
        B("Launch").Game_Launch();
        GameInformation game = Company.CompanyGame[0];

        Ad_RewardedTrigger trigger = N<Ad_RewardedTrigger>("FreeReview");
        Assert.False(trigger.FreeReview.activeSelf);
        Engine.Run(AdManager.Instance.FreeReviewAdTime_Reset + 1);
        Assert.True(trigger.isFreeReviewOn);
        Assert.Equal(trigger.FreeReviewtargetPos.position, trigger.FreeReview.transform.position);

        trigger.Request_FreeReview();
        Assert.False(trigger.FreeReview_On_GameObject.gameObject.activeSelf);
        Engine.Run(5.5f);
        Assert.True(trigger.FreeReview_On_GameObject.gameObject.activeSelf);
        Assert.Same(game, AdManager.Instance.WhichGame);
        Assert.True(game.Download > 0);
        Assert.Equal("1 / 5", AcheivementManager.Instance.Progress_9.text);
        // The game's early-finish video, watched while the review is on air, pays no review.
        int subscribers = AdManager.Instance.Subscriber;
        B("DevelopingList").ButtonEvent_OnDevelopingOpenClose();
        Menu.OnDevelopingManager.GameDeveloping[0].GetComponentInChildren<ButtonEvent>().Admanager_Game_Complete();
        Engine.Step();
        Assert.Equal(subscribers, AdManager.Instance.Subscriber);
        Engine.Run(trigger.FreeReview_On_GameObject.FreeReview_On_Reset);
        Assert.False(trigger.FreeReview_On_GameObject.gameObject.activeSelf);
        Assert.False(trigger.isFreeReviewOn);

        // The review, 35 s ago, put the subsidy panel 90 s away.
        Engine.Run(56);
        Assert.True(trigger.isSubsidyOn);
        float cash = Company.CompanyCash;
        N<Ad_RewardedTrigger>("Subsidy").Request_Subsidy();
        Assert.False(N<GameObject>("GetSubsidy").activeSelf);
        Engine.Step();
        Assert.True(N<GameObject>("GetSubsidy").activeSelf);
        B("SubsidyReward").Company_Subsidy_Reward();
        Assert.Equal(cash + 2000, Company.CompanyCash, 0);
        Assert.Equal("1 / 5", AcheivementManager.Instance.Progress_10.text);
        Engine.Run(2);
        Assert.False(trigger.isSubsidyOn);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// A skipped video drops the rename (FirstNamingFoundsTheCompaniesAndARenameOpensItsNotice has
    /// the finished one).
    /// </summary>
    [Fact]
    public void RenameThroughASkippedVideo_KeepsTheName()
    {
        Start(3);
        Advertisement.TestResult = ShowResult.Skipped;
        N<InputField>("PlayerNameInput").text = "Bea";
        B("NameConfirm").Player_ChangeName();
        Assert.True(Notice(Scene.NoticeRename).activeSelf);
        B("RenameVideo").Admanager_ChangingUserName();
        Engine.Step();
        Assert.Equal("Ann", Player.PlayerName);
        Assert.False(AdManager.Instance.UserNameReady);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// The head hunter's finished video rolls one candidate at once and advances goal 8; the
    /// refresh, not the video, clears its flag.
    /// </summary>
    [Fact]
    public void HeadHunterVideo_RollsOneCandidateAndAdvancesGoal8()
    {
        Start(8);
        B("HeadHunter").Staff_Headhunter();
        Engine.Step();
        Assert.True(AdManager.Instance.HeadHunterReady);
        Assert.Equal("1 / 5", AcheivementManager.Instance.Progress_8.text);

        Engine.Run(1);
        Assert.False(AdManager.Instance.HeadHunterReady);
        Assert.Single(Menu.StaffRecruitViewportManager.UIObject);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void NoReadyVideo_ShowsNotice4AndPaysNothing()
    {
        Start(4);
        Advertisement.TestReady = false;
        Engine.Step();
        B("StaffRetry").Staff_Retry();
        Engine.Run(1);
        Assert.True(Notice(Scene.NoticeNoVideo).activeSelf);
        Assert.Empty(Advertisement.Shown);
        Assert.False(AdManager.Instance.StaffRetryReady);
        Assert.Equal(3, Menu.StaffRecruitViewportManager.UIObject.Count);
        Assert.Empty(Engine.Exceptions);
    }
}
