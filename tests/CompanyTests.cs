using System;
using System.Collections.Generic;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Issue 9, the company played through: the tutorial (job 2), names, picture and logo, reward
/// and subsidy (3 to 6), investing (7), the building (8), the economy (9), the rivals (10), and
/// notices and help (23).
/// </summary>
public class CompanyTests
{
    static T N<T>(string name) { return (T)Scene.Names[name]; }
    static ButtonEvent B(string name) { return N<ButtonEvent>(name); }
    static PlayerInformation Player { get { return N<PlayerInformation>("Player"); } }
    static CompanyInformation Company { get { return Player.MyCompany; } }
    static TutorialManager Tutorial { get { return TutorialManager.Instance; } }
    static AlarmManager Alarm { get { return AlarmManager.Instance; } }

    /// <summary>A new player greets, opens the company and gives a name: the nine companies are founded.</summary>
    static void Found(int seed)
    {
        Scene.Build(seed);
        Engine.Step();
        B("GreetingNext").Player_TutorialGreeting_Next();
        B("Company").ButtonEvent_CompanyInformationUI();
        N<InputField>("PlayerNameInput").text = "Alice";
        B("NameConfirm").Player_ChangeName();
    }

    /// <summary>A finger down and up on the map at that point, then the panel's frames.</summary>
    static void Tap(Vector3 at)
    {
        PointerEventData finger = new PointerEventData(EventSystem.current);
        finger.position = at;
        TouchPanel.Instance.OnPointerDown(finger);
        TouchPanel.Instance.OnPointerUp(finger);
        Engine.Run(0.5f);
    }

    /// <summary>The first row of a list's button (a pooled row holds its button on a child).</summary>
    static ButtonEvent Row(Component row) { return row.GetComponentInChildren<ButtonEvent>(true); }

    /// <summary>The numbers of the tutorial guides shown.</summary>
    static List<float> Guides()
    {
        List<float> shown = new List<float>();
        foreach (TutorialGuideInformation guide in Tutorial.GuideImage)
        {
            if (guide.gameObject.activeInHierarchy) shown.Add(guide.CurrentTutorialGuideNumber);
        }
        return shown;
    }

    static void Hire(int count)
    {
        for (int i = 0; i < count; i++) Row(MenuManager.Instance.StaffRecruitViewportManager.UIObject[0]).Staff_Hiring();
    }

    static void TeamMember(string slot)
    {
        B("PageRight").Game_DevelopementMove();
        B("Add" + slot).Game_TeamOpen();
        Row(MenuManager.Instance.ProjectViewportManager.UIObject[0]).Game_TeamSelect();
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
        (5.2f, () => B("Company").ButtonEvent_CompanyInformationUI()),
        (5.3f, () => B("Tab7").ButtonEvent_CompanyInformationUI_Inside()),
        (5.4f, () => B("RecruitOpen").Player_ProfileOpen()),
        (5.5f, () => Hire(3)),
        (6.2f, () => B("RecruitClose").Player_ProfileClose()),
        (6.3f, () => B("Tab6").ButtonEvent_CompanyInformationUI_Inside()),
        (6.4f, () => { N<InputField>("ProjectNameInput").text = "Star Quest"; B("ProjectNameConfirm").Game_ChangeName(); }),
        (6.3f, () => B("PageRight").Game_DevelopementMove()),
        (6.4f, () => { B("GenreOpen").ButtonEvent_Open(); B("GenrePuzzle").Game_ChangeGenre(); }),
        (6.4f, () => TeamMember("Dev1")),
        (6.4f, () => TeamMember("Designer1")),
        (6.4f, () => TeamMember("PM1")),
        (6.5f, () => TeamMember("Marketer1")),
        (7.1f, () => B("Launch").Game_Launch()),
        (7.2f, () => B("DevelopingList").ButtonEvent_OnDevelopingOpenClose()),
        (8.1f, () => { Row(MenuManager.Instance.OnDevelopingManager.GameDeveloping[0]).Admanager_Game_Complete(); Engine.Run(2); }),
        (8.2f, () => B("Company").ButtonEvent_CompanyInformationUI()),
        (8.3f, () => B("Tab8").ButtonEvent_CompanyInformationUI_Inside()),
        (8.4f, () =>
        {
            Row(MenuManager.Instance.GameViewportManager.MyGame[0]).ButtonEvent_OpenAdCampaign();
            N<Slider>("AdBudgetSlider").value = 0.5f;
            B("AdBudgetSlide").ButtonEvent_SetBudget();
            B("AdBudgetAdd").ButtonEvent_AddBudget();
        }),
        (9.1f, () => { B("CompanyClose").ButtonEvent_CloseUI(); Engine.Run(2); }),
        (9.2f, () => { N<Ad_RewardedTrigger>("Ad_RewardedTrigger").Request_FreeReview(); Engine.Run(1); }),
        (10.1f, () => B("ReviewGuideClose").Player_ProfileClose()),
        (10.2f, () => B("Company").ButtonEvent_CompanyInformationUI()),
        (10.3f, () => B("Tab7").ButtonEvent_CompanyInformationUI_Inside()),
        (10.4f, () => Row(UIAnimationManager.Instance.StaffViewportManager.UIObject[1]).Staff_EducationOpen()),
        (10.5f, () => B("TrainDev").Staff_EducationStart(1)),
        (10.6f, () => B("CompanyClose").ButtonEvent_CloseUI()),
        (10.7f, () => B("EducatingList").ButtonEvent_OnEducatingOpenClose()),
        (11.1f, () => { Row(MenuManager.Instance.OnEducatingManager.MyStaff[0]).Admanager_Staff_Complete(); Engine.Run(2); }),
    };

    /// <summary>Plays the tutorial from the start up to that step.</summary>
    static void PlayTo(int seed, float step)
    {
        Found(seed);
        for (int i = 0; Tutorial.TutorialNumber != step; i++) Steps[i].Press();
    }

    [Fact]
    public void Job2_TutorialPlaysThroughEachStepShowingOnlyItsGuide()
    {
        Found(2);
        Assert.Equal(new List<float> { 1.3f }, Guides());
        foreach ((float step, Action press) in Steps)
        {
            press();
            Assert.Equal(step, Tutorial.TutorialNumber);
            Assert.Equal(step == 2.0f ? new List<float>() : new List<float> { step }, Guides());
        }
        Assert.True(Tutorial.FinalGuide.activeSelf);
        B("FinalGuideClose").Player_ProfileClose();

        Assert.False(DataManager.Instance.isNew);
        Assert.True(N<GameObject>("BottomPanel").activeSelf);
        Assert.False(Tutorial.TutorialIntroduction.activeSelf);
        Assert.True(N<GameObject>("CelebrationPanel").activeSelf);
        Assert.Empty(Guides());
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>Undoing a step's press takes the tutorial back a step, and only that step's guide shows.</summary>
    [Fact]
    public void Tutorial_UndoingAPressGoesBackToItsStep()
    {
        PlayTo(21, 3.3f);
        N<Slider>("InvestSlider").value = 0.1f;
        B("InvestSlide").Player_InvestNumberChange();
        Assert.False(B("Invest").GetComponent<Button>().interactable);
        Assert.Equal(new List<float> { 3.2f }, Guides());

        PlayTo(22, 5.4f);
        B("RecruitClose").Player_ProfileClose();
        Assert.Equal(new List<float> { 5.3f }, Guides());
        B("RecruitOpen").Player_ProfileOpen();
        Assert.Equal(new List<float> { 5.4f }, Guides());

        PlayTo(23, 6.5f);
        B("RemoveDev1").Game_TeamExclude();
        Assert.Equal(new List<float> { 6.3f }, Guides());

        PlayTo(24, 7.2f);
        B("DevelopingList").ButtonEvent_OnDevelopingOpenClose();
        Assert.Equal(new List<float> { 7.1f }, Guides());

        PlayTo(25, 10.7f);
        B("EducatingList").ButtonEvent_OnEducatingOpenClose();
        Assert.Equal(new List<float> { 10.6f }, Guides());
        Assert.Equal(10.6f, Tutorial.TutorialNumber);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Job3_FirstNamingFoundsTheCompaniesAndARenameOpensItsNotice()
    {
        Found(3);
        Assert.Equal("Alice", Player.PlayerName);
        Assert.Equal(9, GroupManager.Instance.CarPersonAnimation.Count);
        HashSet<string> names = new HashSet<string>();
        foreach (PlayerInformation rival in GroupManager.Instance.Competitor)
        {
            Assert.Same(rival, rival.MyCompany.Owner);
            Assert.NotEqual("", rival.PlayerName);
            Assert.NotEqual("", rival.MyCompany.CompanyName);
            names.Add(rival.MyCompany.CompanyName);
        }
        Assert.Equal(8, names.Count);

        // Past the tutorial a rename asks for a video first; cancelling puts the name back.
        DataManager.Instance.isNew = false;
        InputField input = N<InputField>("PlayerNameInput");
        input.text = "Bob";
        B("NameConfirm").Player_ChangeName();
        Assert.True(Alarm.Notice[0].activeSelf);
        Assert.Equal("Alice", Player.PlayerName);
        B("Notice0Close").CancelAlarm();
        Assert.Equal("Alice", input.text);
        Assert.False(Alarm.Alarm.activeSelf);

        input.text = "Bob";
        B("NameConfirm").Player_ChangeName();
        B("RenameVideo").Admanager_ChangingUserName();
        Engine.Step();
        Assert.Equal("Bob", Player.PlayerName);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Job4_PictureAndLogoAreThePlayersAndTheRivalsTakeTheOthers()
    {
        Found(4);
        B("PictureOpen").Player_ProfileOpen();
        B("Picture3").Player_ProfileSelect();
        Assert.Same(UIAnimationManager.Instance.PlayerImage[2], Player.PlayerMainScreenProfile.sprite);
        StaffInformation ceo = Company.CompanyStaff[0];
        Assert.Equal(N<StaffInformation>("Profile3").Skill_Dev, ceo.Skill_Dev);
        Assert.True(ceo.isSpecialist);
        // The celebration: the reward panel, confetti, and a shake that ends at rest.
        Assert.True(B("Picture3").OpenUI.activeSelf);
        Engine.Step();
        Assert.NotEqual(Quaternion.identity, B("Shake").transform.localRotation);
        Assert.Contains(ObjectPool.Instance.GetComponentsInChildren<CelebrationInformation>(), c => c.gameObject.activeSelf);
        Engine.Run(3);
        Assert.Equal(Quaternion.identity, B("Shake").transform.localRotation);

        B("LogoOpen").ButtonEvent_Open();
        B("Logo2").Company_ProfileSelect();
        Assert.Same(UIAnimationManager.Instance.CompanyLogo[2], Company.CompanyLogo);
        Assert.Same(UIAnimationManager.Instance.CompanyLogo[2], Player.CompanyProfileScreenLogo.sprite);
        HashSet<int> pictures = new HashSet<int> { 3 }, logos = new HashSet<int> { 2 };
        foreach (PlayerInformation rival in GroupManager.Instance.Competitor)
        {
            Assert.True(pictures.Add(rival.PlayerProfile));
            Assert.True(logos.Add(rival.CompanyLogo));
            Assert.Same(UIAnimationManager.Instance.CompanyLogo[rival.CompanyLogo], rival.MyCompany.CompanyLogo);
        }

        // Later changes go through their notices and videos.
        DataManager.Instance.isNew = false;
        B("Picture5").Player_ProfileSelect();
        Assert.True(Alarm.Notice[1].activeSelf);
        B("PictureVideo").Admanager_ChangingUserProfile();
        B("Logo5").Company_ProfileSelect();
        Assert.True(Alarm.Notice[3].activeSelf);
        B("LogoVideo").Admanager_ChangingCompanyLogo();
        Engine.Step();
        Assert.Equal(5, Player.PlayerProfile);
        Assert.Same(ceo, Company.CompanyStaff[0]);
        Assert.Equal(N<StaffInformation>("Profile5").Skill_Dev, ceo.Skill_Dev);
        Assert.Same(UIAnimationManager.Instance.CompanyLogo[5], Company.CompanyLogo);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Job5_StartingRewardAndTheSubsidyOfTheBuildingNotice()
    {
        Found(5);
        B("RewardNext").Player_RewardNext();
        B("Reward").Player_ProfileSelect_Reward();
        Assert.Equal(5000, Player.PlayerCash);

        // Too little cash for the next building: the notice offers a subsidy, which comes at once.
        B("ConstructOpen").Company_ConstructOpen();
        B("Upgrade").Company_Construct();
        Assert.True(Alarm.Notice[6].activeSelf);
        B("NeedSubsidy").Company_NeedSubsidy();
        Assert.False(Alarm.Alarm.activeSelf);
        Engine.Run(2);
        Ad_RewardedTrigger trigger = N<Ad_RewardedTrigger>("Ad_RewardedTrigger");
        Assert.True(trigger.Subsidy.activeSelf);
        trigger.Request_Subsidy();
        Engine.Run(1);
        Assert.True(N<GameObject>("GetSubsidy").activeSelf);
        float cash = Company.CompanyCash;
        B("SubsidyReward").Company_Subsidy_Reward();
        Assert.Equal(cash + 2000, Company.CompanyCash);
        Assert.Equal(2000, Company.CompanySubsidy);
        Assert.False(N<GameObject>("GetSubsidy").activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Job6_CompanyNameAndItsRenameNotice()
    {
        Found(6);
        InputField input = N<InputField>("CompanyNameInput");
        input.text = "Acme";
        B("CompanyNameConfirm").Company_ChangeName();
        Assert.Equal("Acme", Company.CompanyName);

        DataManager.Instance.isNew = false;
        input.text = "Zenith";
        B("CompanyNameConfirm").Company_ChangeName();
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
    public void Job7_InvestingShowsBothSharesAndMovesTheCompanysShare()
    {
        Found(7);
        B("Reward").Player_ProfileSelect_Reward();
        N<InputField>("CompanyNameInput").text = "Acme";
        B("CompanyNameConfirm").Company_ChangeName();
        Slider slider = N<Slider>("InvestSlider");
        Button confirm = B("Invest").GetComponent<Button>();
        TranslateManager texts = TranslateManager.Instance;

        B("InvestOpen").Player_ProfileOpen();
        Assert.Equal(0, slider.value);
        Assert.False(confirm.interactable);
        // In the tutorial the confirm waits for at least 4,000.
        slider.value = 0.4f;
        B("InvestSlide").Player_InvestNumberChange();
        Assert.Equal("Acme : 2,000 fab", texts.Invest_CompanyAssetNumber.text);
        Assert.Equal("Alice : 3,000 fab", texts.Invest_UserAssetNumber.text);
        Assert.False(confirm.interactable);
        slider.value = 0.8f;
        B("InvestSlide").Player_InvestNumberChange();
        Assert.Equal("Acme : 4,000 fab", texts.Invest_CompanyAssetNumber.text);
        Assert.Equal("Alice : 1,000 fab", texts.Invest_UserAssetNumber.text);
        Assert.True(confirm.interactable);

        float cash = Company.CompanyCash;
        B("Invest").Player_InvestToCompany();
        Assert.Equal(cash + 4000, Company.CompanyCash, 2);
        Assert.Equal(4000, Company.CompanyCapital, 2);
        Assert.Equal(1000, Player.PlayerCash, 2);

        // Past the tutorial any share may be invested.
        DataManager.Instance.isNew = false;
        B("InvestOpen").Player_ProfileOpen();
        slider.value = 0.5f;
        B("InvestSlide").Player_InvestNumberChange();
        Assert.True(confirm.interactable);
        B("Invest").Player_InvestToCompany();
        Assert.Equal(500, Player.PlayerCash, 2);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Job8_BuildingTakesItsTimeAndPriceAndATapShowsIt()
    {
        Found(8);
        TouchPanel touch = TouchPanel.Instance;
        Assert.True(Company.isOnConstruction);
        Assert.Equal(-1000, Company.CompanyCash);
        Assert.Equal(-1000, Company.CompanyBuildingUpCost);
        Tap(Player.transform.position);
        Engine.Run(1);
        Assert.True(N<GameObject>("BuildingPanel").activeSelf);
        Assert.True(touch.Construct.activeSelf);
        Assert.StartsWith("00 : 01 : 5", touch.RemainingConstruction.text);

        Engine.Run(120);
        Assert.Equal(1, Company.BuildingNumber);
        Assert.False(Company.isOnConstruction);
        Assert.True(Company.Building[1].activeSelf);
        Assert.False(Company.Building[0].activeSelf);
        Tap(Player.transform.position);
        Assert.True(touch.Upgarde.activeSelf);
        Assert.Equal("Building lvl 1", touch.Buildinglvl.text);

        // The upgrade, from the asset tab: 10,000 for level 2, five minutes.
        for (int i = 0; i < 3; i++) B("Reward").Player_ProfileSelect_Reward();
        N<Slider>("InvestSlider").value = 1;
        B("Invest").Player_InvestToCompany();
        B("Tab3").ButtonEvent_CompanyInformationUI_Inside();
        B("ConstructOpen").Company_ConstructOpen();
        B("Upgrade").Company_Construct();
        Assert.Equal(-11000, Company.CompanyBuildingUpCost);
        Engine.Run(0.5f);
        Assert.True(touch.Construct.activeSelf);
        Engine.Run(301);
        Assert.Equal(2, Company.BuildingNumber);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// The upgrade needs strictly more cash than the next level's price; pressed from the asset
    /// tab it shows the player's own building; a rival's building shows only its information.
    /// </summary>
    [Fact]
    public void Building_UpgradeNeedsMoreCashThanItsPrice()
    {
        Found(81);
        Engine.Run(121);
        Company.CompanyCash = 10000;
        B("ConstructOpen").Company_ConstructOpen();
        B("Upgrade").Company_Construct();
        Assert.True(Alarm.Notice[6].activeSelf);
        Assert.Equal(1, Company.BuildingNumber);
        Assert.False(Company.isOnConstruction);

        Company.CompanyCash = 10001;
        B("Upgrade").Company_Construct();
        Assert.True(Company.isOnConstruction);
        Engine.Run(1);
        Assert.Same(Company, TouchPanel.Instance.Company);
        Assert.True(TouchPanel.Instance.Construct.activeSelf);

        B("BuildingClose").ButtonEvent_Close();
        Tap(GroupManager.Instance.Competitor[0].transform.position);
        Assert.True(TouchPanel.Instance.Information.activeSelf);
        Assert.False(TouchPanel.Instance.Construct.activeSelf);
        Assert.False(TouchPanel.Instance.Upgarde.activeSelf);
        Assert.Equal(GroupManager.Instance.Competitor[0].MyCompany.CompanyName, TouchPanel.Instance.CompanyName.text);
        Assert.Empty(Engine.Exceptions);
    }
}
