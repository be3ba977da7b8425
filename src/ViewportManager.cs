/*
 * Keeps scrolling lists of pooled UI rows in step with game data: the local and global MA markets,
 * the player's own games, and the download and revenue rankings. Each public method switches the
 * visible viewport where needed and starts a coroutine that polls its source on a fixed delay. On
 * each poll, if the source and the row list differ in size, every row goes back to ObjectPool and
 * fresh rows are popped for the first 50 entries; otherwise the existing rows are rebound in
 * place. The global market first plays a short spinning server animation and checks for a network
 * connection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ViewportManager : MonoBehaviour
{
    /// <summary>
    /// Each list holds the rows shown for one panel, in source order, so row i is bound to entry i
    /// of its data.
    /// </summary>
    public List<UIObjectMA> MALocalMarket = new List<UIObjectMA>();
    public List<UIObjectMA> MAGlobalMarket = new List<UIObjectMA>();
    public List<UIObjectBar> UIObject = new List<UIObjectBar>();
    public List<UIObjectTimeBar> GameDeveloping = new List<UIObjectTimeBar>();
    public List<UIObjectGameBar> MyGame = new List<UIObjectGameBar>();
    public List<UIObjectStaffEducationBar> MyStaff = new List<UIObjectStaffEducationBar>();
    public List<UIObjectRankGameBar> GameRank = new List<UIObjectRankGameBar>();
    public List<PieGraph> Company_PieGraph = new List<PieGraph>();

    /// <summary>
    /// Server is the icon spun during the global market's waiting animation; isServing is true from
    /// the start of that animation until it ends.
    /// </summary>
    public GameObject Server;
    public bool isServing;

    public void MA_LocalMarket() //지역 시장 업데이트 할 때
    {
        // Any running local poll is stopped before a new one starts, so only one loop refreshes
        // the list; the local viewport is then shown in place of the global one.
        StopCoroutine("Checking_LocalMarket");
        MenuManager.Instance.MA_GlobalViewportManager.gameObject.SetActive(false);
        MenuManager.Instance.MA_LocalViewportManager.gameObject.SetActive(true);
        StartCoroutine("Checking_LocalMarket");
    }

    private IEnumerator Checking_LocalMarket()
    {
        // The WaitForSeconds is created once and reused, so the loop polls every 2 seconds for as
        // long as this object stays active.
        WaitForSeconds Delay = new WaitForSeconds(2f);
        while (gameObject.activeSelf)
        {
            // When the market size has changed, every row goes back to the "TradingCompany" pool
            // and the list is rebuilt, with rows only for the first 50 entries.
            if (MarketManager.Instance.MALocalMarket.Count != MALocalMarket.Count)
            {
                for (int i = 0; i < MALocalMarket.Count; i++)
                {
                    ObjectPool.Instance.PushToPool("TradingCompany", MenuManager.Instance.MA_LocalViewportManager.MALocalMarket[i].gameObject);
                }
                MALocalMarket.Clear();

                for (int i = 0; i < MarketManager.Instance.MALocalMarket.Count; i++)
                {
                    if (i < 50)
                    {
                        GameObject TradingCompany = ObjectPool.Instance.PopFromPool("TradingCompany");

                        // Passing false keeps the row's local layout under the new parent, and the
                        // scale is forced to 1 so a reused row shows at normal size; the row is
                        // bound to its company and redrawn last.
                        TradingCompany.transform.SetParent(MenuManager.Instance.MA_LocalParent, false);
                        MenuManager.Instance.MA_LocalViewportManager.MALocalMarket.Add(TradingCompany.GetComponent<UIObjectMA>());
                        TradingCompany.transform.localScale = new Vector3(1, 1);
                        TradingCompany.SetActive(true);

                        TradingCompany.GetComponent<UIObjectMA>().TradingCompany = MarketManager.Instance.MALocalMarket[i];
                        TradingCompany.GetComponent<UIObjectMA>().Information_Active();
                    }
                }
            }
            else
            {
                // With an unchanged size the rows are rebound by index, so a reordered market only
                // updates the existing rows; this branch also repeats the viewport switch on every
                // poll.
                MenuManager.Instance.MA_GlobalViewportManager.gameObject.SetActive(false);
                MenuManager.Instance.MA_LocalViewportManager.gameObject.SetActive(true);
                for (int i = 0; i < MarketManager.Instance.MALocalMarket.Count; i++)
                {
                    if (i < 50)
                    {
                        MALocalMarket[i].TradingCompany = MarketManager.Instance.MALocalMarket[i];
                        MALocalMarket[i].Information_Active();
                    }
                }
            }
            yield return Delay;
        }
    }

    public void MA_GlobalMarket()   //세계 시장 업데이트 할 때
    {
        // Both global coroutines are stopped and isServing is cleared, so a repeated call restarts
        // the animation instead of running a second one beside it.
        isServing = false;
        StopCoroutine("Checking_GlobalMarket");
        StopCoroutine("Checking_GlobalMarket_Server");

        MenuManager.Instance.MA_LocalViewportManager.gameObject.SetActive(false);
        MenuManager.Instance.MA_GlobalViewportManager.gameObject.SetActive(true);

        if (!isServing)
        {
            isServing = true;
            StartCoroutine("Checking_GlobalMarket_Server");
        }
    }

    private IEnumerator Checking_GlobalMarket_Server()
    {
        Server.SetActive(true);
        // The icon turns 10 degrees per frame for a random 2 to 4 seconds. RandomRotate counts
        // frames: after the first 30 frames, and then after every 40 to 69 frames, the spin pauses
        // for 0.3 seconds.
        float RandomCountDown = Random.Range(2f, 4f);
        int RandomRotate = 30;
        WaitForSeconds Delay = new WaitForSeconds(0.3f);

        while (RandomCountDown > 0)
        {
            if (RandomRotate < 0)
            {
                RandomRotate = Random.Range(40, 70);
                yield return Delay;
            }
            // Only the current frame's deltaTime is subtracted, so the 0.3-second pauses do not
            // count toward the countdown and make the animation last longer.
            RandomCountDown -= Time.deltaTime;
            RandomRotate--;
            Server.transform.Rotate(Vector3.forward, 10f);
            yield return null;

        }

        Server.SetActive(false);
        isServing = false;

        // Without a network connection an alarm is raised and the global poll never starts;
        // otherwise polling begins.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            AlarmManager.Instance.CheckAlarm(9);
        }
        else
        {
            StartCoroutine("Checking_GlobalMarket");
        }
    }

    private IEnumerator Checking_GlobalMarket()
    {
        // Runs the same rebuild-or-rebind cycle as the local market every 10 seconds, using
        // MA_GlobalParent and the global row list.
        WaitForSeconds Delay = new WaitForSeconds(10f);
        while (gameObject.activeSelf)
        {
            if (MarketManager.Instance.MAGlobalMarket.Count != MAGlobalMarket.Count)
            {
                for (int i = 0; i < MAGlobalMarket.Count ; i++)
                {
                    ObjectPool.Instance.PushToPool("TradingCompany", MenuManager.Instance.MA_GlobalViewportManager.MAGlobalMarket[i].gameObject);
                }
                MAGlobalMarket.Clear();

                // Here the viewport switch happens only on a rebuild, while the local loop repeats
                // it on every poll.
                MenuManager.Instance.MA_LocalViewportManager.gameObject.SetActive(false);
                MenuManager.Instance.MA_GlobalViewportManager.gameObject.SetActive(true);

                for (int i = 0; i < MarketManager.Instance.MAGlobalMarket.Count; i++)
                {
                    if (i < 50)
                    {
                        GameObject TradingCompany = ObjectPool.Instance.PopFromPool("TradingCompany");

                        TradingCompany.transform.SetParent(MenuManager.Instance.MA_GlobalParent, false);
                        MenuManager.Instance.MA_GlobalViewportManager.MAGlobalMarket.Add(TradingCompany.GetComponent<UIObjectMA>());
                        TradingCompany.transform.localScale = new Vector3(1, 1);
                        TradingCompany.SetActive(true);

                        TradingCompany.GetComponent<UIObjectMA>().TradingCompany = MarketManager.Instance.MAGlobalMarket[i];
                        TradingCompany.GetComponent<UIObjectMA>().Information_Active();
                    }
                }
            }
            else
            {

                for (int i = 0; i < MarketManager.Instance.MAGlobalMarket.Count ; i++)
                {
                    if (i < 50)
                    {
                        MAGlobalMarket[i].TradingCompany = MarketManager.Instance.MAGlobalMarket[i];
                        MAGlobalMarket[i].Information_Active();
                    }
                }
            }
            yield return Delay; 
        }
    }

    public void Game_MyGameRank()   //업데이트 할 때
    {
        // Starts the poll for the player's games, which runs every 5 seconds.
        StartCoroutine("Checking_MyGame");
    }

    private IEnumerator Checking_MyGame()
    {
        WaitForSeconds Delay = new WaitForSeconds(5f);
        while (gameObject.activeSelf)
        {
            // Each poll rebuilds MaxDownload and MaxRevenue from zero. MaxDownload is the largest
            // download count, and MaxRevenue is the largest revenue or total cost, so a game that
            // spent more than it earned still fits the scale. For example, revenues of 300 and 500
            // with a cost of 800 give 800.
            MenuManager.Instance.MaxDownload = 0;
            for (int i = 0; i < GroupManager.Instance.Player.MyCompany.CompanyGame.Count; i++)
            {
                if (GroupManager.Instance.Player.MyCompany.CompanyGame[i].Download > MenuManager.Instance.MaxDownload)
                {
                    MenuManager.Instance.MaxDownload = GroupManager.Instance.Player.MyCompany.CompanyGame[i].Download;
                }
            }
            MenuManager.Instance.MaxRevenue = 0; //업데이트가 아님!!! 비교 수치일 뿐
            for (int i = 0; i < GroupManager.Instance.Player.MyCompany.CompanyGame.Count; i++)
            {
                if (GroupManager.Instance.Player.MyCompany.CompanyGame[i].Revenue > MenuManager.Instance.MaxRevenue)
                {
                    MenuManager.Instance.MaxRevenue = GroupManager.Instance.Player.MyCompany.CompanyGame[i].Revenue;
                }
            }
            for (int i = 0; i < GroupManager.Instance.Player.MyCompany.CompanyGame.Count; i++)
            {
                if (GroupManager.Instance.Player.MyCompany.CompanyGame[i].TotalCost > MenuManager.Instance.MaxRevenue)
                {
                    MenuManager.Instance.MaxRevenue = GroupManager.Instance.Player.MyCompany.CompanyGame[i].TotalCost;
                }
            }

            // Rows come from the "Companygame" pool and go under GameParent; the rebuild and
            // rebind rules are the same as in the market loops.
            if (GroupManager.Instance.Player.MyCompany.CompanyGame.Count != MyGame.Count)
            {
                for (int i = 0; i < MyGame.Count; i++)
                {
                    ObjectPool.Instance.PushToPool("Companygame", MyGame[i].gameObject);
                }
                MyGame.Clear();

                for (int i = 0; i < GroupManager.Instance.Player.MyCompany.CompanyGame.Count; i++)
                {
                    if (i < 50)
                    {
                        GameObject Company_Game = ObjectPool.Instance.PopFromPool("Companygame");

                        Company_Game.transform.SetParent(MenuManager.Instance.GameParent, false);
                        MyGame.Add(Company_Game.GetComponent<UIObjectGameBar>());
                        Company_Game.transform.localScale = new Vector3(1.0f, 1.0f);
                        Company_Game.SetActive(true);
                        Company_Game.GetComponent<UIObjectGameBar>().Game = GroupManager.Instance.Player.MyCompany.CompanyGame[i];
                        Company_Game.GetComponent<UIObjectGameBar>().Information_Game();
                    }
                }
            }
            else
            {

                for (int i = 0; i < GroupManager.Instance.Player.MyCompany.CompanyGame.Count; i++)
                {
                    if (i < 50)
                    {
                        MyGame[i].Game = GroupManager.Instance.Player.MyCompany.CompanyGame[i];
                        MyGame[i].Information_Game();
                    }
                }
            }
            yield return Delay; 
        }
    }

    public void Rank_Download() //다운로드 수 할 때
    {


        MenuManager.Instance.Rank_RevenueViewportManager.gameObject.SetActive(false);
        // Shows the download ranking viewport in place of the revenue one and starts its 3-second
        // poll.
        MenuManager.Instance.Rank_DownloadViewportManager.gameObject.SetActive(true);

        StartCoroutine("Checking_RankDownload");
    }

    private IEnumerator Checking_RankDownload()
    {
        WaitForSeconds Delay = new WaitForSeconds(3f);
        while (gameObject.activeSelf)
        {
            // GroupManager.Rank_Download is called with true here and with false in the revenue
            // loop, and each poll then reads Rank_Final.
            GroupManager.Instance.Rank_Download(true);
            if (GroupManager.Instance.Rank_Final.Count != GameRank.Count)
            {
                for (int i = 0; i < GameRank.Count; i++)
                {
                    ObjectPool.Instance.PushToPool("DownloadRank", GameRank[i].gameObject);
                }
                GameRank.Clear();

                for (int i = 0; i < GroupManager.Instance.Rank_Final.Count; i++)
                {
                    if (i < 50)
                    {
                        GameObject Company_Game = ObjectPool.Instance.PopFromPool("DownloadRank");

                        Company_Game.transform.SetParent(MenuManager.Instance.Rank_DownloadParent, false);
                        GameRank.Add(Company_Game.GetComponent<UIObjectRankGameBar>());
                        Company_Game.transform.localScale = new Vector3(1.0f, 1.0f);
                        Company_Game.SetActive(true);

                        Company_Game.GetComponent<UIObjectRankGameBar>().Game = GroupManager.Instance.Rank_Final[i];
                        // The position text is set here as i + 1, so the first entry shows 1;
                        // Information_Game only changes its colour.
                        Company_Game.GetComponent<UIObjectRankGameBar>().GameRank.text = string.Format("{0}", i + 1);
                        Company_Game.GetComponent<UIObjectRankGameBar>().Information_Game();
                    }
                }
            }
            else
            {

                // The rebind loop reads Rank_Final at GameRank's positions, which line up because
                // the two counts were found equal.
                for (int i = 0; i < GameRank.Count; i++)
                {
                    if (i < 50)
                    {
                        GameRank[i].Game = GroupManager.Instance.Rank_Final[i];
                        GameRank[i].GameRank.text = string.Format("{0}", i + 1);
                        GameRank[i].Information_Game();
                    }
                }
            }
            yield return Delay; 
        }
    }

    public void Rank_Revenue()  //수익 할 때
    {


        // Works like Rank_Download but for revenue: it shows the revenue viewport and its poll
        // uses the "RevenueRank" pool and Rank_RevenueParent.
        MenuManager.Instance.Rank_DownloadViewportManager.gameObject.SetActive(false);
        MenuManager.Instance.Rank_RevenueViewportManager.gameObject.SetActive(true);
        StartCoroutine("Checking_RankRevenue");
    }

    private IEnumerator Checking_RankRevenue()
    {
        WaitForSeconds Delay = new WaitForSeconds(3f);
        while (gameObject.activeSelf)
        {
            // Passing false is the only difference from the ranking request in the download loop.
            GroupManager.Instance.Rank_Download(false);
            if (GroupManager.Instance.Rank_Final.Count != GameRank.Count)
            {
                for (int i = 0; i < GameRank.Count; i++)
                {
                    ObjectPool.Instance.PushToPool("RevenueRank", GameRank[i].gameObject);
                }
                GameRank.Clear();

                for (int i = 0; i < GroupManager.Instance.Rank_Final.Count; i++)
                {
                    if (i < 50)
                    {
                        GameObject Company_Game = ObjectPool.Instance.PopFromPool("RevenueRank");

                        Company_Game.transform.SetParent(MenuManager.Instance.Rank_RevenueParent, false);
                        GameRank.Add(Company_Game.GetComponent<UIObjectRankGameBar>());
                        Company_Game.transform.localScale = new Vector3(1.0f, 1.0f);
                        Company_Game.SetActive(true);

                        Company_Game.GetComponent<UIObjectRankGameBar>().Game = GroupManager.Instance.Rank_Final[i];
                        Company_Game.GetComponent<UIObjectRankGameBar>().GameRank.text = string.Format("{0}", i + 1);
                        Company_Game.GetComponent<UIObjectRankGameBar>().Information_Game();
                    }
                }
            }
            else
            {
                for (int i = 0; i < GameRank.Count; i++)
                {
                    if (i < 50)
                    {
                        GameRank[i].Game = GroupManager.Instance.Rank_Final[i];
                        GameRank[i].GameRank.text = string.Format("{0}", i + 1);
                        GameRank[i].Information_Game();
                    }
                }
            }
            yield return Delay;
        }
    }
}
