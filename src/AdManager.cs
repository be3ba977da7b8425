using UnityEngine;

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

    public static AdManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void CheckRewardedVideo()
    {
    }

    public void ShowRewardedVideo()
    {
    }

    public void CountDown_FreeReview()
    {
    }

    public void CountDown_Subsidy()
    {
    }

    public void ShowBanner()
    {
    }

    public void DestroyBanner()
    {
    }
}
