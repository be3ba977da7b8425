/*
 * Handles the button, slider and input-field events of the game's screens: naming the player and
 * company, picking portraits and logos, investing cash, building, hiring, firing and training
 * staff, assembling and launching games, buying companies, funding ad campaigns, and settings.
 * Handlers read and change state held by singleton managers, then refresh text through
 * TranslateManager. GroupManager holds the player and company, AdManager the pending ad rewards,
 * and TutorialManager the tutorial progress. While DataManager.Instance.isNew is true, many
 * handlers move TutorialManager.TutorialNumber from one exact step value to the next and reopen
 * the guide, so the tutorial only advances when buttons are pressed in the expected order. Paid
 * shortcuts either set AdManager flags and start a rewarded video, or apply at once for no-ad
 * users, and a coroutine at the end shakes this object's transform for celebrations.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Public fields double as parameters between instances. Some handlers write ProfileInformation,
/// PlayerProfileNumber, GameOnDevelopement or Estimating into another ButtonEvent so that its own
/// handler acts on them later. That instance can be a confirm button, the shared fire dialog in
/// MenuManager.WhichStaff, a pooled staff row, or the slot button kept in
/// MenuManager.CurrentAddStaff.
/// </summary>
public class ButtonEvent : MonoBehaviour
{
    // Tutorial UI
    [Header("Tutorial UI")]
    public bool isGreetingFinished;
    /// <summary>
    /// Button whose interactable state gates a confirm action such as investing or adding an ad
    /// budget. Player_ProfileSelect and Company_ProfileSelect also write the chosen portrait or
    /// logo into the ButtonEvent on this button before the confirmation alarm opens.
    /// </summary>
    public Button ButtonInteracitve;
    /// <summary>
    /// Second button whose ButtonEvent receives the player's current portrait number in
    /// Player_ProfileSelect.
    /// </summary>
    public Button ButtonInteracitve2;
    /// <summary>
    /// Guide objects that Game_DevelopementMove shows on pages 1 to 5 while that page's draft slot
    /// is still empty. ButtonEvent_GameNumberAnimation shows the first three together, and the two
    /// reward handlers show TutorialGuide1.
    /// </summary>
    public GameObject TutorialGuide1;
    public GameObject TutorialGuide2;
    public GameObject TutorialGuide3;
    public GameObject TutorialGuide4;
    public GameObject TutorialGuide5;

    // Player UI
    [Header("Player UI")]
    public InputField PlayerName;
    /// <summary>
    /// Its value multiplies a cash amount directly, so it acts as the fraction moved: with 10,000
    /// cash, a value of 0.4 moves 4,000.
    /// </summary>
    public Slider ChangeAssetSlider;
    /// <summary>
    /// Other ButtonEvents whose Player_ProfileSkill runs when Player_ProfileOpen opens the panel;
    /// each one refreshes the four skill texts from its own ProfileInformation.
    /// </summary>
    public List<ButtonEvent> ProfileSkill = new List<ButtonEvent>();
    /// <summary>
    /// Panel shown when an action moves on to its next screen, as opposed to Close, which most
    /// handlers hide when they finish.
    /// </summary>
    public GameObject OpenUI;
    /// <summary>
    /// Portrait or logo index carried from a selection button to the confirm button, and from there
    /// to Check_PlayerImage, Check_CompanyLogo or the pending fields in AdManager.
    /// </summary>
    public int PlayerProfileNumber;
    /// <summary>
    /// Staff record this button acts on: the portrait choice, the candidate to hire, or the
    /// employee to fire or train.
    /// </summary>
    public StaffInformation ProfileInformation;
    public Text Skill_Dev;
    public Text Skill_Design;
    public Text Skill_ProductManagement;
    public Text Skill_Marekting;

    // Company UI
    [Header("Company UI")]
    public int CompanyInformation_Number;
    /// <summary>
    /// One image per building level. Company_ConstructOpen shows entry BuildingNumber and
    /// ButtonEvent_Asset_Building shows entry BuildingNumber - 1, so the list needs BuildingNumber
    /// + 1 entries.
    /// </summary>
    public List<GameObject> BuildingImage = new List<GameObject>();
    /// <summary>
    /// Player_ProfileClose compares this object by reference with TutorialManager.FinalGuide, so
    /// only the instance whose Close is the final guide can end the tutorial.
    /// </summary>
    public GameObject Close;
    /// <summary>
    /// Market row whose TradingCompany MA_BuyingCompany buys.
    /// </summary>
    public UIObjectMA WhichMA;

    // Game UI
    [Header("Game UI")]
    public UIObjectBar MyStaff;
    /// <summary>
    /// Draft of the game being assembled. Game_TeamOpen hands MenuManager.GameOnDevelopement to
    /// each pooled staff row, and Game_Launch copies the draft into a pooled game and then empties
    /// it.
    /// </summary>
    public GameInformation GameOnDevelopement;
    /// <summary>
    /// Recomputed after every change to the draft's name, genre or team.
    /// </summary>
    public NewProjectPoint Estimating;
    /// <summary>
    /// Portrait and skill text shown on a slot button once someone is placed there; Game_TeamSelect
    /// fills them on the instance stored in MenuManager.CurrentAddStaff.
    /// </summary>
    public Image NewStaff;
    public Text NewStaffSkill;
    /// <summary>
    /// Slot key copied to MenuManager.WhichTeam and compared in Game_TeamSelect and
    /// Game_TeamExclude (Dev1, Dev2, Designer1, Designer2, PM1, PM2, Marketer1, Marketer2).
    /// ButtonEvent_MyLanguage passes the same string to TranslateManager.MyLanguage.
    /// </summary>
    public string WhichTeam;
    /// <summary>
    /// Direction for Game_DevelopementMove: true steps to the next page, false to the previous one.
    /// </summary>
    public bool isRight;
    /// <summary>
    /// Alarm id passed to AlarmManager and to MenuManager.ShopCheck. CancelAlarm also restores
    /// fields for ids 0 to 3, and Game_Launch shows this same alarm for every missing requirement.
    /// </summary>
    public int AlarmNumber;

    // Shake Effect Information
    [Header("Shake Effect Information")]
    public ButtonEvent ShakeEffect;
    public EffectManager Round1;
    public EffectManager Round2;
    public EffectManager Round3;
    /// <summary>
    /// Rotation restored when a shake ends. Shake never writes it, so it keeps whatever value the
    /// field was given.
    /// </summary>
    public Quaternion originRotation;
    /// <summary>
    /// Local position and rotation captured by Shake. The position is the center the shake jitters
    /// around and is restored at the end, while the rotation is the base the jittered components
    /// start from.
    /// </summary>
    public Vector3 ShakingPosition;
    public Quaternion ShakingRotation;

    /// <summary>
    /// Starting intensity and the amount removed each frame: 0.1 and 0.005 give about 20 frames of
    /// shaking, with position offsets of up to 0.1 units in the first frame.
    /// </summary>
    public float shakeStrength = 0.1f;
    public float shakeDecay = 0.005f;

    /// <summary>
    /// Sharing component whose camera mode ButtonEvent_Share turns off.
    /// </summary>
    public NatShareSharingButton Camera;

    float shake_decay;
    /// <summary>
    /// Current shake intensity, set by Shake and lowered each frame by ShakeIt until it is no
    /// longer positive.
    /// </summary>
    float shake_intensity;

    public void ShopCheck()
    {
        MenuManager.Instance.ShopCheck(AlarmNumber);
    }

    // Alarm
    public void CheckHelp()
    {
        // Passes AlarmNumber to AlarmManager's help prompt; CancelHelp closes it through
        // CancelHelpIfThereAreOthers.
        AlarmManager.Instance.CheckHelp(AlarmNumber);
    }
    public void CancelHelp()
    {
        AlarmManager.Instance.CancelHelpIfThereAreOthers(AlarmNumber);
    }

    // Alarm
    public void CheckAlarm()
    {
        // Opens the alarm numbered AlarmNumber. Renames, portrait and logo changes, a full staff
        // list and a failed purchase all reach it from the handlers below.
        AlarmManager.Instance.CheckAlarm(AlarmNumber);
    }
    public void CancelAlarm()
    {
        // Before the alarm closes, the edit it was confirming is undone on screen. Ids 0 and 2
        // refill the input field with the stored player or company name, and ids 1 and 3 hide
        // Close.
        if (AlarmNumber == 0)
        {
            PlayerName.text = GroupManager.Instance.Player.PlayerName;
        }
        if (AlarmNumber == 1)
        {
            Close.SetActive(false);
        }
        if (AlarmNumber == 2)
        {
            PlayerName.text = GroupManager.Instance.Player.MyCompany.CompanyName;
        }
        if (AlarmNumber == 3)
        {
            Close.SetActive(false);
        }
        // Closing goes through CancelCheckIfThereAreOthers, after any field restore above.
        AlarmManager.Instance.CancelCheckIfThereAreOthers(AlarmNumber);
    }

    // AdManager
    public void Admanager_ChangingUserName()
    {
        // Three outcomes. Ad users with a video loaded store the request in AdManager and watch
        // it, ad users without one get alarm 4, and no-ad users have the new name applied,
        // translated and logged at once. On the video path nothing is applied here; AdManager only
        // receives the ready flag and the pending name.
        if (IAPManager.Instance.isNoAdUser == false)
        {
            if (AdManager.Instance.isRVReady)
            {
                AdManager.Instance.UserNameReady = true;
                // The typed name is copied before CancelAlarm runs, because with alarm 0
                // CancelAlarm refills the input field with the stored name; copying afterwards
                // would capture the old name.
                AdManager.Instance.UserNameChanged = PlayerName.text;
                CancelAlarm();
                AdManager.Instance.ShowRewardedVideo();
            }
            else
            {
                AlarmManager.Instance.CheckAlarm(4);
            }
        }
        else
        {
            GroupManager.Instance.Player.PlayerName = PlayerName.text;
            TranslateManager.Instance.Player_Name();
            DataManager.Instance.PlayerNameEvent();
            CancelAlarm();
        }
        
    }
    public void Admanager_ChangingUserProfile()
    {
        // Same three outcomes as the name change. The pending portrait is this button's
        // ProfileInformation and PlayerProfileNumber, which Player_ProfileSelect writes onto the
        // confirm button before the alarm opens.
        if (IAPManager.Instance.isNoAdUser == false)
        {
            if (AdManager.Instance.isRVReady)
            {
                AdManager.Instance.UserProfileReady = true;
                AdManager.Instance.ProfileChanged = ProfileInformation;
                AdManager.Instance.ProfileNumber = PlayerProfileNumber;
                Close.SetActive(false);
                CancelAlarm();
                AdManager.Instance.ShowRewardedVideo();
            }
            else
            {
                AlarmManager.Instance.CheckAlarm(4);
            }
        }
        else
        {
            GroupManager.Instance.Player.Check_PlayerImage(ProfileInformation, PlayerProfileNumber);
            Close.SetActive(false);
            CancelAlarm();
        }
    }
    public void Admanager_ChangingCompanyName()
    {
        if (IAPManager.Instance.isNoAdUser == false)
        {
            if (AdManager.Instance.isRVReady)
            {
                AdManager.Instance.CompanyNameReady = true;
                // The pending company name goes into UserNameChanged, the same field the
                // player-name path fills; only the ready flag differs. As in that path, the text
                // is copied before CancelAlarm can refill the field.
                AdManager.Instance.UserNameChanged = PlayerName.text;
                CancelAlarm();
                AdManager.Instance.ShowRewardedVideo();
            }
            else
            {
                AlarmManager.Instance.CheckAlarm(4);
            }
        }
        else
        {
            GroupManager.Instance.Player.MyCompany.CompanyName = PlayerName.text;
            TranslateManager.Instance.Player_Name();
            DataManager.Instance.CompanyNameEvent();
            CancelAlarm();
        }
    }
    public void Admanager_ChangingCompanyLogo()
    {
        // Same three outcomes; the pending logo index is PlayerProfileNumber, written onto this
        // button by Company_ProfileSelect.
        if (IAPManager.Instance.isNoAdUser == false)
        {
            if (AdManager.Instance.isRVReady)
            {
                AdManager.Instance.CompanyLogoReady = true;
                AdManager.Instance.LogoNumber = PlayerProfileNumber;
                Close.SetActive(false);
                CancelAlarm();
                AdManager.Instance.ShowRewardedVideo();
            }
            else
            {
                AlarmManager.Instance.CheckAlarm(4);
            }
        }
        else
        {
            GroupManager.Instance.Player.Check_CompanyLogo(PlayerProfileNumber);
            Close.SetActive(false);
            CancelAlarm();
        }
    }
    public void AdManager_Company_CompleteBuilding()
    {
        // During the tutorial an ad user is not shown a video. Instead, the next building's
        // construction time is cut to 0.01, the same shortcut no-ad users get. At step 4.2 this
        // also moves the tutorial to 5.1 and opens the next object. Close is hidden on every path,
        // including when alarm 4 reports no video.
        if (IAPManager.Instance.isNoAdUser == false)
        {
            if (DataManager.Instance.isNew)
            {
                TouchPanel.Instance.Company.NextBuilding_ConstrucTime = 0.01f;

                if (TutorialManager.Instance.TutorialNumber == 4.2f)
                {
                    TutorialManager.Instance.TutorialNumber = 5.1f;
                    TutorialManager.Instance.GuideImage_Open();
                    OpenUI.SetActive(true);
                }
            }
            else
            {
                if (AdManager.Instance.isRVReady)
                {
                    AdManager.Instance.BuildingReady = true;
                    AdManager.Instance.ShowRewardedVideo();
                }
                else
                {
                    AlarmManager.Instance.CheckAlarm(4);
                }
            }
        }
        else
        {
            TouchPanel.Instance.Company.NextBuilding_ConstrucTime = 0.01f;
        }
        Close.SetActive(false);
    }
    public void Admanager_Game_Complete()
    {
        // Acts on the game shown by the enclosing UIObjectTimeBar row. The pattern matches
        // building completion: tutorial and no-ad users get TimeToDevelpement cut to 0.01, and
        // others watch a video with the game stored as AdManager.GameNeedCompleted.
        if (IAPManager.Instance.isNoAdUser == false)
        {
            if (DataManager.Instance.isNew)
            {
                GetComponentInParent<UIObjectTimeBar>().Game.TimeToDevelpement = 0.01f;
                // The step becomes 8.1 before the developing list is toggled, so the toggle's rule
                // that sends 7.2 back to 7.1 no longer matches.
                if (TutorialManager.Instance.TutorialNumber == 7.2f)
                {
                    TutorialManager.Instance.TutorialNumber = 8.1f;
                    TutorialManager.Instance.GuideImage_Open();
                }
                ButtonEvent_OnDevelopingOpenClose();
            }
            else
            {
                if (AdManager.Instance.isRVReady)
                {
                    AdManager.Instance.GameReady = true;
                    AdManager.Instance.GameNeedCompleted = GetComponentInParent<UIObjectTimeBar>().Game;
                    AdManager.Instance.ShowRewardedVideo();
                }
                else
                {
                    AlarmManager.Instance.CheckAlarm(4);
                }
            }
        }
        else
        {
            GetComponentInParent<UIObjectTimeBar>().Game.TimeToDevelpement = 0.01f;
        }
    }
    public void Admanager_Staff_Complete()
    {
        // Same pattern for a staff member in training, found through the enclosing
        // UIObjectStaffEducationBar; the shortcut sets EducationTime to 0.01.
        if (IAPManager.Instance.isNoAdUser == false)
        {
            if (DataManager.Instance.isNew)
            {
                GetComponentInParent<UIObjectStaffEducationBar>().Staff.EducationTime = 0.01f;
                if (TutorialManager.Instance.TutorialNumber == 10.7f)
                {
                    TutorialManager.Instance.TutorialNumber = 11.1f;
                    // Tutorial step 10.7 leads to 11.1, and the final guide is shown here.
                    // Closing it later ends the tutorial in Player_ProfileClose.
                    TutorialManager.Instance.FinalGuide.SetActive(true);
                    TutorialManager.Instance.GuideImage_Open();
                }
                // The step is already 11.1 when the education list is toggled, so the toggle's
                // rule that sends 10.7 back to 10.6 does not match.
                ButtonEvent_OnEducatingOpenClose();
            }
            else
            {
                if (AdManager.Instance.isRVReady)
                {
                    AdManager.Instance.StaffEducationReady = true;
                    AdManager.Instance.StaffNeedCompleted = GetComponentInParent<UIObjectStaffEducationBar>().Staff;
                    AdManager.Instance.ShowRewardedVideo();
                }
                else
                {
                    AlarmManager.Instance.CheckAlarm(4);
                }
            }
        }
        else
        {
            GetComponentInParent<UIObjectStaffEducationBar>().Staff.EducationTime = 0.01f;
        }
    }

    // Change Name
    public void Player_TutorialGreeting_Next()
    {
        // The next panel opens and this one closes on every press. When isGreetingFinished is set
        // on this instance during the tutorial, the guide reopens, and a step of 1.0 first moves
        // to 1.1.
        OpenUI.SetActive(true);
        Close.SetActive(false);

        if (isGreetingFinished == true && DataManager.Instance.isNew)
        {
            if (TutorialManager.Instance.TutorialNumber == 1.0f)
            {
                TutorialManager.Instance.TutorialNumber = 1.1f;
            }
            TutorialManager.Instance.GuideImage_Open();
        }
    }
    public void Player_ChangeName()
    {
        // In the tutorial, a player with no company yet means this is the first naming, which also
        // sets up the player and every competitor.
        bool isFirstName = true;
        if (DataManager.Instance.isNew)
        {
            if (GroupManager.Instance.Player.MyCompany == null)
            {
                isFirstName = true;

            }
            else
            {
                isFirstName = false;
            }
            // Every tutorial naming saves and logs the name; only the first one, with MyCompany
            // still null, runs the setup below.
            GroupManager.Instance.Player.PlayerName = PlayerName.text;
            TranslateManager.Instance.Player_Name();
            DataManager.Instance.PlayerNameEvent();
            if (isFirstName)
            {
                // Step 1.2 becomes 1.3. PlayerSetting(true) then runs for the player and for each
                // entry of Competitor, so three competitors mean four setup calls.
                if (TutorialManager.Instance.TutorialNumber == 1.2f)
                {
                    TutorialManager.Instance.TutorialNumber = 1.3f;
                }
                GroupManager.Instance.Player.PlayerSetting(true);
                for (int i = 0; i < GroupManager.Instance.Competitor.Count; i++)
                {
                    GroupManager.Instance.Competitor[i].PlayerSetting(true);
                }
                TutorialManager.Instance.GuideImage_Open();
            }
        }
        else
        {
            // Outside the tutorial, a blank stored name is filled for free, with no alarm and no
            // rename event. Any later rename opens the confirmation alarm with this button's
            // AlarmNumber.
            if (GroupManager.Instance.Player.PlayerName == "")
            {
                GroupManager.Instance.Player.PlayerName = PlayerName.text;
                TranslateManager.Instance.Player_Name();
            }
            else
            {
                CheckAlarm();
            }
        }
    }

    // Profile
    public void Player_ProfileSkill()
    {
        // Formats each skill with the "{0}" pattern, so a skill of 75 shows as 75.
        Skill_Dev.text = (string.Format("{0}", ProfileInformation.Skill_Dev));
        Skill_Design.text = (string.Format("{0}", ProfileInformation.Skill_Design));
        Skill_ProductManagement.text = (string.Format("{0}", ProfileInformation.Skill_ProductManagement));
        Skill_Marekting.text = (string.Format("{0}", ProfileInformation.Skill_Marketing));
    }
    public void Player_ProfileOpen()
    {
        // Each skill row refreshes from its own ProfileInformation before the panel is shown.
        for (int i = 0; i < ProfileSkill.Count; i++)
        {
            ProfileSkill[i].Player_ProfileSkill();
        }
        // When the panel carries the invest slider, the slider restarts at 0 and the confirm
        // button stays locked until Player_InvestNumberChange runs. The preview therefore reads
        // the company name followed by 0 fab. This line reads MyCompany, which must already exist.
        if (ChangeAssetSlider != null)
        {
            ChangeAssetSlider.value = 0;
            ButtonInteracitve.interactable = false;
            TranslateManager.Instance.Invest_CompanyAssetNumber.text = string.Format("{0} : {1:#,##0} fab", GroupManager.Instance.Player.MyCompany.CompanyName, GroupManager.Instance.Player.PlayerCash * ChangeAssetSlider.value);
        }
        OpenUI.SetActive(true);

        if (DataManager.Instance.isNew)
        {
            if (TutorialManager.Instance.TutorialNumber == 1.3f)
            {
                // At step 1.3 the portrait picker's Close object is shown without changing the
                // step; Player_ProfileSelect is what advances it.
                Close.SetActive(true);
            }
            if (TutorialManager.Instance.TutorialNumber == 3.1f)
            {
                TutorialManager.Instance.TutorialNumber = 3.2f;
                TutorialManager.Instance.GuideImage_Open();
            }
            if (TutorialManager.Instance.TutorialNumber == 5.3f || TutorialManager.Instance.TutorialNumber == 5.35f)
            {
                // Staff already four (hired after the guide went back a step) skip the hiring.
                TutorialManager.Instance.TutorialNumber = GroupManager.Instance.Player.MyCompany.CompanyStaff.Count >= 4 ? 5.5f : 5.4f;
                TutorialManager.Instance.GuideImage_Open();
            }
        }
    }
    public void Player_ProfileSelect()
    {
        // During the tutorial the chosen portrait is applied at once. At step 1.3 the pick also
        // moves the tutorial to 2.0 and plays the full celebration: the achievement cheer, the
        // three round effects and the shake.
        if (DataManager.Instance.isNew)
        {
            GroupManager.Instance.Player.Check_PlayerImage(ProfileInformation, PlayerProfileNumber);
            if (TutorialManager.Instance.TutorialNumber == 1.3f)
            {
                TutorialManager.Instance.TutorialNumber = 2.0f;
                TutorialManager.Instance.GuideImage_Open();
                OpenUI.SetActive(true);
                ButtonEvent_Celebrate();
                Round1.Animation();
                Round2.Animation();
                Round3.Animation();
                ShakeEffect.Shake();
            }
            Close.SetActive(false);
        }
        else
        {
            // After the tutorial, the first portrait pick, with PlayerProfile still 0, is free. A
            // later change copies the choice onto the confirm button's ButtonEvent, whose
            // Admanager_ChangingUserProfile reads these same two fields, and then opens the
            // confirmation alarm.
            if (GroupManager.Instance.Player.PlayerProfile == 0)
            {
                GroupManager.Instance.Player.Check_PlayerImage(ProfileInformation, PlayerProfileNumber);
                Close.SetActive(false);
            }
            else
            {
                ButtonInteracitve.GetComponent<ButtonEvent>().PlayerProfileNumber = PlayerProfileNumber;
                ButtonInteracitve.GetComponent<ButtonEvent>().ProfileInformation = ProfileInformation;
                ButtonInteracitve2.GetComponent<ButtonEvent>().PlayerProfileNumber = GroupManager.Instance.Player.PlayerProfile;
                CheckAlarm();
            }
        }
    }

    // Initial Asset
    public void Player_RewardNext()
    {
        OpenUI.SetActive(true);
        Close.SetActive(false);
    }
    public void Player_ProfileSelect_Reward()
    {
        // Pays 5,000 to the player, so 10,000 becomes 15,000, then refreshes the asset text and
        // resubmits the ScoreBillionaires score. In the tutorial, step 2.0 becomes 2.1, and the
        // guide opens on any tutorial step.
        GroupManager.Instance.Player.PlayerCash += 5000;
        TranslateManager.Instance.Player_Asset_Information();
        SocialRankManager.Instance.ScoreBillionaires();
        if (DataManager.Instance.isNew)
        {
            if (TutorialManager.Instance.TutorialNumber == 2.0f)
            {
                TutorialManager.Instance.TutorialNumber = 2.1f;
            }
            TutorialManager.Instance.GuideImage_Open();
        }
        TutorialGuide1.SetActive(true);
        OpenUI.SetActive(false);
        Close.SetActive(false);
    }
    public void Company_Subsidy_Reward()
    {
        // The 2,000 goes both to company cash and to the CompanySubsidy running total. AdManager
        // also counts one more subsidy and sets FreeReviewAdTime to 90, and achievement 10 is
        // advanced.
        GroupManager.Instance.Player.MyCompany.CompanyCash += 2000;

        /// Gameplay Company Information
        GroupManager.Instance.Player.MyCompany.CompanySubsidy += 2000; // Company Subsidy

        /// Ads Company Information
        AdManager.Instance.HowMany_Subsidy++;

        /// Review Time
        AdManager.Instance.FreeReviewAdTime = 90;

        /// Acheivement
        AcheivementManager.Instance.CurrentGoalStatus(10);
        TranslateManager.Instance.Player_Asset_Information();

        TutorialGuide1.SetActive(true);
        OpenUI.SetActive(false);
        Close.SetActive(false);
    }

    // Change Name
    public void Company_ChangeName()
    {
        // In the tutorial every rename applies at once, and step 2.1 becomes 2.2. Afterwards, as
        // with the player name, only a blank company name is filled for free, and any other change
        // opens the confirmation alarm.
        if (DataManager.Instance.isNew)
        {
            // Company Name
            GroupManager.Instance.Player.MyCompany.CompanyName = PlayerName.text;
            TranslateManager.Instance.Player_Name();
            DataManager.Instance.CompanyNameEvent();

            if (TutorialManager.Instance.TutorialNumber == 2.1f)
            {
                TutorialManager.Instance.TutorialNumber = 2.2f;
            }
            TutorialManager.Instance.GuideImage_Open();
        }
        else
        {
            if (GroupManager.Instance.Player.MyCompany.CompanyName == "")
            {
                GroupManager.Instance.Player.MyCompany.CompanyName = PlayerName.text;
                TranslateManager.Instance.Player_Name();
            }
            else
            {
                CheckAlarm();
            }
        }
    }

    // Profile
    public void Company_ProfileSelect()
    {
        if (DataManager.Instance.isNew)
        {
            // In the tutorial the logo applies at once and step 2.2 becomes 3.1. Afterwards the
            // free path is chosen by Player.PlayerProfile being 0. Otherwise the logo index goes
            // onto the confirm button, for Admanager_ChangingCompanyLogo, before the alarm opens.
            GroupManager.Instance.Player.Check_CompanyLogo(PlayerProfileNumber);
            if (TutorialManager.Instance.TutorialNumber == 2.2f)
            {
                TutorialManager.Instance.TutorialNumber = 3.1f;
                TutorialManager.Instance.GuideImage_Open();
                OpenUI.SetActive(true);
            }
            Close.SetActive(false);
        }
        else
        {
            if (GroupManager.Instance.Player.PlayerProfile == 0)
            {
                GroupManager.Instance.Player.Check_CompanyLogo(PlayerProfileNumber);
                Close.SetActive(false);
            }
            else
            {
                ButtonInteracitve.GetComponent<ButtonEvent>().PlayerProfileNumber = PlayerProfileNumber;
                CheckAlarm();
            }
        }
    }

    // Construct
    public void Company_ConstructOpen()
    {
        // Every level image is hidden and only the one at BuildingNumber is shown, so
        // BuildingNumber 2 shows the third image. An index at or past BuildingImage.Count throws.
        for (int i = 0; i < BuildingImage.Count; i++)
        {
            BuildingImage[i].SetActive(false);
        }

        BuildingImage[GroupManager.Instance.Player.MyCompany.BuildingNumber].SetActive(true);
        OpenUI.SetActive(true);
    }
    public void Company_Construct()
    {
        // Close is hidden first, so the panel closes even when nothing gets built.
        Close.SetActive(false);
        // The price checked is for the next building (BuildingNumber + 1), and the cash must be
        // strictly greater than the price, not equal to it. The highest level, the last entry of
        // Building_Price, has no next building.
        if (GroupManager.Instance.Player.MyCompany.BuildingNumber + 1 >= GroupManager.Instance.Player.MyCompany.Building_Price.Count)
        {
            return;
        }
        // With five prices and BuildingNumber 3, price[4] is checked. Company cash of 12,000
        // against a price of 12,000 fails and shows alarm 6; at BuildingNumber 4 the method has
        // already returned above.
        if (GroupManager.Instance.Player.MyCompany.CompanyCash > GroupManager.Instance.Player.MyCompany.Building_Price[(GroupManager.Instance.Player.MyCompany.BuildingNumber + 1)])
        {
            GroupManager.Instance.Player.MyCompany.Construction();
            // The building panel shows the player's company, whichever building was tapped last.
            TouchPanel.Instance.Company = GroupManager.Instance.Player.MyCompany;
            TouchPanel.Instance.ConstructionUI();
        }
        else
        {
            AlarmManager.Instance.CheckAlarm(6);
        }
    }

    // Need Package
    public void Company_NeedSubsidy()
    {
        AdManager.Instance.SubsidyAdTime = 0.5f;
        CancelAlarm();
    }
    public void Company_NeedPackage()
    {
        // Opens the settings panel numbered CompanyInformation_Number, then closes the alarm that
        // offered it.
        ButtonEvent_SettingInformationUI();
        CancelAlarm();
    }

    public void Player_ProfileClose()
    {
        // The step checks run in order, and no result matches a later check, so at most one fires.
        // Closing at 5.4 before four hires goes back to 5.35, and Player_ProfileOpen then picks
        // 5.4 or 5.5 again. Closing at 5.5 opens the next panel at 6.2, 9.2 moves to 10.1, and
        // 10.2 to 10.4 only close the guide.
        if (DataManager.Instance.isNew)
        {
            if (TutorialManager.Instance.TutorialNumber == 5.4f)
            {
                TutorialManager.Instance.TutorialNumber = 5.35f;
                TutorialManager.Instance.GuideImage_Close();
            }
            if (TutorialManager.Instance.TutorialNumber == 5.5f)
            {
                OpenUI.SetActive(true);
                TutorialManager.Instance.TutorialNumber = 6.2f;
                TutorialManager.Instance.GuideImage_Open();
            }
            if (TutorialManager.Instance.TutorialNumber == 9.2f)
            {
                TutorialManager.Instance.TutorialNumber = 10.1f;
                TutorialManager.Instance.GuideImage_Open();
            }
            // Both ends are inclusive, so 10.2, 10.3 and 10.4 all close the guide without changing
            // the step.
            if (TutorialManager.Instance.TutorialNumber <= 10.4f && TutorialManager.Instance.TutorialNumber >= 10.2f)
            {
                TutorialManager.Instance.GuideImage_Close();
            }
            // Closing the final guide at step 11 or higher finishes the tutorial (another panel
            // closed then only closes). isNew is cleared, notifications start and the banner ad
            // first appears here.
            if (TutorialManager.Instance.TutorialNumber >= 11f && Close == TutorialManager.Instance.FinalGuide)
            {
                DataManager.Instance.isNew = false;
                DataManager.Instance.InitNotification();
                TutorialManager.Instance.GuideImage_Open();
                OpenUI.SetActive(true);
                ButtonEvent_Celebrate();
                Round1.Animation();
                Round2.Animation();
                Round3.Animation();
                ShakeEffect.Shake();
                AdManager.Instance.ShowBanner();
            }
        }
        // Close is hidden on every call, tutorial or not.
        Close.SetActive(false);
    }

    // Initial Asset
    public void Player_InvestNumberChange()
    {
        // Previews the split for the current slider value. With PlayerCash 10,000 and a value of
        // 0.4, the company shows 4,000 and the player 6,000, formatted with thousands separators.
        // The regular and the new-start panels get the same two figures.
        TranslateManager.Instance.Invest_CompanyAssetNumber.text = string.Format("{0} : {1:#,##0} fab", GroupManager.Instance.Player.MyCompany.CompanyName, GroupManager.Instance.Player.PlayerCash * ChangeAssetSlider.value);
        TranslateManager.Instance.Invest_UserAssetNumber.text = string.Format("{0} : {1:#,##0} fab", GroupManager.Instance.Player.PlayerName, GroupManager.Instance.Player.PlayerCash - GroupManager.Instance.Player.PlayerCash * ChangeAssetSlider.value);

        TranslateManager.Instance.Invest_NewStartCompanyAssetNumber.text = string.Format("{0} : {1:#,##0} fab", GroupManager.Instance.Player.MyCompany.CompanyName, GroupManager.Instance.Player.PlayerCash * ChangeAssetSlider.value);
        TranslateManager.Instance.Invest_NewStartUserAssetNumber.text = string.Format("{0} : {1:#,##0} fab", GroupManager.Instance.Player.PlayerName, GroupManager.Instance.Player.PlayerCash - GroupManager.Instance.Player.PlayerCash * ChangeAssetSlider.value);
        // The confirm button unlocks on any slider move. In the tutorial it is locked again below
        // 4,000, so 10,000 × 0.39 = 3,900 is refused and 10,000 × 0.4 = 4,000 is accepted.
        ButtonInteracitve.interactable = true;
        /// Tutorial Content
        if (DataManager.Instance.isNew && GroupManager.Instance.Player.PlayerCash * ChangeAssetSlider.value >= 4000)
        {
            ButtonInteracitve.interactable = true;
            if (TutorialManager.Instance.TutorialNumber == 3.2f)
            {
                TutorialManager.Instance.TutorialNumber = 3.3f;
                TutorialManager.Instance.GuideImage_Open();
            }
        }

        if (DataManager.Instance.isNew && GroupManager.Instance.Player.PlayerCash * ChangeAssetSlider.value < 4000)
        {
            // Dropping under 4,000 at step 3.3 sends the tutorial back to 3.2 and turns off
            // GuideImage[7] before the guide reopens.
            ButtonInteracitve.interactable = false;
            if (TutorialManager.Instance.TutorialNumber == 3.3f)
            {
                TutorialManager.Instance.GuideImage[7].gameObject.SetActive(false);
                TutorialManager.Instance.TutorialNumber = 3.2f;
                TutorialManager.Instance.GuideImage_Open();
            }
        }
    }
    public void Player_InvestToCompany()
    {
        // The amount is recomputed from PlayerCash on each line, so the order matters: cash and
        // capital are raised first and the player's cash is reduced last. With 10,000 × 0.4, the
        // company gains 4,000 cash and 4,000 capital and the player keeps 6,000. Reducing first
        // would add only 2,400.
        if (GroupManager.Instance.Player.MyCompany != null)
        {
            // Player Asset
            GroupManager.Instance.Player.MyCompany.CompanyCash += GroupManager.Instance.Player.PlayerCash * ChangeAssetSlider.value;
            GroupManager.Instance.Player.MyCompany.CompanyCapital += GroupManager.Instance.Player.PlayerCash * ChangeAssetSlider.value;
            GroupManager.Instance.Player.PlayerCash -= GroupManager.Instance.Player.PlayerCash * ChangeAssetSlider.value;
            SocialRankManager.Instance.ScoreBillionaires();
            GroupManager.Instance.Player.MyCompany.EstimatedAsset();
            TranslateManager.Instance.Profile_CompanyAssetNumber.text = string.Format("{0:#,##0} fab", GroupManager.Instance.Player.MyCompany.CompanyAsset);
            SocialRankManager.Instance.ScoreBestGameCompany();

            /// Tutorial Content
            if (DataManager.Instance.isNew)
            {
                // In the tutorial, the profile's asset text is overwritten with a fixed figure,
                // whatever EstimatedAsset produced.
                TranslateManager.Instance.Profile_CompanyAssetNumber.text = "5,000 fab";
                if (TutorialManager.Instance.TutorialNumber == 3.3f)
                {
                    TutorialManager.Instance.TutorialNumber = 3.4f;
                    TutorialManager.Instance.GuideImage_Open();
                }
            }
        }
        else
        {
            // With no company yet, PlayerSetting(true) must assign MyCompany before the transfer
            // below dereferences it. This path does not resubmit leaderboard scores.
            GroupManager.Instance.Player.PlayerSetting(true);
            GroupManager.Instance.Player.MyCompany.CompanyCash += GroupManager.Instance.Player.PlayerCash * ChangeAssetSlider.value;
            GroupManager.Instance.Player.MyCompany.CompanyCapital += GroupManager.Instance.Player.PlayerCash * ChangeAssetSlider.value;
            GroupManager.Instance.Player.PlayerCash -= GroupManager.Instance.Player.PlayerCash * ChangeAssetSlider.value;

            GroupManager.Instance.Player.MyCompany.EstimatedAsset();
            TranslateManager.Instance.Profile_CompanyAssetNumber.text = string.Format("{0:#,##0} fab", GroupManager.Instance.Player.MyCompany.CompanyAsset);
        }
        TranslateManager.Instance.Player_Asset_Information();
        Close.SetActive(false);
    }

    // Market Asset
    public void Initial_IPO()
    {
        // Offline players get alarm 9. Online, the company needs a CompanySellingNumber of at
        // least AvailableIPOValue, otherwise alarm 7 is shown.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            AlarmManager.Instance.CheckAlarm(9);
        }
        else
        {
            if (GroupManager.Instance.Player.MyCompany.CompanySellingNumber >= MarketManager.Instance.AvailableIPOValue)
            {
                // A company is listed only once: one already in MALocalMarket is not added again,
                // yet alarm 8 is shown either way. On listing, the selling number is reset to
                // CompanyAsset and the company joins both the local and the global market.
                if (MarketManager.Instance.MALocalMarket.Contains(GroupManager.Instance.Player.MyCompany) == false)
                {
                    GroupManager.Instance.Player.MyCompany.CompanySellingNumber = GroupManager.Instance.Player.MyCompany.CompanyAsset;
                    MarketManager.Instance.MALocalMarket.Add(GroupManager.Instance.Player.MyCompany);
                    MarketManager.Instance.MAGlobalMarket.Add(GroupManager.Instance.Player.MyCompany);
                    MarketManager.Instance.GlobalCompanyBuyMyCompany(true);
                }
                AlarmManager.Instance.CheckAlarm(8);
            }
            else
            {
                AlarmManager.Instance.CheckAlarm(7);
            }
        }
    }
    public void MA_Local()
    {
        MenuManager.Instance.MA_LocalViewportManager.MA_LocalMarket();
    }
    public void MA_Global()
    {
        // Only the global market needs a connection; MA_Local opens without this check.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            AlarmManager.Instance.CheckAlarm(9);
        }
        else
        {
            MenuManager.Instance.MA_GlobalViewportManager.MA_GlobalMarket();
        }
    }
    public void MA_BuyingCompany()
    {
        // The price must be strictly below company cash. With 50,000 cash, a 30,000 company is
        // bought and 20,000 remains, while a 50,000 price opens this button's alarm. CompanyMACost
        // is lowered by the same price.
        if (GroupManager.Instance.Player.MyCompany.CompanyCash > WhichMA.TradingCompany.CompanySellingNumber)
        {
            // Asset And Game Information
            /// Buying
            GroupManager.Instance.Player.MyCompany.CompanyCash -= WhichMA.TradingCompany.CompanySellingNumber;
            GroupManager.Instance.Player.MyCompany.CompanyMACost -= WhichMA.TradingCompany.CompanySellingNumber;
            SocialRankManager.Instance.ScoreBestGameCompany();

            /// Selling

            if (WhichMA.TradingCompany.Owner != null)
            {
                // A traded company with an Owner pays that owner the price and refreshes the local
                // list. One without an Owner is bought with no payment to anyone and refreshes the
                // global list. In both cases its assets and games move to the buyer before
                // ResetAll.
                WhichMA.TradingCompany.Owner.PlayerCash += WhichMA.TradingCompany.CompanySellingNumber;
                WhichMA.TradingCompany.MA_AssetMove(GroupManager.Instance.Player.MyCompany);
                WhichMA.TradingCompany.MA_GameMove(GroupManager.Instance.Player.MyCompany, true);
                WhichMA.TradingCompany.ResetAll();
                MenuManager.Instance.MA_LocalViewportManager.MA_LocalMarket();
            }
            else
            {
                WhichMA.TradingCompany.MA_AssetMove(GroupManager.Instance.Player.MyCompany);
                WhichMA.TradingCompany.MA_GameMove(GroupManager.Instance.Player.MyCompany, true);
                WhichMA.TradingCompany.ResetAll();
                MenuManager.Instance.MA_GlobalViewportManager.MA_GlobalMarket();
            }
            /// Acheivement
            GroupManager.Instance.Player.MyCompany.CompanyTotalMA++;
            // CompanyTotalMA, raised just above, counts purchases for achievement 11.
            AcheivementManager.Instance.CurrentGoalStatus(11);

            // UI Information
            /// Right Side
            UIAnimationManager.Instance.MA_Animation();
            /// Translate UI
            TranslateManager.Instance.MA_Rest();
        }
        else
        {
            CheckAlarm();
        }
    }
    public void MA_BuySuccessClose()
    {
        OpenUI.SetActive(false);
        Close.SetActive(false);
    }
    public void MA_SellSuccessClose()
    {
        // After a sale, the follow-up panel opens instead of everything closing.
        OpenUI.SetActive(true);
        Close.SetActive(false);
    }
    /// <summary>
    /// Uses the same transfer order as Player_InvestToCompany, without its null check or text
    /// refresh. With 10,000 × 0.25, the company gains 2,500 and the player keeps 7,500, then
    /// MarketManager.StartNew runs with the updated company.
    /// </summary>
    public void MA_BuildNextCompany()
    {
        // Player Asset
        GroupManager.Instance.Player.MyCompany.CompanyCash += GroupManager.Instance.Player.PlayerCash * ChangeAssetSlider.value;
        GroupManager.Instance.Player.MyCompany.CompanyCapital += GroupManager.Instance.Player.PlayerCash * ChangeAssetSlider.value;
        GroupManager.Instance.Player.PlayerCash -= GroupManager.Instance.Player.PlayerCash * ChangeAssetSlider.value;
        GroupManager.Instance.Player.MyCompany.EstimatedAsset();

        MarketManager.Instance.StartNew();
    }
    public void MA_CancelCompany()
    {
        // Each market loses the company only if it holds it, and then only the viewports currently
        // active are rebuilt.
        if (MarketManager.Instance.MALocalMarket.Contains(GroupManager.Instance.Player.MyCompany)) { MarketManager.Instance.MALocalMarket.Remove(GroupManager.Instance.Player.MyCompany); }
        if (MarketManager.Instance.MAGlobalMarket.Contains(GroupManager.Instance.Player.MyCompany)) { MarketManager.Instance.MAGlobalMarket.Remove(GroupManager.Instance.Player.MyCompany); }

        if (MenuManager.Instance.MA_LocalViewportManager.gameObject.activeSelf)
        {
            MenuManager.Instance.MA_LocalViewportManager.MA_LocalMarket();
        }
        if (MenuManager.Instance.MA_GlobalViewportManager.gameObject.activeSelf)
        {
            MenuManager.Instance.MA_GlobalViewportManager.MA_GlobalMarket();
        }
    }

    // Staff
    public void Staff_Hiring()
    {
        // Capacity is four staff per building level: BuildingNumber 1 allows 4, 2 allows 8, and 0
        // allows none. A full company gets this button's alarm.
        if (GroupManager.Instance.Player.MyCompany.CompanyStaff.Count < GroupManager.Instance.Player.MyCompany.BuildingNumber * 4)
        {
            // Data
            GroupManager.Instance.Player.MyCompany.CompanyStaff.Add(ProfileInformation);

            // Acheivement
            AcheivementManager.Instance.CurrentGoalStatus(4);

            // Cost Of This Staff
            ProfileInformation.Event_StaffCost();

            // SkillPackage
            ProfileInformation.CheckSkillPackage(0);

            // UI
            MenuManager.Instance.StaffRecruitViewportManager.UIObject.Remove(gameObject.GetComponentInParent<UIObjectBar>());
            // The candidate's row leaves the recruit viewport's list before it goes back to the
            // RecruitUI pool, then the count on panel 7 is refreshed.
            Singleton<ObjectPool>.Instance.PushToPool("RecruitUI", gameObject.GetComponentInParent<UIObjectBar>().gameObject);
            UIAnimationManager.Instance.CompanyInformation_NumberCheck(7);

            // Event Data
            DataManager.Instance.HireStaffEvent();

            // At step 5.4, only the hire that brings the count to exactly 4 moves the tutorial to
            // 5.5.
            if (DataManager.Instance.isNew && TutorialManager.Instance.TutorialNumber == 5.4f)
            {
                if (GroupManager.Instance.Player.MyCompany.CompanyStaff.Count == 4)
                {
                    TutorialManager.Instance.TutorialNumber = 5.5f;
                    TutorialManager.Instance.GuideImage_Open();
                }
            }
        }
        else
        {
            CheckAlarm();
        }
    }
    public void Staff_FireOpen()
    {
        // Hands this row's staff to the shared fire dialog's ButtonEvent, whose Staff_Fire then
        // acts on ProfileInformation.
        MenuManager.Instance.WhichStaff.ProfileInformation = gameObject.GetComponentInParent<UIObjectBar>().Staff;
        MenuManager.Instance.Fire.SetActive(true);
    }
    public void Staff_Fire()
    {
        // StopAll runs before the staff member leaves CompanyStaff; then the panel 7 count is
        // refreshed and the fire dialog closes.
        ProfileInformation.StopAll();
        GroupManager.Instance.Player.MyCompany.CompanyStaff.Remove(ProfileInformation);
        UIAnimationManager.Instance.CompanyInformation_NumberCheck(7);
        MenuManager.Instance.Fire.SetActive(false);
    }
    public void Staff_EducationOpen()
    {
        // The education panel receives this row's staff before Information_Staff fills it and
        // before it is shown; step 10.3 becomes 10.4.
        MenuManager.Instance.EducationObject.GetComponent<Education_Staff>().Staff = gameObject.GetComponentInParent<UIObjectBar>().Staff;
        MenuManager.Instance.EducationObject.GetComponent<Education_Staff>().Information_Staff();
        MenuManager.Instance.EducationObject.SetActive(true);

        if (DataManager.Instance.isNew == true && TutorialManager.Instance.TutorialNumber == 10.3f)
        {
            TutorialManager.Instance.TutorialNumber = 10.4f;
            TutorialManager.Instance.GuideImage_Open();
        }
    }
    public void Staff_EducationStart(int WhichTeam)
    {
        // The WhichTeam parameter hides the string field of the same name, so the comparisons
        // below use the numbers 1 to 4. These stand for development, design, product management
        // and marketing. The tutorial moves from 10.4 to 10.5 before the skill check, even when
        // training is then refused.
        if (DataManager.Instance.isNew == true && TutorialManager.Instance.TutorialNumber == 10.4f)
        {
            TutorialManager.Instance.TutorialNumber = 10.5f;
            TutorialManager.Instance.GuideImage_Open();
        }
        if (WhichTeam == 1)
        {
            // Training needs the chosen skill below 100, so 99 starts training and 100 shows alarm
            // 12. A member who starts joins GroupManager.OnEducating, with WhichSkill recording
            // the skill.
            if (ProfileInformation.Skill_Dev < 100)
            {
                GroupManager.Instance.OnEducating.Add(ProfileInformation);
                ProfileInformation.WhichSkill = 1;
                ProfileInformation.EducationStart();
                UIAnimationManager.Instance.CompanyInformation_NumberCheck(7);
                Close.SetActive(false);
            }
            else
            {
                AlarmManager.Instance.CheckAlarm(12);
            }
        }
        if (WhichTeam == 2)
        {
            if (ProfileInformation.Skill_Design < 100)
            {
                GroupManager.Instance.OnEducating.Add(ProfileInformation);
                ProfileInformation.WhichSkill = 2;
                ProfileInformation.EducationStart();
                UIAnimationManager.Instance.CompanyInformation_NumberCheck(7);
                Close.SetActive(false);
            }
            else
            {
                AlarmManager.Instance.CheckAlarm(12);
            }
        }
        if (WhichTeam == 3)
        {
            if (ProfileInformation.Skill_ProductManagement < 100)
            {
                GroupManager.Instance.OnEducating.Add(ProfileInformation);
                ProfileInformation.WhichSkill = 3;
                ProfileInformation.EducationStart();
                UIAnimationManager.Instance.CompanyInformation_NumberCheck(7);
                Close.SetActive(false);
            }
            else
            {
                AlarmManager.Instance.CheckAlarm(12);
            }
        }
        if (WhichTeam == 4)
        {
            if (ProfileInformation.Skill_Marketing < 100)
            {
                GroupManager.Instance.OnEducating.Add(ProfileInformation);
                ProfileInformation.WhichSkill = 4;
                ProfileInformation.EducationStart();
                UIAnimationManager.Instance.CompanyInformation_NumberCheck(7);
                Close.SetActive(false);
            }
            else
            {
                AlarmManager.Instance.CheckAlarm(12);
            }
        }
        // The education event and CheckList run on every call, including refused choices and
        // numbers outside 1 to 4.
        DataManager.Instance.EducateStaffEvent();
        GroupManager.Instance.CheckList();
    }
    public void Staff_Retry()
    {
        // No-ad users reset RefreshCandidate_Current to 0 directly. Others go through the video
        // with StaffRetryReady set, or get alarm 4 when none is loaded.
        if (IAPManager.Instance.isNoAdUser == false)
        {
            if (AdManager.Instance.isRVReady)
            {
                AdManager.Instance.StaffRetryReady = true;
                AdManager.Instance.ShowRewardedVideo();

            }
            else
            {
                AlarmManager.Instance.CheckAlarm(4);
            }
        }
        else
        {
            GroupManager.Instance.RefreshCandidate_Current = 0;
        }
    }
    public void Staff_Headhunter()
    {
        if (IAPManager.Instance.isNoAdUser == false)
        {
            if (AdManager.Instance.isRVReady)
            {
                AdManager.Instance.HeadHunterReady = true;
                AdManager.Instance.ShowRewardedVideo();
            }
            else
            {
                AlarmManager.Instance.CheckAlarm(4);
            }
        }
        else
        {
            // Unlike Staff_Retry, the no-ad path here also counts the head-hunter use and advances
            // achievement 8.
            GroupManager.Instance.RefreshCandidate_Current = 0;
            AdManager.Instance.HowMany_HeadHunter++;
            AcheivementManager.Instance.CurrentGoalStatus(8);
        }
    }

    // Game Developement
    public void Game_DevelopementMove()
    {
        // Pages wrap around six positions. Stepping right from 5 reaches 6 and wraps to 0, and
        // stepping left from 0 reaches -1 and wraps to 5. Only the matching entry of
        // GameDevelopement is then left active.
        if (isRight)
        {
            MenuManager.Instance.GameDevelopementNumber++;
            if (MenuManager.Instance.GameDevelopementNumber == 6)
            {
                MenuManager.Instance.GameDevelopementNumber = 0;
            }

            for (int i = 0; i < MenuManager.Instance.GameDevelopement.Count; i++)
            {
                if (i == MenuManager.Instance.GameDevelopementNumber)
                {
                    MenuManager.Instance.GameDevelopement[i].SetActive(true);
                }
                else
                {
                    MenuManager.Instance.GameDevelopement[i].SetActive(false);
                }
            }
        }
        else
        {
            MenuManager.Instance.GameDevelopementNumber--;
            if (MenuManager.Instance.GameDevelopementNumber == -1)
            {
                MenuManager.Instance.GameDevelopementNumber = 5;
            }

            for (int i = 0; i < MenuManager.Instance.GameDevelopement.Count; i++)
            {
                if (i == MenuManager.Instance.GameDevelopementNumber)
                {
                    MenuManager.Instance.GameDevelopement[i].SetActive(true);
                }
                else
                {
                    MenuManager.Instance.GameDevelopement[i].SetActive(false);
                }
            }
        }
        // In the tutorial, pages 1 to 5 show their guide while the matching draft slot is empty:
        // the genre is blank, or the first developer, designer, PM or marketer is unset. Step 6.4
        // returns to 6.3, with GuideImage[19] turned off.
        if (DataManager.Instance.isNew == true)
        {
            if (MenuManager.Instance.GameDevelopementNumber == 1 && MenuManager.Instance.GameOnDevelopement.GameGenre == "")
            {
                TutorialGuide1.SetActive(true);
            }
            if (MenuManager.Instance.GameDevelopementNumber == 2 && MenuManager.Instance.GameOnDevelopement.Dev1 == null)
            {
                TutorialGuide2.SetActive(true);
            }

            if (MenuManager.Instance.GameDevelopementNumber == 3 && MenuManager.Instance.GameOnDevelopement.Designer1 == null)
            {
                TutorialGuide3.SetActive(true);
            }

            if (MenuManager.Instance.GameDevelopementNumber == 4 && MenuManager.Instance.GameOnDevelopement.PM1 == null)
            {
                TutorialGuide4.SetActive(true);
            }

            if (MenuManager.Instance.GameDevelopementNumber == 5 && MenuManager.Instance.GameOnDevelopement.Marketer1 == null)
            {
                TutorialGuide5.SetActive(true);
            }

            if (TutorialManager.Instance.TutorialNumber == 6.4f)
            {
                TutorialManager.Instance.TutorialNumber = 6.3f;
                TutorialManager.Instance.GuideImage[19].InActive();
                TutorialManager.Instance.GuideImage_Open();
            }
        }
    }
    public void Game_ChangeName()
    {
        // Saves the typed name, moves step 6.3 to 6.4 and recalculates the estimate.
        GameOnDevelopement.GameName = PlayerName.text;

        if (DataManager.Instance.isNew && TutorialManager.Instance.TutorialNumber == 6.3f)
        {
            TutorialManager.Instance.TutorialNumber = 6.4f;
            TutorialManager.Instance.GuideImage_Open();
        }
         Estimating.EstimatedGamePoint();
    }
    public void Game_ChangeGenre()
    {
        // The genre is read from this button's Skill_Design text and copied into Skill_Dev for
        // display; the picker closes after the estimate is recalculated.
        GameOnDevelopement.GameGenre = Skill_Design.text;
        Skill_Dev.text = Skill_Design.text;

        if (DataManager.Instance.isNew && TutorialManager.Instance.TutorialNumber == 6.3f)
        {
            TutorialManager.Instance.TutorialNumber = 6.4f;
            TutorialManager.Instance.GuideImage_Open();
        }
        Estimating.EstimatedGamePoint();
        Close.SetActive(false);
    }
    public void Game_TeamOpen()
    {
        // Records the slot key and this slot button in MenuManager, so the rows built here know
        // which slot a selection fills.
        MenuManager.Instance.WhichTeam = WhichTeam;
        MenuManager.Instance.CurrentAddStaff = this;

        // Rows from the previous opening go back to the ProjectUI pool, and the list is cleared
        // before new rows are built.
        for (int i = 0; i < MenuManager.Instance.ProjectViewportManager.UIObject.Count; i++)
        {
            Singleton<ObjectPool>.Instance.PushToPool("ProjectUI", MenuManager.Instance.ProjectViewportManager.UIObject[i].gameObject);
        }

        MenuManager.Instance.ProjectViewportManager.UIObject.Clear();

        OpenUI.SetActive(true);
        for (int i = 0; i < GroupManager.Instance.Player.MyCompany.CompanyStaff.Count; i++)
        {
            // Only staff who are neither working on a game nor in training get a row. Someone
            // already placed in a slot is not offered again until Game_TeamExclude clears
            // isWorking.
            if (GroupManager.Instance.Player.MyCompany.CompanyStaff[i].isWorking == false && GroupManager.Instance.Player.MyCompany.CompanyStaff[i].isEducation == false)
            {
                GameObject ProjectUI = Singleton<ObjectPool>.Instance.PopFromPool("ProjectUI");
                ProjectUI.transform.SetParent(MenuManager.Instance.ProjectParent, false);
                MenuManager.Instance.ProjectViewportManager.UIObject.Add(ProjectUI.GetComponent<UIObjectBar>());
                ProjectUI.transform.localScale = new Vector3(1.3f, 1.3f);
                ProjectUI.SetActive(true);

                // Each row's ButtonEvent is handed the menu's draft and estimator, so its
                // Game_TeamSelect writes into the same draft this panel edits.
                ProjectUI.GetComponent<UIObjectBar>().GetComponentInChildren<ButtonEvent>().GameOnDevelopement = MenuManager.Instance.GameOnDevelopement;
                ProjectUI.GetComponent<UIObjectBar>().GetComponentInChildren<ButtonEvent>().Estimating = MenuManager.Instance.Estimating;
                ProjectUI.GetComponent<UIObjectBar>().Staff = GroupManager.Instance.Player.MyCompany.CompanyStaff[i];
                ProjectUI.GetComponent<UIObjectBar>().Information_Staff();
            }
        }
        MenuManager.Instance.CurrentAddStaff = this;

        // At step 6.3 the step is kept and GuideImage[18] is turned off.
        if (DataManager.Instance.isNew == true && TutorialManager.Instance.TutorialNumber == 6.3f)
        {
            TutorialManager.Instance.TutorialNumber = 6.3f;
            TutorialManager.Instance.GuideImage[18].InActive();
        }
    }
    public void Game_TeamSelect()
    {
        // Each slot key fills its draft field and shows the picked portrait and the relevant skill
        // on the slot button held in CurrentAddStaff. Dev slots show the developer skill, Designer
        // slots design, PM slots product management and Marketer slots marketing. The add button
        // is then hidden and the staff member is marked as working.
        if (MenuManager.Instance.WhichTeam == "Dev1")
        {
            GameOnDevelopement.Dev1 = MyStaff.Staff;

            MenuManager.Instance.CurrentAddStaff.NewStaff.sprite = MyStaff.StaffImage.sprite;
            MenuManager.Instance.CurrentAddStaff.NewStaffSkill.text = MyStaff.Skill_Dev.text;
            MenuManager.Instance.CurrentAddStaff.NewStaff.gameObject.SetActive(true);
            MenuManager.Instance.CurrentAddStaff.gameObject.SetActive(false);
            MyStaff.Staff.isWorking = true;
        }

        if (MenuManager.Instance.WhichTeam == "Dev2")
        {
            GameOnDevelopement.Dev2 = MyStaff.Staff;

            MenuManager.Instance.CurrentAddStaff.NewStaff.sprite = MyStaff.StaffImage.sprite;
            MenuManager.Instance.CurrentAddStaff.NewStaffSkill.text = MyStaff.Skill_Dev.text;
            MenuManager.Instance.CurrentAddStaff.NewStaff.gameObject.SetActive(true);
            MenuManager.Instance.CurrentAddStaff.gameObject.SetActive(false);
            MyStaff.Staff.isWorking = true;
        }

        if (MenuManager.Instance.WhichTeam == "Designer1")
        {
            GameOnDevelopement.Designer1 = MyStaff.Staff;
            MenuManager.Instance.CurrentAddStaff.NewStaff.sprite = MyStaff.StaffImage.sprite;
            MenuManager.Instance.CurrentAddStaff.NewStaffSkill.text = MyStaff.Skill_Design.text;
            MenuManager.Instance.CurrentAddStaff.NewStaff.gameObject.SetActive(true);
            MenuManager.Instance.CurrentAddStaff.gameObject.SetActive(false);
            MyStaff.Staff.isWorking = true;
        }

        if (MenuManager.Instance.WhichTeam == "Designer2")
        {
            GameOnDevelopement.Designer2 = MyStaff.Staff;

            MenuManager.Instance.CurrentAddStaff.NewStaff.sprite = MyStaff.StaffImage.sprite;
            MenuManager.Instance.CurrentAddStaff.NewStaffSkill.text = MyStaff.Skill_Design.text;
            MenuManager.Instance.CurrentAddStaff.NewStaff.gameObject.SetActive(true);
            MenuManager.Instance.CurrentAddStaff.gameObject.SetActive(false);
            MyStaff.Staff.isWorking = true;
        }

        if (MenuManager.Instance.WhichTeam == "PM1")
        {
            GameOnDevelopement.PM1 = MyStaff.Staff;

            MenuManager.Instance.CurrentAddStaff.NewStaff.sprite = MyStaff.StaffImage.sprite;
            MenuManager.Instance.CurrentAddStaff.NewStaffSkill.text = MyStaff.Skill_ProductManagement.text;
            MenuManager.Instance.CurrentAddStaff.NewStaff.gameObject.SetActive(true);
            MenuManager.Instance.CurrentAddStaff.gameObject.SetActive(false);
            MyStaff.Staff.isWorking = true;
        }

        if (MenuManager.Instance.WhichTeam == "PM2")
        {
            GameOnDevelopement.PM2 = MyStaff.Staff;

            MenuManager.Instance.CurrentAddStaff.NewStaff.sprite = MyStaff.StaffImage.sprite;
            MenuManager.Instance.CurrentAddStaff.NewStaffSkill.text = MyStaff.Skill_ProductManagement.text;
            MenuManager.Instance.CurrentAddStaff.NewStaff.gameObject.SetActive(true);
            MenuManager.Instance.CurrentAddStaff.gameObject.SetActive(false);
            MyStaff.Staff.isWorking = true;
        }

        if (MenuManager.Instance.WhichTeam == "Marketer1")
        {
            GameOnDevelopement.Marketer1 = MyStaff.Staff;

            MenuManager.Instance.CurrentAddStaff.NewStaff.sprite = MyStaff.StaffImage.sprite;
            MenuManager.Instance.CurrentAddStaff.NewStaffSkill.text = MyStaff.Skill_Marketing.text;
            MenuManager.Instance.CurrentAddStaff.NewStaff.gameObject.SetActive(true);
            MenuManager.Instance.CurrentAddStaff.gameObject.SetActive(false);
            MyStaff.Staff.isWorking = true;
        }

        if (MenuManager.Instance.WhichTeam == "Marketer2")
        {
            GameOnDevelopement.Marketer2 = MyStaff.Staff;

            MenuManager.Instance.CurrentAddStaff.NewStaff.sprite = MyStaff.StaffImage.sprite;
            MenuManager.Instance.CurrentAddStaff.NewStaffSkill.text = MyStaff.Skill_Marketing.text;
            MenuManager.Instance.CurrentAddStaff.NewStaff.gameObject.SetActive(true);
            MenuManager.Instance.CurrentAddStaff.gameObject.SetActive(false);
            MyStaff.Staff.isWorking = true;
        }

        Estimating.EstimatedGamePoint();

        // Only the first slot of each role counts for the tutorial: any of them empty gives 6.4,
        // and all four filled gives 6.5.
        if (DataManager.Instance.isNew == true && TutorialManager.Instance.TutorialNumber == 6.3f)
        {
            if (GameOnDevelopement.Dev1 == null || GameOnDevelopement.Designer1 == null || GameOnDevelopement.PM1 == null || GameOnDevelopement.Marketer1 == null)
            {
                TutorialManager.Instance.TutorialNumber = 6.4f;
                TutorialManager.Instance.GuideImage_Open();
            }

            if (GameOnDevelopement.Dev1 != null && GameOnDevelopement.Designer1 != null && GameOnDevelopement.PM1 != null && GameOnDevelopement.Marketer1 != null)
            {
                TutorialManager.Instance.TutorialNumber = 6.5f;
                TutorialManager.Instance.GuideImage_Open();
            }
        }

        // The staff list closes after every pick.
        MenuManager.Instance.ProjectViewportManager.gameObject.SetActive(false);
    }
    public void Game_TeamExclude()
    {
        // Each slot frees its staff member and empties the slot. isWorking goes false, so
        // Game_TeamOpen lists them again, and the add button shows again in place of the portrait.
        // The slot must be filled, since its isWorking is written first.
        if (WhichTeam == "Dev1")
        {
            GameOnDevelopement.Dev1.isWorking = false;
            GameOnDevelopement.Dev1 = null;
            OpenUI.SetActive(true);
            Close.SetActive(false);
        }

        if (WhichTeam == "Dev2")
        {
            GameOnDevelopement.Dev2.isWorking = false;
            GameOnDevelopement.Dev2 = null;
            OpenUI.SetActive(true);
            Close.SetActive(false);
        }

        if (WhichTeam == "Designer1")
        {
            GameOnDevelopement.Designer1.isWorking = false;
            GameOnDevelopement.Designer1 = null;
            OpenUI.SetActive(true);
            Close.SetActive(false);
        }

        if (WhichTeam == "Designer2")
        {
            GameOnDevelopement.Designer2.isWorking = false;
            GameOnDevelopement.Designer2 = null;
            OpenUI.SetActive(true);
            Close.SetActive(false);
        }

        if (WhichTeam == "PM1")
        {
            GameOnDevelopement.PM1.isWorking = false;
            GameOnDevelopement.PM1 = null;
            OpenUI.SetActive(true);
            Close.SetActive(false);
        }

        if (WhichTeam == "PM2")
        {
            GameOnDevelopement.PM2.isWorking = false;
            GameOnDevelopement.PM2 = null;
            OpenUI.SetActive(true);
            Close.SetActive(false);
        }

        if (WhichTeam == "Marketer1")
        {
            GameOnDevelopement.Marketer1.isWorking = false;
            GameOnDevelopement.Marketer1 = null;
            OpenUI.SetActive(true);
            Close.SetActive(false);
        }
        if (WhichTeam == "Marketer2")
        {
            GameOnDevelopement.Marketer2.isWorking = false;
            GameOnDevelopement.Marketer2 = null;
            OpenUI.SetActive(true);
            Close.SetActive(false);
        }

        Estimating.EstimatedGamePoint();


        if (DataManager.Instance.isNew == true)
        {
            // At 6.4 or 6.5, emptying any first-role slot sends the tutorial back to 6.3, with
            // GuideImage[19] and GuideImage[20] turned off.
            if (TutorialManager.Instance.TutorialNumber == 6.4f || TutorialManager.Instance.TutorialNumber == 6.5f)
            {
                if (GameOnDevelopement.Dev1 == null || GameOnDevelopement.Designer1 == null || GameOnDevelopement.PM1 == null || GameOnDevelopement.Marketer1 == null)
                {
                    TutorialManager.Instance.TutorialNumber = 6.3f;
                    TutorialManager.Instance.GuideImage[19].InActive();
                    TutorialManager.Instance.GuideImage[20].InActive();
                    TutorialManager.Instance.GuideImage_Open();
                }
            }
        }
    }
    public void Game_Launch()
    {
        // A launch needs a non-empty name and genre and at least one staff member in each role
        // pair. Every missing piece shows the same AlarmNumber alarm.
        if (!string.IsNullOrEmpty(GameOnDevelopement.GameName) && !string.IsNullOrEmpty(GameOnDevelopement.GameGenre))
        {
            if (GameOnDevelopement.Dev1 != null || GameOnDevelopement.Dev2 != null)
            {
                if (GameOnDevelopement.Designer1 != null || GameOnDevelopement.Designer2 != null)
                {
                    if (GameOnDevelopement.PM1 != null || GameOnDevelopement.PM2 != null)
                    {
                        if (GameOnDevelopement.Marketer1 != null || GameOnDevelopement.Marketer2 != null)
                        {
                            // The draft is copied field by field into a pooled Game object. That
                            // object becomes the company's game, is listed in OnDeveloping and
                            // starts developing before the draft is emptied.
                            GameObject MyGame = Singleton<ObjectPool>.Instance.PopFromPool("Game");
                            GameInformation GameInformation = MyGame.GetComponent<GameInformation>();
                            GameInformation.ObjectName = GameOnDevelopement.ObjectName;
                            GameInformation.GameName = GameOnDevelopement.GameName;
                            GameInformation.GameGenre = GameOnDevelopement.GameGenre;

                            GameInformation.TimeToDevelpement = GameOnDevelopement.TimeToDevelpement;
                            GameInformation.TimeToDevelpement_Setting = GameOnDevelopement.TimeToDevelpement_Setting;
                            GameInformation.Review = GameOnDevelopement.Review;
                            GameInformation.ARPU = GameOnDevelopement.ARPU;
                            GameInformation.CPI_Design = GameOnDevelopement.CPI_Design;
                            GameInformation.CPI_Marketer = GameOnDevelopement.CPI_Marketer;
                            GameInformation.Retention = GameOnDevelopement.Retention;

                            GameInformation.Dev1 = GameOnDevelopement.Dev1;
                            GameInformation.Dev2 = GameOnDevelopement.Dev2;
                            GameInformation.Designer1 = GameOnDevelopement.Designer1;
                            GameInformation.Designer2 = GameOnDevelopement.Designer2;
                            GameInformation.PM1 = GameOnDevelopement.PM1;
                            GameInformation.PM2 = GameOnDevelopement.PM2;
                            GameInformation.Marketer1 = GameOnDevelopement.Marketer1;
                            GameInformation.Marketer2 = GameOnDevelopement.Marketer2;

                            GameInformation.MyCompany = GroupManager.Instance.Player.MyCompany;
                            GroupManager.Instance.OnDeveloping.Add(GameInformation);
                            GroupManager.Instance.CheckList();

                            GameInformation.MyCompany.CompanyGame.Add(GameInformation);
                            MyGame.SetActive(true);
                            GameInformation.DevelopementStart();
                            DataManager.Instance.GameNameEvent(GameOnDevelopement.GameName);
                            // The draft is emptied to null, not an empty string; the launch check
                            // refuses both.
                            GameOnDevelopement.GameName = null;
                            GameOnDevelopement.GameGenre = null;
                            GameOnDevelopement.TimeToDevelpement = 0;
                            GameOnDevelopement.TimeToDevelpement_Setting = 0;
                            GameOnDevelopement.Review = 0;
                            GameOnDevelopement.ARPU = 0;
                            GameOnDevelopement.CPI_Design = 0;
                            GameOnDevelopement.CPI_Marketer = 0;
                            // The assigned staff keep isWorking true, so they stay off the
                            // selection list after the slots empty.
                            GameOnDevelopement.Dev1 = null;
                            GameOnDevelopement.Dev2 = null;
                            GameOnDevelopement.Designer1 = null;
                            GameOnDevelopement.Designer2 = null;
                            GameOnDevelopement.PM1 = null;
                            GameOnDevelopement.PM2 = null;
                            GameOnDevelopement.Marketer1 = null;
                            GameOnDevelopement.Marketer2 = null;

                            // Every slot button goes back to its add state. The loop runs over
                            // Setting_AddStaff.Count, so Setting_NewStaff needs at least that many
                            // entries.
                            for (int i = 0; i < MenuManager.Instance.Setting_AddStaff.Count; i++)
                            {
                                MenuManager.Instance.Setting_NewStaff[i].SetActive(false);
                                MenuManager.Instance.Setting_AddStaff[i].SetActive(true);
                            }

                            // Step 6.5 becomes 7.1. Then the estimate resets, open panels close
                            // and the builder returns to page 0.
                            if (DataManager.Instance.isNew == true && TutorialManager.Instance.TutorialNumber == 6.5f)
                            {
                                TutorialManager.Instance.TutorialNumber = 7.1f;
                                TutorialManager.Instance.GuideImage_Open();
                            }

                            Estimating.ResetAll();
                            TranslateManager.Instance.Player_Information();
                            MenuManager.Instance.Resolution_Current.CloseAll();

                            MenuManager.Instance.GameDevelopementNumber = 0;
                            for (int i = 0; i < MenuManager.Instance.GameDevelopement.Count; i++)
                            {
                                if (i == MenuManager.Instance.GameDevelopementNumber)
                                {
                                    MenuManager.Instance.GameDevelopement[i].SetActive(true);
                                }
                                else
                                {
                                    MenuManager.Instance.GameDevelopement[i].SetActive(false);
                                }
                            }
                            DataManager.Instance.DevelopedGameEvent();
                            Close.SetActive(false);
                        }
                        else
                        {
                            AlarmManager.Instance.CheckAlarm(AlarmNumber);
                        }
                    }
                    else
                    {
                        AlarmManager.Instance.CheckAlarm(AlarmNumber);
                    }
                }
                else
                {
                    AlarmManager.Instance.CheckAlarm(AlarmNumber);
                }
            }
            else
            {
                AlarmManager.Instance.CheckAlarm(AlarmNumber);
            }
        }
        else
        {
            AlarmManager.Instance.CheckAlarm(AlarmNumber);
        }
    }

    // Game Rank
    public void Rank_Download()
    {
        MenuManager.Instance.Rank_DownloadViewportManager.Rank_Download();
    }
    public void Rank_Revenue()
    {
        MenuManager.Instance.Rank_RevenueViewportManager.Rank_Revenue();
    }

    // Game Button
    public void ButtonEvent_OnDevelopingOpenClose()
    {
        // OnDevelopingNumber toggles between 0 and 1. From 0 it goes to 1 and the list opens; from
        // 1 it goes to 2, wraps to 0 and the list closes.
        MenuManager.Instance.OnDevelopingNumber++;
        if (MenuManager.Instance.OnDevelopingNumber == 2)
        {
            MenuManager.Instance.OnDevelopingNumber = 0;
        }

        if (MenuManager.Instance.OnDevelopingNumber == 1)
        {
            MenuManager.Instance.OnDevelopingList.SetActive(true);
            // Opening builds one pooled row for each game in GroupManager.OnDeveloping and starts
            // its countdown through CheckTimeLeft; step 7.1 becomes 7.2.
            for (int i = 0; i < GroupManager.Instance.OnDeveloping.Count; i++)
            {
                GameObject GameDeveloping = Singleton<ObjectPool>.Instance.PopFromPool("GameDeveloping");
                UIObjectTimeBar UIObject = GameDeveloping.GetComponent<UIObjectTimeBar>();
                GameDeveloping.transform.SetParent(MenuManager.Instance.OnDevelopingParent, false);
                MenuManager.Instance.OnDevelopingManager.GameDeveloping.Add(UIObject);
                GameDeveloping.transform.localScale = new Vector3(1, 1);
                GameDeveloping.SetActive(true);

                UIObject.Game = GroupManager.Instance.OnDeveloping[i];
                UIObject.CheckTimeLeft();
            }
            if (DataManager.Instance.isNew == true && TutorialManager.Instance.TutorialNumber == 7.1f)
            {
                TutorialManager.Instance.TutorialNumber = 7.2f;
                TutorialManager.Instance.GuideImage_Open();
            }
        }
        else
        {
            // Closing at step 7.2 returns to 7.1, with GuideImage[22] turned off. Every row's
            // coroutines then stop before it returns to the pool, and the list is cleared.
            if (DataManager.Instance.isNew == true && TutorialManager.Instance.TutorialNumber == 7.2f)
            {
                TutorialManager.Instance.TutorialNumber = 7.1f;
                TutorialManager.Instance.GuideImage[22].InActive();
                TutorialManager.Instance.GuideImage_Open();
            }

            for (int i = 0; i < MenuManager.Instance.OnDevelopingManager.GameDeveloping.Count; i++)
            {
                MenuManager.Instance.OnDevelopingManager.GameDeveloping[i].StopAllCoroutines();
                Singleton<ObjectPool>.Instance.PushToPool("GameDeveloping", MenuManager.Instance.OnDevelopingManager.GameDeveloping[i].gameObject);
                MenuManager.Instance.OnDevelopingManager.GameDeveloping[i].gameObject.SetActive(false);
            }
            MenuManager.Instance.OnDevelopingManager.GameDeveloping.Clear();
            MenuManager.Instance.OnDevelopingList.SetActive(false);
        }
    }
    public void ButtonEvent_OnEducatingOpenClose()
    {
        // Same toggle as the developing list, for staff in GroupManager.OnEducating; here the step
        // pair is 10.6 and 10.7.
        MenuManager.Instance.OnEducatingNumber++;
        if (MenuManager.Instance.OnEducatingNumber == 2)
        {
            MenuManager.Instance.OnEducatingNumber = 0;
        }

        if (MenuManager.Instance.OnEducatingNumber == 1)
        {
            MenuManager.Instance.OnEducatingList.SetActive(true);
            for (int i = 0; i < GroupManager.Instance.OnEducating.Count; i++)
            {
                GameObject OnEducation = Singleton<ObjectPool>.Instance.PopFromPool("MyStaff");
                UIObjectStaffEducationBar UIObject = OnEducation.GetComponent<UIObjectStaffEducationBar>();

                UIObject.Staff = GroupManager.Instance.OnEducating[i];
                OnEducation.transform.SetParent(MenuManager.Instance.OnEducatingParent, false);
                MenuManager.Instance.OnEducatingManager.MyStaff.Add(UIObject);
                OnEducation.transform.localScale = new Vector3(1, 1);
                OnEducation.SetActive(true);

                UIObject.Edu_CountDown();
            }
            if (DataManager.Instance.isNew == true && TutorialManager.Instance.TutorialNumber == 10.6f)
            {
                TutorialManager.Instance.TutorialNumber = 10.7f;
                TutorialManager.Instance.GuideImage_Open();
            }
        }
        else
        {
            if (DataManager.Instance.isNew == true && TutorialManager.Instance.TutorialNumber == 10.7f)
            {
                TutorialManager.Instance.TutorialNumber = 10.6f;
                TutorialManager.Instance.GuideImage[35].InActive();
                TutorialManager.Instance.GuideImage_Open();
            }
            for (int i = 0; i < MenuManager.Instance.OnEducatingManager.MyStaff.Count; i++)
            {
                // Each row's Staff link is cleared before the row returns to the MyStaff pool
                // under MenuManager.ObjectParent.
                MenuManager.Instance.OnEducatingManager.MyStaff[i].Staff = null;
                MenuManager.Instance.OnEducatingManager.MyStaff[i].StopAllCoroutines();
                Singleton<ObjectPool>.Instance.PushToPool("MyStaff", MenuManager.Instance.OnEducatingManager.MyStaff[i].gameObject, MenuManager.Instance.ObjectParent);
                MenuManager.Instance.OnEducatingManager.MyStaff[i].gameObject.SetActive(false);
            }
            MenuManager.Instance.OnEducatingManager.MyStaff.Clear();
            MenuManager.Instance.OnEducatingList.SetActive(false);
        }
    }
    public void ButtonEvent_Asset_Building()
    {
        // With no building, at BuildingNumber 0, nothing opens. Otherwise the current level's
        // image is at BuildingNumber - 1, so level 1 shows the first image, one below the index
        // Company_ConstructOpen uses.
        if(GroupManager.Instance.Player.MyCompany.BuildingNumber > 0)
        {
            for (int i = 0; i < BuildingImage.Count; i++)
            {
                BuildingImage[i].SetActive(false);
            }

            BuildingImage[GroupManager.Instance.Player.MyCompany.BuildingNumber - 1].SetActive(true);
            OpenUI.SetActive(true);
        }
    }

    // Ad Campaign
    public void ButtonEvent_OpenAdCampaign()
    {
        GameInformation Game = GetComponentInParent<UIObjectGameBar>().Game;
        // This button becomes MenuManager.CurrentGame, which ButtonEvent_AddBudget,
        // ButtonEvent_StopAdCampaign and ButtonEvent_ActiveAdCampaign later use to find the game.
        // The pending budget resets to 0.
        MenuManager.Instance.CurrentGame = this;
        MenuManager.Instance.HowMuchBudget = 0;
        TranslateManager.Instance.Game_AdBudget(Game);
        if (ChangeAssetSlider != null)
        {
            ChangeAssetSlider.value = 0;
            ButtonInteracitve.interactable = false;
        }
        // A funded, running campaign offers pause, and a funded, paused one offers activate. An
        // unfunded game shows neither button.
        if (Game.AdBudget > 0)
        {
            if (Game.isOnAdCampaign)
            {
                MenuManager.Instance.ActiveAd.SetActive(false);
                MenuManager.Instance.PauseAd.SetActive(true);
            }
            else
            {
                MenuManager.Instance.ActiveAd.SetActive(true);
                MenuManager.Instance.PauseAd.SetActive(false);
            }
        }
        else
        {
            MenuManager.Instance.ActiveAd.SetActive(false);
            MenuManager.Instance.PauseAd.SetActive(false);
        }
        MenuManager.Instance.AdCampaign.SetActive(true);
    }
    public void ButtonEvent_SetBudget()
    {
        // The pending budget is the slider's fraction of company cash, so 20,000 × 0.25 shows and
        // stores 5,000. With cash at 0 or below nothing changes, and the add button stays locked.
        if (GroupManager.Instance.Player.MyCompany.CompanyCash > 0)
        {
            TranslateManager.Instance.Game_AddBudget.text = string.Format("{0:#,##0} fab", (GroupManager.Instance.Player.MyCompany.CompanyCash * ChangeAssetSlider.value));
            MenuManager.Instance.HowMuchBudget = GroupManager.Instance.Player.MyCompany.CompanyCash * ChangeAssetSlider.value;
            // Opening the panel locked the add button until the slider moves.
            ButtonInteracitve.interactable = true;
        }
    }
    public void ButtonEvent_AddBudget()
    {
        // The pending budget is added to the game found through CurrentGame's parent row, and the
        // campaign is started. Step 8.3 becomes 8.4, and the guide opens on any tutorial step.
        MenuManager.Instance.CurrentGame.GetComponentInParent<UIObjectGameBar>().Game.AdBudget += MenuManager.Instance.HowMuchBudget;
        MenuManager.Instance.CurrentGame.GetComponentInParent<UIObjectGameBar>().Game.ActiveAdCampaign();

        if (DataManager.Instance.isNew)
        {
            if (TutorialManager.Instance.TutorialNumber == 8.3f)
            {
                TutorialManager.Instance.TutorialNumber = 8.4f;
            }
            TutorialManager.Instance.GuideImage_Open();
        }
        Close.SetActive(false);
    }
    public void ButtonEvent_StopAdCampaign()
    {
        // Pausing only clears isOnAdCampaign on the game. The budget stays, so the activate button
        // is offered the next time the panel opens.
        MenuManager.Instance.CurrentGame.GetComponentInParent<UIObjectGameBar>().Game.isOnAdCampaign = false;
        MenuManager.Instance.ActiveAd.SetActive(true);
        MenuManager.Instance.PauseAd.SetActive(false);
        MenuManager.Instance.AdCampaign.SetActive(false);
    }
    public void ButtonEvent_ActiveAdCampaign()
    {
        MenuManager.Instance.CurrentGame.GetComponentInParent<UIObjectGameBar>().Game.ActiveAdCampaign();
        MenuManager.Instance.PauseAd.SetActive(false);
        MenuManager.Instance.ActiveAd.SetActive(true);
        MenuManager.Instance.AdCampaign.SetActive(false);
    }

    // Game Information
    public void ButtonEvent_GameNumberAnimation()
    {
        // Turns on the three objects wired into the guide fields of this button.
        TutorialGuide1.SetActive(true);
        TutorialGuide2.SetActive(true);
        TutorialGuide3.SetActive(true);
    }

    // Company Inforamtion
    public void ButtonEvent_CompanyInformationUI()
    {
        // Opens the panel numbered CompanyInformation_Number. The step checks are separate, but no
        // new value (1.2, 5.2, 6.2, 8.2, 10.2) equals a later source (5.1, 6.1, 8.1, 10.1), so at
        // most one fires per press.
        UIAnimationManager.Instance.CompanyInformationUI(CompanyInformation_Number);

        if (DataManager.Instance.isNew)
        {
            if (TutorialManager.Instance.TutorialNumber == 1.1f)
            {
                TutorialManager.Instance.TutorialNumber = 1.2f;
            }
            if (TutorialManager.Instance.TutorialNumber == 5.1f)
            {
                TutorialManager.Instance.TutorialNumber = 5.2f;
            }
            if (TutorialManager.Instance.TutorialNumber == 6.1f)
            {
                TutorialManager.Instance.TutorialNumber = 6.2f;
            }
            if (TutorialManager.Instance.TutorialNumber == 8.1f)
            {
                TutorialManager.Instance.TutorialNumber = 8.2f;
            }
            if (TutorialManager.Instance.TutorialNumber == 10.1f)
            {
                TutorialManager.Instance.TutorialNumber = 10.2f;
            }
            TutorialManager.Instance.GuideImage_Open();
        }
    }
    public void ButtonEvent_CompanyInformationUI_Inside()
    {
        // Open panels close before the switch. Panel 6 at step 6.2 goes to 6.3 and opens the next
        // object, panel 7 moves 5.2 to 5.3 or 10.2 to 10.3, and panel 8 moves 8.2 to 8.3.
        MenuManager.Instance.Resolution_Current.CloseAll();
        UIAnimationManager.Instance.CompanyInformation_NumberCheck(CompanyInformation_Number);

        if (DataManager.Instance.isNew)
        {
            if (CompanyInformation_Number == 6 && TutorialManager.Instance.TutorialNumber == 6.2f)
            {
                OpenUI.SetActive(true);
                TutorialManager.Instance.TutorialNumber = 6.3f;
                TutorialManager.Instance.GuideImage_Open();
            }
            if (CompanyInformation_Number == 7)
            {
                if (TutorialManager.Instance.TutorialNumber == 5.2f)
                {
                    TutorialManager.Instance.TutorialNumber = 5.3f;
                    TutorialManager.Instance.GuideImage_Open();
                }
                if (TutorialManager.Instance.TutorialNumber == 10.2f)
                {
                    TutorialManager.Instance.TutorialNumber = 10.3f;
                    TutorialManager.Instance.GuideImage_Open();
                }
            }
            if (CompanyInformation_Number == 8)
            {
                if (TutorialManager.Instance.TutorialNumber == 8.2f)
                {
                    TutorialManager.Instance.TutorialNumber = 8.3f;
                    TutorialManager.Instance.GuideImage_Open();
                }
            }
        }
    }
    public void ButtonEvent_SettingInformationUI()
    {
        // Settings counterpart of the panel switch; the Inside variant below closes the open
        // settings panels first.
        UIAnimationManager.Instance.SettingInformation_NumberCheck(CompanyInformation_Number);
    }
    public void ButtonEvent_SettingInformationUI_Inside()
    {
        MenuManager.Instance.Resolution_Current_Setting.CloseAll();
        UIAnimationManager.Instance.SettingInformation_NumberCheck(CompanyInformation_Number);
    }

    // Tutorial UI Button
    public void ButtonEvent_CloseUI()
    {
        if(DataManager.Instance.isNew)
        {
            // At step 3.4, closing also opens the next object, and at 10.5 it moves the tutorial
            // to 10.6. In the tutorial, GuideImage_Close then runs after either change.
            if (DataManager.Instance.isNew)
            {
                if (TutorialManager.Instance.TutorialNumber == 3.4f)
                {
                    OpenUI.SetActive(true);
                }
                if (TutorialManager.Instance.TutorialNumber == 10.5f)
                {
                    TutorialManager.Instance.TutorialNumber = 10.6f;
                    TutorialManager.Instance.GuideImage_Open();
                }
            }
            TutorialManager.Instance.GuideImage_Close();
        }
        MenuManager.Instance.Resolution_Current.CloseAll();
        Close.SetActive(false);
    }

    // Shake Effect Button
    public void ButtonEvent_Celebrate()
    {   
        // AcheivementManager's celebration, used on its own and as part of the portrait and
        // tutorial-end celebrations.
        AcheivementManager.Instance.CelebratePlayer();
    }
    public void ButtonEvent_Open()
    {
        OpenUI.SetActive(true);
    }
    public void ButtonEvent_Close()
    {
        OpenUI.SetActive(false);
    }

    // Setting
    public void ButtonEvent_MyLanguage()
    {
        // On language buttons WhichTeam holds the language value; the texts are retranslated
        // before the menu closes.
        TranslateManager.Instance.MyLanguage = WhichTeam;
        TranslateManager.Instance.TranslateLanguage();

        Close.SetActive(false);
    }
    public void ButtonEvent_Share()
    {
        // 1,000 cash is paid only while TheNumberOfShare is positive, yet the counter drops on
        // every share. With 1 left the player gets 1,000 and the counter becomes 0; the next share
        // pays nothing.
        if(AdManager.Instance.TheNumberOfShare > 0)
        {
            GroupManager.Instance.Player.PlayerCash += 1000;
        }
        AdManager.Instance.TheNumberOfShare--;
        Camera.InActiveCameraMode();
        AlarmManager.Instance.CancelCheckIfThereAreOthers(AlarmNumber);
    }

    // Acheivement
    public void Acheivement_GetReward()
    {
        // CompanyInformation_Number names the achievement whose reward is claimed.
        AcheivementManager.Instance.UpdatedReward(CompanyInformation_Number);
    }

    // Setting
    public void Setting_Rank()
    {
        SocialRankManager.Instance.ShowLeaderBoard();
    }
    public void Setting_OpenRate()
    {
        // Opens an external page with Application.OpenURL; unlike the social links below, this
        // pays no reward.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.capitalismgametycoon");
    }
    public void Setting_OpenLostInSpace()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.listhefrontier");
    }
    public void Setting_OpenFacebook()
    {
        Application.OpenURL("https://www.facebook.com/ExampleStudio/");

        // The 1,000 reward is paid once per network, because the C_ flag set here blocks later
        // presses. RedAlarmCheck and CelebratePlayer then update the achievement display.
        if (AcheivementManager.Instance.C_Facebook == false)
        {
            AcheivementManager.Instance.C_Facebook = true;
            GroupManager.Instance.Player.PlayerCash += 1000;
            AcheivementManager.Instance.RedAlarmCheck();
            AcheivementManager.Instance.CelebratePlayer();
        }
    }
    public void Setting_OpenYoutube()
    {
        Application.OpenURL("https://www.youtube.com/channel/YOUTUBE_CHANNEL_ID/videos");

        // Same one-time 1,000 reward, tracked by C_Youtube.
        if (AcheivementManager.Instance.C_Youtube == false)
        {
            AcheivementManager.Instance.C_Youtube = true;
            GroupManager.Instance.Player.PlayerCash += 1000;
            AcheivementManager.Instance.RedAlarmCheck();
            AcheivementManager.Instance.CelebratePlayer();
        }
    }
    public void Setting_OpenInstagram()
    {
        Application.OpenURL("https://www.instagram.com/examplestudio_official/");

        // Same one-time 1,000 reward, tracked by C_Instagram.
        if (AcheivementManager.Instance.C_Instagram == false)
        {
            AcheivementManager.Instance.C_Instagram = true;
            GroupManager.Instance.Player.PlayerCash += 1000;
            AcheivementManager.Instance.RedAlarmCheck();
            AcheivementManager.Instance.CelebratePlayer();
        }
    }
    public void Setting_OpenTwitter()
    {
        Application.OpenURL("https://twitter.com/examplestudio");

        // Same one-time 1,000 reward, tracked by C_Twitter.
        if (AcheivementManager.Instance.C_Twitter == false)
        {
            AcheivementManager.Instance.C_Twitter = true;
            GroupManager.Instance.Player.PlayerCash += 1000;
            AcheivementManager.Instance.RedAlarmCheck();
            AcheivementManager.Instance.CelebratePlayer();
        }
    }
    public void Setting_OpenSurvey()
    {
        Application.OpenURL("https://docs.google.com/forms/d/e/SURVEY_FORM_ID/viewform");
    }
    public void Setting_BugReport()
    {
        Application.OpenURL("https://docs.google.com/forms/d/e/BUG_REPORT_FORM_ID/viewform");
    }

    public void Setting_Mute()
    {
        // Toggles the background music; the isBGMMute flag and the audio source's mute are always
        // set together.
        if (SoundManager.instance.isBGMMute == false)
        {
            SoundManager.instance.isBGMMute = true;
            SoundManager.instance.BGmusicAudio.mute = true;
        }
        else
        {
            SoundManager.instance.isBGMMute = false;
            SoundManager.instance.BGmusicAudio.mute = false;
        }
    }

    // Shake Effect
    IEnumerator ShakeIt()
    {
        // Each frame the position jitters inside a sphere of radius shake_intensity around
        // ShakingPosition. Each rotation component moves by up to 0.2 × intensity, so ±0.02 at an
        // intensity of 0.1. Intensity then drops by shakeDecay, and the loop stops once it is zero
        // or below.
        while (shake_intensity > 0)
        {
            transform.localPosition = ShakingPosition + Random.insideUnitSphere * shake_intensity;
            transform.localRotation = new Quaternion(
                ShakingRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
                ShakingRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
                ShakingRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
                ShakingRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
            shake_intensity -= shakeDecay;
            yield return null;
        }
        // The position and the rotation are put back when the shake ends.
        ShakingStopped();
        yield return null;
    }
    void ShakingStopped()
    {
        // The position returns to the captured center, and the rotation returns to originRotation
        // rather than to the rotation Shake captured.
        transform.localPosition = ShakingPosition;
        transform.localRotation = originRotation;
    }
    public void Shake()
    {
        // The current pose becomes the center, intensity starts at shakeStrength, and the
        // coroutine is started by name. A second call during a shake resets the intensity and
        // starts another copy, and both copies lower the same shake_intensity each frame.
        ShakingPosition = transform.localPosition;
        ShakingRotation = transform.localRotation;
        shake_intensity = shakeStrength;
        StartCoroutine("ShakeIt");
    }
}
