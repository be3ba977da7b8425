using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The takeover markets: companies listed locally, companies listed globally, and the company
/// value a listing needs. The global market is kept filled with owner-less companies; while the
/// player's company is listed, one of them buys it, and the player starts a new company.
/// </summary>
public class MarketManager : MonoBehaviour
{
    [Header("Market Information")]
    public List<CompanyInformation> MALocalMarket = new List<CompanyInformation>();
    public List<CompanyInformation> MAGlobalMarket = new List<CompanyInformation>();
    public float AvailableIPOValue;

    [Header("Global Market")]
    public int GlobalCompanyNumber;

    /// <summary>
    /// Seconds the player's company stays listed before a global company with the cash buys it.
    /// Without such a buyer the offer is looked for again after the same time.
    /// </summary>
    public float SellingTime;

    [Header("Selling My Company UI")]
    public GameObject SellSuccess;
    public Animation_Number PlusPlayerAsset;
    public GameObject NewStart;

    public static MarketManager Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        StartCoroutine("CheckGlobalMarket");
    }

    /// <summary>
    /// Keeps GlobalCompanyNumber owner-less companies on the global market: all of them at the
    /// start, then a new one for each that is bought or dissolves when its cash runs out. They
    /// wait under the pool, off the map, and never join GroupManager.CarPersonAnimation, so no car
    /// drives to them.
    /// </summary>
    IEnumerator CheckGlobalMarket()
    {
        WaitForSeconds Delay = new WaitForSeconds(10f);

        while (true)
        {
            int GlobalCompany = 0;
            for (int i = 0; i < MAGlobalMarket.Count; i++)
            {
                if (MAGlobalMarket[i].Owner == null)
                {
                    GlobalCompany++;
                }
            }

            for (int i = GlobalCompany; i < GlobalCompanyNumber; i++)
            {
                GameObject NewCompany = ObjectPool.Instance.PopFromPool("Company", null);
                CompanyInformation CompanyScript = NewCompany.GetComponent<CompanyInformation>();
                // Active first, so the games and the result loop it starts can run.
                NewCompany.SetActive(true);
                CompanyScript.CompanyOnGlobalMarket();
                MAGlobalMarket.Add(CompanyScript);
            }

            yield return Delay;
        }
    }

    /// <summary>
    /// True when the player lists the company: the offer countdown starts again from the full
    /// time. False stops it.
    /// </summary>
    public void GlobalCompanyBuyMyCompany(bool isOnMarket)
    {
        StopCoroutine("GlobalCompanyBuying");

        if (isOnMarket)
        {
            StartCoroutine("GlobalCompanyBuying");
        }
    }

    IEnumerator GlobalCompanyBuying()
    {
        WaitForSeconds Delay = new WaitForSeconds(SellingTime);
        CompanyInformation MyCompany = GroupManager.Instance.Player.MyCompany;

        // A cancelled listing, a sale to a rival or a bankruptcy takes the company off the global
        // market, and the countdown ends unsold.
        while (MAGlobalMarket.Contains(MyCompany))
        {
            yield return Delay;

            if (MAGlobalMarket.Contains(MyCompany) == false || GroupManager.Instance.Player.MyCompany != MyCompany)
            {
                yield break;
            }

            // Like every takeover, the buyer needs strictly more cash than the asking price.
            List<CompanyInformation> Buyer = new List<CompanyInformation>();
            for (int i = 0; i < MAGlobalMarket.Count; i++)
            {
                if (MAGlobalMarket[i].Owner == null && MAGlobalMarket[i].CompanyCash > MyCompany.CompanySellingNumber)
                {
                    Buyer.Add(MAGlobalMarket[i]);
                }
            }

            if (Buyer.Count > 0)
            {
                CompanyInformation Chosen = Buyer[Random.Range(0, Buyer.Count)];
                Chosen.CompanyCash -= MyCompany.CompanySellingNumber;
                Chosen.CompanyMACost -= MyCompany.CompanySellingNumber;
                SellMyCompany(Chosen);
                yield break;
            }
        }
    }

    /// <summary>
    /// Once the buyer, a global company or a rival, has paid, the player gets the price and the
    /// buyer the fans; the games stop, the CEO and the bought specialists stay with the player and
    /// the other staff leave, as at a restart.
    /// ResetAll then gives the player a new company, which keeps the old name and logo, and the
    /// sale panel counts the price up.
    /// </summary>
    public void SellMyCompany(CompanyInformation Buyer)
    {
        PlayerInformation Player = GroupManager.Instance.Player;
        CompanyInformation OldCompany = Player.MyCompany;
        float Price = OldCompany.CompanySellingNumber;
        string OldName = OldCompany.CompanyName;

        // Selling
        Player.PlayerCash += Price;
        OldCompany.MA_AssetMove(Buyer);

        // As at a restart, the games stop and leave the lists; the buyer keeps only the fans.
        for (int i = 0; i < OldCompany.CompanyGame.Count; i++)
        {
            if (GroupManager.Instance.OnDeveloping.Contains(OldCompany.CompanyGame[i]))
            {
                GroupManager.Instance.OnDeveloping.Remove(OldCompany.CompanyGame[i]);
            }

            if (GroupManager.Instance.RankGame.Contains(OldCompany.CompanyGame[i]))
            {
                GroupManager.Instance.RankGame.Remove(OldCompany.CompanyGame[i]);
            }
            OldCompany.CompanyGame[i].StopAll();
        }
        GroupManager.Instance.CheckList();

        // The staff leave under the player's object, since the old company goes back to the pool
        // and its children stop with it.
        List<StaffInformation> StayingStaff = new List<StaffInformation>();
        for (int i = 0; i < OldCompany.CompanyStaff.Count; i++)
        {
            if (OldCompany.CompanyStaff[i].isSpecialist)
            {
                OldCompany.CompanyStaff[i].transform.SetParent(Player.transform, false);
                // Their project stopped with the games, so they are free again.
                OldCompany.CompanyStaff[i].WorkingTime = 0;
                StayingStaff.Add(OldCompany.CompanyStaff[i]);
            }
            else
            {
                OldCompany.CompanyStaff[i].StopAll();
            }
        }

        OldCompany.ResetAll();

        // The new company from ResetAll
        Player.MyCompany.CompanyName = OldName;
        Player.MyCompany.CompanyLogo = UIAnimationManager.Instance.CompanyLogo[Player.CompanyLogo];
        Player.MyCompany.UI_CompanyLogo.sprite = UIAnimationManager.Instance.CompanyLogo[Player.CompanyLogo];
        Player.MyCompany.CompanyBI = UIAnimationManager.Instance.CompanyBI[Player.CompanyLogo];

        for (int i = 0; i < StayingStaff.Count; i++)
        {
            Player.MyCompany.CompanyStaff.Add(StayingStaff[i]);
            StayingStaff[i].Event_StaffCost();
        }

        SocialRankManager.Instance.ScoreBillionaires();
        AcheivementManager.Instance.CurrentGoalStatus(12);
        TranslateManager.Instance.MA_Rest();

        // UI Information
        UIAnimationManager.Instance.PlusPlayerAssetNumber = Price;
        SellSuccess.SetActive(true);
        PlusPlayerAsset.NextCompany.SetActive(false);
        PlusPlayerAsset.gameObject.SetActive(true);
        PlusPlayerAsset.SetDefault();
        PlusPlayerAsset.SetPlusPlayerAsset();
    }

    /// <summary>
    /// After MA_BuildNextCompany has put the invested share into the new company: its worth,
    /// the screens and the rankings are brought up to date, and the new-start panel closes.
    /// </summary>
    public void StartNew()
    {
        GroupManager.Instance.Player.MyCompany.EstimatedAsset();

        SocialRankManager.Instance.ScoreBillionaires();
        SocialRankManager.Instance.ScoreBestGameCompany();

        GroupManager.Instance.CheckList();

        TranslateManager.Instance.MA_Rest();
        AcheivementManager.Instance.CurrentGoalStatus(0);

        NewStart.SetActive(false);
    }
}
