using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the company and setting menu tabs, plays the takeover result chain and the purchase
/// reward panels, and keeps the picture, logo and colour lists the companies draw from.
/// </summary>
public class UIAnimationManager : MonoBehaviour
{
    [Header("Player Image")]
    public List<Sprite> PlayerImage = new List<Sprite>();
    public List<int> PlayerImageCount = new List<int>();

    [Header("Company Logo")]
    public List<Sprite> CompanyLogo = new List<Sprite>();
    public List<int> CompanyLogoCount = new List<int>();
    public List<Color32> CompanyBI = new List<Color32>();

    [Header("M & A Result")]
    public float PlusPlayerAssetNumber;
    public int PlusFanNumber;
    public int PlusGameNumber;
    public float PlusAssetNumber;

    [Header("IAP Specialist")]
    public List<StaffInformation> SpecialStaff = new List<StaffInformation>();
    public List<Transform> Special_StartPos = new List<Transform>();
    public List<Transform> Special_TargetPos = new List<Transform>();

    [Header("Company Information UI")]
    public GameObject InformationTab;

    [Header("Staff List")]
    public ViewportManager StaffViewportManager;
    public Transform StaffParent;

    [Header("Market Share")]
    public ViewportManager MarketShareViewportManager;
    public Transform MarketShareParent;

    [Header("M & A Result UI")]
    public GameObject MA_Result;
    public Animation_Number MA_PlusFan;
    public Animation_Number MA_PlusGame;
    public Animation_Number MA_PlusAsset;
    // Index 0 is the game panel, index 1 the asset panel.
    public List<Transform> MA_StartPos = new List<Transform>();
    public List<Transform> MA_TargetPos = new List<Transform>();

    [Header("IAP Reward UI")]
    public Animation_Number Reward_NoAds;
    public Animation_Number Reward_Fab3;
    public Animation_Number Reward_Fab5;
    public Animation_Number Reward_Fab10;
    public Animation_Number Reward_Fab30;
    public Animation_Number Reward_SkillDev;
    public Animation_Number Reward_SkillDes;
    public Animation_Number Reward_SkillPm;
    public Animation_Number Reward_SkillMarketer;
    public Animation_Number Reward_SpecialAll;
    public Animation_Number Reward_SpecialDev;
    public Animation_Number Reward_SpecialDes;
    public Animation_Number Reward_SpecialPm;
    public Animation_Number Reward_SpecialMarketer;

    public static UIAnimationManager Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// A main menu button: opens the company menu at the tab it names.
    /// </summary>
    public void CompanyInformationUI(int Current_CompanyTab)
    {
        CompanyInformation_NumberCheck(Current_CompanyTab);
    }

    /// <summary>
    /// Shows tab 1 to 10 in ScreenSize's order (Profile, Value, Asset, MarketShare, MA, NewProject,
    /// Staff, Game, Rank, User) with its title in the current language, and fills it. Every other
    /// panel of both menus is closed first, and the setting menu with them, so one tab is open at a
    /// time. Without a company yet, a tab that reads the company shows only the names.
    /// </summary>
    public void CompanyInformation_NumberCheck(int Current_CompanyTab)
    {
        ScreenSize Screen = MenuManager.Instance.Resolution_Current;
        CompanyInformation MyCompany = GroupManager.Instance.Player.MyCompany;

        Screen.CloseAll();
        MenuManager.Instance.InformationTab_Setting.SetActive(false);
        InformationTab.SetActive(true);

        TranslateManager.Instance.CompanyTab(Current_CompanyTab);
        TranslateManager.Instance.Player_Name();

        if (Current_CompanyTab == 1)
        {
            Screen.Profile.SetActive(true);
            if (MyCompany != null)
            {
                TranslateManager.Instance.Player_Asset_Information();
            }
        }
        if (Current_CompanyTab == 2)
        {
            Screen.Value.SetActive(true);
            if (MyCompany != null)
            {
                TranslateManager.Instance.Player_User_Fan();
            }
        }
        if (Current_CompanyTab == 3)
        {
            Screen.Asset.SetActive(true);
            if (MyCompany != null)
            {
                TranslateManager.Instance.Player_Asset_Information();
            }
        }
        if (Current_CompanyTab == 4)
        {
            Screen.MarketShare.SetActive(true);
            MarketShare();
        }
        if (Current_CompanyTab == 5)
        {
            Screen.MA.SetActive(true);
            MenuManager.Instance.MA_LocalViewportManager.MA_LocalMarket();
        }
        if (Current_CompanyTab == 6)
        {
            // The project pages open where the player left them.
            Screen.NewProject.SetActive(true);
            for (int i = 0; i < MenuManager.Instance.GameDevelopement.Count; i++)
            {
                MenuManager.Instance.GameDevelopement[i].SetActive(i == MenuManager.Instance.GameDevelopementNumber);
            }
        }
        if (Current_CompanyTab == 7)
        {
            Screen.Staff.SetActive(true);
            if (MyCompany != null)
            {
                StaffList();
                TranslateManager.Instance.Staff_Number();
            }
        }
        if (Current_CompanyTab == 8)
        {
            Screen.Game.SetActive(true);
            // CloseAll above stopped the list's loop, so only one runs.
            if (MyCompany != null)
            {
                MenuManager.Instance.GameViewportManager.Game_MyGameRank();
            }
        }
        if (Current_CompanyTab == 9)
        {
            Screen.Rank.SetActive(true);
            // The rows mark the player's games, so they need the player's company.
            if (MyCompany != null)
            {
                MenuManager.Instance.Rank_DownloadViewportManager.Rank_Download();
            }
        }
        if (Current_CompanyTab == 10)
        {
            Screen.User.SetActive(true);
            if (MyCompany != null)
            {
                TranslateManager.Instance.Player_User_Fan();
            }
        }
    }

    /// <summary>
    /// One StaffUI row a member of the player's company, rebuilt each time. The row itself shows or
    /// hides its fire and training buttons from the member's state.
    /// </summary>
    void StaffList()
    {
        for (int i = 0; i < StaffViewportManager.UIObject.Count; i++)
        {
            ObjectPool.Instance.PushToPool("StaffUI", StaffViewportManager.UIObject[i].gameObject);
        }
        StaffViewportManager.UIObject.Clear();

        List<StaffInformation> CompanyStaff = GroupManager.Instance.Player.MyCompany.CompanyStaff;
        for (int i = 0; i < CompanyStaff.Count; i++)
        {
            GameObject Staff_UI = ObjectPool.Instance.PopFromPool("StaffUI");
            Staff_UI.transform.SetParent(StaffParent, false);
            StaffViewportManager.UIObject.Add(Staff_UI.GetComponent<UIObjectBar>());
            Staff_UI.transform.localScale = new Vector3(1, 1);
            // Active before it is filled, as the row starts its skill effects on itself.
            Staff_UI.SetActive(true);

            Staff_UI.GetComponent<UIObjectBar>().Staff = CompanyStaff[i];
            Staff_UI.GetComponent<UIObjectBar>().Information_Staff();
        }
    }

    /// <summary>
    /// One PieGraph slice a company on the map, in its colour. Each slice's fillAmount is that
    /// company's share of all their downloads, and the slice is turned by the shares before it, so
    /// the slices lie side by side and their fillAmounts add up to 1. Before any download every
    /// slice is empty.
    /// </summary>
    void MarketShare()
    {
        for (int i = 0; i < MarketShareViewportManager.Company_PieGraph.Count; i++)
        {
            ObjectPool.Instance.PushToPool("PieGraph", MarketShareViewportManager.Company_PieGraph[i].gameObject);
        }
        MarketShareViewportManager.Company_PieGraph.Clear();

        List<CompanyInformation> Company = GroupManager.Instance.CarPersonAnimation;
        float TotalDownload = 0;
        for (int i = 0; i < Company.Count; i++)
        {
            TotalDownload += Company[i].CompanyTotalDownload;
        }

        float StartShare = 0;
        for (int i = 0; i < Company.Count; i++)
        {
            float Share = 0;
            if (TotalDownload > 0)
            {
                Share = Company[i].CompanyTotalDownload / TotalDownload;
            }

            GameObject Slice = ObjectPool.Instance.PopFromPool("PieGraph");
            Slice.transform.SetParent(MarketShareParent, false);
            MarketShareViewportManager.Company_PieGraph.Add(Slice.GetComponent<PieGraph>());
            Slice.transform.localScale = new Vector3(1, 1);
            // Clockwise from the top, after the slices before it.
            Slice.transform.localRotation = Quaternion.Euler(0, 0, -360f * StartShare);
            Slice.SetActive(true);

            Slice.GetComponent<PieGraph>().FillAmount.color = Company[i].CompanyBI;
            Slice.GetComponent<PieGraph>().FillAmount.fillAmount = Share;
            StartShare += Share;
        }
    }

    /// <summary>
    /// Shows tab 1 Shop, 2 Goal or 3 Setting of the setting menu, after closing every other panel
    /// and the company menu. The shop shows which products can still be bought; the goals show
    /// every goal's progress.
    /// </summary>
    public void SettingInformation_NumberCheck(int Current_SettingTab)
    {
        ScreenSize Screen = MenuManager.Instance.Resolution_Current_Setting;

        Screen.CloseAll();
        InformationTab.SetActive(false);
        MenuManager.Instance.InformationTab_Setting.SetActive(true);

        if (Current_SettingTab == 1)
        {
            Screen.Shop.SetActive(true);
            IAPManager.Instance.CheckButtonInterActive();
        }
        if (Current_SettingTab == 2)
        {
            Screen.Goal.SetActive(true);
            AcheivementManager.Instance.CurrentGoalStatus(0);
        }
        if (Current_SettingTab == 3)
        {
            Screen.Setting.SetActive(true);
        }
    }

    /// <summary>
    /// The takeover result: the fans gained are counted first. Animation_Number then starts
    /// PlusGameMovingPanel here, which starts the games' count, whose end starts
    /// PlusAssetMovingPanel; the asset count ends by showing the OK button. A chain still running
    /// from an earlier takeover is stopped.
    /// </summary>
    public void MA_Animation()
    {
        StopCoroutine("PlusGameMovingPanel");
        StopCoroutine("PlusAssetMovingPanel");
        MA_PlusFan.gameObject.SetActive(false);
        MA_PlusGame.gameObject.SetActive(false);
        MA_PlusAsset.gameObject.SetActive(false);
        MA_PlusAsset.Ok.SetActive(false);

        MA_Result.SetActive(true);
        MA_PlusFan.gameObject.SetActive(true);
        MA_PlusFan.SetDefault();
        MA_PlusFan.SetPlusFan();
    }

    IEnumerator PlusGameMovingPanel()
    {
        MA_PlusGame.transform.position = MA_StartPos[0].position;
        MA_PlusGame.gameObject.SetActive(true);
        MA_PlusGame.SetDefault();

        yield return MovingPanel(MA_PlusGame.transform, MA_TargetPos[0]);

        MA_PlusGame.SetPlusGame();
    }

    IEnumerator PlusAssetMovingPanel()
    {
        MA_PlusAsset.transform.position = MA_StartPos[1].position;
        MA_PlusAsset.gameObject.SetActive(true);
        MA_PlusAsset.SetDefault();

        yield return MovingPanel(MA_PlusAsset.transform, MA_TargetPos[1]);

        MA_PlusAsset.SetPlusAsset();
    }

    /// <summary>
    /// Moves a panel onto its target at 10 units per second, as the specialist cards move, with the
    /// last step landing exactly on the target.
    /// </summary>
    IEnumerator MovingPanel(Transform Panel, Transform Target)
    {
        bool isMoving = true;

        while (isMoving)
        {
            Vector3 dirVec = Target.position - Panel.position;
            Vector3 direction = dirVec.normalized;
            float dirVecMag = dirVec.magnitude;

            if (dirVecMag > (10f * Time.deltaTime))
            {
                direction *= 10f * Time.deltaTime;
            }
            else
            {
                direction *= dirVecMag;
                isMoving = false;
            }

            Panel.position += direction;

            yield return null;
        }
    }

    public void IAP_NoAdsAnimation()
    {
        Reward_NoAds.gameObject.SetActive(true);
        Reward_NoAds.SetNoAds();
    }

    // The cash packages: the count appears after a second and OK at its end, so both are hidden
    // until then.
    public void IAP_Fab3()
    {
        Reward_Fab3.Fab3.gameObject.SetActive(false);
        Reward_Fab3.Fab3_Ok.SetActive(false);
        Reward_Fab3.gameObject.SetActive(true);
        Reward_Fab3.Set_Fab3();
    }

    public void IAP_Fab5()
    {
        Reward_Fab5.Fab5.gameObject.SetActive(false);
        Reward_Fab5.Fab5_Ok.SetActive(false);
        Reward_Fab5.gameObject.SetActive(true);
        Reward_Fab5.Set_Fab5();
    }

    public void IAP_Fab10()
    {
        Reward_Fab10.Fab10.gameObject.SetActive(false);
        Reward_Fab10.Fab10_Ok.SetActive(false);
        Reward_Fab10.gameObject.SetActive(true);
        Reward_Fab10.Set_Fab10();
    }

    public void IAP_Fab30()
    {
        Reward_Fab30.Fab30.gameObject.SetActive(false);
        Reward_Fab30.Fab30_Ok.SetActive(false);
        Reward_Fab30.gameObject.SetActive(true);
        Reward_Fab30.Set_Fab30();
    }

    // The skill packages: the effect spins while the panel shows.
    public void IAP_SkillDev()
    {
        Reward_SkillDev.gameObject.SetActive(true);
        Reward_SkillDev.Set_SkillDev();
    }

    public void IAP_SkillDes()
    {
        Reward_SkillDes.gameObject.SetActive(true);
        Reward_SkillDes.Set_SkillDes();
    }

    public void IAP_SkillPm()
    {
        Reward_SkillPm.gameObject.SetActive(true);
        Reward_SkillPm.Set_SkillPm();
    }

    public void IAP_SkillMarketer()
    {
        Reward_SkillMarketer.gameObject.SetActive(true);
        Reward_SkillMarketer.Set_SkillMarketer();
    }

    // The specialist packages: IAPManager has put the new specialists at the end of SpecialStaff, in
    // the order the panel's cards count them; their cards come in one by one, then OK.
    public void IAP_SpecialistAll()
    {
        SpecialistPanel(Reward_SpecialAll, 4);
        Reward_SpecialAll.Set_SpecialAll();
    }

    public void IAP_SpecialistDev()
    {
        SpecialistPanel(Reward_SpecialDev, 2);
        Reward_SpecialDev.Set_SpecialDev();
    }

    public void IAP_SpecialistDes()
    {
        SpecialistPanel(Reward_SpecialDes, 2);
        Reward_SpecialDes.Set_SpecialDes();
    }

    public void IAP_SpecialistPm()
    {
        SpecialistPanel(Reward_SpecialPm, 2);
        Reward_SpecialPm.Set_SpecialPm();
    }

    public void IAP_SpecialistMarketer()
    {
        SpecialistPanel(Reward_SpecialMarketer, 2);
        Reward_SpecialMarketer.Set_SpecialMarketer();
    }

    /// <summary>
    /// Shows a specialist panel with its cards, skill counts and OK hidden. A specialist panel still
    /// counting from an earlier purchase is closed first, and SpecialStaff keeps only the specialists
    /// just bought, since every count reads it from index 0 and only the last one clears it.
    /// </summary>
    void SpecialistPanel(Animation_Number Panel, int Bought)
    {
        Reward_SpecialAll.gameObject.SetActive(false);
        Reward_SpecialDev.gameObject.SetActive(false);
        Reward_SpecialDes.gameObject.SetActive(false);
        Reward_SpecialPm.gameObject.SetActive(false);
        Reward_SpecialMarketer.gameObject.SetActive(false);
        SpecialStaff.RemoveRange(0, SpecialStaff.Count - Bought);

        for (int i = 0; i < Panel.Special_All.Count; i++)
        {
            Panel.Special_All[i].SetActive(false);
            Panel.Special_All_Skill[i].gameObject.SetActive(false);
        }
        Panel.OK_Special_All.SetActive(false);
        Panel.gameObject.SetActive(true);
    }
}
