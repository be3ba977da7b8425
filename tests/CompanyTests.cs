/*
 * xUnit tests that drive the company screens through the same button handlers a player's presses
 * reach, then check the game's state, panels, notices and texts. Each test starts from
 * FoundInTutorial, which builds the scene from a seed and plays the greeting and the first naming;
 * PlayTo goes further by pressing the Steps table in order until the tutorial number matches. Time
 * passes only through Engine.Step and Engine.Run, so every wait (121 seconds for the first
 * building, 301 for level 2) is written out. Every test ends by asserting that Engine.Exceptions
 * stayed empty.
 */
using System;
using System.Collections.Generic;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Unity.Notifications.Android;
using UnityEngine.Advertisements;
using Xunit;
using static Play;

/// <summary>The tutorial, names, pictures, investing, building, economy, rivals, notices.</summary>
public class CompanyTests
{
    /// <summary>A button, which a person can press only while it shows (Play.B presses it anyway).</summary>
    static ButtonEvent B(string name)
    {
        // Fails the test when the button or any ancestor is inactive, so a press on something a
        // player could not see is caught instead of run.
        Assert.True(N<ButtonEvent>(name).gameObject.activeInHierarchy, name + " is hidden");
        return N<ButtonEvent>(name);
    }
    static TutorialManager Tutorial { get { return TutorialManager.Instance; } }
    static AlarmManager Alarm { get { return AlarmManager.Instance; } }

    /// <summary>A new player greets, opens the company and gives a name: the nine companies are founded.</summary>
    static void FoundInTutorial(int seed, string name = "Alice")
    {
        // Every test and every PlayTo call starts here, so a test that calls PlayTo several times
        // begins each part from a scene built with that part's seed.
        Scene.Build(seed);
        Engine.Step();
        B("GreetingNext").Player_TutorialGreeting_Next();
        B("TutorialCompany").ButtonEvent_CompanyInformationUI();
        // An empty name is passed through as it is and still counts as the first naming, as
        // EmptyFirstNameThenARealOne_FoundsOnce checks.
        N<InputField>("PlayerNameInput").text = name;
        B("NameConfirm").Player_ChangeName();
    }

    /// <summary>A finger down and up on the map, then the panel's frames.</summary>
    static void Tap(Vector3 at)
    {
        PointerEventData finger = new PointerEventData(EventSystem.current);
        finger.position = at;
        TouchPanel.Instance.OnPointerDown(finger);
        TouchPanel.Instance.OnPointerUp(finger);
        // Half a second of frames lets the touch panel react before callers look at its panels.
        Engine.Run(0.5f);
    }

    /// <summary>A list row's button (on a child of the row).</summary>
    static ButtonEvent Row(Component row) { return row.GetComponentInChildren<ButtonEvent>(true); }

    /// <summary>The numbers of the tutorial guides shown.</summary>
    static List<float> Guides()
    {
        // Only guides active in the hierarchy count, listed in GuideImage's order, so an empty
        // list means no guide shows.
        return Tutorial.GuideImage.FindAll(g => g.gameObject.activeInHierarchy).ConvertAll(g => g.CurrentTutorialGuideNumber);
    }

    /// <summary>A paid purchase of 100,000 fab, all of it invested.</summary>
    static void BuyFab3AndInvest()
    {
        // The product is marked paid before the purchase request; the Engine.Step after it gives
        // the purchase a frame before tab 1 opens.
        StandInStore.MarkPaid(IAPManager.productId2);
        N<IAP_Purchase>("BuyFab3").ProductPurchase();
        Engine.Step();
        Tab(1);
        B("InvestOpen").Player_ProfileOpen();
        // A slider at 1 invests the whole balance, here all 100,000.
        N<Slider>("InvestSlider").value = 1;
        B("InvestSlide").Player_InvestNumberChange();
        B("Invest").Player_InvestToCompany();
    }

    static void Tab(int n) { B("Tab" + n).ButtonEvent_CompanyInformationUI_Inside(); }

    /// <summary>The next building, from the asset tab's upgrade panel.</summary>
    static void Upgrade()
    {
        Tab(3);
        B("ConstructOpen").Company_ConstructOpen();
        B("Upgrade").Company_Construct();
    }

    /// <summary>The first picture opens the starting reward; its two panels pay 5,000.</summary>
    static void Reward()
    {
        B("PictureOpen").Player_ProfileOpen();
        B("Picture3").Player_ProfileSelect();
        B("RewardNext").Player_RewardNext();
        B("Reward").Player_ProfileSelect_Reward();
    }

    static void TeamMember(string slot)
    {
        B("PageRight").Game_DevelopementMove();
        B("Add" + slot).Game_TeamOpen();
        // Takes the first row the project viewport lists, so the member added is whichever staff
        // that list shows first.
        Row(Menu.ProjectViewportManager.UIObject[0]).Game_TeamSelect();
    }

    /// <summary>The tutorial from the first naming (step 1.3), each press with the step it leads to.</summary>
    static readonly (float Step, Action Press)[] Steps =
    {
        (1.3f, () => B("PictureOpen").Player_ProfileOpen()),
        (2.0f, () => B("Picture3").Player_ProfileSelect()),
        (2.0f, () => B("RewardNext").Player_RewardNext()),
        (2.1f, () => B("Reward").Player_ProfileSelect_Reward()),
        (2.2f, () => { N<InputField>("CompanyNameInput").text = "Acme"; B("CompanyNameConfirm").Company_ChangeName(); }),
        (3.1f, () => { B("LogoOpen").ButtonEvent_Open(); B("Logo2").Company_ProfileSelect(); }),
        (3.2f, () => B("InvestOpen").Player_ProfileOpen()),
        (3.3f, () => { N<Slider>("InvestSlider").value = 0.9f; B("InvestSlide").Player_InvestNumberChange(); }),
        (3.4f, () => B("Invest").Player_InvestToCompany()),
        (4.1f, () => B("CompanyClose").ButtonEvent_CloseUI()),
        (4.2f, () => Tap(Player.transform.position)),
        (5.1f, () => { B("BuildingComplete").AdManager_Company_CompleteBuilding(); Engine.Run(2); }),
        (5.2f, () => B("TutorialCompany").ButtonEvent_CompanyInformationUI()),
        (5.3f, () => Tab(7)),
        (5.4f, () => B("RecruitOpen").Player_ProfileOpen()),
        (5.5f, () => { Hire(); Hire(); Hire(); }),
        (6.2f, () => B("RecruitClose").Player_ProfileClose()),
        (6.3f, () => Tab(6)),
        (6.4f, () => { N<InputField>("ProjectNameInput").text = "Star Quest"; B("ProjectNameConfirm").Game_ChangeName(); }),
        (6.3f, () => B("PageRight").Game_DevelopementMove()),
        (6.4f, () => { B("GenreOpen").ButtonEvent_Open(); B("GenrePuzzle").Game_ChangeGenre(); }),
        (6.4f, () => TeamMember("Dev1")),
        (6.4f, () => TeamMember("Designer1")),
        (6.4f, () => TeamMember("PM1")),
        (6.5f, () => TeamMember("Marketer1")),
        (7.1f, () => B("Launch").Game_Launch()),
        (7.2f, () => B("DevelopingList").ButtonEvent_OnDevelopingOpenClose()),
        (8.1f, () => { Row(Menu.OnDevelopingManager.GameDeveloping[0]).Admanager_Game_Complete(); Engine.Run(2); }),
        (8.2f, () => B("TutorialCompany").ButtonEvent_CompanyInformationUI()),
        (8.3f, () => Tab(8)),
        (8.4f, () =>
        {
            // Advertises the player's first released game: the budget slider is set to half before
            // the budget is set and then added.
            Row(Menu.GameViewportManager.MyGame[0]).ButtonEvent_OpenAdCampaign();
            N<Slider>("AdBudgetSlider").value = 0.5f;
            B("AdBudgetSlide").ButtonEvent_SetBudget();
            B("AdBudgetAdd").ButtonEvent_AddBudget();
        }),
        (9.1f, () => { B("CompanyClose").ButtonEvent_CloseUI(); Engine.Run(2); }),
        (9.2f, () => { N<Ad_RewardedTrigger>("FreeReview").Request_FreeReview(); Engine.Run(1); }),
        (10.1f, () => B("ReviewGuideClose").Player_ProfileClose()),
        (10.2f, () => B("TutorialCompany").ButtonEvent_CompanyInformationUI()),
        (10.3f, () => Tab(7)),
        (10.4f, () => Row(UIAnimationManager.Instance.StaffViewportManager.UIObject[1]).Staff_EducationOpen()),
        (10.5f, () => B("TrainDev").Staff_EducationStart(1)),
        (10.6f, () => B("CompanyClose").ButtonEvent_CloseUI()),
        (10.7f, () => B("EducatingList").ButtonEvent_OnEducatingOpenClose()),
        (11.1f, () => { Row(Menu.OnEducatingManager.MyStaff[0]).Admanager_Staff_Complete(); Engine.Run(2); }),
    };

    /// <summary>Plays the tutorial from the start up to that step.</summary>
    static void PlayTo(int seed, float step)
    {
        FoundInTutorial(seed);
        // Each Step value is the tutorial number after its press, so the loop stops at the first
        // entry that matches: PlayTo(23, 6.3f) presses through Tab(6) and stops before the project
        // name, although PageRight reaches 6.3 again later. A number not in the table runs the
        // index past the end and throws IndexOutOfRangeException.
        for (int i = 0; Tutorial.TutorialNumber != step; i++) Steps[i].Press();
    }

    [Fact]
    public void TutorialPlaysThroughEachStepShowingOnlyItsGuide()
    {
        FoundInTutorial(2);
        // Right after the first naming only guide 1.3 shows.
        Assert.Equal(new List<float> { 1.3f }, Guides());
        foreach ((float step, Action press) in Steps)
        {
            press();
            // Each press must leave exactly its own number; presses that need frames carry their
            // own Engine.Run inside the table.
            Assert.Equal(step, Tutorial.TutorialNumber);
            // The main menu stays hidden until the last step.
            Assert.Equal(step > 11, N<GameObject>("BottomPanel").activeSelf);
            // At 2.0, reached both by the picture and by the reward's first panel, no guide shows;
            // every other step shows just its own guide.
            Assert.Equal(step == 2.0f ? new List<float>() : new List<float> { step }, Guides());
        }
        Assert.True(Tutorial.FinalGuide.activeSelf);
        B("FinalGuideClose").Player_ProfileClose();

        // Closing the final guide ends the new-player state.
        Assert.False(DataManager.Instance.isNew);
        // Three reminders, one after another, each on a registered channel.
        List<ScheduledNotification> reminders = AndroidNotificationCenter.Scheduled;
        Assert.Equal(3, reminders.Count);
        Assert.All(reminders, n => Assert.True(AndroidNotificationCenter.Channels.ContainsKey(n.ChannelId)));
        // Only the first reminder is checked against the clock; the others just have to follow it
        // strictly.
        Assert.True(reminders[0].FireTime > DateTime.Now && reminders[0].FireTime < reminders[1].FireTime && reminders[1].FireTime < reminders[2].FireTime);
        // Once the tutorial is over the banner, the main menu and the celebration all show.
        Assert.True(Advertisement.Banner.isShowing);
        Assert.True(N<GameObject>("BottomPanel").activeSelf);
        Assert.True(N<GameObject>("CelebrationPanel").activeSelf);
        Assert.Empty(Guides());
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>Undoing a step's press takes the tutorial back a step, and only that step's guide shows.</summary>
    [Fact]
    public void Tutorial_UndoingAPressGoesBackToItsStep()
    {
        // 0.1 of the 5,000 reward is 500, short of the tutorial's 4,000, so the confirm turns off
        // and the guide goes back from 3.3 to 3.2.
        PlayTo(21, 3.3f);
        N<Slider>("InvestSlider").value = 0.1f;
        B("InvestSlide").Player_InvestNumberChange();
        Assert.False(B("Invest").GetComponent<Button>().interactable);
        Assert.Equal(new List<float> { 3.2f }, Guides());

        PlayTo(22, 5.4f);
        // Closing the recruit list before any hire takes 5.4 back to 5.3.
        B("RecruitClose").Player_ProfileClose();
        Assert.Equal(new List<float> { 5.3f }, Guides());

        PlayTo(23, 6.5f);
        // B would fail on RemoveDev1 unless it shows, which here takes three PageLeft presses;
        // removing the developer drops the guide from 6.5 to 6.3.
        for (int i = 0; i < 3; i++) B("PageLeft").Game_DevelopementMove();
        B("RemoveDev1").Game_TeamExclude();
        Assert.Equal(new List<float> { 6.3f }, Guides());

        PlayTo(24, 7.2f);
        // Closing the developing list again goes back from 7.2 to 7.1, and the educating list
        // likewise from 10.7 to 10.6.
        B("DevelopingList").ButtonEvent_OnDevelopingOpenClose();
        Assert.Equal(new List<float> { 7.1f }, Guides());

        PlayTo(25, 10.7f);
        B("EducatingList").ButtonEvent_OnEducatingOpenClose();
        Assert.Equal(new List<float> { 10.6f }, Guides());
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// A step already done when its guide comes moves on: a building that stands before its tap,
    /// and staff hired up to four after the guide went back a step.
    /// </summary>
    [Fact]
    public void Tutorial_AStepDoneBeforeItsGuide_MovesOn()
    {
        // 4.1 is reached by closing the company panel; 121 seconds let the first building finish
        // before its tap, so the tap skips 4.2 and shows guide 5.1.
        PlayTo(26, 4.1f);
        Engine.Run(121);
        Tap(Player.transform.position);
        Assert.Equal(new List<float> { 5.1f }, Guides());

        PlayTo(27, 5.4f);
        // One hire, then two more with the company panel closed; reopening the recruit list shows
        // 5.5 instead of 5.4 because the hiring is already done, and closing it moves on to 6.2 as
        // in Steps.
        Hire();
        B("CompanyClose").ButtonEvent_CloseUI();
        Hire();
        Hire();
        B("TutorialCompany").ButtonEvent_CompanyInformationUI();
        Tab(7);
        B("RecruitOpen").Player_ProfileOpen();
        Assert.Equal(new List<float> { 5.5f }, Guides());
        B("RecruitClose").Player_ProfileClose();
        Assert.Equal(6.2f, Tutorial.TutorialNumber);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void FirstNamingFoundsTheCompaniesAndARenameOpensItsNotice()
    {
        FoundInTutorial(3);
        // One entry per founded company, nine in all.
        Assert.Equal(9, GroupManager.Instance.CarPersonAnimation.Count);
        HashSet<string> names = new HashSet<string>();
        foreach (PlayerInformation rival in GroupManager.Instance.Competitor)
        {
            Assert.NotEqual("", rival.PlayerName);
            names.Add(rival.MyCompany.CompanyName);
        }
        // A repeated rival company name would leave the set with fewer than 8 entries.
        Assert.Equal(8, names.Count);
        Assert.DoesNotContain("", names);

        // Past the tutorial a rename asks for a video first; cancelling puts the name back.
        DataManager.Instance.isNew = false;
        InputField input = N<InputField>("PlayerNameInput");
        input.text = "Bob";
        B("NameConfirm").Player_ChangeName();
        Assert.True(Alarm.Notice[0].activeSelf);
        B("Notice0Close").CancelAlarm();
        // Cancelling puts the field back to the last accepted name and hides the shared backdrop.
        Assert.Equal("Alice", input.text);
        Assert.False(Alarm.Alarm.activeSelf);

        input.text = "Bob";
        B("NameConfirm").Player_ChangeName();
        B("RenameVideo").Admanager_ChangingUserName();
        Engine.Step();
        Assert.Equal("Bob", Player.PlayerName);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>The companies are founded by the first naming only, even an empty one.</summary>
    [Fact]
    public void EmptyFirstNameThenARealOne_FoundsOnce()
    {
        // The first confirm, with an empty name, already founds the companies; the second only
        // renames, so the count stays at nine.
        FoundInTutorial(15, "");
        N<InputField>("PlayerNameInput").text = "Alice";
        B("NameConfirm").Player_ChangeName();
        Assert.Equal("Alice", Player.PlayerName);
        Assert.Equal(9, GroupManager.Instance.CarPersonAnimation.Count);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PictureAndLogoAreThePlayersAndTheRivalsTakeTheOthers()
    {
        FoundInTutorial(4);
        B("PictureOpen").Player_ProfileOpen();
        B("Picture3").Player_ProfileSelect();
        // Picture3 is index 2 of PlayerImage; choosing it also gives the CEO Profile3's skills and
        // makes the CEO a specialist.
        Assert.Same(UIAnimationManager.Instance.PlayerImage[2], Player.PlayerMainScreenProfile.sprite);
        StaffInformation ceo = Company.CompanyStaff[0];
        Assert.Equal(N<StaffInformation>("Profile3").Skill_Dev, ceo.Skill_Dev);
        Assert.True(ceo.isSpecialist);
        // The celebration: the reward panel, confetti, and a shake that ends at rest.
        Assert.True(N<ButtonEvent>("Picture3").OpenUI.activeSelf);
        Engine.Step();
        // Quaternion defines no equality of its own here, so these assertions compare the four
        // fields exactly: the shake must have moved after one frame and be back at exact identity
        // after three seconds.
        Assert.NotEqual(Quaternion.identity, B("Shake").transform.localRotation);
        Assert.Contains(ObjectPool.Instance.GetComponentsInChildren<CelebrationInformation>(), c => c.gameObject.activeSelf);
        Engine.Run(3);
        Assert.Equal(Quaternion.identity, B("Shake").transform.localRotation);

        B("LogoOpen").ButtonEvent_Open();
        B("Logo2").Company_ProfileSelect();
        Assert.Same(UIAnimationManager.Instance.CompanyLogo[2], Player.CompanyProfileScreenLogo.sprite);
        // Both sets start with the player's choices, so Add returns false, failing the test, if a
        // rival repeats the player's or another rival's picture or logo.
        HashSet<int> pictures = new HashSet<int> { 3 }, logos = new HashSet<int> { 2 };
        foreach (PlayerInformation rival in GroupManager.Instance.Competitor)
        {
            Assert.True(pictures.Add(rival.PlayerProfile));
            Assert.True(logos.Add(rival.CompanyLogo));
            Assert.Same(UIAnimationManager.Instance.CompanyLogo[rival.CompanyLogo], rival.MyCompany.CompanyLogo);
        }

        // Later changes go through their notices and videos.
        DataManager.Instance.isNew = false;
        B("PictureOpen").Player_ProfileOpen();
        B("Picture5").Player_ProfileSelect();
        // Past the tutorial a picture goes through notice 1 and a logo through notice 3; after the
        // videos and a frame the picture is 5 and the CEO's skills follow Profile5.
        Assert.True(Alarm.Notice[1].activeSelf);
        B("PictureVideo").Admanager_ChangingUserProfile();
        B("LogoOpen").ButtonEvent_Open();
        B("Logo5").Company_ProfileSelect();
        Assert.True(Alarm.Notice[3].activeSelf);
        Engine.Step();
        Assert.Equal(5, Player.PlayerProfile);
        Assert.Equal(N<StaffInformation>("Profile5").Skill_Dev, ceo.Skill_Dev);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void StartingRewardAndTheSubsidyOfTheBuildingNotice()
    {
        FoundInTutorial(5);
        Reward();
        Assert.Equal(5000, Player.PlayerCash);

        // Too little cash to build: the notice's subsidy comes at once.
        Upgrade();
        // After the reward the company stands at −1,000 from its first building, far short of an
        // upgrade, so notice 6 opens.
        Assert.True(Alarm.Notice[6].activeSelf);
        B("NeedSubsidy").Company_NeedSubsidy();
        Engine.Run(2);
        Ad_RewardedTrigger trigger = N<Ad_RewardedTrigger>("FreeReview");
        Assert.True(trigger.Subsidy.activeSelf);
        trigger.Request_Subsidy();
        Engine.Run(1);
        Assert.True(N<GameObject>("GetSubsidy").activeSelf);
        float cash = Company.CompanyCash;
        B("SubsidyReward").Company_Subsidy_Reward();
        // The subsidy adds 2,000 to the cash and is also recorded in CompanySubsidy.
        Assert.Equal(cash + 2000, Company.CompanyCash);
        Assert.Equal(2000, Company.CompanySubsidy);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CompanyNameAndItsRenameNotice()
    {
        FoundInTutorial(6);
        Reward();
        InputField input = N<InputField>("CompanyNameInput");
        input.text = "Acme";
        B("CompanyNameConfirm").Company_ChangeName();
        Assert.Equal("Acme", Company.CompanyName);

        DataManager.Instance.isNew = false;
        input.text = "Zenith";
        B("CompanyNameConfirm").Company_ChangeName();
        // Past the tutorial a rename opens notice 2; cancelling restores both the field and the
        // company name to Acme.
        Assert.True(Alarm.Notice[2].activeSelf);
        B("Notice2Close").CancelAlarm();
        Assert.Equal("Acme", input.text);
        Assert.Equal("Acme", Company.CompanyName);

        input.text = "Zenith";
        B("CompanyNameConfirm").Company_ChangeName();
        B("CompanyRenameVideo").Admanager_ChangingCompanyName();
        Engine.Step();
        Assert.Equal("Zenith", Company.CompanyName);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void InvestingShowsBothSharesAndMovesTheCompanysShare()
    {
        FoundInTutorial(7);
        Reward();
        N<InputField>("CompanyNameInput").text = "Acme";
        B("CompanyNameConfirm").Company_ChangeName();
        Slider slider = N<Slider>("InvestSlider");
        Button confirm = N<ButtonEvent>("Invest").GetComponent<Button>();
        TranslateManager t = TranslateManager.Instance;

        B("InvestOpen").Player_ProfileOpen();
        Assert.Equal(0, slider.value);
        Assert.False(confirm.interactable);
        // In the tutorial the confirm waits for at least 4,000.
        slider.value = 0.4f;
        B("InvestSlide").Player_InvestNumberChange();
        // With 5,000 from the reward, 0.4 gives 2,000 to Acme and leaves 3,000 to Alice, written
        // with thousands separators.
        Assert.Equal("Acme : 2,000 fab", t.Invest_CompanyAssetNumber.text);
        Assert.Equal("Alice : 3,000 fab", t.Invest_UserAssetNumber.text);
        Assert.False(confirm.interactable);
        // 0.8 gives 4,000, exactly the tutorial's minimum, which turns the confirm on.
        slider.value = 0.8f;
        B("InvestSlide").Player_InvestNumberChange();
        Assert.True(confirm.interactable);

        float cash = Company.CompanyCash;
        B("Invest").Player_InvestToCompany();
        // 4,000 goes to both cash and capital and leaves the player 1,000; the precision 2
        // compares to two decimal places.
        Assert.Equal(cash + 4000, Company.CompanyCash, 2);
        Assert.Equal(4000, Company.CompanyCapital, 2);
        Assert.Equal(1000, Player.PlayerCash, 2);

        // Past the tutorial any share may be invested.
        DataManager.Instance.isNew = false;
        B("InvestOpen").Player_ProfileOpen();
        // Half of the remaining 1,000 is 500, below the tutorial's minimum but allowed now,
        // leaving the player 500.
        slider.value = 0.5f;
        B("InvestSlide").Player_InvestNumberChange();
        Assert.True(confirm.interactable);
        B("Invest").Player_InvestToCompany();
        Assert.Equal(500, Player.PlayerCash, 2);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BuildingTakesItsTimeAndPriceAndATapShowsIt()
    {
        FoundInTutorial(8);
        Reward();
        TouchPanel touch = TouchPanel.Instance;
        // The reward alone starts the first building; with nothing invested its 1,000 leaves the
        // company at −1,000.
        Assert.True(Company.isOnConstruction);
        Assert.Equal(-1000, Company.CompanyCash);
        Tap(Player.transform.position);
        Engine.Run(1);
        Assert.True(touch.Construct.activeSelf);
        // After 1.5 seconds the hours : minutes : seconds text begins 00 : 01 : 5, just under two
        // minutes left, which the 120 seconds below use up.
        Assert.StartsWith("00 : 01 : 5", touch.RemainingConstruction.text);

        Engine.Run(120);
        Assert.Equal(1, Company.BuildingNumber);
        Assert.False(Company.isOnConstruction);
        Assert.True(Company.Building[1].activeSelf);
        Tap(Player.transform.position);
        // At level 1 a tap on the player's company shows the upgrade panel instead of the
        // countdown.
        Assert.True(touch.Upgarde.activeSelf);
        Assert.Equal("Building lvl 1", touch.Buildinglvl.text);

        // The upgrade, from the asset tab: 10,000 for level 2, five minutes.
        BuyFab3AndInvest();
        Upgrade();
        // −11,000 counts the first building's 1,000 and level 2's 10,000.
        Assert.Equal(-11000, Company.CompanyBuildingUpCost);
        Engine.Run(0.5f);
        Assert.True(touch.Construct.activeSelf);
        // Five minutes, plus a second of margin, complete level 2.
        Engine.Run(301);
        Assert.Equal(2, Company.BuildingNumber);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>An upgrade needs more cash than its price and shows the player's building; a rival's shows its information.</summary>
    [Fact]
    public void Building_UpgradeNeedsMoreCashThanItsPrice()
    {
        FoundInTutorial(81);
        Engine.Run(121);
        // Exactly 10,000 is refused with notice 6 while 10,001 starts the upgrade, so cash must
        // exceed the price, not just reach it.
        Company.CompanyCash = 10000;
        Upgrade();
        Assert.True(Alarm.Notice[6].activeSelf);
        Assert.False(Company.isOnConstruction);

        Company.CompanyCash = 10001;
        Upgrade();
        Engine.Run(1);
        // The touch panel then shows the player's own company with its countdown.
        Assert.Same(Company, TouchPanel.Instance.Company);
        Assert.True(TouchPanel.Instance.Construct.activeSelf);

        B("BuildingClose").ButtonEvent_Close();
        // A tap on a rival shows only its information panel, with its name, never the build
        // panels.
        Tap(GroupManager.Instance.Competitor[0].transform.position);
        Assert.True(TouchPanel.Instance.Information.activeSelf);
        Assert.False(TouchPanel.Instance.Construct.activeSelf || TouchPanel.Instance.Upgarde.activeSelf);
        Assert.Equal(GroupManager.Instance.Competitor[0].MyCompany.CompanyName, TouchPanel.Instance.CompanyName.text);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>At the highest level nothing more is built, for the player or a rival, and the books and panels go on.</summary>
    [Fact]
    public void Building_TheHighestLevelBuildsNoFurther()
    {
        FoundInTutorial(82);
        Engine.Run(121);
        CompanyInformation rival = GroupManager.Instance.Competitor[0].MyCompany;
        // Both companies are put at the last index of Building_Price with 10^12 cash: two seconds
        // later the rival has not started building, and the player's Upgrade leaves the level
        // unchanged.
        int top = Company.Building_Price.Count - 1;
        Company.BuildingNumber = rival.BuildingNumber = top;
        Company.CompanyCash = rival.CompanyCash = 1e12f;
        Engine.Run(2);
        Assert.False(rival.isOnConstruction);
        Upgrade();
        Assert.False(Company.isOnConstruction);
        Assert.Equal(top, Company.BuildingNumber);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EachSecondTheBooksMoveAndCashBelowZeroWarns()
    {
        FoundInTutorial(9);
        Reward();
        // Nothing invested: the building's 1,000 leaves the cash below zero once it stands.
        Engine.Run(122);
        Assert.True(Company.isBankrupt);
        Assert.True(Alarm.Notice[11].activeSelf);
        Image warning = Menu.Warning;
        Text countdown = Menu.WarningTime;
        Assert.True(countdown.gameObject.activeSelf);
        Color red = warning.color;
        Engine.Run(0.5f);
        // Assert.NotEqual uses Color.Equals, an exact comparison of the four channels, so any
        // change of the warning colour within half a second passes.
        Assert.NotEqual(red, warning.color);
        // The countdown shows BankruptinSec with two digits, 7 as 07.
        Assert.Equal(string.Format("{0:00}", Company.BankruptinSec), countdown.text);

        BuyFab3AndInvest();
        Engine.Run(1);
        Assert.False(Company.isBankrupt);
        Assert.False(countdown.gameObject.activeSelf);
        // After the investment the warning returns to its resting colour; comparing as Color32
        // rounds each channel to a byte, so float noise does not matter.
        Assert.Equal(new Color32(17, 34, 45, 255), (Color32)warning.color);

        // At level 2: upkeep 5,000 a day and a building worth more than 1,000 that wears.
        Upgrade();
        Engine.Run(301);
        Assert.Equal(2, Company.BuildingNumber);
        float cash = Company.CompanyCash, upkeep = Company.CompanyMaintenanceCost, worth = Company.Current_Building_Price;
        Engine.Run(10);
        // Upkeep grows by 5,000/86,400, about 0.0579, per tick, so the drop in
        // CompanyMaintenanceCost over ten seconds divided by that counts ten ticks, one a second.
        double ticks = Math.Round((upkeep - Company.CompanyMaintenanceCost) / (5000f / 86400));
        Assert.Equal(10, ticks);
        // Cash falls by exactly that drop, within 0.1.
        Assert.Equal(cash - upkeep + Company.CompanyMaintenanceCost, Company.CompanyCash, 0.1);
        // The building loses 1/86,400 of its worth each tick: after ten, worth × (1 −
        // 1/86,400)^10, about 0.99988 of it.
        Assert.Equal(worth * Math.Pow(1 - 1.0 / 86400, ticks), Company.Current_Building_Price, 0.1);
        // No download yet: no profit, and a value of 0.
        Assert.Equal(0, Company.CompanyProfit);
        Tab(2);
        Assert.Equal("0 fab", TranslateManager.Instance.Top_CorporateValueNumber.text);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// A countdown that runs out restarts the company: fresh capital, 10,000 of the owner's cash
    /// when there is that much, else 5,000 granted; the first building again; specialists stay.
    /// </summary>
    [Theory]
    [InlineData(0f, 5000f, 0f)]
    [InlineData(20000f, 10000f, 10000f)]
    public void Bankruptcy_CountdownRunsOutAndTheCompanyRestarts(float ownCash, float capital, float ownCashLeft)
    {
        FoundInTutorial(92);
        B("PictureOpen").Player_ProfileOpen();
        B("Picture3").Player_ProfileSelect();
        Engine.Run(122);
        Hire();
        Assert.True(Company.isBankrupt);
        Player.PlayerCash = ownCash;

        // Within 100 seconds the countdown runs out. With 0 of the owner's cash, 5,000 is granted
        // and cash is 5,000 − 1,000 for the first building = 4,000; with 20,000, 10,000 is taken,
        // leaving the owner 10,000 and the company 9,000.
        Engine.Run(100);
        Assert.False(Company.isBankrupt);
        Assert.False(Menu.WarningTime.gameObject.activeSelf);
        Assert.Equal(capital, Company.CompanyCapital);
        Assert.Equal(capital - 1000, Company.CompanyCash);
        Assert.Equal(ownCashLeft, Player.PlayerCash);
        Assert.Equal(0, Company.BuildingNumber);
        // Only the specialist CEO remains on the staff after the restart.
        Assert.Single(Company.CompanyStaff);
        Assert.True(Company.CompanyStaff[0].isSpecialist);
        // The first building again takes about two minutes.
        Engine.Run(121);
        Assert.Equal(1, Company.BuildingNumber);
        Assert.False(Company.isBankrupt);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>A countdown that runs out during an upgrade ends it: the first building is paid for and takes its time again.</summary>
    [Fact]
    public void Bankruptcy_DuringAnUpgrade_TheFirstBuildingIsPaidAndBuiltAgain()
    {
        FoundInTutorial(93);
        B("PictureOpen").Player_ProfileOpen();
        B("Picture3").Player_ProfileSelect();
        Engine.Run(122);
        Hire();
        // 10,001 is just enough to start the upgrade.
        Company.CompanyCash = 10001;
        Upgrade();
        Assert.True(Company.isOnConstruction);

        // Steps one frame at a time until the restart grants capital, capped at 15,000 steps; the
        // 4,000 then is consistent with 5,000 granted less the first building's 1,000.
        for (int frame = 0; frame < 250 * 60 && Company.CompanyCapital == 0; frame++) Engine.Step();
        Assert.Equal(0, Company.BuildingNumber);
        Assert.True(Company.isOnConstruction);
        Assert.Equal(4000, Company.CompanyCash, 0);
        // Two seconds later it is still level 0, so the first building takes its full time again.
        Engine.Run(2);
        Assert.Equal(0, Company.BuildingNumber);
        Engine.Run(120);
        Assert.Equal(1, Company.BuildingNumber);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RivalsBuildDevelopAdvertiseListAndBuy()
    {
        FoundInTutorial(10);
        // After 125 seconds each rival's first building stands and its first game is in
        // development.
        Engine.Run(125);
        foreach (PlayerInformation rival in GroupManager.Instance.Competitor)
        {
            Assert.Equal(1, rival.MyCompany.BuildingNumber);
            Assert.Single(rival.MyCompany.CompanyGame);
            Assert.True(rival.MyCompany.CompanyGame[0].isOnDevelopement);
        }

        // Until a rival has bought another: a game at a time, each advertised once released.
        bool built = false, listed = false, bought = false;
        // Up to 120 one-minute runs, stopping as soon as any rival has a negative CompanyMACost,
        // which the test takes as having bought another.
        for (int minute = 0; minute < 120 && !bought; minute++)
        {
            Engine.Run(60);
            foreach (PlayerInformation rival in GroupManager.Instance.Competitor)
            {
                CompanyInformation company = rival.MyCompany;
                built |= company.BuildingNumber == 2;
                listed |= MarketManager.Instance.MALocalMarket.Contains(company);
                bought |= company.CompanyMACost < 0;
                // Buyers are left out of the two checks below.
                if (company.CompanyMACost < 0) continue;
                // Every other rival develops at most one game at a time, and each of its games is
                // either in development or has a positive TotalCost.
                Assert.True(company.CompanyGame.FindAll(g => g.isOnDevelopement).Count <= 1);
                foreach (GameInformation game in company.CompanyGame)
                {
                    Assert.True(game.isOnDevelopement || game.TotalCost > 0);
                }
            }
        }
        Assert.True(built);
        Assert.True(listed);
        Assert.True(bought);
        // The bought company's games went to its buyer, none to the player.
        Assert.Empty(Company.CompanyGame);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>A tick alone in its frame: profit is revenue plus ad cost; value, users times profit per download.</summary>
    [Fact]
    public void Economy_ATickTakesProfitAndValueFromTheBooks()
    {
        FoundInTutorial(93);
        Engine.Run(900);
        // Requiring downloads keeps the value formula below from dividing by zero.
        CompanyInformation rival = GroupManager.Instance.Competitor.Find(r => r.MyCompany.CompanyTotalDownload > 0).MyCompany;
        Func<string> books = () => $"{rival.CompanyRevenue} {rival.CompanyAdCost} {rival.CompanyTotalDownload} {rival.TheNumber_ActiveUser}";
        float upkeep;
        string before;
        // Steps until a frame where CompanyMaintenanceCost moved, so a tick ran, while revenue, ad
        // cost, downloads and active users did not, so the books read afterwards are the ones that
        // tick used.
        do
        {
            upkeep = rival.CompanyMaintenanceCost;
            before = books();
            Engine.Step();
        } while (upkeep == rival.CompanyMaintenanceCost || before != books());
        Assert.Equal(rival.CompanyRevenue + rival.CompanyAdCost, rival.CompanyProfit);
        // Value is 0 for a loss, else active users × profit per download: 200 users, 1,000 profit
        // and 400 downloads give 500.
        float value = rival.CompanyProfit < 0 ? 0 : rival.TheNumber_ActiveUser * (rival.CompanyProfit / rival.CompanyTotalDownload);
        Assert.Equal(value, rival.CompanyValue);
        // The selling number adds the cash and the building's worth to that value, compared to one
        // decimal place.
        Assert.Equal(rival.CompanyCash + rival.Current_Building_Price + value, rival.CompanySellingNumber, 1);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void NoticesShareTheirBackdropAndHelpPagesTheirs()
    {
        // 6.3 is reached at Tab(6), before the project name; launching then, and the upgrade the
        // company cannot pay for, open notices 13 and 6 together.
        PlayTo(23, 6.3f);
        B("Launch").Game_Launch();
        Upgrade();
        Assert.True(Alarm.Notice[13].activeSelf);
        Assert.True(Alarm.Notice[6].activeSelf);
        B("Notice13Close").CancelAlarm();
        Assert.False(Alarm.Notice[13].activeSelf);
        // The shared backdrop stays while notice 6 is open and goes only when the last notice
        // closes.
        Assert.True(Alarm.Alarm.activeSelf);
        B("Notice6Close").CancelAlarm();
        Assert.False(Alarm.Alarm.activeSelf);

        Tab(1);
        B("Help0").CheckHelp();
        Tab(7);
        B("Help6").CheckHelp();
        Assert.True(Alarm.Guide[0].activeSelf);
        Assert.True(Alarm.Guide[6].activeSelf);
        B("HelpClose6").CancelHelp();
        // Help pages share Alarm.Help the same way: it hides only after both guides are closed.
        Assert.True(Alarm.Help.activeSelf);
        B("HelpClose0").CancelHelp();
        Assert.False(Alarm.Help.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }
}
