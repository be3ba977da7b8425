/*
 * Runs two reward panels, a free review and a subsidy, that slide in to a target spot, show a
 * draining timer bar and slide back. Each panel runs a chain of coroutines: moving in starts the
 * timer, the timer starts the move back, and the move back restarts the matching countdown on
 * AdManager and hides the panel. The request methods grant the reward at once for no-ad users
 * (and, for free review, new players); other players go through a rewarded video. A separate
 * coroutine drives the active free-review display, counting subscribers and spawning pooled
 * subscriber effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ad_RewardedTrigger : MonoBehaviour
{
    [Header("FreeReview UI Animation")]
    public GameObject FreeReview;
    /// <summary>
    /// True from the moment the panel is shown until it has slid back and been hidden.
    /// </summary>
    public bool isFreeReviewOn;
    /// <summary>
    /// Seconds left on the panel timer and the full duration it is refilled to; the fill bar shows
    /// their ratio, so the reset value must be above zero.
    /// </summary>
    public float FreeReview_TimeLapsed, FreeReview_TimeLapsed_Reset;
    public Image FreeReview_Fillbar;
    public RectTransform FreeReviewtargetPos;
    public RectTransform FreeRevieworiginalPos;

    public GameObject Guide;

    [Header("FreeReview Animation")]
    public Ad_RewardedTrigger FreeReview_On_GameObject;
    public Text Viewer;
    /// <summary>
    /// Seconds left and full duration of the active free-review display, used the same way as the
    /// panel timer.
    /// </summary>
    public float FreeReview_On, FreeReview_On_Reset;
    public Image FreeReview_On_Fillbar;
    public GameObject Active;
    
    [Header("Subsidy UI Animation")]
    public GameObject Subsidy;
    public GameObject GetSubsidy;
    public bool isSubsidyOn;
    public float Subsidy_TimeLapsed, Subsidy_TimeLapsed_Reset;
    public Image Subsidy_Fillbar;
    public RectTransform SubsidytargetPos;
    public RectTransform SubsidyoriginalPos;

    public ButtonEvent ShakeEffect;

    public EffectManager Round1;
    public EffectManager Round2;
    public EffectManager Round3;

    /// <summary>
    /// Spawn points for the subscriber effect; one is picked at random each second, so the list
    /// must not be empty while FreeReviewOn runs.
    /// </summary>
    public List<Transform> Subscriber = new List<Transform>();
    public float SubscriberTime = 1;

    #region FreeReview
    /// <summary>
    /// Coroutines here are started by method name, so renaming one breaks its chain without a
    /// compile error.
    /// </summary>
    public void FreeReviewMovingCoroutine()
    {
        FreeReview.SetActive(true);
        isFreeReviewOn = true;
        StartCoroutine("FreeReviewMovingPanel");
    }

    IEnumerator FreeReviewMovingPanel()
    {
        var isMoving = true;

        while (isMoving)
        {
            // Each frame the panel moves toward the target by at most 10 units times the frame
            // time, and by exactly the remaining distance on the last step. At 0.02 s per frame
            // the step is 0.2 units, so a 3-unit gap closes in 15 frames.
            var dir = FreeReviewtargetPos.transform.position - FreeReview.transform.position;

            var move = dir.normalized;

            var distance = dir.magnitude;

            if (distance > 10 * Time.deltaTime)
            {
                move *= 10 * Time.deltaTime;
            }
            else
            {
                move *= distance;
                isMoving = false;
            }
            FreeReview.transform.position += move;

            yield return null;
        }

        StartCoroutine("FreeReviewTimePass");
    }

    IEnumerator FreeReviewTimePass()
    {

        // With 10 s total and 5 s left the bar is half full; once time runs out it is refilled for
        // the next showing before the panel slides back.
        while (FreeReview_TimeLapsed > 0)
        {
            FreeReview_TimeLapsed -= Time.deltaTime;

            FreeReview_Fillbar.fillAmount = FreeReview_TimeLapsed / FreeReview_TimeLapsed_Reset;
            yield return null;
        }
        FreeReview_TimeLapsed = FreeReview_TimeLapsed_Reset;
        StartCoroutine("FreeReviewPanelBack");
    }

    public void Request_FreeReview()
    {
        // No-ad users and new players get the reward straight away, without a video.
        if(!IAPManager.Instance.isNoAdUser)
        {
            if (DataManager.Instance.isNew)
            {
                // The random bonus of 300 to 9999 subscribers is added only when no free review is
                // pending, so repeated requests do not stack it.
                if (!AdManager.Instance.FreeReviewReady)
                {
                    AdManager.Instance.Subscriber += UnityEngine.Random.Range(300, 10000);
                }
                AdManager.Instance.FreeReviewReady = true;
                // The player's company must own at least one game, or this index is out of range.
                AdManager.Instance.WhichGame = GroupManager.Instance.Player.MyCompany.CompanyGame[UnityEngine.Random.Range(0, GroupManager.Instance.Player.MyCompany.CompanyGame.Count)];
                AdManager.Instance.WhichGame.InfluenceMarketing();

                // Tutorial step 9.1 is advanced to 9.2 here, which opens the guide.
                if (TutorialManager.Instance.TutorialNumber == 9.1f)
                {
                    Guide.SetActive(true);
                    TutorialManager.Instance.TutorialNumber = 9.2f;
                    TutorialManager.Instance.GuideImage_Open();
                }
            }
            else
            {
                // Other players get the reward only through a rewarded video; when none is ready,
                // alarm 4 is raised and nothing else changes.
                if (AdManager.Instance.isRVReady)
                {
                    AdManager.Instance.FreeReviewReady = true;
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
            if (!AdManager.Instance.FreeReviewReady)
            {
                AdManager.Instance.Subscriber += UnityEngine.Random.Range(300, 10000);
            }
            AdManager.Instance.FreeReviewReady = true;
            AdManager.Instance.WhichGame = GroupManager.Instance.Player.MyCompany.CompanyGame[UnityEngine.Random.Range(0, GroupManager.Instance.Player.MyCompany.CompanyGame.Count)];
            AdManager.Instance.WhichGame.InfluenceMarketing();
        }
    }

    IEnumerator FreeReviewOn()
    {
        while (FreeReview_On > 0)
        {
            // Shows AdManager's subscriber count with group separators, so 12345 shows as 12,345.
            Viewer.text = string.Format("{0:###,##0}", AdManager.Instance.Subscriber);

            FreeReview_On -= Time.deltaTime;

            FreeReview_On_Fillbar.fillAmount = FreeReview_On / FreeReview_On_Reset;
            // Spins 5 degrees per frame, so the speed follows the frame rate.
            Active.transform.Rotate(Vector3.forward, 5f);

            SubscriberTime -= Time.deltaTime;

            if(SubscriberTime<=0)
            {
                GameObject Star = Singleton<ObjectPool>.Instance.PopFromPool("Subscriber", null);
                Subscriber temp_Star = Star.GetComponent<Subscriber>();
                int Spot = Random.Range(0, Subscriber.Count);

                Star.transform.position = Subscriber[Spot].position;
                Star.SetActive(true);
                temp_Star.StartAnimation();

                SubscriberTime = 1;
            }

            yield return null;
        }
        // When display time ends, the duration is refilled, the pending review and subscriber
        // count are cleared, the countdown restarts, and this object is disabled, which also stops
        // its coroutines.
        FreeReview_On = FreeReview_On_Reset;
        AdManager.Instance.FreeReviewReady = false;
        AdManager.Instance.Subscriber = 0;
        AdManager.Instance.CountDown_FreeReview();
        gameObject.SetActive(false);
    }

    IEnumerator FreeReviewPanelBack()
    {
        var isMoving = true;

        while (isMoving)
        {
            // Slides back at 5 units per second, half the outward speed, with the same last-step
            // clamp.
            var dir = FreeRevieworiginalPos.transform.position - FreeReview.transform.position;

            var move = dir.normalized;

            var distance = dir.magnitude;

            if (distance > 5 * Time.deltaTime)
            {
                move *= 5 * Time.deltaTime;
            }
            else
            {
                move *= distance;
                isMoving = false;
            }
            FreeReview.transform.position += move;

            yield return null;
        }
        // Snaps to the exact original position, then refills AdManager's free-review wait and
        // restarts its countdown before hiding.
        FreeReview.transform.position = FreeRevieworiginalPos.transform.position;
        AdManager.Instance.FreeReviewAdTime = AdManager.Instance.FreeReviewAdTime_Reset;
        AdManager.Instance.CountDown_FreeReview();
        isFreeReviewOn = false;
        FreeReview.SetActive(false);
    }
    #endregion

    #region Subsidy

    /// <summary>
    /// Same chain as the free-review panel, using the subsidy fields and AdManager's subsidy
    /// countdown.
    /// </summary>
    public void SubsidyMovingCoroutine()
    {
        Subsidy.SetActive(true);
        isSubsidyOn = true;
        StartCoroutine("SubsidyMovingPanel");
    }

    IEnumerator SubsidyMovingPanel()
    {
        var isMoving = true;

        while (isMoving)
        {
            var dir = SubsidytargetPos.transform.position - Subsidy.transform.position;

            var move = dir.normalized;

            var distance = dir.magnitude;

            if (distance > 10 * Time.deltaTime)
            {
                move *= 10 * Time.deltaTime;
            }
            else
            {
                move *= distance;
                isMoving = false;
            }
            Subsidy.transform.position += move;

            yield return null;
        }

        StartCoroutine("SubsidyTimePass");
    }

    IEnumerator SubsidyTimePass()
    {
        while (Subsidy_TimeLapsed > 0)
        {
            Subsidy_TimeLapsed -= Time.deltaTime;

            Subsidy_Fillbar.fillAmount = Subsidy_TimeLapsed / Subsidy_TimeLapsed_Reset;
            yield return null;
        }
        Subsidy_TimeLapsed = Subsidy_TimeLapsed_Reset;
        StartCoroutine("SubsidyPanelBack");
    }

    public void Request_Subsidy()
    {
        if(!IAPManager.Instance.isNoAdUser)
        {
            if (AdManager.Instance.isRVReady)
            {
                AdManager.Instance.SubsidyReady = true;
                AdManager.Instance.ShowRewardedVideo();
            }
            else
            {
                AlarmManager.Instance.CheckAlarm(4);
            }
        }
        else
        {
            // No-ad users get the subsidy effects at once: celebration, three round effects and a
            // shake.
            AcheivementManager.Instance.CelebratePlayer();

            GetSubsidy.SetActive(true);

            Round1.Animation();
            Round2.Animation();
            Round3.Animation();

            ShakeEffect.Shake();

            // Cutting the timer to 0.1 s makes a running SubsidyTimePass finish almost at once, so
            // the panel slides back.
            Subsidy_TimeLapsed = 0.1f;
        }

    }

    IEnumerator SubsidyPanelBack()
    {
        var isMoving = true;

        while (isMoving)
        {
            var dir = SubsidyoriginalPos.transform.position - Subsidy.transform.position;

            var move = dir.normalized;

            var distance = dir.magnitude;

            if (distance > 5 * Time.deltaTime)
            {
                move *= 5 * Time.deltaTime;
            }
            else
            {
                move *= distance;
                isMoving = false;
            }
            Subsidy.transform.position += move;

            yield return null;
        }
        Subsidy.transform.position = SubsidyoriginalPos.transform.position;
        AdManager.Instance.SubsidyAdTime = AdManager.Instance.SubsidyAdTime_Reset;
        AdManager.Instance.CountDown_Subsidy();
        isSubsidyOn = false;
        Subsidy.SetActive(false);
    }
    #endregion
}
