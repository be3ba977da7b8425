using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the scene's menu references that the other scripts read, and the state the menus share
/// between buttons: the project draft being staffed, the open lists and the bar scales.
/// </summary>
public class MenuManager : MonoBehaviour
{
    [Header("Main UI")]
    public GameObject BottomPanel;
    public GameObject TutorialProgressBar;
    public GameObject Setting;
    public GameObject StarAnimation;
    public GameObject InformationTab_Setting;
    public GameObject Information_ConstructBuilding;
    public GameObject DevelopementActive;
    public GameObject EducationActive;

    [Header("Bankruptcy Warning")]
    public Image Warning;
    public Text WarningTime;

    [Header("Screen Information")]
    public ScreenSize Resolution_Current;
    public ScreenSize Resolution_Current_Setting;

    [Header("ObjectPool Parent")]
    public Transform ObjectParent;
    public Transform RecruitParent;
    public Transform ProjectParent;
    public Transform GameParent;
    public Transform OnDevelopingParent;
    public Transform OnEducatingParent;
    public Transform MA_LocalParent;
    public Transform MA_GlobalParent;
    public Transform Rank_DownloadParent;
    public Transform Rank_RevenueParent;

    [Header("Viewport Manager")]
    public ViewportManager StaffRecruitViewportManager;
    public ViewportManager ProjectViewportManager;
    public ViewportManager GameViewportManager;
    public ViewportManager OnDevelopingManager;
    public ViewportManager OnEducatingManager;
    public ViewportManager MA_LocalViewportManager;
    public ViewportManager MA_GlobalViewportManager;
    public ViewportManager Rank_DownloadViewportManager;
    public ViewportManager Rank_RevenueViewportManager;

    [Header("Staff UI")]
    public ButtonEvent WhichStaff;
    public GameObject Fire;
    public GameObject EducationObject;

    [Header("New Project UI")]
    public GameInformation GameOnDevelopement;
    public NewProjectPoint Estimating;
    public List<GameObject> GameDevelopement = new List<GameObject>();
    public int GameDevelopementNumber;
    public string WhichTeam;
    public ButtonEvent CurrentAddStaff;
    public List<GameObject> Setting_AddStaff = new List<GameObject>();
    public List<GameObject> Setting_NewStaff = new List<GameObject>();

    [Header("Developing And Educating List")]
    public GameObject OnDevelopingList;
    public int OnDevelopingNumber;
    public GameObject OnEducatingList;
    public int OnEducatingNumber;

    [Header("Ad Campaign UI")]
    public ButtonEvent CurrentGame;
    public float HowMuchBudget;
    public GameObject AdCampaign;
    public GameObject ActiveAd;
    public GameObject PauseAd;

    [Header("Bar Scale")]
    public int MaxDownload;
    public float MaxRevenue;
    public int Rank_MaxDownload;
    public float Rank_MaxRevenue;

    public static MenuManager Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The shop button of a notice: opens the shop with every product button showing whether it
    /// can still be bought, then closes that notice. The backdrop stays while another notice is
    /// open.
    /// </summary>
    public void ShopCheck(int AlarmNumber)
    {
        // Tab 1 of the setting menu is the shop, in ScreenSize's order Shop, Goal, Setting.
        UIAnimationManager.Instance.SettingInformation_NumberCheck(1);

        AlarmManager.Instance.CancelCheckIfThereAreOthers(AlarmNumber);
    }
}
