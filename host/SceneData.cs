using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The inspector data of the scene's managers and menus, as Unity's scene file would hold it:
    /// genres, goals, tutorial guides, notices, translated labels, pictures, logos and the
    /// managers' starting values. SceneUI.cs puts them in place. (The building levels' prices,
    /// upkeep and construction times sit on the company prefab, in SceneMap.cs.)
    /// </summary>
    public static partial class Scene
    {
        // ---- New projects ----

        /// <summary>
        /// The 18 genres, in the order of CompanyInformation.Competitor_GameGenre and of
        /// NewProjectPoint's genre lists; each genre button's label is its name.
        /// </summary>
        public static readonly string[] Genres =
        {
            "Action", "Adventure", "Arcade", "Board", "Card", "Casino", "Dice", "Educational", "Family",
            "Music", "Puzzle", "Racing", "Role Playing", "Simulation", "Sports", "Strategy", "Trivia", "Word",
        };

        /// <summary>
        /// Seconds a genre takes to develop with the least skill (a project divides it by the team's
        /// developer points; a rival's game takes 0.4 of it).
        /// </summary>
        static readonly float[] GenreDevelopingTime =
        {
            1800, 2400, 900, 1200, 1200, 1500, 600, 1500, 1200,
            1800, 900, 2400, 3600, 3000, 2400, 3000, 600, 600,
        };

        /// <summary>Revenue per user a genre reaches with a full product-management team.</summary>
        static readonly float[] GenreMaxArpu =
        {
            8, 9, 5, 5, 6, 10, 4, 5, 6,
            6, 5, 8, 10, 9, 7, 9, 4, 4,
        };

        /// <summary>Cost per install of a genre's design with one design point; more points divide it.</summary>
        static readonly float[] GenreMaxCpiDesign =
        {
            6, 6, 4, 4, 4, 7, 3, 4, 4,
            5, 4, 6, 8, 7, 6, 7, 3, 3,
        };

        // ---- Goals (AcheivementManager): criteria and rewards of each tier ----

        /// <summary>
        /// The tiers of goals 1 to 12 (goal n at n - 1), each tier's criterion and its reward:
        /// 1 company value, 2 building level, 3 games, 4 staff, 5 trainings, 6 advertising spent,
        /// 7 downloads, 11 takeovers, 12 the player's cash. Goals 8 (head hunters), 9 (free reviews)
        /// and 10 (subsidies) have one target and reward, which they pay again each time.
        /// </summary>
        static readonly int[][] GoalCriteria =
        {
            new[] { 10000, 100000, 1000000, 10000000, 100000000 },
            new[] { 1, 2, 4, 6, 8, 10 },
            new[] { 1, 3, 5, 10, 20 },
            new[] { 4, 8, 16, 24, 40 },
            new[] { 1, 5, 10, 30, 50 },
            new[] { 1000, 10000, 100000, 1000000, 10000000 },
            new[] { 1000, 10000, 100000, 1000000, 10000000 },
            null, null, null,
            new[] { 1, 3, 5, 10, 20 },
            new[] { 100000, 1000000, 10000000, 100000000, 1000000000 },
        };
        static readonly int[][] GoalRewards =
        {
            new[] { 1000, 5000, 20000, 100000, 500000 },
            new[] { 1000, 3000, 10000, 50000, 200000, 1000000 },
            new[] { 1000, 3000, 10000, 30000, 100000 },
            new[] { 1000, 3000, 10000, 30000, 100000 },
            new[] { 1000, 3000, 10000, 30000, 100000 },
            new[] { 500, 2000, 10000, 50000, 200000 },
            new[] { 1000, 5000, 20000, 100000, 500000 },
            null, null, null,
            new[] { 5000, 20000, 50000, 200000, 1000000 },
            new[] { 5000, 20000, 100000, 500000, 2000000 },
        };
        const int RepeatGoalCriteria = 5, RepeatGoalReward = 3000;

        // ---- Tutorial ----

        /// <summary>
        /// The 37 tutorial guides, sorted, as TutorialManager's fixed indices need them (index 0 to
        /// 36). Each number is the float literal the scripts set TutorialNumber to.
        /// </summary>
        static readonly float[] GuideNumbers =
        {
            1.1f, 1.2f, 1.3f, 2.1f, 2.2f, 3.1f, 3.2f, 3.3f, 3.4f,
            4.1f, 4.2f, 5.1f, 5.2f, 5.3f, 5.4f, 5.5f, 6.1f, 6.2f, 6.3f, 6.4f, 6.5f,
            7.1f, 7.2f, 8.1f, 8.2f, 8.3f, 8.4f, 9.1f, 9.2f,
            10.1f, 10.2f, 10.3f, 10.4f, 10.5f, 10.6f, 10.7f, 11.1f,
        };

        /// <summary>What each guide asks the player to do (the guide's text).</summary>
        static readonly string[] GuideTexts =
        {
            "Open your company", "Enter your name", "Choose your picture",
            "Name your company", "Choose your logo",
            "Open the investment", "Move the slider to invest at least 4,000", "Confirm the investment", "Close the menu",
            "Tap your building", "Finish the construction for free",
            "Open your company", "Open the staff tab", "Open the recruiting list", "Hire until your staff are four", "Close the recruiting list",
            "Open your company", "Open the new project tab", "Name the project and pick a genre", "Fill each role of the team", "Launch the project",
            "Open the developing list", "Finish the development for free",
            "Open your company", "Open the game tab", "Set an advertising budget", "Close the menu",
            "Press the free review", "Close the review guide",
            "Open your company", "Open the staff tab", "Choose a member to train", "Choose a skill", "Close the menu",
            "Open the training list", "Finish the training for free",
            "Close the guide to finish",
        };

        /// <summary>The goals' names, goal n at n - 1.</summary>
        static readonly string[] GoalNames =
        {
            "Company value", "Building level", "Games", "Staff", "Trainings", "Advertising spent",
            "Downloads", "Head hunters", "Free reviews", "Subsidies", "Takeovers", "Your cash",
        };

        /// <summary>The greeting and the ten tutorial step cards (TutorialList, step n at n - 1).</summary>
        static readonly string[] TutorialSteps =
        {
            "Your name and picture", "Your company", "Investing", "Your building", "Hiring staff",
            "A new project", "Development", "Advertising", "Free review", "Training",
        };

        // ---- Notices (AlarmManager.Notice) and help (AlarmManager.Guide) ----

        /// <summary>The notices by AlarmNumber; the scripts show 4, 6 to 9, 11 and 12 by number.</summary>
        static readonly string[] NoticeTexts =
        {
            "Change your name after a video?",                 // 0 player rename
            "Change your picture after a video?",              // 1 picture change
            "Change your company's name after a video?",       // 2 company rename
            "Change your logo after a video?",                 // 3 logo change
            "No video is ready. Try again later.",             // 4 no rewarded video
            "Your building is full. Upgrade it to hire more.", // 5 staff full (the hire button's)
            "Not enough cash for the building.",               // 6 building too dear
            "Your company is worth too little to be listed.",  // 7 under the IPO value
            "Your company is listed on the markets.",          // 8 listed
            "No connection to the market server.",             // 9 no connection
            "Not enough cash to buy this company.",            // 10 takeover too dear (the buy button's)
            "Your company is bankrupt! Bring the cash back above zero.", // 11 bankruptcy
            "This skill is already at its best.",              // 12 skill at 100
            "The project needs a name, a genre and every role.", // 13 project incomplete (launch)
            "Thanks for sharing! Take your reward.",           // 14 share
        };

        public const int NoticeRename = 0, NoticePicture = 1, NoticeCompanyRename = 2, NoticeLogo = 3,
            NoticeNoVideo = 4, NoticeStaffFull = 5, NoticeBuildingCash = 6, NoticeIPOValue = 7, NoticeListed = 8,
            NoticeNoConnection = 9, NoticeTakeoverCash = 10, NoticeBankrupt = 11, NoticeSkillMax = 12,
            NoticeProject = 13, NoticeShare = 14;

        /// <summary>The help pages (AlarmManager.Guide): page n explains company tab n + 1.</summary>
        static readonly string[] HelpTexts =
        {
            "Profile: your name, picture, company and investments.",
            "Value: what your users and profit make your company worth.",
            "Asset: cash, capital, revenue, costs and your building.",
            "Market share: each company's share of the downloads.",
            "M&A: list your company or buy another.",
            "New project: name, genre and team of a new game.",
            "Staff: hire, train and fire your staff.",
            "Game: your games, their downloads, revenue and advertising.",
            "Rank: every released game by downloads or revenue.",
            "User: your active users and fans.",
        };

        // ---- Languages, pictures, logos ----

        /// <summary>The languages of the setting menu's buttons, as TranslateLanguage names them.</summary>
        public static readonly string[] Languages =
        {
            "English", "Korean", "Japanese", "German", "Dutch", "French", "Spanish", "Russian",
            "ChineseTraditional", "Vietnamese", "Thai", "Turkish", "Italian", "Czech", "Indonesian", "Portuguese",
        };

        /// <summary>
        /// The 19 Translation texts (their English text until Start translates them): 0 to 3 the top
        /// bar, 4 to 8 the main menu, 9 to 18 the company tabs in ScreenSize's order.
        /// </summary>
        static readonly string[] TranslationLabels =
        {
            "Company value", "Company asset", "Games", "Users",
            "Company", "Shop", "Goals", "Settings", "Camera",
            "Profile", "Value", "Asset", "Market share", "M&A", "New project", "Staff", "Game", "Rank", "User",
        };

        /// <summary>
        /// The eight profile presets: a CEO's skills (dev, design, product management, marketing),
        /// picture n of UIAnimationManager.PlayerImage at n - 1.
        /// </summary>
        static readonly float[,] ProfileSkills =
        {
            { 40, 20, 20, 20 },
            { 20, 40, 20, 20 },
            { 20, 20, 40, 20 },
            { 20, 20, 20, 40 },
            { 25, 25, 25, 25 },
            { 35, 35, 15, 15 },
            { 15, 15, 35, 35 },
            { 45, 15, 25, 15 },
        };

        /// <summary>The company colours, one a logo (logos 0 to 8).</summary>
        static readonly Color32[] CompanyColours =
        {
            new Color32(231, 76, 60, 255), new Color32(52, 152, 219, 255), new Color32(46, 204, 113, 255),
            new Color32(241, 196, 15, 255), new Color32(155, 89, 182, 255), new Color32(230, 126, 34, 255),
            new Color32(26, 188, 156, 255), new Color32(236, 112, 160, 255), new Color32(149, 165, 166, 255),
        };

        /// <summary>The shop's products, by IAPManager's product ids, and the names of their buttons.</summary>
        static readonly string[,] Products =
        {
            { "BuyNoAds", IAPManager.productId1 },
            { "BuyFab3", IAPManager.productId2 },
            { "BuyFab5", IAPManager.productId3 },
            { "BuyFab10", IAPManager.productId4 },
            { "BuyFab30", IAPManager.productId5 },
            { "BuySkillDev", IAPManager.productId6 },
            { "BuySkillDes", IAPManager.productId7 },
            { "BuySkillPm", IAPManager.productId8 },
            { "BuySkillMarket", IAPManager.productId9 },
            { "BuySpecialistAll", IAPManager.productId10 },
            { "BuySpecialistDev", IAPManager.productId11 },
            { "BuySpecialistDes", IAPManager.productId12 },
            { "BuySpecialistPm", IAPManager.productId13 },
            { "BuySpecialistMarket", IAPManager.productId14 },
        };

        /// <summary>The reward panels of the shop, each an Animation_Number, named "Animation_" + this.</summary>
        static readonly string[] ShopRewardPanels =
        {
            "NoAds", "Fab3", "Fab5", "Fab10", "Fab30", "SkillDev", "SkillDes", "SkillPm", "SkillMarketer",
            "SpecialAll", "SpecialDev", "SpecialDes", "SpecialPm", "SpecialMarketer",
        };

        // ---- Managers' starting values ----

        /// <summary>Seconds before the first batch of candidates is renewed.</summary>
        const float CandidateRefreshSeconds = 300f;

        /// <summary>The company worth (asset plus value) a company needs to be listed.</summary>
        const float AvailableIPOValue = 100000f;

        /// <summary>Rewarded-video countdowns: seconds before the free review and subsidy panels slide in.</summary>
        const float FreeReviewAdSeconds = 300f, SubsidyAdSeconds = 240f;

        /// <summary>Seconds a panel stays in (it goes back unused after that); seconds a free review runs.</summary>
        const float PanelSeconds = 10f, FreeReviewOnSeconds = 30f;

        /// <summary>Shares that still pay their reward.</summary>
        const int SharesRewarded = 3;

        /// <summary>The warning bar's colour when the company is not bankrupt (CompanyInformation puts it back).</summary>
        static readonly Color32 WarningColour = new Color32(17, 34, 45, 255);

        /// <summary>A TextAsset read from Data/&lt;file&gt; in the program's folder (Game.csproj copies src/Data there).</summary>
        static TextAsset DataFile(string file)
        {
            return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)));
        }
    }
}
