/*
 * Plays the game through its buttons and a simulated clock, as a player past the tutorial would,
 * and checks staff, projects, campaigns, goals, settings and visual effects against exact values.
 * Most tests begin with Start, and some then reach deeper states through StaffRow, Project or
 * Release. These helpers depend on order: a row exists only after its tab is open, and Release
 * needs three free places in the office. Each test uses its own seed. Each ends by asserting that
 * Engine.Exceptions is empty, so an exception Engine collected in any simulated frame also fails
 * the test.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// Recruiting, firing, training, projects, release, advertising, goals, settings, share and
/// effects, played as a player past the tutorial, and the rules they rest on.
/// </summary>
public class StaffGameTests
{
    /// <summary>
    /// The getter reads AcheivementManager.Instance on every access, so it always returns the
    /// instance of the scene that is currently built.
    /// </summary>
    static AcheivementManager Goals { get { return AcheivementManager.Instance; } }

    /// <summary>
    /// A player past the tutorial: named (founding the companies), a picture (the CEO joins the
    /// staff), the starting reward invested, and the first office finished (room for four).
    /// </summary>
    static void Start(int seed)
    {
        // Found comes first, because the profile steps below act on the player and companies it
        // sets up.
        Found(seed);
        B("Picture1").Player_ProfileSelect();
        B("Reward").Player_ProfileSelect_Reward();
        InvestAll();
        // Clearing isNew marks the profile as no longer new before the clock runs.
        DataManager.Instance.isNew = false;
        // Later timings count from here. In RecruitsEvery300Seconds these 121 seconds, the 10 run
        // there and its 180 more together pass the 300-second mark.
        Engine.Run(121);
        // The company menu must be open before the Tab buttons used by the helpers and tests below
        // will act.
        B("Company").ButtonEvent_CompanyInformationUI();
    }

    static UIObjectBar StaffRow(StaffInformation staff)
    {
        // Opening the staff tab first makes the viewport list its rows. Single then throws unless
        // exactly one row shows this member.
        B("Tab7").ButtonEvent_CompanyInformationUI_Inside();
        return UIAnimationManager.Instance.StaffViewportManager.UIObject.Single(r => r.Staff == staff);
    }

    /// <summary>Names a project, picks its genre and fills the four first slots with the staff.</summary>
    static void Project(string genre, List<StaffInformation> staff)
    {
        B("Tab6").ButtonEvent_CompanyInformationUI_Inside();
        // The text is typed first and then confirmed, because confirming is what takes the name
        // into the draft.
        N<InputField>("ProjectNameInput").text = "Hit";
        B("ProjectNameConfirm").Game_ChangeName();
        B("Genre" + genre).Game_ChangeGenre();
        // The slot order matches the list order: staff[0] develops, [1] designs, [2] manages and
        // [3] markets. The list needs at least four members.
        string[] slots = { "Dev1", "Designer1", "PM1", "Marketer1" };
        for (int i = 0; i < 4; i++) Assign(slots[i], staff[i]);
    }

    /// <summary>A released game of the player's, its team the CEO and three hires, and no fans.</summary>
    static GameInformation Release()
    {
        // The CEO at index 0 and three hires make four members, the most the first office holds.
        List<StaffInformation> team = new List<StaffInformation> { Company.CompanyStaff[0], Hire(), Hire(), Hire() };
        Project("Dice", team);
        B("Launch").Game_Launch();
        GameInformation game = Company.CompanyGame[0];
        // Fans are set to zero after launch, so no download that later tests assert can come from
        // fans.
        Company.TheNumber_Fan = 0;
        // Cutting the remaining time to one second and running three finishes development without
        // waiting out the estimate.
        game.TimeToDevelpement = 1;
        Engine.Run(3);
        return game;
    }

    // ---------------------------------------------------------------- played as a player

    [Fact]
    public void RecruitsEvery300Seconds_HiresUpToTheBuilding_AndPaysSalaries()
    {
        Start(11);
        // Three candidates are on offer once the player is set up.
        Assert.Equal(3, Menu.StaffRecruitViewportManager.UIObject.Count);
        // Hiring moves a candidate to the staff, so the recruit list drops from 3 to 2 and the
        // staff tab gains a row.
        StaffInformation hire = Hire();
        Assert.Contains(hire, Company.CompanyStaff);
        Assert.Equal(2, Menu.StaffRecruitViewportManager.UIObject.Count);
        Assert.Contains(UIAnimationManager.Instance.StaffViewportManager.UIObject, r => r.Staff == hire);
        // Over 10 seconds the staff cost falls by Salary / 86400 per second. The range of 9 to 11
        // seconds allows one second of slack either way. For example, a Salary of 86400 should
        // lower the cost by about 10, and anything from 9 to 11 passes.
        float cost = Company.CompanyStaffCost;
        Engine.Run(10);
        Assert.InRange(cost - Company.CompanyStaffCost, hire.Salary * 9 / 86400, hire.Salary * 11 / 86400);

        // The CEO and three hires fill all four places, and the recruit list is then empty.
        Hire();
        Hire();
        Assert.Equal(4, Company.CompanyStaff.Count);
        Assert.Empty(Menu.StaffRecruitViewportManager.UIObject);
        // The next three come when the 300 seconds from the start run out; the office is full.
        Engine.Run(180);
        // The timer refills the list with three new candidates even though no one can be hired.
        Assert.Equal(3, Menu.StaffRecruitViewportManager.UIObject.Count);
        // A hire into a full office is refused with the staff-full notice, and neither the staff
        // nor the candidates change.
        Hire();
        Assert.True(Notice(Scene.NoticeStaffFull).activeSelf);
        Assert.Equal(4, Company.CompanyStaff.Count);
        Assert.Equal(3, Menu.StaffRecruitViewportManager.UIObject.Count);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void FiringRemovesTheMemberAndStopsTheSalary()
    {
        Start(12);
        StaffInformation hire = Hire();
        // The row's Fire button only opens the confirmation; nothing changes until the dialog's
        // Fire is pressed.
        StaffRow(hire).Fire.GetComponent<ButtonEvent>().Staff_FireOpen();
        Assert.True(Menu.Fire.activeSelf);
        B("Fire").Staff_Fire();

        Assert.DoesNotContain(hire, Company.CompanyStaff);
        Assert.DoesNotContain(UIAnimationManager.Instance.StaffViewportManager.UIObject, r => r.Staff == hire);
        // Both the dialog and the fired member's own object end up inactive.
        Assert.False(Menu.Fire.activeSelf || hire.gameObject.activeSelf);
        float cost = Company.CompanyStaffCost;
        Engine.Run(10);
        // This is an exact equality, not a range: once the hire is gone, the staff cost must not
        // move at all over ten seconds.
        Assert.Equal(cost, Company.CompanyStaffCost);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TrainingCountsDownThenRaisesTheSkillAndGoal5()
    {
        Start(13);
        StaffInformation hire = Hire();
        float design = hire.Skill_Design;
        // The training panel opened from a row must show that member's name.
        StaffRow(hire).EducationButton.GetComponent<ButtonEvent>().Staff_EducationOpen();
        Assert.Equal(hire.StaffName, N<Education_Staff>("Education_Staff").StaffName.text);
        // The argument picks the skill. Here 2 goes with design, while 1 goes with development and
        // 4 with marketing in Training_RefusedAt100_CappedAt100.
        B("TrainDesign").Staff_EducationStart(2);

        // Starting a training closes the panel, puts the member on GroupManager's OnEducating
        // list, shows the active indicator and hides the row's training button.
        Assert.False(Menu.EducationObject.activeSelf);
        Assert.Equal(new[] { hire }, GroupManager.Instance.OnEducating);
        Assert.True(Menu.EducationActive.activeSelf);
        Assert.False(StaffRow(hire).EducationButton.activeSelf);
        // The list is opened so that its bar exists before the clock runs.
        B("EducatingList").ButtonEvent_OnEducatingOpenClose();
        UIObjectStaffEducationBar bar = Menu.OnEducatingManager.MyStaff.Single();
        // Halfway through the 300-second training the bar is at 0.5, and the skill has not changed
        // yet.
        Engine.Run(150);
        Assert.Equal(0.5f, bar.TimeLapsed.fillAmount, 2);
        Assert.Equal(design, hire.Skill_Design);

        // This brings the total to 301 seconds, past the end. The skill rises by 10 in one step,
        // and every trace of the training is cleared.
        Engine.Run(151);
        Assert.Equal(design + 10, hire.Skill_Design);
        Assert.False(hire.isEducation || bar.gameObject.activeSelf || Menu.EducationActive.activeSelf);
        Assert.Empty(GroupManager.Instance.OnEducating);
        // The finished training counts toward goal 5 and makes it claimable.
        Assert.Equal("1 / 1", Goals.Progress_5.text);
        Assert.True(Goals.Claim_5.interactable);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ProjectPagesNameGenreTeamEstimateAndLaunch()
    {
        Start(14);
        StaffInformation ceo = Company.CompanyStaff[0];
        List<StaffInformation> team = new List<StaffInformation> { ceo, Hire(), Hire(), Hire() };
        B("Tab6").ButtonEvent_CompanyInformationUI_Inside();
        // Going left from the first of six pages wraps round to the last, index 5. Going right
        // from there wraps back to page 0.
        B("PageLeft").Game_DevelopementMove();
        Assert.Equal(new[] { 5 }, Enumerable.Range(0, 6).Where(i => Menu.GameDevelopement[i].activeSelf));
        B("PageRight").Game_DevelopementMove();
        Assert.True(Menu.GameDevelopement[0].activeSelf && !Menu.GameDevelopement[5].activeSelf);
        // An empty draft cannot launch. The project notice appears and is closed before the test
        // goes on.
        B("Launch").Game_Launch();
        Assert.True(Notice(Scene.NoticeProject).activeSelf);
        B("Notice13Close").CancelAlarm();

        Project("Dice", team);
        GameInformation draft = Menu.GameOnDevelopement;
        NewProjectPoint estimate = Menu.Estimating;
        Assert.Equal(new object[] { "Hit", "Dice", ceo }, new object[] { estimate.GameName.text, draft.GameGenre, draft.Dev1 });
        // Time is 600 divided by development points, and each point is an eighth of Skill_Dev. A
        // Skill_Dev of 40 gives 5 points and 120 seconds. The rating is points / 5, here 1.
        Assert.Equal(600 / (ceo.Skill_Dev * 0.125f), draft.TimeToDevelpement, 2);
        Assert.Equal(ceo.Skill_Dev * 0.125f / 5, draft.Review, 4);
        // Filling a slot hides its add button and marks the member as working.
        Assert.False(B("AddDev1").gameObject.activeSelf);
        Assert.True(ceo.isWorking);

        // Removing the developer empties the slot, frees the CEO, shows the add button again and
        // drops the rating to 0.
        B("RemoveDev1").Game_TeamExclude();
        Assert.Null(draft.Dev1);
        Assert.True(B("AddDev1").gameObject.activeSelf && !ceo.isWorking);
        Assert.Equal(0, draft.Review);
        Assign("Dev1", ceo);

        // The launched game carries the draft's name, genre and team, and it joins the
        // OnDeveloping list. The draft's name is cleared afterwards, and the menu closes.
        B("Launch").Game_Launch();
        GameInformation game = Company.CompanyGame.Single();
        Assert.Equal(new object[] { "Hit", "Dice", ceo }, new object[] { game.GameName, game.GameGenre, game.Dev1 });
        Assert.Contains(game, GroupManager.Instance.OnDeveloping);
        Assert.Null(draft.GameName);
        Assert.False(N<GameObject>("CompanyMenu").activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>A bankruptcy restart stops the project in development, and the CEO it kept is free for the next one.</summary>
    [Fact]
    public void Bankruptcy_StopsTheProject_AndFreesTheCEO()
    {
        Start(15);
        StaffInformation ceo = Company.CompanyStaff[0];
        Project("Dice", new List<StaffInformation> { ceo, Hire(), Hire(), Hire() });
        B("Launch").Game_Launch();
        Assert.True(ceo.isWorking);
        // A negative balance sets off the bankruptcy. After 102 seconds the company has no
        // building.
        Company.CompanyCash = -1;
        Engine.Run(102);
        Assert.Equal(0, Company.BuildingNumber);
        // One more second passes before the staff is down to the CEO alone, with its working flag
        // cleared.
        Engine.Run(1);
        Assert.Equal(new[] { ceo }, Company.CompanyStaff);
        Assert.False(ceo.isWorking);
        Assert.False(Menu.DevelopementActive.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DevelopmentCountsDown_ThenFansDownloadRevenueAndUsers()
    {
        Start(15);
        List<StaffInformation> team = new List<StaffInformation> { Company.CompanyStaff[0], Hire(), Hire(), Hire() };
        Project("Dice", team);
        float retention = Menu.GameOnDevelopement.Retention;
        B("Launch").Game_Launch();
        GameInformation game = Company.CompanyGame[0];
        // Fans are set after launch. The 2000 bounds the downloads asserted below.
        Company.TheNumber_Fan = 2000;
        Assert.True(Menu.DevelopementActive.activeSelf);
        B("DevelopingList").ButtonEvent_OnDevelopingOpenClose();
        UIObjectTimeBar bar = Menu.OnDevelopingManager.GameDeveloping.Single();
        Engine.Run(30);
        // The bar shows the remaining share of the original time, so it drains as development
        // counts down.
        Assert.Equal(game.TimeToDevelpement / game.TimeToDevelpement_Setting, bar.FillBar.fillAmount, 3);
        int left = (int)game.TimeToDevelpement;
        // The label reads "00 : minutes : seconds" from the whole seconds left. For example, 95
        // seconds left gives "00 : 01 : 35".
        Assert.Equal(string.Format("00 : {0:00} : {1:00}", left / 60, left % 60), bar.TimeLeft.text);
        Assert.True(team.All(s => s.isWorking));

        game.TimeToDevelpement = 1;
        // When development ends, the game leaves OnDeveloping and enters RankGame, the team is
        // freed, and goal 3 counts one game.
        Engine.Run(3);
        Assert.Empty(GroupManager.Instance.OnDeveloping);
        Assert.Contains(game, GroupManager.Instance.RankGame);
        Assert.False(bar.gameObject.activeSelf || Menu.DevelopementActive.activeSelf || team.Any(s => s.isWorking));
        Assert.Equal("1 / 1", Goals.Progress_3.text);
        // The retention estimated on the draft is the one the launched game keeps.
        Assert.Equal(retention, game.Retention);

        Engine.Run(30);
        Assert.True(game.Download > 0 && game.Download <= 2000);
        // Revenue is downloads times ARPU. The company's total downloads equal this game's, since
        // it is the only game.
        Assert.Equal(game.Download * game.ARPU, game.Revenue, 1);
        Assert.Equal(game.Download, Company.CompanyTotalDownload);
        // Users leave every ten seconds, at most the share retention does not keep.
        Assert.InRange(game.TheNumber_ActiveUser, 1, game.Download - 1);
        // The company's active users are the sum for its one game.
        Assert.Equal(game.TheNumber_ActiveUser, Company.TheNumber_ActiveUser);

        // Every fan drawn arrives in the end.
        Engine.Run(120);
        // After two more minutes none of the drawn fans is still waiting, and the fan flag is off.
        Assert.Equal(0, game.OutofFan);
        Assert.False(game.isActiveFan);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BudgetSliderAddsACampaignThatBuysInstalls_StopAndResume()
    {
        Start(16);
        GameInformation game = Release();
        B("Tab8").ButtonEvent_CompanyInformationUI_Inside();
        Menu.GameViewportManager.MyGame.Single().Campaign.GetComponent<ButtonEvent>().ButtonEvent_OpenAdCampaign();
        Button add = B("AdBudgetAdd").GetComponent<Button>();
        Assert.True(Menu.AdCampaign.activeSelf);
        // Add stays disabled until a budget is set. A game with no campaign shows neither the stop
        // panel nor the resume panel.
        Assert.False(add.interactable || Menu.ActiveAd.activeSelf || Menu.PauseAd.activeSelf);

        // The slider sets a share of company cash. At 0.5 with 10,000 cash the budget is 5,000,
        // shown as "5,000 fab".
        N<Slider>("AdBudgetSlider").value = 0.5f;
        B("AdBudgetSlide").ButtonEvent_SetBudget();
        float budget = Company.CompanyCash * 0.5f;
        Assert.Equal(string.Format("{0:#,##0} fab", budget), TranslateManager.Instance.Game_AddBudget.text);
        Assert.True(add.interactable);
        B("AdBudgetAdd").ButtonEvent_AddBudget();
        Assert.False(Menu.AdCampaign.activeSelf);
        Assert.True(game.isOnAdCampaign);
        Engine.Run(5);
        Assert.True(game.TotalCost > 0 && game.Download > 0);
        // Whatever is spent comes out of the budget, so the remaining budget plus TotalCost equals
        // the original, to the nearest unit. The company's ad cost is that spending, negated.
        Assert.Equal(budget, game.AdBudget + game.TotalCost, 0);
        Assert.Equal(-game.TotalCost, Company.CompanyAdCost, 2);

        Menu.GameViewportManager.MyGame.Single().Campaign.GetComponent<ButtonEvent>().ButtonEvent_OpenAdCampaign();
        // A running campaign opens the panel with the stop button. A stopped one, as at the later
        // open, opens the resume panel.
        Assert.True(Menu.PauseAd.activeSelf && !Menu.ActiveAd.activeSelf);
        B("AdStop").ButtonEvent_StopAdCampaign();
        float spent = game.TotalCost;
        // Fifteen seconds with the campaign stopped leave TotalCost exactly where it was.
        Engine.Run(15);
        Assert.False(game.isOnAdCampaign);
        Assert.Equal(spent, game.TotalCost);

        Menu.GameViewportManager.MyGame.Single().Campaign.GetComponent<ButtonEvent>().ButtonEvent_OpenAdCampaign();
        Assert.True(Menu.ActiveAd.activeSelf && !Menu.PauseAd.activeSelf);
        B("AdResume").ButtonEvent_ActiveAdCampaign();
        Engine.Run(5);
        Assert.True(game.isOnAdCampaign && game.TotalCost > spent);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AMetGoalCelebrates_AndItsClaimPaysAndMovesOn()
    {
        Start(20);
        // The CEO and two hires make three members, which is not enough for goal 4.
        Hire();
        Hire();
        Assert.False(Goals.Claim_4.interactable);
        Hire();
        // The fourth member meets goal 4: the star grows at its anchor, confetti flies, badges show.
        Assert.True(Goals.Claim_4.interactable);
        // The met goal puts exactly one star under StarAnimation. Half a second later the pool
        // holds confetti, and the setting and goal badges show.
        Assert.Single(Menu.StarAnimation.GetComponentsInChildren<Animation_Star>());
        Engine.Run(0.5f);
        Assert.NotEmpty(ObjectPool.Instance.GetComponentsInChildren<CelebrationInformation>());
        Assert.True(Goals.Active_Setting.activeSelf && Goals.Active_GoalButton.activeSelf);

        B("Goal").ButtonEvent_SettingInformationUI();
        Assert.Equal("4 / 4", Goals.Progress_4.text);
        float cash = Player.PlayerCash;
        // The two claims together pay 2000.
        B("Claim2").Acheivement_GetReward();
        B("Claim4").Acheivement_GetReward();
        Assert.Equal(cash + 2000, Player.PlayerCash);
        // Claiming moves goal 4 to its next tier: 8 members for 3,000. With four members it cannot
        // be claimed, and the goal badge clears.
        Assert.Equal(new object[] { "4 / 8", "3,000", false }, new object[] { Goals.Progress_4.text, Goals.Cash_4.text, Goals.Claim_4.interactable });
        Assert.False(Goals.Active_GoalButton.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LanguagesMusicAndLinks()
    {
        Start(24);
        TranslateManager translate = TranslateManager.Instance;
        // Each row of the language table belongs to one language, in the order of Scene.Languages.
        // After the first cell, the next 19 cells must equal the Translation texts once both are
        // trimmed.
        string[] rows = translate.Language.text.Split('\n');
        for (int l = 0; l < Scene.Languages.Length; l++)
        {
            B("Language" + Scene.Languages[l]).ButtonEvent_MyLanguage();
            string[] cells = rows[l].Split(',');
            Assert.Equal(cells.Skip(1).Take(19).Select(c => c.Trim()), translate.Translation.Select(t => t.text.Trim()));
        }

        // Mute works as a toggle: pressing it twice restores both the flag and the audio source.
        B("Mute").Setting_Mute();
        Assert.True(SoundManager.instance.isBGMMute && SoundManager.instance.BGmusicAudio.mute);
        B("Mute").Setting_Mute();
        Assert.False(SoundManager.instance.isBGMMute || SoundManager.instance.BGmusicAudio.mute);

        float cash = Player.PlayerCash;
        // Facebook is opened twice but pays 1000 only once, and its badge clears.
        B("Facebook").Setting_OpenFacebook();
        B("Facebook").Setting_OpenFacebook();
        Assert.Equal(cash + 1000, Player.PlayerCash);
        Assert.False(Goals.Active_Facebook.activeSelf);
        Assert.True(Goals.Active_SettingButton.activeSelf);
        // Each of the four social links pays 1000 once, 4000 in all. Once all are paid, the
        // settings badge clears.
        B("Youtube").Setting_OpenYoutube();
        B("Instagram").Setting_OpenInstagram();
        B("Twitter").Setting_OpenTwitter();
        Assert.Equal(cash + 4000, Player.PlayerCash);
        Assert.False(Goals.Active_SettingButton.activeSelf);
        // Rate, survey and bug report open links but pay nothing.
        B("Rate").Setting_OpenRate();
        B("Survey").Setting_OpenSurvey();
        B("BugReport").Setting_BugReport();
        Assert.Equal(cash + 4000, Player.PlayerCash);
        // The eight openings cover seven distinct links, because Facebook was opened twice.
        Assert.Equal(8, Application.OpenedURLs.Count);
        Assert.Equal(7, Application.OpenedURLs.Distinct().Count());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ShareRewardPaysWhileSharesRemain_AndClosesCameraMode()
    {
        Start(25);
        GameObject camera = N<GameObject>("CameraMode");
        float cash = Player.PlayerCash;
        // The loop runs four times. Only the first three pay, 1000 each, and the share count ends
        // at -1.
        for (int share = 3; share >= 0; share--)
        {
            B("CameraOpen").ButtonEvent_Open();
            B("Share").CheckAlarm();
            Assert.True(Notice(Scene.NoticeShare).activeSelf);
            B("ShareReward").ButtonEvent_Share();
            // Every share closes the camera mode and the alarm, whether it pays or not.
            Assert.False(camera.activeSelf || AlarmManager.Instance.Alarm.activeSelf);
        }
        Assert.Equal(cash + 3000, Player.PlayerCash);
        Assert.Equal(-1, AdManager.Instance.TheNumberOfShare);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AShakeEndsAtRest_AndARewardBoxSpinsWhileShown()
    {
        Scene.Build(27);
        ButtonEvent shake = B("Shake");
        shake.Shake();
        // A single step is enough to move the button off its resting rotation. One second later it
        // is back exactly at originRotation.
        Engine.Step();
        Assert.NotEqual(shake.originRotation, shake.transform.localRotation);
        Engine.Run(1);
        Assert.Equal(shake.originRotation, shake.transform.localRotation);

        GameObject panel = N<GameObject>("GetSubsidy");
        EffectManager box = N<EffectManager>("SubsidyBox1");
        // The box's spin is tested only while the panel is shown.
        panel.SetActive(true);
        box.Animation();
        Engine.Run(0.5f);
        Quaternion turned = box.transform.localRotation;
        Assert.NotEqual(Quaternion.identity, turned);
        // The box is hidden for half a second, then shown for half a second more. It ends at the
        // same rotation as after its first half second shown.
        panel.SetActive(false);
        Engine.Run(0.5f);
        panel.SetActive(true);
        Engine.Run(0.5f);
        Assert.Equal(turned, box.transform.localRotation);
        Assert.Empty(Engine.Exceptions);
    }

    // ---------------------------------------------------------------- the rules

    /// <summary>A skill at 100 is refused with notice 12; a training never lifts a skill past 100.</summary>
    [Fact]
    public void Training_RefusedAt100_CappedAt100()
    {
        Start(30);
        StaffInformation hire = Hire();
        // Development is set to the maximum and marketing is set 5 short of it.
        hire.Skill_Dev = 100;
        hire.Skill_Marketing = 95;
        StaffRow(hire).EducationButton.GetComponent<ButtonEvent>().Staff_EducationOpen();
        // Training a skill already at 100 shows the skill-max notice and does not start.
        B("TrainDev").Staff_EducationStart(1);
        Assert.True(Notice(Scene.NoticeSkillMax).activeSelf);
        Assert.False(hire.isEducation);
        B("TrainMarketing").Staff_EducationStart(4);
        // The 95 plus 10 stops at 100 once the 300-second training ends.
        Engine.Run(301);
        Assert.Equal(100, hire.Skill_Marketing);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Rating, retention, revenue, both costs and time follow the team: two members of a role add
    /// up, each point counts an eighth; the time follows the last change of the developers too.
    /// </summary>
    [Fact]
    public void Estimate_FollowsEveryRoleOfTheTeam()
    {
        Start(31);
        List<StaffInformation> team = new List<StaffInformation> { Company.CompanyStaff[0], Hire(), Hire(), Hire() };
        // Every skill of every member starts at 40, and then two skills are changed to tell the
        // roles apart.
        foreach (StaffInformation s in team) s.Skill_Dev = s.Skill_Design = s.Skill_ProductManagement = s.Skill_Marketing = 40;
        team[1].Skill_Dev = 64;
        team[2].Skill_Design = 16;
        B("Tab6").ButtonEvent_CompanyInformationUI_Inside();
        B("GenreRacing").Game_ChangeGenre();
        Assign("Dev1", team[0]);
        Assign("Designer1", team[2]);
        Assign("PM1", team[3]);
        // Dev2 is assigned last, so the estimate must add both developers: 40 + 64.
        Assign("Dev2", team[1]);

        GameInformation draft = Menu.GameOnDevelopement;
        NewProjectPoint estimate = Menu.Estimating;
        // Dev (40 + 64) / 8 = 13 points: 2.6 stars (two and a half), retention 2.6 / 8, and the
        // genre's 2400 seconds over 13.
        Assert.Equal(2.6f, draft.Review, 4);
        Assert.Equal(2.6f / 8, draft.Retention, 4);
        // 2.6 stars show two full stars, a third one off and the half star.
        Assert.Equal(new[] { true, true, false }, estimate.Rating.Take(3).Select(r => r.activeSelf));
        Assert.True(estimate.HalfRating.activeSelf);
        // 2400 / 13 is about 184.6 seconds, shown as 00 : 03 : 04. The total is 13 + 2 + 5 = 20
        // points.
        Assert.Equal(2400 / 13f, draft.TimeToDevelpement, 2);
        // PM 5 points of 25: a fifth of the genre's 8; design 2 points: 6 / 2; no marketer: 0.
        Assert.Equal(new[] { "00 : 03 : 04", "1.60 fab", "3.00 fab", "- 0.00 fab", "20" }, new[] { estimate.DevelopingTime.text,
            estimate.Revenue.text, estimate.Cost_Design.text, estimate.Cost_Marketing.text, estimate.TotalPoint.text });

        // No designer: the genre's full 6; marketing 5 points of 25 takes 0.9 * 6 / 5 off.
        B("RemoveDesigner1").Game_TeamExclude();
        Assign("Marketer1", team[2]);
        // Revenue stays 8 / 5 = 1.6. Design cost goes back to 6, and the marketer's 40 / 8 = 5
        // points cut 0.9 * 6 / 5 = 1.08. The total becomes 13 + 5 + 5 = 23.
        Assert.Equal(new[] { 1.6f, 6f, 1.08f }, new[] { draft.ARPU, draft.CPI_Design, draft.CPI_Marketer }.Select(v => (float)System.Math.Round(v, 4)));
        Assert.Equal("23", estimate.TotalPoint.text);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// A missing name, genre or role shows the launch button's notice 13 and launches nothing,
    /// also after a launch has emptied the draft.
    /// </summary>
    [Fact]
    public void Launch_RefusedWhileANameGenreOrRoleIsMissing()
    {
        Start(32);
        GameInformation first = Release();
        B("Tab6").ButtonEvent_CompanyInformationUI_Inside();
        // The released team is free again and fills the same four slots, but the draft has no name
        // or genre.
        Assign("Dev1", first.Dev1);
        Assign("Designer1", first.Designer1);
        Assign("PM1", first.PM1);
        Assign("Marketer1", first.Marketer1);
        // The last launch emptied the draft's name and genre.
        B("Launch").Game_Launch();
        Assert.True(Notice(Scene.NoticeProject).activeSelf);
        B("Notice13Close").CancelAlarm();
        // A genre alone still lacks a name. The name is then given but the marketer is removed, so
        // each of the three launches below is refused.
        B("GenreWord").Game_ChangeGenre();
        B("Launch").Game_Launch();
        Assert.True(Notice(Scene.NoticeProject).activeSelf);
        B("Notice13Close").CancelAlarm();
        N<InputField>("ProjectNameInput").text = "Two";
        B("ProjectNameConfirm").Game_ChangeName();
        B("RemoveMarketer1").Game_TeamExclude();
        B("Launch").Game_Launch();
        Assert.True(Notice(Scene.NoticeProject).activeSelf);
        Assert.Single(Company.CompanyGame);

        // A marketer in the second slot counts for the role, so the launch goes through.
        Assign("Marketer2", first.Marketer1);
        B("Launch").Game_Launch();
        Assert.Equal(2, Company.CompanyGame.Count);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>A campaign stopped and resumed within one tick still buys once every 5 seconds.</summary>
    [Fact]
    public void Campaign_ResumedAtOnceRunsOnlyOnce()
    {
        Start(33);
        GameInformation game = Release();
        // The budget is large enough that it does not run out within the test.
        game.AdBudget = 100000;
        game.ActiveAdCampaign();
        Engine.Run(2);
        // The campaign is stopped and started again in the same frame.
        game.isOnAdCampaign = false;
        game.ActiveAdCampaign();
        int ticks = 0;
        // Each step advances 1/60 of a second. A tick is a step in which TotalCost differs from
        // the step before.
        for (float spent = game.TotalCost, t = 0; t < 9.9f; t += 1 / 60f)
        {
            Engine.Step();
            if (game.TotalCost != spent) ticks++;
            spent = game.TotalCost;
        }
        Assert.Equal(1, ticks);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>A budget whose daily share buys under two installs is spent at once, and the campaign ends.</summary>
    [Fact]
    public void Campaign_ASmallBudgetIsSpentAndEnds()
    {
        Start(35);
        GameInformation game = Release();
        // One install costs CPI_Design minus CPI_Marketer, the cost per install the campaign pays.
        float cost = game.CPI_Design - game.CPI_Marketer;
        B("Tab8").ButtonEvent_CompanyInformationUI_Inside();
        Menu.GameViewportManager.MyGame.Single().Campaign.GetComponent<ButtonEvent>().ButtonEvent_OpenAdCampaign();
        // The slider is set to a share of cash so that the budget covers exactly 40 installs.
        N<Slider>("AdBudgetSlider").value = 40 * cost / Company.CompanyCash;
        B("AdBudgetSlide").ButtonEvent_SetBudget();
        B("AdBudgetAdd").ButtonEvent_AddBudget();
        Engine.Run(11);
        Assert.False(game.isOnAdCampaign);
        Assert.Equal(0, game.AdBudget);
        // By the end, between 39 and 40 installs' cost is spent and the budget is 0.
        Assert.InRange(game.TotalCost, 39 * cost, 40 * cost);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>Ranked by downloads or revenue, largest first; of equal ones the later wins.</summary>
    [Fact]
    public void Ranking_LargestFirst_TiesToTheLater()
    {
        Scene.Build(34);
        GameInformation[] games = new GameInformation[4];
        // Downloads sort as 9, then the tied 5s with games[2] before games[0], then 0. Revenue
        // sorts as 7, then the tied 2s with games[1] before games[0], then 0.
        int[] downloads = { 5, 9, 5, 0 };
        float[] revenue = { 2, 2, 7, 0 };
        for (int i = 0; i < games.Length; i++)
        {
            games[i] = new GameObject("Game " + i).AddComponent<GameInformation>();
            games[i].Download = downloads[i];
            games[i].Revenue = revenue[i];
        }
        GroupManager.Instance.RankGame = games.ToList();
        GroupManager.Instance.Rank_Download(true);
        Assert.Equal(new[] { games[1], games[2], games[0], games[3] }, GroupManager.Instance.Rank_Final);
        Assert.Equal(9, Menu.Rank_MaxDownload);
        GroupManager.Instance.Rank_Download(false);
        Assert.Equal(new[] { games[2], games[1], games[0], games[3] }, GroupManager.Instance.Rank_Final);
        // Ranking by revenue leaves the largest download at 0 and sets the largest revenue to 7.
        Assert.Equal(new object[] { 0, 7f }, new object[] { Menu.Rank_MaxDownload, Menu.Rank_MaxRevenue });
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// A tiered goal's last claim pays its reward and leaves it done ("-", locked); a repeat goal
    /// pays once, and again after five more subsidies; no star while the menu shows.
    /// </summary>
    [Fact]
    public void Goals_LastTierEndsDone_RepeatGoalPaysOncePerFiveMore()
    {
        Start(35);
        // The goal menu is opened first, so a met goal must raise neither confetti nor a star.
        B("Goal").ButtonEvent_SettingInformationUI();
        int confetti = ObjectPool.Instance.GetComponentsInChildren<CelebrationInformation>().Length;
        Company.CompanyTotalEducation = 50;
        // CurrentProcess is zero-based, so index 4 is goal 5. It is set to the last tier, and then
        // the status is checked again.
        Goals.CurrentProcess[4] = Goals.CriteriaMission_5.Count - 1;
        Goals.CurrentGoalStatus(5);
        Assert.True(Goals.Claim_5.interactable);
        Assert.Equal(confetti, ObjectPool.Instance.GetComponentsInChildren<CelebrationInformation>().Length);
        Assert.Empty(Menu.StarAnimation.GetComponentsInChildren<Animation_Star>());
        float cash = Player.PlayerCash;
        B("Claim5").Acheivement_GetReward();
        Assert.Equal(cash + Goals.MissionReward_5.Last(), Player.PlayerCash);
        // After the last tier the progress shows 50 / 50, the reward shows "-" and the claim stays
        // disabled.
        Assert.Equal(new object[] { "50 / 50", "-", false }, new object[] { Goals.Progress_5.text, Goals.Cash_5.text, Goals.Claim_5.interactable });

        // Five subsidies make goal 10 claimable. Claiming it pays once and moves the target to 10,
        // and five more subsidies make it claimable again.
        for (int i = 0; i < 5; i++) B("SubsidyReward").Company_Subsidy_Reward();
        cash = Player.PlayerCash;
        B("Claim10").Acheivement_GetReward();
        Assert.Equal(cash + Goals.MissionReward_10, Player.PlayerCash);
        Assert.Equal(new object[] { "5 / 10", false }, new object[] { Goals.Progress_10.text, Goals.Claim_10.interactable });
        for (int i = 0; i < 5; i++) B("SubsidyReward").Company_Subsidy_Reward();
        Assert.True(Goals.Claim_10.interactable);
        Assert.Empty(Engine.Exceptions);
    }
}
