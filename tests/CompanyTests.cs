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
}
