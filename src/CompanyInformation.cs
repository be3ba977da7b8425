/*
 * Simulates one game company, either the player's or a rival, as a Unity component that holds its
 * finances, building level, staff and games. BuildingCheck shows the building object for the
 * current level and calls CompanyResultCheckingStart, which restarts the once-per-second
 * CompanyResult loop when the level is above 0. Construction charges the next level's price and
 * starts ConstructNow, whose countdown ends in ConstructFinished raising BuildingNumber. Each
 * CompanyResult tick charges maintenance, updates value and asset, and handles player bookkeeping
 * and bankruptcy, rival building, IPO listing and acquisitions through the shared MarketManager
 * lists. ResetAll returns a company to the object pool, while RestartMyCompany rebuilds the
 * player's company after the BankruptEffect countdown runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CompanyInformation : MonoBehaviour
{
    [Header("Basic Information")]
    public string ObjectName;

    /// <summary>
    /// When this is null, CompanyResult skips all owner logic and only closes a company whose
    /// OwnerNameIfGlobal is set once its cash is 0 or less.
    /// </summary>
    public PlayerInformation Owner;

    /// <summary>
    /// Counts down by one on each CompanyResult tick while the player's company has positive cash;
    /// at 0 it goes back to 60 and a best-company score is taken, so a score follows every 60 such
    /// ticks.
    /// </summary>
    public int SocialRank;

    public string CompanyName;
    public Sprite CompanyLogo;

    public SpriteRenderer UI_CompanyLogo;

    public Color32 CompanyBI;

    [Header("Building Information")]
    public List<GameObject> Building = new List<GameObject>();

    /// <summary>
    /// Current level, where 0 means nothing is built yet; it indexes Building, Building_Price and
    /// Building_MaintenanceCost, and Construction reads the entry at BuildingNumber + 1.
    /// </summary>
    public int BuildingNumber;

    public bool isBankrupt;

    /// <summary>
    /// Seconds left on the bankruptcy countdown; BankruptEffect lowers it by frame time and it is
    /// set back to 100 whenever bankruptcy ends.
    /// </summary>
    public float BankruptinSec;

    /// <summary>
    /// Direction of the warning-colour pulse in BankruptEffect, kept in fields so it carries over
    /// from one frame to the next.
    /// </summary>
    bool isUp;
    bool isDown;



    [Header("Stock Information")]
    public string OwnerNameIfGlobal;

    public float CompanyValue;

    /// <summary>
    /// Asking price for this company on the M&amp;A markets; EstimatedAsset recomputes it on each
    /// tick as CompanyAsset plus CompanyValue.
    /// </summary>
    public float CompanySellingNumber;




    [Header("Asset Information")]
    public float CompanyAsset;

    public float CompanyCapital;

    public float CompanyCash;

    public float CompanyRevenue;

    public float CompanySubsidy;

    /// <summary>
    /// CompanyResult adds this to CompanyRevenue to form CompanyProfit, so spending held here
    /// lowers profit only as a negative value.
    /// </summary>
    public float CompanyAdCost;

    public float CompanyStaffCost;

    /// <summary>
    /// Running total that falls by Current_MaintenanceCost / 86400 on each CompanyResult tick.
    /// </summary>
    public float CompanyMaintenanceCost;

    /// <summary>
    /// Running total lowered by each building's price when its construction starts.
    /// </summary>
    public float CompanyBuildingUpCost;

    /// <summary>
    /// Running total lowered by the price this company pays for each acquisition.
    /// </summary>
    public float CompanyMACost;

    public float CompanyProfit;





    [Header("Sub Information")]    
    public float CompanyTotalEducation;

    public float CompanyTotalDownload;

    public float CompanyTotalMA;

    /// <summary>
    /// Maintenance for the current level; CompanyResult charges 1/86400 of it per one-second tick.
    /// </summary>
    public float Current_MaintenanceCost;



    /// <summary>
    /// Counts toward CompanyAsset; for the player it slowly decays while above 1000.
    /// </summary>
    public float Current_Building_Price;

    public bool isOnConstruction;

    /// <summary>
    /// Seconds left on the current construction; NextBuilding_ResetTime keeps the full duration so
    /// the progress bar can show a fraction.
    /// </summary>
    public float NextBuilding_ConstrucTime;

    public float NextBuilding_ResetTime;

    public Image NextBuilding_ConstrucBar;



    /// <summary>
    /// Per-level tables indexed like Building, with one entry for each level that can be reached.
    /// </summary>
    public List<float> Building_ConstructionTime = new List<float>();

    public List<float> Building_Price = new List<float>();

    public List<float> Building_MaintenanceCost = new List<float>();






    [Header("Staff Information")]
    public List<StaffInformation> CompanyStaff = new List<StaffInformation>();

    /// <summary>
    /// Multiplied into CompanyValue on each tick.
    /// </summary>
    public int TheNumber_ActiveUser;

    public int TheNumber_Fan;



    [Header("Game Information")]
    public List<GameInformation> CompanyGame = new List<GameInformation>();

    /// <summary>
    /// Only rivals are set up here: the company takes a unique name, all of the owner's personal
    /// cash moves into the company, and BuildingCheck then starts building the first level because
    /// BuildingNumber is still 0.
    /// </summary>
    public void Competitor_NewStart()
    {
        if(!Owner.isPlayer)
        {
            CheckCompanyName();
            CompanyCash += Owner.PlayerCash;
            Owner.PlayerCash = 0;
            BuildingCheck();
        }
    }

    public void CheckCompanyName()
    {
        // Random.Range with ints excludes the upper bound, so Name is 1 to 20; index 0 of the word
        // list is never used.
        int Name = Random.Range(1, 21);
        bool isContinue = true;
        // A name is drawn again, by recursion, until it matches the CompanyName of no company in
        // CarPersonAnimation.
        for (int i = 0; i < GroupManager.Instance.CarPersonAnimation.Count; i++)
        {
            if (GroupManager.Instance.CarPersonAnimation[i].CompanyName == TranslateManager.Instance.NameWords[3][Name])
            {
                isContinue = false;
            }
        }
        if (isContinue)
        {
            CompanyName = string.Format("{0}", TranslateManager.Instance.NameWords[3][Name]);
        }
        else
        {
            CheckCompanyName();
        }
    }

    /// <summary>
    /// Hides every building object, then either starts the first construction at level 0 or, for
    /// levels 1 to 10, shows that level's building and loads its price and maintenance.
    /// </summary>
    public void BuildingCheck()
    {
        // This loop also hides the construction site at index 0.
        for (int i = 0; i < Building.Count; i++)
        {
            Building[i].SetActive(false);            
        }

        if(BuildingNumber == 0)
        {
            // Returning here skips CompanyResultCheckingStart, so a level-0 company has no result
            // loop until ConstructFinished raises it to level 1.
            Construction();
            return;
        }
        else if (BuildingNumber == 1)
            {
            Building[1].SetActive(true); 
            Current_Building_Price = Building_Price[1];
            Current_MaintenanceCost = Building_MaintenanceCost[1];
        }
        else if (BuildingNumber == 2)
        {
            Building[2].SetActive(true);
            Current_Building_Price = Building_Price[2];
            Current_MaintenanceCost = Building_MaintenanceCost[2];
        }
        else if (BuildingNumber == 3)
        {
            Building[3].SetActive(true);
            Current_Building_Price = Building_Price[3];
            Current_MaintenanceCost = Building_MaintenanceCost[3];
        }
        else if (BuildingNumber == 4)
        {
            Building[4].SetActive(true);
            Current_Building_Price = Building_Price[4];
            Current_MaintenanceCost = Building_MaintenanceCost[4];
        }
        else if (BuildingNumber == 5)
        {
            Building[5].SetActive(true);
            Current_Building_Price = Building_Price[5];
            Current_MaintenanceCost = Building_MaintenanceCost[5];
        }
        else if (BuildingNumber == 6)
        {
            Building[6].SetActive(true);
            Current_Building_Price = Building_Price[6];
            Current_MaintenanceCost = Building_MaintenanceCost[6];
        }
        else if (BuildingNumber == 7)
        {
            Building[7].SetActive(true);
            Current_Building_Price = Building_Price[7];
            Current_MaintenanceCost = Building_MaintenanceCost[7];
        }
        else if (BuildingNumber == 8)
        {
            Building[8].SetActive(true);
            Current_Building_Price = Building_Price[8];
            Current_MaintenanceCost = Building_MaintenanceCost[8];
        }
        else if (BuildingNumber == 9)
        {
            Building[9].SetActive(true);
            Current_Building_Price = Building_Price[9];
            Current_MaintenanceCost = Building_MaintenanceCost[9];
        }
        else if (BuildingNumber == 10)
        {
            Building[10].SetActive(true);
            Current_Building_Price = Building_Price[10];
            Current_MaintenanceCost = Building_MaintenanceCost[10];
        }

        // Reloads the same two values from the tables for the current level and restarts the
        // result loop.
        CompanyResultCheckingStart();
    }

        /// <summary>
        /// If nothing is being built, charges the next level's price to cash and to
        /// CompanyBuildingUpCost and sets the countdown from that level's build time. For example,
        /// at BuildingNumber 2 it charges Building_Price[3] and waits Building_ConstructionTime[3]
        /// seconds. While a build is running, the charge is skipped and Construction_Data does
        /// nothing.
        /// </summary>
        public void Construction()
        {
            if(!isOnConstruction)
            {
                CompanyCash -= Building_Price[BuildingNumber + 1];
                CompanyBuildingUpCost -= Building_Price[BuildingNumber + 1];

                if(Owner.isPlayer)
                {
                    // Refreshes the player's asset display after the charge.
                    TranslateManager.Instance.Player_Asset_Information();
                }
        
                NextBuilding_ConstrucTime = Building_ConstructionTime[BuildingNumber + 1];
                NextBuilding_ResetTime = Building_ConstructionTime[BuildingNumber + 1];
            }

            Construction_Data();
        }

        /// <summary>
        /// The isOnConstruction flag stops a second countdown from starting. The construction site
        /// at index 0 is shown next to the current building.
        /// </summary>
        public void Construction_Data()
        {
        if (!isOnConstruction)
        {
            isOnConstruction = true;
            Building[0].SetActive(true);
            StartCoroutine("ConstructNow");

            if(BuildingNumber != 0)
            {
                // Stopping by name before starting keeps a single result loop running; two loops
                // would charge maintenance twice per second.
                StopCoroutine("CompanyResult");
                StartCoroutine("CompanyResult");
            }
        }
    }

        /// <summary>
        /// Lowers the countdown by 1 per second and sets the bar to remaining over total. With 3
        /// seconds the bar reads 2/3, 1/3 and then 0, and ConstructFinished runs after the third
        /// wait.
        /// </summary>
        IEnumerator ConstructNow()
        {
            WaitForSeconds Delay = new WaitForSeconds(1);

            while(NextBuilding_ConstrucTime > 0)
            {
                NextBuilding_ConstrucTime--;
                NextBuilding_ConstrucBar.fillAmount = (NextBuilding_ConstrucTime / NextBuilding_ResetTime);
                yield return Delay;
            }
                    ConstructFinished();         
        }

        /// <summary>
        /// Ends a build by raising the level by one and showing only the new building, which also
        /// hides the construction site.
        /// </summary>
        public void ConstructFinished()
        {
            isOnConstruction = false;
            if(BuildingNumber == 0)
            {
                // At level 0 no result loop is running yet, so asset and selling price are
                // computed once here.
                EstimatedAsset();
            }

            for (int i = 0; i < Building.Count; i++)
            {
                Building[i].SetActive(false);
            }

            BuildingNumber++;
            // Building needs an entry for every level that can be reached; this index is one past
            // the previous level.
            Building[BuildingNumber].SetActive(true);
        
            // A rival's first building starts its first game; a later one starts none while a
            // game is still in development.
            if(!Owner.isPlayer)
            {
                CheckLastGame();
            }
            else
            {
                // Only the player's company reports achievement goal 2 and the building upgrade to
                // DataManager.
                AcheivementManager.Instance.CurrentGoalStatus(2);
                DataManager.Instance.UpgradeBuilding();
            }

            // Loads the new level's price and maintenance and restarts the loop, so the higher
            // maintenance applies from the next tick.
            CompanyResultCheckingStart();
            
            TranslateManager.Instance.Player_Asset_Information();
        }

    /// <summary>
    /// Loads the cost values for the current level and restarts the loop when a building exists; at
    /// level 0 it starts nothing.
    /// </summary>
    public void CompanyResultCheckingStart()
    {
        Current_MaintenanceCost = Building_MaintenanceCost[BuildingNumber];
        Current_Building_Price = Building_Price[BuildingNumber];


        if (BuildingNumber != 0)
        {
            StopCoroutine("CompanyResult");
            StartCoroutine("CompanyResult");
        }
        
    }

    /// <summary>
    /// Runs one simulation step per second until it is stopped by name.
    /// </summary>
    IEnumerator CompanyResult()
    {
        WaitForSeconds Delay = new WaitForSeconds(1);

        while (true)
        {
            CompanyProfit = 0;
            CompanyProfit = CompanyRevenue + CompanyAdCost;            
            // For example, 200 active users, a profit of 4,000 and 1,000 downloads give 200 × 4 =
            // 800; a negative profit also gives 0.
            if (CompanyProfit >= 0 && CompanyTotalDownload > 0)
            {
                // Value scales active users by profit per download; before the first download it
                // is 0.
                CompanyValue = TheNumber_ActiveUser * (CompanyProfit / CompanyTotalDownload);
            }
            else
            {
                CompanyValue = 0;
            }

            // Cash and the maintenance total fall by the same share; for example, 172,800
            // maintenance costs 2 per tick.
            CompanyMaintenanceCost -= Current_MaintenanceCost / 86400;
            CompanyCash -= Current_MaintenanceCost / 86400;

            if (Owner != null)
            {
                // Cash of exactly 0 matches neither this branch nor the bankruptcy check below.
                if(Owner.isPlayer && CompanyCash > 0)
                {
                    if(Current_Building_Price > 1000)
                    {
                        // A price of 500,000 loses about 5.79 per tick, and the decay stops once
                        // the price is 1000 or less.
                        Current_Building_Price -= Current_Building_Price * (1f / 86400);
                    }

                    TranslateManager.Instance.Player_Asset_Information();

                    AcheivementManager.Instance.CurrentGoalStatus(1);

                    SocialRank -= 1;
                    if (SocialRank <= 0)
                    {
                        SocialRank = 60;
                        SocialRankManager.Instance.ScoreBestGameCompany();
                    }

                    // Positive cash during the countdown cancels bankruptcy and restores the same
                    // UI state that BankruptEffect sets when it finishes.
                    if (isBankrupt)
                    {
                        isBankrupt = false;
                        BankruptinSec = 100;
                        StopCoroutine("BankruptEffect");
                        MenuManager.Instance.WarningTime.gameObject.SetActive(false);
                        MenuManager.Instance.Warning.color = new Color32(17, 34, 45, 255);
                    }
                }

                if (Owner.isPlayer && CompanyCash < 0)
                {
                    // GoBankrupt ignores repeat calls, so calling it on every negative tick starts
                    // the effect only once.
                    GoBankrupt();
                }

                if (!Owner.isPlayer && CompanyCash > 0)
                {

                    // Rivals build the next level only when holding ten times its price, for
                    // example 5,000,000 cash for a 500,000 building. At the highest level, the last
                    // entry of Building_Price, there is none to build.
                    if (BuildingNumber + 1 < Building_Price.Count && CompanyCash >= Building_Price[BuildingNumber + 1] * 10 && !isOnConstruction)
                    {
                        Construction();
                    }

                    // Once its value reaches the IPO threshold, a rival lists itself on the local
                    // market once, with its asking price scaled by a random factor from 0.5 to
                    // 1.5.
                    if (CompanyValue >= MarketManager.Instance.AvailableIPOValue && MarketManager.Instance.MALocalMarket.Contains(this) == false)
                    {
                        float Factor = Random.Range(0.5f, 1.5f);
                        CompanySellingNumber *= Factor;
                        MarketManager.Instance.MALocalMarket.Add(this);
                    }

                    // Only rivals listed on neither market and not global may buy; because this
                    // company is in neither list, the random pick is never itself.
                    if (MarketManager.Instance.MALocalMarket.Contains(this) == false && MarketManager.Instance.MAGlobalMarket.Contains(this) == false)
                    {
                        if (OwnerNameIfGlobal == "" && MarketManager.Instance.MALocalMarket.Count > 0)
                        {
                            int Selected = Random.Range(0, MarketManager.Instance.MALocalMarket.Count);

                            // The price must be strictly less than cash, so a rival never spends
                            // down to exactly 0.
                            if (CompanyCash > MarketManager.Instance.MALocalMarket[Selected].CompanySellingNumber)
                            {
                                CompanyCash -= MarketManager.Instance.MALocalMarket[Selected].CompanySellingNumber;
                                CompanyMACost -= MarketManager.Instance.MALocalMarket[Selected].CompanySellingNumber;

                                if (MarketManager.Instance.MALocalMarket[Selected].Owner != null)
                                {
                                    // The player's own listing is sold as to a global company, so
                                    // the CEO and the specialists stay with the player.
                                    if (MarketManager.Instance.MALocalMarket[Selected].Owner.isPlayer)
                                    {
                                        MarketManager.Instance.SellMyCompany(this);
                                    }
                                    else
                                    {
                                        // The seller's owner receives the price as personal cash;
                                        // the transfers read the seller's fields and games, so
                                        // they must come before ResetAll zeroes and clears them.
                                        MarketManager.Instance.MALocalMarket[Selected].Owner.PlayerCash += MarketManager.Instance.MALocalMarket[Selected].CompanySellingNumber;
                                        MarketManager.Instance.MALocalMarket[Selected].MA_AssetMove(this);
                                        MarketManager.Instance.MALocalMarket[Selected].MA_GameMove(this, false);
                                        MarketManager.Instance.MALocalMarket[Selected].ResetAll();
                                    }


                                    // Redraws the local M&A list only when it is open, because the
                                    // sold company has just left the market.
                                    if (MenuManager.Instance.MA_LocalViewportManager.gameObject.activeSelf == true)
                                    {
                                        MenuManager.Instance.MA_LocalViewportManager.MA_LocalMarket();
                                    }

                                }

                            }


                        }

                    }


                }

            }
            else
            {
                // An ownerless global company with no cash left stops all its games and goes back
                // to the pool.
                if(OwnerNameIfGlobal != "")
                {
                    if(CompanyCash <= 0)
                    {
                        for (int i = 0; i < CompanyGame.Count; i++)
                        {
                            CompanyGame[i].StopAll();
                        }

                        ResetAll();
                    }
                }
            }

            // Runs on every tick for every company, so asset and selling price follow this tick's
            // cash and value.
            EstimatedAsset();
            yield return Delay;
        }
    }


    /// <summary>
    /// Asset is cash plus building price, and the selling price is asset plus value. For example,
    /// cash 20,000, a building at 50,000 and value 800 give an asset of 70,000 and a selling price
    /// of 70,800; negative cash lowers both.
    /// </summary>
    public void EstimatedAsset()
    {
        CompanyAsset = 0;
        CompanySellingNumber = 0;

        CompanyAsset += CompanyCash;
        CompanyAsset += Current_Building_Price;

        CompanySellingNumber += CompanyAsset;
        CompanySellingNumber += CompanyValue;

        if (Owner != null)
        {
            AcheivementManager.Instance.CurrentGoalStatus(12);
        }       
    }

    /// <summary>
    /// A rival with a building starts a new game only when none of its games is still in
    /// development.
    /// </summary>
    public void CheckLastGame()
    {
        if (BuildingNumber != 0)
        {
            bool isContinue = true;
            for (int i = 0; i < CompanyGame.Count; i++)
            {
                if (CompanyGame[i].isOnDevelopement == true)
                {
                    isContinue = false;
                }
            }


            if (isContinue == true)
            {
                DevelopCompetitiorGame(false);
            }
        }
    }

    /// <summary>
    /// Takes a pooled "Game" object, fills its name, genre and scores, and sets an ad budget from
    /// current cash: 10% for local games and 50% for global ones. For example, 200,000,000 cash
    /// gives a global game a budget of 100,000,000. The game is added to CompanyGame before it is
    /// activated and development starts.
    /// </summary>
    public void DevelopCompetitiorGame(bool isGlobal)
    {
        GameInformation NewGame;

        if(isGlobal == false)
        {
            var obj = Singleton<ObjectPool>.Instance.PopFromPool("Game", null);

            NewGame = obj.GetComponent<GameInformation>();

            Competitor_GameName(NewGame);
            Competitor_GameGenre(NewGame, false);
            Competitor_Estimated_TotalPoint(NewGame);

            NewGame.AdBudget = CompanyCash * 0.1f;

            NewGame.MyCompany = this;
            NewGame.MyCompany.CompanyGame.Add(NewGame);

            obj.SetActive(true);

            NewGame.DevelopementStart();
        }
        else
        {
            var obj = Singleton<ObjectPool>.Instance.PopFromPool("Game", null);

            NewGame = obj.GetComponent<GameInformation>();

            Competitor_GameName(NewGame);
            Competitor_GameGenre(NewGame, true);
            Competitor_Estimated_TotalPoint(NewGame);

            NewGame.AdBudget = CompanyCash * 0.5f;

            NewGame.MyCompany = this;
            // Global games are also marked as such and get a near-instant development time from
            // Competitor_GameGenre.
            NewGame.isGlobal = true;
            NewGame.MyCompany.CompanyGame.Add(NewGame);

            obj.SetActive(true);

            NewGame.DevelopementStart();
        }

        
    }

    public void Competitor_GameName(GameInformation NewGame)
    {
        // Each part of the name is a word at index 1 to 10 of its word list, since the int
        // Random.Range excludes 11.
        NewGame.GameName = string.Format("{0} {1}", TranslateManager.Instance.NameWords[0][Random.Range(1, 11)], TranslateManager.Instance.NameWords[1][Random.Range(1, 11)]);
    }

    public void Competitor_GameGenre(GameInformation NewGame, bool isGlobal)
    {

        // Genre picks one of 18 genres and also indexes Genre_DevelopingTime, which needs at least
        // 18 entries.
        int Genre = Random.Range(0, 18);

        if (Genre == 0)
        {
            NewGame.GameGenre = "Action";
        }
        if (Genre == 1)
        {
            NewGame.GameGenre = "Adventure";
        }
        if (Genre == 2)
        {
            NewGame.GameGenre = "Arcade";
        }
        if (Genre == 3)
        {
            NewGame.GameGenre = "Board";
        }
        if (Genre == 4)
        {
            NewGame.GameGenre = "Card";
        }

        if (Genre == 5)
        {
            NewGame.GameGenre = "Casino";
        }
        if (Genre == 6)
        {
            NewGame.GameGenre = "Dice";
        }
        if (Genre == 7)
        {
            NewGame.GameGenre = "Educational";
        }
        if (Genre == 8)
        {
            NewGame.GameGenre = "Family";
        }
        if (Genre == 9)
        {
            NewGame.GameGenre = "Music";
        }
        if (Genre == 10)
        {
            NewGame.GameGenre = "Puzzle";
        }
        if (Genre == 11)
        {
            NewGame.GameGenre = "Racing";
        }
        if (Genre == 12)
        {
            NewGame.GameGenre = "Role Playing";
        }
        if (Genre == 13)
        {
            NewGame.GameGenre = "Simulation";
        }
        if (Genre == 14)
        {
            NewGame.GameGenre = "Sports";
        }
        if (Genre == 15)
        {
            NewGame.GameGenre = "Strategy";
        }
        if (Genre == 16)
        {
            NewGame.GameGenre = "Trivia";
        }
        if (Genre == 17)
        {
            NewGame.GameGenre = "Word";
        }

        if (isGlobal == false)
        {
            // Local rivals take 40% of the genre's base time, so a base of 300 becomes 120.
            NewGame.TimeToDevelpement = GroupManager.Instance.Genre_DevelopingTime[Genre] * 0.4f;
            NewGame.TimeToDevelpement_Setting = GroupManager.Instance.Genre_DevelopingTime[Genre] * 0.4f;
        }
        else
        {
            NewGame.TimeToDevelpement = 0.1f;
            NewGame.TimeToDevelpement_Setting = 0.1f;
        }
    }

    /// <summary>
    /// Each score is an integer from 15 to 24. Review is score/5, from 3.0 to 4.8, and retention is
    /// review/8. ARPU runs from 6.0 to 9.6. CPI_Design is 25/score, for example 1.25 at 20.
    /// CPI_Marketer is score/25 × CPI_Design × 0.9, so 20 and 1.25 give 0.9.
    /// </summary>
    public void Competitor_Estimated_TotalPoint(GameInformation NewGame)
    {
        float tP_Review = Random.Range(15, 25);
        float tP_CPI_Design = Random.Range(15, 25);
        float tP_ARPU = Random.Range(15, 25);
        float tP_CPI_Marketer = Random.Range(15, 25);

        NewGame.Review = tP_Review / 5;
        if (tP_Review == 0)
        {
            NewGame.Review = 0;
            Debug.Log("1");
        }
        
        NewGame.Retention = NewGame.Review / 8;

        NewGame.ARPU = (tP_ARPU / 25) * 10;
        if (tP_ARPU == 0)
        {
            NewGame.ARPU = 0;
        }

        float CPI_Design = 25 / tP_CPI_Design; 
        if(tP_CPI_Design == 0)
        {
            CPI_Design = 25;
        }
        NewGame.CPI_Design = CPI_Design;


        float CPI_Marketer = (tP_CPI_Marketer / 25) * (NewGame.CPI_Design * 0.9f);
        if (tP_CPI_Marketer == 0)
        {
            CPI_Marketer = 0;
        }
        NewGame.CPI_Marketer = CPI_Marketer;
    }

    /// <summary>
    /// Adds this company's staff cost and fans to the buyer and stores the fan count for the UI
    /// animation; the seller's own values are cleared later by ResetAll.
    /// </summary>
    public void MA_AssetMove(CompanyInformation WhichCompany)
    {
        WhichCompany.CompanyStaffCost += CompanyStaffCost;

        WhichCompany.TheNumber_Fan += TheNumber_Fan;

        UIAnimationManager.Instance.PlusFanNumber = TheNumber_Fan;
    }

    /// <summary>
    /// Stores the game count and value for the UI animation, then hands each game to the buyer.
    /// </summary>
    public void MA_GameMove(CompanyInformation Buyer, bool isPlayer)
    {
        UIAnimationManager.Instance.PlusGameNumber = CompanyGame.Count;
        UIAnimationManager.Instance.PlusAssetNumber = CompanyValue;

        for (int i = 0; i < CompanyGame.Count; i++)
        {
            CompanyGame[i].MA_GameMove(Buyer, isPlayer);
        }
    }

    
    /// <summary>
    /// Releases the owner, removes the company from the name list and both markets, zeroes its
    /// finances, clears staff and games, and returns the object to the pool under ObjectName. Games
    /// are not stopped here, so callers stop or move them first. Removing the company from
    /// CarPersonAnimation frees its name for CheckCompanyName.
    /// </summary>
    public void ResetAll()
    {

        if (Owner != null)
        {
            Owner.PlayerSetting(true);
            Owner = null;
        }

        if(GroupManager.Instance.CarPersonAnimation.Contains(this))
        {
            GroupManager.Instance.CarPersonAnimation.Remove(this);
        }

        if (MarketManager.Instance.MALocalMarket.Contains(this))
        {
            MarketManager.Instance.MALocalMarket.Remove(this);
        }

        if (MarketManager.Instance.MAGlobalMarket.Contains(this))
        {
            MarketManager.Instance.MAGlobalMarket.Remove(this);
        }

        CompanyName = null;
        CompanyLogo = null;
        OwnerNameIfGlobal = "";


        BuildingNumber = 0;

        CompanyValue = 0;
        CompanySellingNumber = 0;

        CompanyAsset = 0;
        CompanyCapital = 0;
        CompanyCash = 0;
        CompanyRevenue = 0;
        CompanySubsidy = 0;

        CompanyAdCost = 0;
        CompanyStaffCost = 0;
        CompanyMaintenanceCost = 0;
        CompanyBuildingUpCost = 0;
        CompanyMACost = 0;

        CompanyProfit = 0;

        CompanyTotalEducation = 0;
        CompanyTotalDownload = 0;
        CompanyTotalMA = 0;

        Current_MaintenanceCost = 0;

        Current_Building_Price = 0;
        NextBuilding_ConstrucTime = 0;
        NextBuilding_ResetTime = 0;
        isOnConstruction = false;

        CompanyStaff.Clear();
        CompanyGame.Clear();

        TheNumber_ActiveUser = 0;
        TheNumber_Fan = 0;



            Singleton<ObjectPool>.Instance.PushToPool(ObjectName, this.gameObject, null);
            this.gameObject.SetActive(false);  
    }







    /// <summary>
    /// Creates a global-market company with random names and logo, 100 to 300 million cash, a level
    /// from 4 to 9 and 3 to 8 near-instant games, then starts its result loop. BuildingCheck is not
    /// called, so no building object is shown for it.
    /// </summary>
    public void CompanyOnGlobalMarket()
    {

        OwnerNameIfGlobal = string.Format("{0}", TranslateManager.Instance.NameWords[5][Random.Range(1, 25)]);
        CompanyName = string.Format("{0}", TranslateManager.Instance.NameWords[4][Random.Range(1, 17)]);


        // The index is drawn from the size of CompanyLogoCount but used in CompanyLogo, so
        // CompanyLogo needs at least as many entries.
        int Logo = Random.Range(0, UIAnimationManager.Instance.CompanyLogoCount.Count);
        CompanyLogo = UIAnimationManager.Instance.CompanyLogo[Logo];


        CompanyCash += Random.Range(100000000, 300000000);


        BuildingNumber = Random.Range(4, 10);

        int Othergames = Random.Range(3, 9);

        for (int j = 0; j < Othergames; j++)
        {
            DevelopCompetitiorGame(true);
        }

        CompanyResultCheckingStart();
    }

    /// <summary>
    /// The first call raises alarm 11, shows the countdown, turns the warning red and starts
    /// BankruptEffect; later calls do nothing until bankruptcy ends.
    /// </summary>
    public void GoBankrupt()
    {
        if(isBankrupt == false)
        {
            AlarmManager.Instance.CheckAlarm(11);

            isBankrupt = true;

            MenuManager.Instance.WarningTime.gameObject.SetActive(true);
            MenuManager.Instance.Warning.color = new Color32(165, 70, 66, 255);

            StartCoroutine("BankruptEffect");
        }
        
    }

        /// <summary>
        /// Every frame the warning's red channel moves by 5 between 165 and 70, turning only when
        /// the colour equals one of those ends, while the countdown falls by frame time. When it
        /// reaches 0, the warning is reset and the company restarts; positive cash in CompanyResult
        /// stops this coroutine before that point.
        /// </summary>
        IEnumerator BankruptEffect()
        {
            while(BankruptinSec > 0)
            {
                if(MenuManager.Instance.Warning.color == new Color32(165, 70, 66, 255)) { isUp = false; isDown = true; }
                if(MenuManager.Instance.Warning.color == new Color32(70, 70, 66, 255)) { isDown = false; isUp = true; }

            if (isDown)
            {
                MenuManager.Instance.Warning.color -= new Color32(5, 0, 0, 0);
            }

            if (isUp)
            {
                MenuManager.Instance.Warning.color += new Color32(5, 0, 0, 0);
            }

            BankruptinSec -= Time.deltaTime;
                MenuManager.Instance.WarningTime.text = string.Format("{0:00}", BankruptinSec);

                yield return null;
            }

        isBankrupt = false;
        BankruptinSec = 100;
        MenuManager.Instance.WarningTime.gameObject.SetActive(false);
        MenuManager.Instance.Warning.color = new Color32(17, 34, 45, 255);

        RestartMyCompany();

        }

        /// <summary>
        /// Rebuilds the player's company after bankruptcy: scores are taken, the company leaves
        /// both markets, finances and construction are cleared, non-specialist staff are dropped,
        /// its games are stopped and removed, and the level goes back to 0.
        /// </summary>
        public void RestartMyCompany()
        {
            SocialRankManager.Instance.ScoreBillionaires();
            SocialRankManager.Instance.ScoreBestGameCompany();

            if (MarketManager.Instance.MALocalMarket.Contains(this))
            {
                MarketManager.Instance.MALocalMarket.Remove(this);
            }

            if (MarketManager.Instance.MAGlobalMarket.Contains(this))
            {
                MarketManager.Instance.MAGlobalMarket.Remove(this);
            }

            CompanyValue = 0;
            CompanySellingNumber = 0;

            CompanyAsset = 0;
            CompanyCapital = 0;
            CompanyCash = 0;
            CompanyRevenue = 0;
            CompanySubsidy = 0;

            CompanyAdCost = 0;
            CompanyStaffCost = 0;
            CompanyMaintenanceCost = 0;

            CompanyBuildingUpCost = 0;
            CompanyMACost = 0;

            CompanyProfit = 0;

            Current_MaintenanceCost = 0;

            Current_Building_Price = 0;
            NextBuilding_ConstrucTime = 0;
            NextBuilding_ResetTime = 0;
            // A construction still running ends here, so the first building is built and paid for
            // again.
            StopCoroutine("ConstructNow");
            isOnConstruction = false;


            // The index steps back after each removal so the next element is not skipped;
            // specialists are kept, and free again, since their project stops with the games below.
            for (int i = 0; i < CompanyStaff.Count; i++)
            {
                if(CompanyStaff[i].isSpecialist == false)
                {
                    CompanyStaff[i].StopAll();
                    CompanyStaff.Remove(CompanyStaff[i]);
                    i -= 1;
                }
                else
                {
                    CompanyStaff[i].WorkingTime = 0;
                }
                
            }

        // Each game is taken out of the development and ranking lists before it is stopped;
        // CompanyGame is cleared only after the loop, so the indexes stay valid.
        for (int i = 0; i < CompanyGame.Count; i++)
        {
            if (GroupManager.Instance.OnDeveloping.Contains(CompanyGame[i]))
            {
                GroupManager.Instance.OnDeveloping.Remove(CompanyGame[i]);
            }

            if (GroupManager.Instance.RankGame.Contains(CompanyGame[i]))
            {
                GroupManager.Instance.RankGame.Remove(CompanyGame[i]);
            }
            CompanyGame[i].StopAll();
        }
        GroupManager.Instance.CheckList();

            CompanyGame.Clear();

            TheNumber_ActiveUser = 0;
            TheNumber_Fan = 0;


        BuildingNumber = 0;

        // Seed money comes from the owner when possible. For example, 25,000 personal cash pays
        // 10,000 and leaves 15,000, while 8,000 keeps all 8,000 and the company is given 5,000.
        if (Owner.PlayerCash >= 10000)
        {
            Owner.PlayerCash -= 10000;
            CompanyCapital += 10000;
            CompanyCash += 10000;
        }
        else
        {
            CompanyCapital += 5000;
            CompanyCash += 5000;
        }

        // At level 0, BuildingCheck immediately starts building level 1 and charges
        // Building_Price[1] from the seed cash.
        GroupManager.Instance.Player.MyCompany.BuildingCheck();

        TranslateManager.Instance.MA_Rest();
        }
}
