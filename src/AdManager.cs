using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded videos and the banner. A video button sets the ...Ready flag of its reward, with the
/// slot that reward needs, and calls ShowRewardedVideo; the free-review and subsidy panels wait on
/// the two countdowns here.
/// </summary>
public class AdManager : MonoBehaviour
{
    [Header("Rewarded Video")]
    public bool isRVReady;

    [Header("Reward Ready")]
    public bool UserNameReady;
    public bool UserProfileReady;
    public bool CompanyNameReady;
    public bool CompanyLogoReady;
    public bool BuildingReady;
    public bool GameReady;
    public bool StaffEducationReady;
    public bool StaffRetryReady;
    public bool HeadHunterReady;
    public bool FreeReviewReady;
    public bool SubsidyReady;

    [Header("Reward Slot")]
    public string UserNameChanged;
    public StaffInformation ProfileChanged;
    public int ProfileNumber;
    public int LogoNumber;
    public GameInformation GameNeedCompleted;
    public StaffInformation StaffNeedCompleted;
    public GameInformation WhichGame;

    [Header("Free Review And Subsidy")]
    public Ad_RewardedTrigger FreeReview;
    public float FreeReviewAdTime;
    public float FreeReviewAdTime_Reset;
    public float SubsidyAdTime;
    public float SubsidyAdTime_Reset;
    public int Subscriber;

    [Header("Counter")]
    public int HowMany_HeadHunter;
    public int HowMany_Review;
    public int HowMany_Subsidy;
    public int TheNumberOfShare;

    const string gameId = "0000000";
    const string rewardedVideo = "rewardedVideo";
    const string banner = "banner";

    public static AdManager Instance;

    void Awake()
    {
        Instance = this;

        Advertisement.Initialize(gameId);
        CheckRewardedVideo();
    }
    void Start()
    {
        // Both panels count down from the start of the game.
        CountDown_FreeReview();
        CountDown_Subsidy();
    }
    void Update()
    {
        CheckRewardedVideo();
    }

    public void CheckRewardedVideo()
    {
        isRVReady = Advertisement.IsReady(rewardedVideo);
    }

    public void ShowRewardedVideo()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show(rewardedVideo, options);
    }

    /// <summary>
    /// Only a finished video pays. A skipped or failed one drops every pending reward, so the
    /// button has to be pressed again.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            GiveReward();
        }
        else
        {
            UserNameReady = false;
            UserProfileReady = false;
            CompanyNameReady = false;
            CompanyLogoReady = false;
            BuildingReady = false;
            GameReady = false;
            StaffEducationReady = false;
            StaffRetryReady = false;
            HeadHunterReady = false;
            FreeReviewReady = false;
            SubsidyReady = false;
        }
    }

    /// <summary>
    /// Applies each pending reward as the no-ads branch of its button applies it, and clears its
    /// flag.
    /// </summary>
    void GiveReward()
    {
        if (UserNameReady)
        {
            UserNameReady = false;
            GroupManager.Instance.Player.PlayerName = UserNameChanged;
            TranslateManager.Instance.Player_Name();
            DataManager.Instance.PlayerNameEvent();
        }
        if (UserProfileReady)
        {
            UserProfileReady = false;
            GroupManager.Instance.Player.Check_PlayerImage(ProfileChanged, ProfileNumber);
        }
        if (CompanyNameReady)
        {
            CompanyNameReady = false;
            GroupManager.Instance.Player.MyCompany.CompanyName = UserNameChanged;
            TranslateManager.Instance.Player_Name();
            DataManager.Instance.CompanyNameEvent();
        }
        if (CompanyLogoReady)
        {
            CompanyLogoReady = false;
            GroupManager.Instance.Player.Check_CompanyLogo(LogoNumber);
        }
        if (BuildingReady)
        {
            BuildingReady = false;
            TouchPanel.Instance.Company.NextBuilding_ConstrucTime = 0.01f;
        }
        if (GameReady)
        {
            GameReady = false;
            GameNeedCompleted.TimeToDevelpement = 0.01f;
        }
        if (StaffEducationReady)
        {
            StaffEducationReady = false;
            StaffNeedCompleted.EducationTime = 0.01f;
        }
        if (StaffRetryReady)
        {
            StaffRetryReady = false;
            GroupManager.Instance.RefreshCandidate_Current = 0;
        }
        if (HeadHunterReady)
        {
            // The flag stays set: the refresh this starts reads it to roll one candidate, then
            // clears it.
            GroupManager.Instance.RefreshCandidate_Current = 0;
            HowMany_HeadHunter++;
            AcheivementManager.Instance.CurrentGoalStatus(8);
        }
        if (FreeReviewReady && !FreeReview.FreeReview_On_GameObject.gameObject.activeSelf)
        {
            // The flag stays set while the review is on air, as without ads (FreeReviewOn clears
            // it at the end); a video finished meanwhile was watched for another reward.
            Subscriber += UnityEngine.Random.Range(300, 10000);
            WhichGame = GroupManager.Instance.Player.MyCompany.CompanyGame[UnityEngine.Random.Range(0, GroupManager.Instance.Player.MyCompany.CompanyGame.Count)];
            WhichGame.InfluenceMarketing();
        }
        if (SubsidyReady)
        {
            SubsidyReady = false;
            AcheivementManager.Instance.CelebratePlayer();

            FreeReview.GetSubsidy.SetActive(true);

            FreeReview.Round1.Animation();
            FreeReview.Round2.Animation();
            FreeReview.Round3.Animation();

            FreeReview.ShakeEffect.Shake();

            FreeReview.Subsidy_TimeLapsed = 0.1f;
        }
    }

    /// <summary>
    /// (Re)starts the wait before the free-review panel slides in. The time is read every frame,
    /// so a caller that shortens FreeReviewAdTime brings the panel in sooner.
    /// </summary>
    public void CountDown_FreeReview()
    {
        StopCoroutine("FreeReviewCountDown");
        StartCoroutine("FreeReviewCountDown");
    }

    IEnumerator FreeReviewCountDown()
    {
        while (FreeReviewAdTime > 0)
        {
            FreeReviewAdTime -= Time.deltaTime;
            yield return null;
        }
        // The panel restarts this countdown when it goes back, so it never comes in twice.
        if (!FreeReview.isFreeReviewOn)
        {
            FreeReview.FreeReviewMovingCoroutine();
        }
    }

    public void CountDown_Subsidy()
    {
        StopCoroutine("SubsidyCountDown");
        StartCoroutine("SubsidyCountDown");
    }

    IEnumerator SubsidyCountDown()
    {
        while (SubsidyAdTime > 0)
        {
            SubsidyAdTime -= Time.deltaTime;
            yield return null;
        }
        if (!FreeReview.isSubsidyOn)
        {
            FreeReview.SubsidyMovingCoroutine();
        }
    }

    /// <summary>
    /// The banner at the bottom of the screen; a buyer of the ad removal never sees it.
    /// </summary>
    public void ShowBanner()
    {
        if (!IAPManager.Instance.isNoAdUser)
        {
            Advertisement.Banner.Show(banner);
        }
    }

    public void DestroyBanner()
    {
        Advertisement.Banner.Hide(true);
    }
}
