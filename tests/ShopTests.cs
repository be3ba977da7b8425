/*
 * Exercises the shop through its purchase buttons and through the host's command line, checking
 * cash, staff, ad and alarm state afterwards. Paid marks a product in StandInStore before starting
 * its purchase, then steps one frame for the reply. A purchase started without that mark ends
 * unpaid. Build founds the company the shop tests work on, and every test ends by checking that
 * Engine.Exceptions stayed empty.
 */
using System.Collections.Generic;
using Host;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The shop: purchases through the billing stand-in, paid only by a test's own call.</summary>
public class ShopTests
{
    static IAP_Purchase Buy(string name) { return N<IAP_Purchase>(name); }

    /// <summary>The scene with the store initialised and the player's company founded, with room for eight.</summary>
    static void Build()
    {
        Found(3, "Alice");
        Company.BuildingNumber = 2;
    }

    /// <summary>A test's purchase: paid, then the store's answer at the next frame.</summary>
    static void Paid(string name)
    {
        // MarkPaid takes the button's own productId, so the mark matches the product that
        // ProductPurchase asks for.
        StandInStore.MarkPaid(Buy(name).productId);
        Buy(name).ProductPurchase();
        Engine.Step();
    }

    [Fact]
    public void Shop_PurchaseShowsLoadingAndEndsUnpaid()
    {
        Build();
        GameObject loading = N<EffectManager>("PurchaseLoading").gameObject;

        // Without a mark, the loading effect shows at once. After one step the purchase ends
        // unpaid: loading hides, no cash or Fab30 flag is set, no counter panel opens, and the
        // button stays usable.
        Buy("BuyFab30").ProductPurchase();
        Assert.True(loading.activeSelf);
        Engine.Run(1);

        Assert.False(loading.activeSelf);
        Assert.Equal(0f, Player.PlayerCash);
        Assert.False(IAPManager.Instance.Fab30);
        Assert.False(N<Animation_Number>("Animation_Fab30").gameObject.activeSelf);
        Assert.True(Buy("BuyFab30").GetComponent<Button>().interactable);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>The host's commands do only what a person can: each refusal answers an error and changes nothing.</summary>
    [Fact]
    public void Host_CommandsRefuseWhatAPersonCannotDo()
    {
        // Scene.Build without Found leaves no company until the naming commands below run.
        Scene.Build(13);
        Engine.Step();
        // The four commands a player uses to found the company, run in this order.
        string[] found = { "GreetingNext.Player_TutorialGreeting_Next()", "TutorialCompany.ButtonEvent_CompanyInformationUI()", "PlayerNameInput.text = Ann", "NameConfirm.Player_ChangeName()" };
        // Before the first naming the invest row is hidden (it threw, with no company yet).
        Assert.StartsWith("error", Commands.Run("InvestOpen.Player_ProfileOpen()"));
        foreach (string press in found) Assert.DoesNotContain("error", Commands.Run(press));
        // The staff count is recorded so the end can show that no refused command added staff.
        int staff = Company.CompanyStaff.Count;
        // Each command tries a change a player cannot make by pressing buttons. They set flags or
        // cash, call manager methods directly, or reach StandInStore's paid set, one of them by
        // reflection; every one must answer starting with error.
        string[] refused =
        {
            "IAPManager.isNoAdUser = true", "IAPManager.SpecialistDev()", "Player.MyCompany.CompanyCash = 1",
            "Subsidy.Request_Subsidy()", "StandInStore.MarkPaid(cgt_fab3)", "StandInStore.paid.Add(cgt_fab3)",
            "Camera.GetType().Assembly.GetType(\"UnityEngine.Purchasing.StandInStore\").GetField(paid, \"Static, NonPublic\").GetValue(null).Add(cgt_fab3)",
        };
        foreach (string command in refused) Assert.StartsWith("error", Commands.Run(command));

        // Past the tutorial, offline: no video is ready, so the rename's video shows notice 4.
        DataManager.Instance.isNew = false;
        TutorialManager.Instance.GuideImage_Open();
        // The network is set unreachable and a short wait runs before the rename is attempted.
        Commands.Run("Application.internetReachability = NotReachable");
        Commands.Run("wait 0.1");
        Commands.Run("PlayerNameInput.text = Bob");
        Commands.Run("NameConfirm.Player_ChangeName()");
        Assert.DoesNotContain("error", Commands.Run("RenameVideo.Admanager_ChangingUserName()"));
        Assert.True(Notice(4).activeSelf);

        // A locked goal's claim, and a purchase, which stays unpaid.
        Commands.Run("Goal.ButtonEvent_SettingInformationUI()");
        // The command layer names the locked, non-interactable Claim6 button in its error.
        Assert.StartsWith("error: the button 'Claim6' is not interactable", Commands.Run("Claim6.Acheivement_GetReward()"));
        Commands.Run("SettingTab1.ButtonEvent_SettingInformationUI_Inside()");
        Assert.DoesNotContain("error", Commands.Run("BuyFab3.ProductPurchase()"));
        Commands.Run("wait 1");

        // None of the refused commands, the offline rename or the unmarked purchase left a trace.
        // The name, the ad and package flags, the staff count and the cash of 1 are unchanged, as
        // are player cash and the progress at index 5.
        Assert.Equal("Ann", Player.PlayerName);
        Assert.False(IAPManager.Instance.isNoAdUser || IAPManager.Instance.Fab3);
        Assert.Equal(staff, Company.CompanyStaff.Count);
        Assert.NotEqual(1f, Company.CompanyCash);
        Assert.Equal(0f, Player.PlayerCash);
        Assert.Equal(0, AcheivementManager.Instance.CurrentProcess[5]);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Each row gives a shop button, the name its counter panel, Text field and OK button share,
    /// and the cash it must add.
    /// </summary>
    [Theory]
    [InlineData("BuyFab3", "Fab3", 100000)]
    [InlineData("BuyFab5", "Fab5", 200000)]
    [InlineData("BuyFab10", "Fab10", 500000)]
    [InlineData("BuyFab30", "Fab30", 2000000)]
    public void Shop_CashPackageAddsCashCountedOnItsPanel(string button, string panel, int cash)
    {
        Build();
        Paid(button);

        Assert.Equal((float)cash, Player.PlayerCash);
        Assert.False(N<EffectManager>("PurchaseLoading").gameObject.activeSelf);
        // Only the bought package's button turns off; other packages such as NoAds stay available.
        Assert.False(Buy(button).GetComponent<Button>().interactable);
        Assert.True(Buy("BuyNoAds").GetComponent<Button>().interactable);
        Animation_Number counter = N<Animation_Number>("Animation_" + panel);
        Assert.True(counter.gameObject.activeSelf);
        Engine.Run(15);
        // The counter's Text is read by reflection from the field named after the panel, e.g.
        // field Fab5 on Animation_Fab5.
        Text count = (Text)typeof(Animation_Number).GetField(panel).GetValue(counter);
        // After 15 steps the count has reached its end, so 100000 shows as + 100,000.
        Assert.Equal(string.Format("+ {0:#,##0}", cash), count.text);
        Assert.True(B(panel + "OK").gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Shop_SkillPackageRaisesCurrentStaffOnceAndLaterHires()
    {
        Build();
        StaffInformation before = Hire();
        float dev = before.Skill_Dev, design = before.Skill_Design;

        Paid("BuySkillDev");
        // The dev package adds exactly 10 to the Skill_Dev of staff already hired and leaves
        // design alone.
        Assert.Equal(dev + 10, before.Skill_Dev);
        Assert.Equal(design, before.Skill_Design);
        Assert.True(N<Animation_Number>("Animation_SkillDev").gameObject.activeSelf);

        // Restoring the bought package (on a phone that restores) does not raise it again.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Buy("Restore").RestoreNonConsumable();
        Engine.Step();
        // Still plus 10, not plus 20: restoring does not apply the package twice.
        Assert.Equal(dev + 10, before.Skill_Dev);

        // Recruit row 0's rolled skill is read before hiring, and the hired member must come out
        // 10 higher, so the package also raises later hires.
        float rolled = Menu.StaffRecruitViewportManager.UIObject[0].Staff.Skill_Dev;
        Assert.Equal(rolled + 10, Hire().Skill_Dev);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Shop_SpecialistPackagesAddSpecialistsWhoCannotBeFired()
    {
        Build();
        Hire();
        Paid("BuySpecialistAll");
        Engine.Run(20);
        Paid("BuySpecialistDes");
        Engine.Run(20);

        List<StaffInformation> staff = Company.CompanyStaff;
        // Seven staff: the plain hire at index 0, four from the all package at 1 to 4 in dev,
        // design, PM and marketing order, and two design specialists at 5 and 6.
        Assert.Equal(7, staff.Count);
        Assert.True(staff[1].Skill_Dev >= 80 && staff[2].Skill_Design >= 80 && staff[3].Skill_ProductManagement >= 80 && staff[4].Skill_Marketing >= 80);
        Assert.True(staff[5].Skill_Design >= 80 && staff[6].Skill_Design >= 80);
        Animation_Number panel = N<Animation_Number>("Animation_SpecialDes");
        Assert.True(panel.OK_Special_All.activeSelf);
        // The design panel's second skill label shows the last specialist's design skill, e.g. +
        // 85.
        Assert.Equal(string.Format("+ {0}", staff[6].Skill_Design), panel.Special_All_Skill[1].text);

        // CompanyInformationUI(7) opens the staff tab directly; only the plain hire in row 0 keeps
        // a fire button.
        UIAnimationManager.Instance.CompanyInformationUI(7);
        List<UIObjectBar> rows = UIAnimationManager.Instance.StaffViewportManager.UIObject;
        Assert.True(rows[0].Fire.activeSelf);
        for (int i = 1; i < 7; i++)
        {
            Assert.True(staff[i].isSpecialist);
            Assert.False(rows[i].Fire.activeSelf);
        }
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Shop_NoAdsRemovesBannerAndVideoButtonsRewardAtOnce()
    {
        Build();
        AdManager.Instance.ShowBanner();
        // The banner must be showing before the purchase, so that its hiding is the purchase's
        // effect.
        Assert.True(Advertisement.Banner.isShowing);

        Paid("BuyNoAds");
        // Buying NoAds hides the banner at once, and later ShowBanner calls keep it hidden.
        Assert.False(Advertisement.Banner.isShowing);
        Assert.True(N<Animation_Number>("Animation_NoAds").gameObject.activeSelf);
        AdManager.Instance.ShowBanner();
        Assert.False(Advertisement.Banner.isShowing);

        N<InputField>("PlayerNameInput").text = "Bob";
        // With NoAds the rename video is skipped: the name changes at once, and
        // Advertisement.Shown records no ad.
        B("RenameVideo").Admanager_ChangingUserName();
        Assert.Equal("Bob", Player.PlayerName);
        Assert.Empty(Advertisement.Shown);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Shop_MoreThanFivePurchasesWithinTenSecondsQuit()
    {
        Build();
        string[] products = { "BuyFab3", "BuyFab5", "BuyFab10", "BuyFab30", "BuyNoAds", "BuySkillDev",
            "BuySkillDes", "BuySkillPm", "BuySkillMarket", "BuySpecialistDev", "BuySpecialistPm" };

        // Five, then the window of ten seconds ends: the count starts again.
        for (int i = 0; i < 5; i++) Paid(products[i]);
        // Eleven steps outlast the ten-second window that follows the first five purchases.
        Engine.Run(11);
        Assert.False(Application.HasQuit);

        // Five more purchases inside a fresh window are still allowed; the sixth, made one step
        // later and still within ten seconds, quits the application.
        for (int i = 5; i < 10; i++) Paid(products[i]);
        Engine.Run(1);
        Assert.False(Application.HasQuit);
        Paid(products[10]);
        Engine.Run(1);
        Assert.True(Application.HasQuit);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Shop_NoticeShopButtonClosesNoticeAndOpensRefreshedShop()
    {
        Build();
        Paid("BuyFab3");
        // CheckAlarm(6) raises notice 6, whose shop button is pressed next.
        AlarmManager.Instance.CheckAlarm(6);

        // ShopCheck closes the notice and the alarm, then opens the setting menu on the shop panel
        // rather than on goals.
        B("Notice6Shop").ShopCheck();

        Assert.False(Notice(6).activeSelf);
        Assert.False(AlarmManager.Instance.Alarm.activeSelf);
        Assert.True(N<GameObject>("SettingMenu").activeSelf);
        Assert.True(N<GameObject>("ShopPanel").activeSelf);
        Assert.False(N<GameObject>("GoalPanel").activeSelf);
        // The reopened shop is refreshed: Fab3 shows as bought and Fab5 is still for sale.
        Assert.False(Buy("BuyFab3").GetComponent<Button>().interactable);
        Assert.True(Buy("BuyFab5").GetComponent<Button>().interactable);
        Assert.Empty(Engine.Exceptions);
    }
}
