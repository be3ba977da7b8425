using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The managers and the menus of the scene: every manager on its own object, and the panels,
    /// texts and buttons a person presses, each button a ButtonEvent (or IAP_Purchase) wired as
    /// Unity's scene would wire it and named in Names. The data they hold is in SceneData.cs.
    /// Art is left blank; fields only needing some object are filled by FillBlanks.
    /// </summary>
    public static partial class Scene
    {
        // The parts of the menus the builders below share; set anew by each Build.
        static Transform canvas, popups, topBar;
        static ButtonEvent shake;
        static ScreenSize companyScreens;
        static GameObject companyMenu, settingMenu;

        /// <summary>
        /// Every manager, each on its own object under the root, named by its class. They wake in
        /// this order and start in it: TranslateManager reads its tables in Start before any other
        /// Start draws names from them, and GroupManager comes last, as its Start rolls the first
        /// candidates through the pool, the menus and the picture lists.
        /// </summary>
        static void BuildManagers()
        {
            TranslateManager translate = NewManager<TranslateManager>();
            translate.MyLanguage = "";
            translate.Language = DataFile("Language.csv");
            translate.Name = DataFile("Name.csv");

            NewManager<DataManager>().isNew = true;

            SoundManager sound = NewManager<SoundManager>();
            sound.BGmusicAudio = sound.gameObject.AddComponent<AudioSource>();
            sound.BGmusicAudio.clip = new AudioClip("Background music");
            sound.BGmusicAudio.loop = true;

            NewManager<IAPManager>();

            AdManager ad = NewManager<AdManager>();
            ad.FreeReviewAdTime = FreeReviewAdSeconds;
            ad.FreeReviewAdTime_Reset = FreeReviewAdSeconds;
            ad.SubsidyAdTime = SubsidyAdSeconds;
            ad.SubsidyAdTime_Reset = SubsidyAdSeconds;
            ad.TheNumberOfShare = SharesRewarded;

            UIAnimationManager animation = NewManager<UIAnimationManager>();
            // Pictures 1 to 8 of the profiles; the rivals draw the numbers 0 to 8 left over.
            animation.PlayerImage = new List<Sprite>();
            for (int i = 1; i <= ProfileSkills.GetLength(0); i++)
            {
                animation.PlayerImage.Add(new Sprite("Profile" + i));
            }
            animation.PlayerImageCount = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
            // Logos 0 to 8, each with its company colour.
            animation.CompanyLogo = new List<Sprite>();
            for (int i = 0; i < CompanyColours.Length; i++)
            {
                animation.CompanyLogo.Add(new Sprite("Logo" + i));
            }
            animation.CompanyLogoCount = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
            animation.CompanyBI = new List<Color32>(CompanyColours);

            NewManager<SocialRankManager>();
            NewManager<MenuManager>();
            NewManager<AlarmManager>();
            NewManager<TutorialManager>().TutorialNumber = 1.0f;

            AcheivementManager goals = NewManager<AcheivementManager>();
            goals.ObjectName = "Celebration";
            for (int n = 1; n <= GoalCriteria.Length; n++)
            {
                if (GoalCriteria[n - 1] == null) continue;
                SetField(goals, "CriteriaMission_" + n, new List<int>(GoalCriteria[n - 1]));
                SetField(goals, "MissionReward_" + n, new List<int>(GoalRewards[n - 1]));
            }
            goals.CriteriaMission_8 = goals.CriteriaMission_9 = goals.CriteriaMission_10 = RepeatGoalCriteria;
            goals.MissionReward_8 = goals.MissionReward_9 = goals.MissionReward_10 = RepeatGoalReward;
            goals.CurrentProcess = new List<int>(new int[12]);

            NewManager<ObjectPool>();
            NewManager<MarketManager>();

            GroupManager group = NewManager<GroupManager>();
            group.RefreshCandidate_Current = CandidateRefreshSeconds;
            group.Genre_DevelopingTime = new List<float>(GenreDevelopingTime);
        }

        /// <summary>
        /// The menus: the screen's bars, the company and setting menus with their tabs, the pop-up
        /// panels, the tutorial, the notices and help, the free review and subsidy panels, and the
        /// result panels; then MenuManager's references.
        /// </summary>
        static void BuildUI()
        {
            canvas = Obj("Canvas").transform;
            MenuManager menu = (MenuManager)Names["MenuManager"];

            // Pop-ups live under an object that stays active, so a list or an effect inside one
            // runs whichever tab is open.
            popups = Obj("Popups", canvas).transform;
            menu.ObjectParent = Obj("ObjectParent", popups).transform;

            // The object that shakes at a celebration, and the anchor the goal star grows at.
            shake = Name("Shake", Add<ButtonEvent>("MainScreen", canvas));
            shake.originRotation = Quaternion.identity;
            menu.StarAnimation = Name("StarAnimation", Obj("StarAnimation", canvas));
            menu.StarAnimation.transform.position = new Vector3(0, 4, 0);

            BuildBars(menu);
            BuildCompanyMenu(menu);
            BuildSettingMenu(menu);
            BuildTutorial(menu);
            BuildNotices();
            BuildAdTrigger();
            BuildResults();
            BuildTranslations();
        }

        // ---- The screen's bars ----

        static void BuildBars(MenuManager menu)
        {
            GameObject top = Obj("TopBar", canvas);
            topBar = top.transform;
            menu.Warning = Add<Image>("Warning", top.transform);
            menu.Warning.color = WarningColour;
            menu.WarningTime = Add<Text>("WarningTime", menu.Warning.transform);
            menu.WarningTime.gameObject.SetActive(false);

            // The developing and training lists' icons, shown while their list has entries.
            menu.DevelopementActive = Press("DevelopingList", canvas, "ButtonEvent_OnDevelopingOpenClose").gameObject;
            menu.DevelopementActive.SetActive(false);
            menu.EducationActive = Press("EducatingList", canvas, "ButtonEvent_OnEducatingOpenClose").gameObject;
            menu.EducationActive.SetActive(false);

            // The main menu, hidden during the tutorial.
            GameObject bottom = Name("BottomPanel", Obj("BottomPanel", canvas));
            menu.BottomPanel = bottom;
            bottom.SetActive(false);
            Press("Company", bottom.transform, "ButtonEvent_CompanyInformationUI").CompanyInformation_Number = 1;
            Press("Shop", bottom.transform, "ButtonEvent_SettingInformationUI").CompanyInformation_Number = 1;
            Press("Goal", bottom.transform, "ButtonEvent_SettingInformationUI").CompanyInformation_Number = 2;
            ButtonEvent setting = Press("Setting", bottom.transform, "ButtonEvent_SettingInformationUI");
            setting.CompanyInformation_Number = 3;
            menu.Setting = setting.gameObject;
            menu.Setting.transform.position = new Vector3(6, -8, 0);
            Press("CameraOpen", bottom.transform, "ButtonEvent_Open");
        }

        // ---- The company menu: ten tabs ----

        static void BuildCompanyMenu(MenuManager menu)
        {
            companyMenu = Name("CompanyMenu", Obj("CompanyMenu", canvas));
            companyMenu.SetActive(false);
            Transform menuT = companyMenu.transform;
            companyScreens = Name("ScreenSize", companyMenu.AddComponent<ScreenSize>());
            menu.Resolution_Current = companyScreens;

            string[] tabs = { "Profile", "Value", "Asset", "MarketShare", "MA", "NewProject", "Staff", "Game", "Rank", "User" };
            GameObject[] panels = new GameObject[tabs.Length];
            for (int i = 0; i < tabs.Length; i++)
            {
                panels[i] = Name(tabs[i] + "Panel", Obj(tabs[i], menuT));
                panels[i].SetActive(false);
                SetField(companyScreens, tabs[i], panels[i]);

                ButtonEvent tab = Press("Tab" + (i + 1), menuT, "ButtonEvent_CompanyInformationUI_Inside");
                tab.CompanyInformation_Number = i + 1;

                // Help page i explains tab i + 1.
                Press("Help" + i, panels[i].transform, "CheckHelp").AlarmNumber = i;
            }

            ButtonEvent close = Press("CompanyClose", menuT, "ButtonEvent_CloseUI");
            close.Close = companyMenu;

            BuildProfile(panels[0].transform);
            BuildAsset(panels[2].transform);
            BuildMA(menu, panels[4].transform);
            BuildNewProject(menu, panels[5].transform, ((ButtonEvent)Names["Tab6"]));
            BuildStaff(menu, panels[6].transform);

            // The game tab's list and the rankings.
            menu.GameViewportManager = ViewportList("GameViewportManager", panels[7].transform, true, out menu.GameParent);
            Press("RankDownload", panels[8].transform, "Rank_Download");
            Press("RankRevenue", panels[8].transform, "Rank_Revenue");
            menu.Rank_DownloadViewportManager = ViewportList("Rank_DownloadViewportManager", panels[8].transform, true, out menu.Rank_DownloadParent);
            menu.Rank_RevenueViewportManager = ViewportList("Rank_RevenueViewportManager", panels[8].transform, false, out menu.Rank_RevenueParent);

            BuildLists(menu);
        }

        /// <summary>The profile tab: names, picture, logo, starting reward and investing.</summary>
        static void BuildProfile(Transform profile)
        {
            // The player's name; a later rename goes through notice 0.
            InputField playerName = Name("PlayerNameInput", Add<InputField>("PlayerNameInput", profile));
            ButtonEvent nameConfirm = Press("NameConfirm", profile, "Player_ChangeName");
            nameConfirm.PlayerName = playerName;
            nameConfirm.AlarmNumber = NoticeRename;

            // The starting reward, opened by the first picture: its boxes spin, then it pays.
            GameObject reward = Panel("StartReward", popups, false);
            GameObject rewardIntro = Panel("RewardIntro", reward.transform, true);
            GameObject rewardDetail = Panel("RewardDetail", reward.transform, false);
            EffectManager[] boxes = RewardBoxes("RewardBox", rewardIntro.transform);
            ButtonEvent rewardNext = Press("RewardNext", rewardIntro.transform, "Player_RewardNext");
            rewardNext.OpenUI = rewardDetail;
            rewardNext.Close = rewardIntro;
            ButtonEvent rewardTake = Press("Reward", rewardDetail.transform, "Player_ProfileSelect_Reward");
            rewardTake.OpenUI = reward;
            rewardTake.Close = rewardDetail;

            // The eight pictures, each a profile preset; a later change goes through notice 1.
            GameObject pictures = Panel("PicturePanel", popups, false);
            ButtonEvent pictureOpen = Press("PictureOpen", profile, "Player_ProfileOpen");
            pictureOpen.OpenUI = pictures;
            Transform presets = Obj("ProfilePresets", canvas).transform;
            for (int i = 1; i <= ProfileSkills.GetLength(0); i++)
            {
                StaffInformation preset = Name("Profile" + i, Add<StaffInformation>("Profile" + i, presets));
                preset.StaffName = "";
                preset.StaffImage = ((UIAnimationManager)Names["UIAnimationManager"]).PlayerImage[i - 1];
                preset.Skill_Dev = ProfileSkills[i - 1, 0];
                preset.Skill_Design = ProfileSkills[i - 1, 1];
                preset.Skill_ProductManagement = ProfileSkills[i - 1, 2];
                preset.Skill_Marketing = ProfileSkills[i - 1, 3];

                ButtonEvent picture = Press("Picture" + i, pictures.transform, "Player_ProfileSelect");
                picture.ProfileInformation = preset;
                picture.PlayerProfileNumber = i;
                picture.AlarmNumber = NoticePicture;
                picture.OpenUI = reward;
                picture.Close = pictures;
                picture.Round1 = boxes[0];
                picture.Round2 = boxes[1];
                picture.Round3 = boxes[2];
                picture.ShakeEffect = shake;
                picture.Skill_Dev = Add<Text>("Skill_Dev", picture.transform);
                picture.Skill_Design = Add<Text>("Skill_Design", picture.transform);
                picture.Skill_ProductManagement = Add<Text>("Skill_ProductManagement", picture.transform);
                picture.Skill_Marekting = Add<Text>("Skill_Marketing", picture.transform);
                pictureOpen.ProfileSkill.Add(picture);
            }

            // The company's name; a later rename goes through notice 2. This row, the logo's and the
            // investing's are hidden until the tutorial's step 2 reveals them.
            GameObject companyRow = Obj("CompanyNameRow", profile);
            InputField companyName = Name("CompanyNameInput", Add<InputField>("CompanyNameInput", companyRow.transform));
            ButtonEvent companyConfirm = Press("CompanyNameConfirm", companyRow.transform, "Company_ChangeName");
            companyConfirm.PlayerName = companyName;
            companyConfirm.AlarmNumber = NoticeCompanyRename;

            // The logos 1 to 8; a later change goes through notice 3.
            GameObject logos = Panel("LogoPanel", popups, false);
            Press("LogoOpen", Obj("LogoRow", profile).transform, "ButtonEvent_Open").OpenUI = logos;
            for (int i = 1; i <= 8; i++)
            {
                ButtonEvent logo = Press("Logo" + i, logos.transform, "Company_ProfileSelect");
                logo.PlayerProfileNumber = i;
                logo.AlarmNumber = NoticeLogo;
                logo.Close = logos;
            }

            // Investing the player's cash into the company: the slider, then the confirm.
            GameObject invest = Panel("InvestPanel", popups, false);
            Slider slider = Name("InvestSlider", Add<Slider>("InvestSlider", invest.transform));
            ButtonEvent investConfirm = Press("Invest", invest.transform, "Player_InvestToCompany");
            investConfirm.ChangeAssetSlider = slider;
            investConfirm.Close = invest;
            Button confirmButton = investConfirm.GetComponent<Button>();
            confirmButton.interactable = false;
            ButtonEvent investSlide = Press("InvestSlide", invest.transform, "Player_InvestNumberChange");
            investSlide.ChangeAssetSlider = slider;
            investSlide.ButtonInteracitve = confirmButton;
            ButtonEvent investOpen = Press("InvestOpen", Obj("InvestRow", profile).transform, "Player_ProfileOpen");
            investOpen.ChangeAssetSlider = slider;
            investOpen.ButtonInteracitve = confirmButton;
            investOpen.OpenUI = invest;
        }

        /// <summary>The asset tab: the building's upgrade panel and its picture.</summary>
        static void BuildAsset(Transform asset)
        {
            GameObject upgrade = Panel("UpgradePanel", popups, false);
            ButtonEvent open = Press("ConstructOpen", asset, "Company_ConstructOpen");
            open.OpenUI = upgrade;
            open.BuildingImage = BuildingPictures(upgrade.transform);
            Press("Upgrade", upgrade.transform, "Company_Construct").Close = upgrade;
            Press("UpgradeClose", upgrade.transform, "ButtonEvent_Close").OpenUI = upgrade;

            GameObject building = Panel("AssetBuildingPanel", popups, false);
            ButtonEvent show = Press("AssetBuilding", asset, "ButtonEvent_Asset_Building");
            show.OpenUI = building;
            show.BuildingImage = BuildingPictures(building.transform);
            Press("AssetBuildingClose", building.transform, "ButtonEvent_Close").OpenUI = building;

            // The panel a tap on a building opens; the map part gives it its views and buttons.
            MenuManager menu = (MenuManager)Names["MenuManager"];
            menu.Information_ConstructBuilding = Name("BuildingPanel", Panel("BuildingPanel", popups, false));
        }

        /// <summary>One picture for each building level 0 to 11.</summary>
        static List<GameObject> BuildingPictures(Transform parent)
        {
            List<GameObject> pictures = new List<GameObject>();
            for (int level = 0; level < 12; level++)
            {
                pictures.Add(Panel("Building " + level, parent, false));
            }
            return pictures;
        }

        /// <summary>The takeover tab: listing, the local and the global market.</summary>
        static void BuildMA(MenuManager menu, Transform ma)
        {
            Press("IPO", ma, "Initial_IPO");
            Press("MALocal", ma, "MA_Local");
            Press("MAGlobal", ma, "MA_Global");
            menu.MA_LocalViewportManager = ViewportList("MA_LocalViewportManager", ma, true, out menu.MA_LocalParent);
            menu.MA_GlobalViewportManager = ViewportList("MA_GlobalViewportManager", ma, false, out menu.MA_GlobalParent);
            menu.MA_GlobalViewportManager.Server = Panel("Server", menu.MA_GlobalViewportManager.transform, false);
        }

        /// <summary>
        /// The new-project tab: six pages (name, genre, then the two slots of each role), the
        /// draft game and its estimate, and the launch.
        /// </summary>
        static void BuildNewProject(MenuManager menu, Transform project, ButtonEvent tab6)
        {
            GameInformation draft = Name("GameOnDevelopement", Add<GameInformation>("GameOnDevelopement", project));
            draft.ObjectName = "Game";
            draft.GameName = "";
            draft.GameGenre = "";
            menu.GameOnDevelopement = draft;

            NewProjectPoint estimate = Name("NewProjectPoint", Add<NewProjectPoint>("Estimate", project));
            estimate.Project = draft;
            estimate.Genre_DevelopingTime = new List<float>(GenreDevelopingTime);
            estimate.Genre_Maxarpu = new List<float>(GenreMaxArpu);
            estimate.Genre_Max_cpi_Design = new List<float>(GenreMaxCpiDesign);
            estimate.TotalPoint = Label("TotalPoint", estimate.transform, "0");
            estimate.Revenue = Label("Revenue", estimate.transform, "0 fab");
            estimate.Cost_Design = Label("Cost_Design", estimate.transform, "0 fab");
            estimate.Cost_Marketing = Label("Cost_Marketing", estimate.transform, "-0 fab");
            estimate.GameName = Label("GameName", estimate.transform, "");
            estimate.GameGenre = Label("GameGenre", estimate.transform, "Genre");
            estimate.DevelopingTime = Label("DevelopingTime", estimate.transform, "00 : 00 : 00");
            estimate.HalfRating = Panel("HalfRating", estimate.transform, false);
            estimate.Rating = new List<GameObject>();
            for (int i = 1; i <= 5; i++)
            {
                estimate.Rating.Add(Panel("Star " + i, estimate.transform, false));
            }
            estimate.Reset_GameGenre = estimate.GameGenre;
            menu.Estimating = estimate;

            menu.GameDevelopement = new List<GameObject>();
            for (int page = 0; page < 6; page++)
            {
                menu.GameDevelopement.Add(Panel("Page " + page, project, page == 0));
            }
            tab6.OpenUI = menu.GameDevelopement[0];
            ButtonEvent left = Press("PageLeft", project, "Game_DevelopementMove");
            left.isRight = false;
            ButtonEvent right = Press("PageRight", project, "Game_DevelopementMove");
            right.isRight = true;

            // Page 0: the name.
            InputField name = Name("ProjectNameInput", Add<InputField>("ProjectNameInput", menu.GameDevelopement[0].transform));
            estimate.Reset_GameName = name;
            ButtonEvent nameConfirm = Press("ProjectNameConfirm", menu.GameDevelopement[0].transform, "Game_ChangeName");
            nameConfirm.PlayerName = name;
            nameConfirm.GameOnDevelopement = draft;
            nameConfirm.Estimating = estimate;

            // Page 1: the genre list, one button a genre, its label the genre's name.
            GameObject genres = Panel("GenrePanel", popups, false);
            Press("GenreOpen", menu.GameDevelopement[1].transform, "ButtonEvent_Open").OpenUI = genres;
            foreach (string genre in Genres)
            {
                ButtonEvent button = Press("Genre" + genre.Replace(" ", ""), genres.transform, "Game_ChangeGenre");
                button.Skill_Design = Label("Label", button.transform, genre);
                button.Skill_Dev = estimate.GameGenre;
                button.GameOnDevelopement = draft;
                button.Estimating = estimate;
                button.Close = genres;
            }

            // Pages 2 to 5: developers, designers, product managers, marketers, two slots each.
            // A slot's add button opens the staff list; the chosen member's picture replaces it,
            // and pressing the picture empties the slot again.
            menu.ProjectViewportManager = ViewportList("ProjectViewportManager", popups, false, out menu.ProjectParent);
            menu.Setting_AddStaff = new List<GameObject>();
            menu.Setting_NewStaff = new List<GameObject>();
            string[] slots = { "Dev1", "Dev2", "Designer1", "Designer2", "PM1", "PM2", "Marketer1", "Marketer2" };
            for (int i = 0; i < slots.Length; i++)
            {
                Transform page = menu.GameDevelopement[2 + i / 2].transform;
                ButtonEvent add = Press("Add" + slots[i], page, "Game_TeamOpen");
                add.WhichTeam = slots[i];
                add.OpenUI = menu.ProjectViewportManager.gameObject;
                add.GameOnDevelopement = draft;
                add.Estimating = estimate;
                add.NewStaff = Add<Image>("Staff" + slots[i], page);
                add.NewStaffSkill = Add<Text>("Skill", add.NewStaff.transform);
                add.NewStaff.gameObject.SetActive(false);

                ButtonEvent remove = Press("Remove" + slots[i], add.NewStaff.transform, "Game_TeamExclude");
                remove.WhichTeam = slots[i];
                remove.GameOnDevelopement = draft;
                remove.Estimating = estimate;
                remove.OpenUI = add.gameObject;
                remove.Close = add.NewStaff.gameObject;

                menu.Setting_AddStaff.Add(add.gameObject);
                menu.Setting_NewStaff.Add(add.NewStaff.gameObject);
            }

            // The launch closes the menu; a missing name, genre or role shows notice 13.
            ButtonEvent launch = Press("Launch", project, "Game_Launch");
            launch.GameOnDevelopement = draft;
            launch.Estimating = estimate;
            launch.AlarmNumber = NoticeProject;
            launch.Close = companyMenu;
        }

        /// <summary>The staff tab: the recruits, renewing them, firing and training.</summary>
        static void BuildStaff(MenuManager menu, Transform staff)
        {
            Press("StaffRetry", staff, "Staff_Retry");
            Press("HeadHunter", staff, "Staff_Headhunter");

            // The recruits' list stays active, as the candidates are rolled into it every 300
            // seconds whatever is open; its window is what opens and closes.
            GameObject window = Panel("RecruitWindow", popups, false);
            menu.StaffRecruitViewportManager = ViewportList("StaffRecruitViewportManager", popups, true, out menu.RecruitParent);
            Press("RecruitOpen", staff, "Player_ProfileOpen").OpenUI = window;
            Press("RecruitClose", window.transform, "Player_ProfileClose").Close = window;

            // Firing: the staff row's fire button puts its member on this button.
            menu.Fire = Panel("FirePanel", popups, false);
            menu.WhichStaff = Press("Fire", menu.Fire.transform, "Staff_Fire");
            Press("FireCancel", menu.Fire.transform, "ButtonEvent_Close").OpenUI = menu.Fire;

            // Training: the staff row's training button shows its member here; the skills' buttons
            // are hidden until the tutorial's step 10 reveals them.
            menu.EducationObject = Panel("EducationPanel", popups, false);
            Education_Staff education = Name("Education_Staff", menu.EducationObject.AddComponent<Education_Staff>());
            Transform training = Obj("Training", menu.EducationObject.transform).transform;
            education.Education_Dev = Press("TrainDev", training, "Staff_EducationStart", "1");
            education.Education_Design = Press("TrainDesign", training, "Staff_EducationStart", "2");
            education.Education_ProductManagement = Press("TrainPM", training, "Staff_EducationStart", "3");
            education.Education_Marketing = Press("TrainMarketing", training, "Staff_EducationStart", "4");
            foreach (ButtonEvent train in new[] { education.Education_Dev, education.Education_Design, education.Education_ProductManagement, education.Education_Marketing })
            {
                train.Close = menu.EducationObject;
            }
            Press("EducationClose", menu.EducationObject.transform, "Player_ProfileClose").Close = menu.EducationObject;
        }

        /// <summary>The developing and training lists, and the advertising panel of a game row.</summary>
        static void BuildLists(MenuManager menu)
        {
            menu.OnDevelopingList = Panel("OnDevelopingList", popups, false);
            menu.OnDevelopingManager = ViewportList("OnDevelopingManager", menu.OnDevelopingList.transform, true, out menu.OnDevelopingParent);
            menu.OnEducatingList = Panel("OnEducatingList", popups, false);
            menu.OnEducatingManager = ViewportList("OnEducatingManager", menu.OnEducatingList.transform, true, out menu.OnEducatingParent);

            menu.AdCampaign = Name("AdCampaign", Panel("AdCampaign", popups, false));
            Slider budget = Name("AdBudgetSlider", Add<Slider>("AdBudgetSlider", menu.AdCampaign.transform));
            ButtonEvent add = Press("AdBudgetAdd", menu.AdCampaign.transform, "ButtonEvent_AddBudget");
            add.ChangeAssetSlider = budget;
            add.Close = menu.AdCampaign;
            ButtonEvent slide = Press("AdBudgetSlide", menu.AdCampaign.transform, "ButtonEvent_SetBudget");
            slide.ChangeAssetSlider = budget;
            slide.ButtonInteracitve = add.GetComponent<Button>();
            // Resume shows while a campaign is paused, stop while it runs.
            ButtonEvent resume = Press("AdResume", menu.AdCampaign.transform, "ButtonEvent_ActiveAdCampaign");
            menu.ActiveAd = resume.gameObject;
            ButtonEvent stop = Press("AdStop", menu.AdCampaign.transform, "ButtonEvent_StopAdCampaign");
            menu.PauseAd = stop.gameObject;
            Press("AdCampaignClose", menu.AdCampaign.transform, "ButtonEvent_Close").OpenUI = menu.AdCampaign;
        }

        /// <summary>A ViewportManager on its own object, with the object its rows go under.</summary>
        static ViewportManager ViewportList(string name, Transform parent, bool active, out Transform rows)
        {
            ViewportManager list = Name(name, Add<ViewportManager>(name, parent));
            rows = Obj("Content", list.transform).transform;
            list.gameObject.SetActive(active);
            return list;
        }

        // ---- The setting menu: shop, goals, settings ----

        static void BuildSettingMenu(MenuManager menu)
        {
            settingMenu = Name("SettingMenu", Obj("SettingMenu", canvas));
            settingMenu.SetActive(false);
            menu.InformationTab_Setting = settingMenu;
            Transform menuT = settingMenu.transform;
            ScreenSize settingScreens = Name("ScreenSize_Setting", settingMenu.AddComponent<ScreenSize>());
            menu.Resolution_Current_Setting = settingScreens;

            GameObject shop = Name("ShopPanel", Panel("Shop", menuT, false));
            GameObject goal = Name("GoalPanel", Panel("Goal", menuT, false));
            GameObject setting = Name("SettingPanel", Panel("Setting", menuT, false));
            companyScreens.Shop = shop;
            companyScreens.Goal = goal;
            companyScreens.Setting = setting;
            // Both menus close every panel of both, so one tab is left open at a time.
            foreach (FieldInfo field in typeof(ScreenSize).GetFields())
            {
                field.SetValue(settingScreens, field.GetValue(companyScreens));
            }

            for (int i = 1; i <= 3; i++)
            {
                Press("SettingTab" + i, menuT, "ButtonEvent_SettingInformationUI_Inside").CompanyInformation_Number = i;
            }
            Press("SettingClose", menuT, "ButtonEvent_Close").OpenUI = settingMenu;

            BuildShop(shop.transform);
            BuildGoals(goal.transform);
            BuildSettings(setting.transform);
        }

        /// <summary>The shop: one purchase button a product, the restore button, the loading mark.</summary>
        static void BuildShop(Transform shop)
        {
            IAPManager iap = (IAPManager)Names["IAPManager"];
            string[] fields =
            {
                "Button_isNoAdUser", "Button_Fab3", "Button_Fab5", "Button_Fab10", "Button_Fab30",
                "Button_Skilldev", "Button_Skilldes", "Button_Skillpm", "Button_Skillmarket",
                "Button_Specialistall", "Button_Specialistdev", "Button_Specialistdes", "Button_Specialistpm", "Button_Specialistmarket",
            };
            for (int i = 0; i < fields.Length; i++)
            {
                IAP_Purchase buy = Purchase(Products[i, 0], shop, "ProductPurchase");
                buy.productId = Products[i, 1];
                SetField(iap, fields[i], buy.GetComponent<Button>());
            }
            Purchase("Restore", shop, "RestoreNonConsumable").productId = "";

            EffectManager loading = Name("PurchaseLoading", Add<EffectManager>("PurchaseLoading", canvas));
            loading.isRewardBox = true;
            loading.speed = 5;
            loading.gameObject.SetActive(false);
            iap.PurchaseLoading = loading.gameObject;
        }

        static IAP_Purchase Purchase(string name, Transform parent, string click)
        {
            GameObject button = Obj(name, parent);
            return Name(name, Clicks(button, button.AddComponent<IAP_Purchase>(), click));
        }

        /// <summary>The goals: twelve cards, each with its texts, bar and claim button.</summary>
        static void BuildGoals(Transform goal)
        {
            AcheivementManager goals = (AcheivementManager)Names["AcheivementManager"];
            for (int n = 1; n <= 12; n++)
            {
                GameObject card = Obj("Goal " + n, goal);
                SetField(goals, "MissionName_" + n, Label("MissionName", card.transform, GoalNames[n - 1]));
                SetField(goals, "Progress_" + n, Label("Progress", card.transform, ""));
                SetField(goals, "Cash_" + n, Label("Cash", card.transform, ""));
                Image fill = Add<Image>("FillProgress", card.transform);
                fill.fillAmount = 0;
                SetField(goals, "FillProgress_" + n, fill);

                // A claim button unlocks when its goal is met.
                ButtonEvent claim = Press("Claim" + n, card.transform, "Acheivement_GetReward");
                claim.CompanyInformation_Number = n;
                Button button = claim.GetComponent<Button>();
                button.interactable = false;
                SetField(goals, "Claim_" + n, button);
            }
            goals.FireOnRight = Obj("FireOnRight", canvas).transform;
            goals.FireOnRight.position = new Vector3(6, -6, 0);
            goals.FireOnLeft = Obj("FireOnLeft", canvas).transform;
            goals.FireOnLeft.position = new Vector3(-6, -6, 0);
        }

        /// <summary>The settings: languages, music, the links and their badges, the leaderboard.</summary>
        static void BuildSettings(Transform setting)
        {
            AcheivementManager goals = (AcheivementManager)Names["AcheivementManager"];

            GameObject languages = Panel("LanguagePanel", popups, false);
            Press("LanguageOpen", setting, "ButtonEvent_Open").OpenUI = languages;
            foreach (string language in Languages)
            {
                ButtonEvent button = Press("Language" + language, languages.transform, "ButtonEvent_MyLanguage");
                button.WhichTeam = language;
                button.Close = languages;
            }

            string[,] settings =
            {
                { "Mute", "Setting_Mute" }, { "Leaderboard", "Setting_Rank" }, { "Rate", "Setting_OpenRate" },
                { "LostInSpace", "Setting_OpenLostInSpace" }, { "Survey", "Setting_OpenSurvey" }, { "BugReport", "Setting_BugReport" },
            };
            for (int i = 0; i < settings.GetLength(0); i++)
            {
                Press(settings[i, 0], setting, settings[i, 1]);
            }
            // Each social page's badge shows until it is first visited.
            goals.Active_Facebook = Obj("Badge", Press("Facebook", setting, "Setting_OpenFacebook").transform);
            goals.Active_Youtube = Obj("Badge", Press("Youtube", setting, "Setting_OpenYoutube").transform);
            goals.Active_Instagram = Obj("Badge", Press("Instagram", setting, "Setting_OpenInstagram").transform);
            goals.Active_Twitter = Obj("Badge", Press("Twitter", setting, "Setting_OpenTwitter").transform);
            goals.Active_Setting = Obj("Badge", ((ButtonEvent)Names["Setting"]).transform);
            goals.Active_GoalButton = Obj("Badge", ((ButtonEvent)Names["SettingTab2"]).transform);
            goals.Active_SettingButton = Obj("Badge", ((ButtonEvent)Names["SettingTab3"]).transform);

            // Camera mode, opened from the main menu: a card to share; sharing pays through notice 14.
            GameObject camera = Name("CameraMode", Panel("CameraMode", popups, false));
            NatShareSharingButton share = Name("NatShareSharingButton", camera.AddComponent<NatShareSharingButton>());
            share.CameraMode = camera;
            ((ButtonEvent)Names["CameraOpen"]).OpenUI = camera;
            Press("Share", camera.transform, "CheckAlarm").AlarmNumber = NoticeShare;
            Press("CameraClose", camera.transform, "ButtonEvent_Close").OpenUI = camera;
        }

        // ---- The tutorial ----

        static void BuildTutorial(MenuManager menu)
        {
            TutorialManager tutorial = (TutorialManager)Names["TutorialManager"];
            Transform root = Obj("Tutorial", canvas).transform;

            // The greeting shows first; its button moves the tutorial to 1.1.
            tutorial.Greeting = Name("Greeting", Obj("Greeting", root));
            ButtonEvent greeting = Press("GreetingNext", tutorial.Greeting.transform, "Player_TutorialGreeting_Next");
            greeting.isGreetingFinished = true;
            greeting.Close = tutorial.Greeting;

            // The step cards (step n at n - 1), shown from step 1.1 in place of the greeting.
            tutorial.TutorialIntroduction = Panel("TutorialIntroduction", root, false);
            greeting.OpenUI = tutorial.TutorialIntroduction;
            // The main menu stays hidden until the tutorial ends, so the cards have their own
            // button to the company menu (steps 1.1, 5.1, 6.1, 8.1, 10.1).
            Press("TutorialCompany", tutorial.TutorialIntroduction.transform, "ButtonEvent_CompanyInformationUI").CompanyInformation_Number = 1;
            tutorial.TutorialList = new List<GameObject>();
            for (int i = 0; i < TutorialSteps.Length; i++)
            {
                GameObject step = Panel("Step " + (i + 1), tutorial.TutorialIntroduction.transform, i == 0);
                Label("Text", step.transform, TutorialSteps[i]);
                tutorial.TutorialList.Add(step);
            }

            // The progress bar: a mark for each step from 2 on.
            menu.TutorialProgressBar = Panel("TutorialProgressBar", root, true);
            tutorial.ProgressList = new List<GameObject>();
            for (int i = 2; i <= TutorialSteps.Length; i++)
            {
                tutorial.ProgressList.Add(Panel("Progress " + i, menu.TutorialProgressBar.transform, false));
            }

            // The 37 guides, sorted by their number; none shows until step 1.1.
            Transform guides = Obj("Guides", root).transform;
            tutorial.GuideImage = new List<TutorialGuideInformation>();
            for (int i = 0; i < GuideNumbers.Length; i++)
            {
                TutorialGuideInformation guide = Add<TutorialGuideInformation>("Guide " + GuideNumbers[i].ToString("0.0#", System.Globalization.CultureInfo.InvariantCulture), guides);
                guide.CurrentTutorialGuideNumber = GuideNumbers[i];
                Label("Text", guide.transform, GuideTexts[i]);
                guide.gameObject.SetActive(false);
                tutorial.GuideImage.Add(guide);
            }

            // The parts each step reveals, hidden until then: the company's name, logo and investing;
            // the staff tab and recruiting; the new-project tab; the developing list; the game tab
            // and the free review; training.
            // (The free review's side is added where it is built.)
            tutorial.Tutorial2HideInspector = Hidden(Part("CompanyNameConfirm").parent, Part("LogoOpen").parent, Part("InvestOpen").parent);
            tutorial.Tutorial5HideInspector = Hidden(Part("Tab7"), Part("RecruitOpen"));
            tutorial.Tutorial6HideInspector = Hidden(Part("Tab6"));
            tutorial.Tutorial7HideInspector = Hidden(Part("DevelopingList"));
            tutorial.Tutorial8HideInspector = Hidden(Part("Tab8"));
            tutorial.Tutorial10HideInspector = Hidden(Part("TrainDev").parent);

            // Hidden during the tutorial: the main menu; hidden after it: the tutorial's cards, bar
            // and guides (the last guide stays on when the tutorial ends).
            tutorial.HideDuringTutorial = new List<GameObject> { menu.BottomPanel };
            tutorial.HideAfterTutorial = new List<GameObject> { tutorial.TutorialIntroduction, menu.TutorialProgressBar, guides.gameObject };

            // The last guide, shown when the last training is finished; closing it ends the
            // tutorial with a celebration.
            tutorial.FinalGuide = Panel("FinalGuide", root, false);
            GameObject celebration = Name("CelebrationPanel", Panel("CelebrationPanel", popups, false));
            EffectManager[] boxes = RewardBoxes("FinalBox", celebration.transform);
            Press("CelebrationClose", celebration.transform, "ButtonEvent_Close").OpenUI = celebration;
            ButtonEvent finalClose = Press("FinalGuideClose", tutorial.FinalGuide.transform, "Player_ProfileClose");
            finalClose.Close = tutorial.FinalGuide;
            finalClose.OpenUI = celebration;
            finalClose.Round1 = boxes[0];
            finalClose.Round2 = boxes[1];
            finalClose.Round3 = boxes[2];
            finalClose.ShakeEffect = shake;
        }

        static Transform Part(string name)
        {
            return ((Component)Names[name]).transform;
        }

        /// <summary>Those parts, hidden (until a tutorial step reveals them).</summary>
        static List<GameObject> Hidden(params Transform[] parts)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (Transform part in parts)
            {
                part.gameObject.SetActive(false);
                list.Add(part.gameObject);
            }
            return list;
        }

        // ---- Notices and help ----

        static void BuildNotices()
        {
            AlarmManager alarm = (AlarmManager)Names["AlarmManager"];
            alarm.Alarm = Name("Alarm", Panel("Alarm", canvas, false));
            alarm.Notice = new List<GameObject>();
            ButtonEvent[] closes = new ButtonEvent[NoticeTexts.Length];
            for (int n = 0; n < NoticeTexts.Length; n++)
            {
                GameObject notice = Panel("Notice " + n, alarm.Alarm.transform, false);
                Label("Text", notice.transform, NoticeTexts[n]);
                alarm.Notice.Add(notice);
                closes[n] = Press("Notice" + n + "Close", notice.transform, "CancelAlarm");
                closes[n].AlarmNumber = n;
            }

            // The renames put the stored name back when cancelled.
            InputField playerName = (InputField)Names["PlayerNameInput"];
            InputField companyName = (InputField)Names["CompanyNameInput"];
            GameObject pictures = ((ButtonEvent)Names["Picture1"]).Close;
            GameObject logos = ((ButtonEvent)Names["Logo1"]).Close;
            closes[NoticeRename].PlayerName = playerName;
            closes[NoticeCompanyRename].PlayerName = companyName;
            closes[NoticePicture].Close = pictures;
            closes[NoticeLogo].Close = logos;

            ButtonEvent rename = NoticeButton("RenameVideo", NoticeRename, "Admanager_ChangingUserName");
            rename.PlayerName = playerName;
            ButtonEvent picture = NoticeButton("PictureVideo", NoticePicture, "Admanager_ChangingUserProfile");
            picture.Close = pictures;
            ButtonEvent companyRename = NoticeButton("CompanyRenameVideo", NoticeCompanyRename, "Admanager_ChangingCompanyName");
            companyRename.PlayerName = companyName;
            ButtonEvent logo = NoticeButton("LogoVideo", NoticeLogo, "Admanager_ChangingCompanyLogo");
            logo.Close = logos;

            // A new picture or logo is handed to the notice's video button.
            for (int i = 1; i <= 8; i++)
            {
                ButtonEvent choice = (ButtonEvent)Names["Picture" + i];
                choice.ButtonInteracitve = picture.GetComponent<Button>();
                choice.ButtonInteracitve2 = closes[NoticePicture].GetComponent<Button>();
                ((ButtonEvent)Names["Logo" + i]).ButtonInteracitve = logo.GetComponent<Button>();
            }

            // Too little cash for the building: a subsidy, the shop's packages, or the shop.
            NoticeButton("NeedSubsidy", NoticeBuildingCash, "Company_NeedSubsidy");
            NoticeButton("NeedPackage", NoticeBuildingCash, "Company_NeedPackage").CompanyInformation_Number = 1;
            foreach (int n in new[] { NoticeBuildingCash, NoticeTakeoverCash, NoticeBankrupt })
            {
                NoticeButton("Notice" + n + "Shop", n, "ShopCheck");
            }

            ButtonEvent shareReward = NoticeButton("ShareReward", NoticeShare, "ButtonEvent_Share");
            shareReward.Camera = (NatShareSharingButton)Names["NatShareSharingButton"];

            // Help: one page for each company tab.
            alarm.Help = Name("Help", Panel("Help", canvas, false));
            alarm.Guide = new List<GameObject>();
            for (int n = 0; n < HelpTexts.Length; n++)
            {
                GameObject page = Panel("Guide " + n, alarm.Help.transform, false);
                Label("Text", page.transform, HelpTexts[n]);
                alarm.Guide.Add(page);
                Press("HelpClose" + n, page.transform, "CancelHelp").AlarmNumber = n;
            }
        }

        static ButtonEvent NoticeButton(string name, int notice, string click)
        {
            AlarmManager alarm = (AlarmManager)Names["AlarmManager"];
            ButtonEvent button = Press(name, alarm.Notice[notice].transform, click);
            button.AlarmNumber = notice;
            return button;
        }

        // ---- The free review and the subsidy ----

        /// <summary>
        /// The two side panels that slide in when AdManager's countdowns end, the review's on-air
        /// panel, and the subsidy's reward panel.
        /// </summary>
        static void BuildAdTrigger()
        {
            AdManager ad = (AdManager)Names["AdManager"];
            // Both side panels are buttons whose clicks (Request_FreeReview, Request_Subsidy) call the trigger.
            Ad_RewardedTrigger trigger = Name("FreeReview", Name("Subsidy", Add<Ad_RewardedTrigger>("AdRewardedTrigger", canvas)));
            ad.FreeReview = trigger;
            Transform t = trigger.transform;

            trigger.FreeRevieworiginalPos = Position("FreeReviewOriginalPos", t, new Vector3(12, 2, 0));
            trigger.FreeReviewtargetPos = Position("FreeReviewTargetPos", t, new Vector3(8, 2, 0));
            // The review's side is hidden until the tutorial's step 8 reveals it.
            Transform side = Obj("FreeReviewSide", t).transform;
            ((TutorialManager)Names["TutorialManager"]).Tutorial8HideInspector.AddRange(Hidden(side));
            trigger.FreeReview = Panel("FreeReview", side, false);
            trigger.FreeReview.transform.position = trigger.FreeRevieworiginalPos.position;
            Clicks(trigger.FreeReview, trigger, "Request_FreeReview");
            trigger.FreeReview_Fillbar = Add<Image>("Fillbar", trigger.FreeReview.transform);
            trigger.FreeReview_TimeLapsed = PanelSeconds;
            trigger.FreeReview_TimeLapsed_Reset = PanelSeconds;

            // The review's guide of tutorial step 9, closed by a profile-close button.
            trigger.Guide = Panel("ReviewGuide", t, false);
            Press("ReviewGuideClose", trigger.Guide.transform, "Player_ProfileClose").Close = trigger.Guide;

            // On air: the viewers and the spots the subscriber icons rise from.
            Ad_RewardedTrigger onAir = Name("OnAir", Add<Ad_RewardedTrigger>("OnAir", t));
            trigger.FreeReview_On_GameObject = onAir;
            onAir.Viewer = Add<Text>("Viewer", onAir.transform);
            onAir.FreeReview_On = FreeReviewOnSeconds;
            onAir.FreeReview_On_Reset = FreeReviewOnSeconds;
            onAir.FreeReview_On_Fillbar = Add<Image>("Fillbar", onAir.transform);
            onAir.Active = Obj("Active", onAir.transform);
            onAir.Subscriber = new List<Transform>();
            for (int i = 0; i < 3; i++)
            {
                onAir.Subscriber.Add(Position("Subscriber " + (i + 1), onAir.transform, new Vector3(7 + i, 0, 0)));
            }
            onAir.gameObject.SetActive(false);

            trigger.SubsidyoriginalPos = Position("SubsidyOriginalPos", t, new Vector3(12, -1, 0));
            trigger.SubsidytargetPos = Position("SubsidyTargetPos", t, new Vector3(8, -1, 0));
            trigger.Subsidy = Panel("Subsidy", t, false);
            trigger.Subsidy.transform.position = trigger.SubsidyoriginalPos.position;
            Clicks(trigger.Subsidy, trigger, "Request_Subsidy");
            trigger.Subsidy_Fillbar = Add<Image>("Fillbar", trigger.Subsidy.transform);
            trigger.Subsidy_TimeLapsed = PanelSeconds;
            trigger.Subsidy_TimeLapsed_Reset = PanelSeconds;

            // The subsidy's reward: its boxes spin, and its button pays.
            trigger.GetSubsidy = Name("GetSubsidy", Panel("GetSubsidy", popups, false));
            EffectManager[] boxes = RewardBoxes("SubsidyBox", trigger.GetSubsidy.transform);
            trigger.Round1 = boxes[0];
            trigger.Round2 = boxes[1];
            trigger.Round3 = boxes[2];
            trigger.ShakeEffect = shake;
            Press("SubsidyReward", trigger.GetSubsidy.transform, "Company_Subsidy_Reward").OpenUI = trigger.GetSubsidy;
        }

        static RectTransform Position(string name, Transform parent, Vector3 position)
        {
            RectTransform point = Add<RectTransform>(name, parent);
            point.position = position;
            return point;
        }

        // ---- Result panels ----

        /// <summary>
        /// The takeover's result (fans, games, asset), the sale of the player's company and the new
        /// start, and the shop's reward panels; each counter an Animation_Number.
        /// </summary>
        static void BuildResults()
        {
            UIAnimationManager animation = (UIAnimationManager)Names["UIAnimationManager"];

            GameObject takeover = Name("TakeoverResult", Panel("TakeoverResult", popups, false));
            Counter("Fan", takeover.transform);
            Counter("Game", takeover.transform);
            Animation_Number asset = Counter("Asset", takeover.transform);
            ButtonEvent ok = Press("BuySuccessClose", asset.transform, "MA_BuySuccessClose");
            ok.OpenUI = takeover;
            asset.Ok = ok.gameObject;
            asset.Ok.SetActive(false);

            GameObject sale = Name("SaleResult", Panel("SaleResult", popups, false));
            Animation_Number cash = Counter("PlayerAsset", sale.transform);
            GameObject newStart = Name("NewStartPanel", Panel("NewStartPanel", popups, false));
            // The counter hides itself when it ends, so the next-company button it shows sits
            // beside it on the sale panel rather than inside it.
            ButtonEvent next = Press("SellSuccessClose", sale.transform, "MA_SellSuccessClose");
            next.OpenUI = newStart;
            next.Close = sale;
            cash.NextCompany = next.gameObject;
            cash.NextCompany.SetActive(false);

            Slider slider = Name("NewStartSlider", Add<Slider>("NewStartSlider", newStart.transform));
            ButtonEvent start = Press("NewStart", newStart.transform, "MA_BuildNextCompany");
            start.ChangeAssetSlider = slider;
            start.Close = newStart;
            ButtonEvent slide = Press("NewStartSlide", newStart.transform, "Player_InvestNumberChange");
            slide.ChangeAssetSlider = slider;
            slide.ButtonInteracitve = start.GetComponent<Button>();

            GameObject shopRewards = Obj("ShopRewards", popups);
            foreach (string panel in ShopRewardPanels)
            {
                Animation_Number counter = Counter(panel, shopRewards.transform);
                if (panel == "NoAds")
                {
                    for (int i = 1; i <= 3; i++)
                    {
                        counter.NoAds_Check.Add(Panel("Check " + i, counter.transform, false));
                    }
                }
                if (panel.StartsWith("Special"))
                {
                    for (int i = 1; i <= 4; i++)
                    {
                        GameObject special = Panel("Specialist " + i, counter.transform, false);
                        counter.Special_All.Add(special);
                        counter.Special_All_Skill.Add(Add<Text>("Skill", special.transform));
                    }
                }
            }

            // Where a bought specialist's card starts and stops.
            animation.Special_StartPos = new List<Transform>();
            animation.Special_TargetPos = new List<Transform>();
            for (int i = 0; i < 4; i++)
            {
                animation.Special_StartPos.Add(Position("SpecialStart " + (i + 1), shopRewards.transform, new Vector3(-10, 3 - 2 * i, 0)));
                animation.Special_TargetPos.Add(Position("SpecialTarget " + (i + 1), shopRewards.transform, new Vector3(-2, 3 - 2 * i, 0)));
            }
        }

        /// <summary>An inactive result panel with its Animation_Number, named "Animation_" + name.</summary>
        static Animation_Number Counter(string name, Transform parent)
        {
            Animation_Number counter = Name("Animation_" + name, Add<Animation_Number>("Animation_" + name, parent));
            counter.gameObject.SetActive(false);
            return counter;
        }

        // ---- Texts ----

        /// <summary>
        /// TranslateManager's texts, each put in the panel its name starts with, and its 19
        /// Translation texts: the top bar's labels, the main menu's and the company tabs'.
        /// </summary>
        static void BuildTranslations()
        {
            TranslateManager translate = (TranslateManager)Names["TranslateManager"];
            Dictionary<string, Transform> places = new Dictionary<string, Transform>
            {
                { "Top_", topBar },
                { "Camera_", ((GameObject)Names["CameraMode"]).transform },
                { "CompanyTab_", companyMenu.transform },
                { "Profile_", companyScreens.Profile.transform },
                { "Value_", companyScreens.Value.transform },
                { "Game_", ((GameObject)Names["AdCampaign"]).transform },
                { "Users_", companyScreens.User.transform },
                { "Invest_NewStart", ((GameObject)Names["NewStartPanel"]).transform },
                { "Invest_", ((ButtonEvent)Names["Invest"]).transform.parent },
                { "Asset_", companyScreens.Asset.transform },
                { "Upgrade_", ((ButtonEvent)Names["Upgrade"]).transform.parent },
                { "Staff_", companyScreens.Staff.transform },
            };
            foreach (FieldInfo field in typeof(TranslateManager).GetFields())
            {
                if (field.FieldType != typeof(Text) || field.GetValue(translate) != null) continue;
                foreach (KeyValuePair<string, Transform> place in places)
                {
                    if (field.Name.StartsWith(place.Key))
                    {
                        field.SetValue(translate, Add<Text>(field.Name, place.Value));
                        break;
                    }
                }
            }

            string[] holders =
            {
                "", "", "", "",
                "Company", "Shop", "Goal", "Setting", "CameraOpen",
                "Tab1", "Tab2", "Tab3", "Tab4", "Tab5", "Tab6", "Tab7", "Tab8", "Tab9", "Tab10",
            };
            translate.Translation = new List<Text>();
            for (int i = 0; i < TranslationLabels.Length; i++)
            {
                Transform holder = holders[i] == "" ? topBar : ((ButtonEvent)Names[holders[i]]).transform;
                translate.Translation.Add(Label("Translation " + i, holder, TranslationLabels[i]));
            }
        }

        // ---- Small helpers ----

        /// <summary>A manager on its own object under the root, named by its class.</summary>
        static T NewManager<T>() where T : Component
        {
            return Name(typeof(T).Name, Add<T>(typeof(T).Name));
        }

        /// <summary>A button: an object with a Button and a ButtonEvent whose method its click calls, named in Names.</summary>
        static ButtonEvent Press(string name, Transform parent, string click, string argument = "")
        {
            GameObject button = Obj(name, parent);
            return Name(name, Clicks(button, button.AddComponent<ButtonEvent>(), click, argument));
        }

        /// <summary>Makes button a Button whose click calls that method of target, as Unity's scene wires its onClick.</summary>
        static T Clicks<T>(GameObject button, T target, string click, string argument = "") where T : Component
        {
            if (target.GetType().GetMethod(click) == null) throw new ArgumentException(target.GetType().Name + " has no method " + click);
            if (button.GetComponent<Button>() == null) button.AddComponent<Button>();
            Click wiring = button.AddComponent<Click>();
            wiring.Target = target;
            wiring.Method = click;
            wiring.Argument = argument;
            return target;
        }

        static GameObject Panel(string name, Transform parent, bool active)
        {
            GameObject panel = Obj(name, parent);
            panel.SetActive(active);
            return panel;
        }

        static Text Label(string name, Transform parent, string text)
        {
            Text label = Add<Text>(name, parent);
            label.text = text;
            return label;
        }

        /// <summary>Three reward boxes that spin while their panel shows.</summary>
        static EffectManager[] RewardBoxes(string name, Transform parent)
        {
            EffectManager[] boxes = new EffectManager[3];
            for (int i = 0; i < 3; i++)
            {
                boxes[i] = Name(name + (i + 1), Add<EffectManager>(name + (i + 1), parent));
                boxes[i].isRewardBox = true;
                boxes[i].speed = 2 + i;
            }
            return boxes;
        }

        /// <summary>Sets an instance field by its name (the managers' numbered fields).</summary>
        static void SetField(object owner, string field, object value)
        {
            FieldInfo info = owner.GetType().GetField(field);
            if (info == null)
            {
                throw new MissingFieldException(owner.GetType().Name, field);
            }
            info.SetValue(owner, value);
        }
    }
}
