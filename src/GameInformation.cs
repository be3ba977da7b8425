/*
 * Runs one game through its life in a company simulation, using Unity coroutines that tick on
 * fixed delays. DevelopementStart counts TimeToDevelpement down once a second and copies it into
 * each assigned staff member's WorkingTime. DevelopingEnd then moves the game from the developing
 * list into ranking, starts fan arrivals and, for a rival or an ownerless game, an ad campaign.
 * Fan, ad and influence installs all add to the same download, revenue and active-user totals on
 * both the game and MyCompany, and start ActiveUserControl if it is off. StopAll cancels the
 * coroutines, resets the fields and pools the object.
 */
using UnityEngine;
using System.Collections;

public class GameInformation : MonoBehaviour
{
    [Header("Basic Information")]
    public string ObjectName;
    public CompanyInformation MyCompany;
    public string GameName;
    public string GameGenre;
    public bool isGlobal;


    /// <summary>
    /// True from DevelopementStart until DevelopingEnd; MA_GameMove reads it to decide whether a
    /// moved game carries its totals into the buyer.
    /// </summary>
    public bool isOnDevelopement;
    /// <summary>
    /// Seconds of development left, cut by one per tick; OnDeveloping also copies it into each
    /// assigned staff member's WorkingTime.
    /// </summary>
    public float TimeToDevelpement;
    public float TimeToDevelpement_Setting;
    public bool isActiveFan;
    /// <summary>
    /// Fans still owed to this game; ActiveFan draws a new number only when it is zero, so a value
    /// left from earlier is resumed.
    /// </summary>
    public int OutofFan;
    public bool isInfluenceMarketing;
    /// <summary>
    /// A Review above 3 turns some departing users into company fans; 3 or below costs the company
    /// fans instead.
    /// </summary>
    public float Review;
    /// <summary>
    /// Fraction of users kept each ten-second tick; at most users times one minus this can leave in
    /// a tick.
    /// </summary>
    public float Retention;
    public float ARPU;
    /// <summary>
    /// Each ad install costs CPI_Design minus CPI_Marketer, and CPI_Design grows by 0.0001 per
    /// install bought.
    /// </summary>
    public float CPI_Design;
    public float CPI_Marketer;

    [Header("Project Team")]
    public StaffInformation Dev1;
    public StaffInformation Dev2;
    public StaffInformation Designer1;
    public StaffInformation Designer2;
    public StaffInformation PM1;
    public StaffInformation PM2;
    public StaffInformation Marketer1;
    public StaffInformation Marketer2;

    [Header("Published Result")]
    public int Download;
    public float Revenue;
    public float TotalCost;
    public int TheNumber_ActiveUser;
    public bool isActiveUserOn;
    public bool isOnAdCampaign;
    public float AdBudget;
    /// <summary>
    /// A thirtieth of AdBudget, set whenever ActiveAdCampaign runs; it caps each tick's install
    /// draw.
    /// </summary>
    public float DailyAdBudget;

    /**************** Development ****************/
    public void DevelopementStart()
    {
        isOnDevelopement = true;
        StartCoroutine("OnDeveloping");
        
        // Each present team member runs WorkingCheck on its own component, alongside this object's
        // countdown.
        if (Dev1 != null)
        {
            Dev1.StartCoroutine("WorkingCheck");
        }
        if (Dev2 != null)
        {
            Dev2.StartCoroutine("WorkingCheck");
        }
        if (Designer1 != null)
        {
            Designer1.StartCoroutine("WorkingCheck");
        }
        if (Designer2 != null)
        {
            Designer2.StartCoroutine("WorkingCheck");
        }
        if (PM1 != null)
        {
            PM1.StartCoroutine("WorkingCheck");
        }
        if (PM2 != null)
        {
            PM2.StartCoroutine("WorkingCheck");
        }
        if (Marketer1 != null)
        {
            Marketer1.StartCoroutine("WorkingCheck");
        }
        if (Marketer2 != null)
        {
            Marketer2.StartCoroutine("WorkingCheck");
        }
    }

    IEnumerator OnDeveloping()
    {
        WaitForSeconds Delay = new WaitForSeconds(1f);
        bool isDeveloping = true;

        while(isDeveloping)
        {
            // Decrements before waiting, so with 3 set, the values 2, 1 and 0 come at 0, 1 and 2
            // seconds and DevelopingEnd runs at 3. A start value of 0 or less ends after one tick.
            TimeToDevelpement--;

            if (Dev1 != null)
            {
                Dev1.WorkingTime = TimeToDevelpement;
            }
            if (Dev2 != null)
            {
                Dev2.WorkingTime = TimeToDevelpement;
            }
            if (Designer1 != null)
            {
                Designer1.WorkingTime = TimeToDevelpement;
            }
            if (Designer2 != null)
            {
                Designer2.WorkingTime = TimeToDevelpement;
            }
            if (PM1 != null)
            {
                PM1.WorkingTime = TimeToDevelpement;
            }
            if (PM2 != null)
            {
                PM2.WorkingTime = TimeToDevelpement;
            }
            if (Marketer1 != null)
            {
                Marketer1.WorkingTime = TimeToDevelpement;
            }
            if (Marketer2 != null)
            {
                Marketer2.WorkingTime = TimeToDevelpement;
            }

            if (TimeToDevelpement <= 0f)
            {
                isDeveloping = false;
            }

            yield return Delay;
        }

        DevelopingEnd();
    }

    public void DevelopingEnd()
    {
        // Leaves the developing list first and refreshes it; only non-global games join the
        // ranking list.
        GroupManager.Instance.OnDeveloping.Remove(this);
        GroupManager.Instance.CheckList();

        if (isGlobal == false)
        {
            GroupManager.Instance.RankGame.Add(this);
        }

        isOnDevelopement = false;
        // Every finished game starts drawing fans here, whoever owns it.
        ActiveFan();
        // A rival's game begins advertising and notifies its company; the player's game only
        // reports goal 3 and gets no campaign; a game with no owner advertises.
        if (MyCompany.Owner != null)
        {
            if (MyCompany.Owner.isPlayer == false)
            {
                ActiveAdCampaign();
                MyCompany.CheckLastGame();
            }
            else
            {
                AcheivementManager.Instance.CurrentGoalStatus(3);
            }
        }
        else
        {
            ActiveAdCampaign();
        }
    }

    public void Game_Start()
    {
        // Resumes from stored flags: ActiveFan keeps a nonzero OutofFan, so fans still owed arrive
        // instead of a fresh draw.
        if (isActiveFan)
        {
            ActiveFan();
        }
        if (isOnAdCampaign)
        {
            ActiveAdCampaign();
        }
        if (isActiveUserOn)
        {
            ActiveUser();
        }
    }

    public void ActiveFan()
    {
        isActiveFan = true;

        // Example: 1000 company fans and a draw of 0.37 give 370 fans to come; the cast drops
        // fractions.
        if (OutofFan == 0)
        {
            float RandomNumber = Random.Range(0f, 1f);
            OutofFan = (int)(MyCompany.TheNumber_Fan * RandomNumber);
        }

        StartCoroutine("FanComing");
    }

    /// <summary>
    /// Each second, a random part of the remaining fans arrives as downloads, revenue and active
    /// users. Come ranges from 0 to OutofFan, so the last fan arrives too.
    /// </summary>
    IEnumerator FanComing()
    {
        WaitForSeconds Delay = new WaitForSeconds(1f);

        while (OutofFan > 0)
        {
            int Come = Random.Range(0, OutofFan + 1);
            Download += Come;
            MyCompany.CompanyTotalDownload += Come;
            Revenue += (Come * ARPU);
            MyCompany.CompanyCash += (Come * ARPU);
            MyCompany.CompanyRevenue += (Come * ARPU);
            OutofFan -= Come;
            TheNumber_ActiveUser += Come;
            MyCompany.TheNumber_ActiveUser += Come;
            // The first arrival starts user churn if it is not already running.
            if (isActiveUserOn == false)
            {
                ActiveUser();
            }
            if (MyCompany.Owner != null)
            {
                if (MyCompany.Owner.isPlayer)
                {
                    TranslateManager.Instance.Player_User_Fan();
                }
            }

            yield return Delay;
        }

        isActiveFan = false;
    }

    public void ActiveAdCampaign()
    {
        // Recomputed on every call, even mid-campaign: a budget of 3000 gives 100 per five-second
        // tick.
        DailyAdBudget = AdBudget / 30f;
        if (isOnAdCampaign == false)
        {
            isOnAdCampaign = true;
            // A campaign stopped less than a tick ago is still waiting; it ends here, so a resume
            // never runs two.
            StopCoroutine("AdCampaign");
            StartCoroutine("AdCampaign");
        }
    }

    IEnumerator AdCampaign()
    {
        WaitForSeconds Delay = new WaitForSeconds(5f);

        // Ends when the budget is spent or when isOnAdCampaign is cleared, as MA_GameMove does.
        while(AdBudget > 0 && isOnAdCampaign)
        {
            // Unity's int Random.Range excludes the top: with 100 daily and a cost of 0.5 per
            // install, Come is 0 to 199.
            int Come = Random.Range(0, (int)(DailyAdBudget / ( CPI_Design - CPI_Marketer)));

            // On the last tick, the remaining budget buys floor(AdBudget / cost) installs. If that
            // is under one install, the budget is zeroed so the loop can end. A daily share that
            // buys under two installs always draws 0 above, so that tick is the last too.
            if (DailyAdBudget > AdBudget || DailyAdBudget < 2 * (CPI_Design - CPI_Marketer))
            {
                Come = (int)(AdBudget / (CPI_Design-CPI_Marketer));
                if (Come < 1)
                {
                    AdBudget = 0f;
                }
            }

            AdBudget -= (Come * (CPI_Design-CPI_Marketer));
            TotalCost += (Come * (CPI_Design - CPI_Marketer));
            MyCompany.CompanyCash -= (Come * (CPI_Design - CPI_Marketer));
            MyCompany.CompanyAdCost -= (Come * (CPI_Design - CPI_Marketer));
            // Installs get dearer as the campaign runs: 1000 installs raise the unit cost by 0.1.
            CPI_Design += (Come * 0.0001f);
            Download += Come;
            MyCompany.CompanyTotalDownload += Come;
            Revenue += (Come * ARPU);
            MyCompany.CompanyCash += (Come * ARPU);
            MyCompany.CompanyRevenue += (Come * ARPU);
            TheNumber_ActiveUser += Come;
            MyCompany.TheNumber_ActiveUser += Come;
            if (isActiveUserOn == false)
            {
                ActiveUser();
            }
            if (MyCompany.Owner != null)
            {
                if (MyCompany.Owner.isPlayer == false)
                {
                    // A rival tops up with 70% of its cash once the budget drops below 500; since
                    // isOnAdCampaign is still true, ActiveAdCampaign only resets the daily share
                    // and starts no second loop.
                    if (AdBudget < 500f && CPI_Design - CPI_Marketer > 0f)
                    {
                        AdBudget += (MyCompany.CompanyCash * 0.7f);
                        ActiveAdCampaign();
                    }
                }
                else
                {
                    TranslateManager.Instance.Player_User_Fan();
                    AcheivementManager.Instance.CurrentGoalStatus(6);
                    AcheivementManager.Instance.CurrentGoalStatus(7);
                }    
            }

            yield return Delay;
        }
        isOnAdCampaign = false;
    }

    public void ActiveUser()
    {
        isActiveUserOn = true;
        StartCoroutine("ActiveUserControl");
    }

    IEnumerator ActiveUserControl()
    {
        WaitForSeconds Delay = new WaitForSeconds(10f);

        while (TheNumber_ActiveUser > 0)
        {
            // The +1 makes the top inclusive: 200 users at 0.9 retention lose 0 to 20; at
            // retention 1 nobody leaves, so the loop keeps running.
            int Lost = Random.Range(0, (int)(TheNumber_ActiveUser * (1f-Retention)) + 1); //Lose
            TheNumber_ActiveUser -= Lost;
            MyCompany.TheNumber_ActiveUser -= Lost;
            int ReviewNumber = Random.Range(0, Lost);
            if (Review > 3f)
            {
                // Converts 1% of leavers to fans only when at least 100 leave; 250 leavers give 2
                // fans.
                if (Lost * 0.01f >= 1f)
                {
                    MyCompany.TheNumber_Fan += (int)(Lost * 0.01f);
                }
            }
            else
            {
                // Otherwise fans drop by 10% of leavers, cut to a whole number, with a floor of
                // zero: 25 leavers remove 2 fans, and 2 fans against 2.5 go to 0.
                if (MyCompany.TheNumber_Fan >= (Lost * 0.1f))
                {
                    MyCompany.TheNumber_Fan -= (int)(Lost * 0.1f);
                }
                else
                {
                    MyCompany.TheNumber_Fan = 0;
                }
            }
            if (MyCompany.Owner != null)
            {
                if (MyCompany.Owner.isPlayer)
                {
                    TranslateManager.Instance.Player_User_Fan();
                }
            }

            yield return Delay;
        }
        isActiveUserOn = false;
    }
    public void InfluenceMarketing()
    {
        // The flag blocks a second run until the FreeReview object is deactivated and the loop
        // below ends.
        if (isInfluenceMarketing == false)
        {
            isInfluenceMarketing = true;
            if (AdManager.Instance.FreeReview.FreeReview_TimeLapsed != 10f)
            {
                AdManager.Instance.FreeReview.FreeReview_TimeLapsed = 0.1f;
            }
            AdManager.Instance.SubsidyAdTime = 90f;
            AdManager.Instance.FreeReview.FreeReview_On_GameObject.gameObject.SetActive(true);
            AdManager.Instance.FreeReview.FreeReview_On_GameObject.StartCoroutine("FreeReviewOn");
            AdManager.Instance.HowMany_Review++;
            AcheivementManager.Instance.CurrentGoalStatus(9);
            StartCoroutine("Go_InfluenceMarketing");
        }
    }
    IEnumerator Go_InfluenceMarketing()
    {
        // Installs per tick are fixed at start from Subscriber divided by FreeReview_On, and do
        // not change as Subscriber falls.
        float DailyInstall = AdManager.Instance.Subscriber / AdManager.Instance.FreeReview.GetComponent<Ad_RewardedTrigger>().FreeReview_On_GameObject.FreeReview_On;

        WaitForSeconds Delay = new WaitForSeconds(1f);

        // Ticks once a second for as long as the FreeReview object stays active.
        while(AdManager.Instance.FreeReview.GetComponent<Ad_RewardedTrigger>().FreeReview_On_GameObject.gameObject.activeSelf)
        {
            int Come = (int)DailyInstall;
            Download += Come;
            MyCompany.CompanyTotalDownload += Come;
            Revenue += (Come * ARPU);
            MyCompany.CompanyCash += (Come * ARPU);
            MyCompany.CompanyRevenue += (Come * ARPU);
            AdManager.Instance.Subscriber -= Come;
            TheNumber_ActiveUser += Come;
            MyCompany.TheNumber_ActiveUser += Come;
            // Called on every tick, with no owner check, unlike the fan and ad paths.
            TranslateManager.Instance.Player_User_Fan();

            if (isActiveUserOn == false)
            {
                ActiveUser();
            }

            yield return Delay;
        }

        isInfluenceMarketing = false;
    }

    /// <summary>
    /// Moves this game to the buying company. A finished game carries its totals into the new
    /// company and loses its global status and ad budget.
    /// </summary>
    public void MA_GameMove(CompanyInformation Buyer, bool isPlayer)
    {
        MyCompany = Buyer;
        Buyer.CompanyGame.Add(this);

        if (isOnDevelopement)
        {
            // The developing list is the player's own.
            if (isPlayer)
            {
                GroupManager.Instance.OnDeveloping.Add(this);
                GroupManager.Instance.CheckList();
            }
        }
        else
        {
            if (GroupManager.Instance.RankGame.Contains(this) == false)
            {
                GroupManager.Instance.RankGame.Add(this);
            }

            MyCompany.CompanyTotalDownload += Download;
            MyCompany.CompanyRevenue += Revenue;
            MyCompany.CompanyAdCost -= TotalCost;
            MyCompany.TheNumber_ActiveUser += TheNumber_ActiveUser;

            isGlobal = false;
            isOnAdCampaign = false;
            AdBudget = 0f;
        }

        // A released game's budget was just emptied, so its campaign ends at the first check; a
        // game in development advertises from its release on (DevelopingEnd), and only for a rival.
        if (isPlayer == false && isOnDevelopement == false)
        {
            ActiveAdCampaign();
        }
    }

    public void StopAll()
    {
        // Stops this component's coroutines before the reset so no tick writes to the cleared
        // fields; staff WorkingCheck runs belong to the staff objects and are not stopped here.
        StopAllCoroutines();

        isGlobal = false;
        isOnDevelopement = false;
        TimeToDevelpement = 0f;
        TimeToDevelpement_Setting = 0f;
        isActiveFan = false;
        OutofFan = 0;
        isInfluenceMarketing = false;
        Review = 0f;
        Retention = 0f;
        ARPU = 0f;
        CPI_Design = 0f;
        CPI_Marketer = 0f;
        Dev1 = null;
        Dev2 = null;
        Designer1 = null;
        Designer2 = null;
        PM1 = null;
        PM2 = null;
        Marketer1 = null;
        Marketer2 = null;
        Download = 0;
        Revenue = 0f;
        TotalCost = 0f;
        TheNumber_ActiveUser = 0;
        isActiveUserOn = false;
        isOnAdCampaign = false;
        AdBudget = 0f;
        DailyAdBudget = 0f;

        // All the fields above are reset before pooling, so a reused object starts with no team,
        // totals or flags; ObjectName, names and MyCompany are kept.
        ObjectPool.Instance.PushToPool(ObjectName, this.gameObject, null);
        this.gameObject.SetActive(false);
    }
}
