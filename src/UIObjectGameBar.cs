/*
 * Fills one game row with name, genre, a star rating from Review, and download, revenue and cost
 * bars scaled against the largest values MenuManager holds. The number labels start hidden, and
 * the Campaign button shows only once the game is out of development.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIObjectGameBar : MonoBehaviour
{
    [Header("ObjectPool Information")]
    public string ObjectName;

    [Header("Game Information")]
    public GameInformation Game;
    public Text GameName;
    public Text GameGenre;
    public GameObject HalfRating;
    public List<GameObject> Rating = new List<GameObject>();
    public Image Download;
    public Image Revenue;
    public Image Cost;
    public Text DownloadNumber;
    public Text RevenueNumber;
    public Text CostNumber;
    public GameObject Campaign;

    [Header("Game Number")]
    public GameObject Number_Download;
    public GameObject Number_Revenue;
    public GameObject Number_Cost;

    public void Information_Game()
    {
        Number_Download.SetActive(false);
        Number_Revenue.SetActive(false);
        Number_Cost.SetActive(false);

        GameName.text = Game.GameName;
        GameGenre.text = Game.GameGenre;
        float rate = Game.Review;
        int wholeStars = (int)rate;
        HalfRating.SetActive(false);
        for (int i = 0; i < Rating.Count; i++)
        {
            Rating[i].SetActive(false);
        }
        // Same star rule as the project estimate: a Review of 3.8 lights three stars plus the half
        // star.
        for (int i = 0; i < wholeStars; i++)
        {
            Rating[i].SetActive(true);
            rate = rate - 1;
        }
        if (rate > 0.5f)
        {
            HalfRating.SetActive(true);
        }

        // A zero maximum gives an empty bar instead of a division by zero; e.g. 250 downloads
        // against a maximum of 1000 fill a quarter of the bar.
        if (MenuManager.Instance.MaxDownload != 0)
        {
            Download.fillAmount = (float)Game.Download / MenuManager.Instance.MaxDownload;
        }
        else
        {
            Download.fillAmount = 0;
        }
        DownloadNumber.text = string.Format("{0:#,##0}", Game.Download);

        if (MenuManager.Instance.MaxRevenue != 0)
        {
            Revenue.fillAmount = Game.Revenue / MenuManager.Instance.MaxRevenue;
            // Cost is measured against MaxRevenue too, so the revenue and cost bars share one
            // scale.
            Cost.fillAmount = Game.TotalCost / MenuManager.Instance.MaxRevenue;
        }
        else
        {
            Revenue.fillAmount = 0;
            Cost.fillAmount = 0;
        }
        RevenueNumber.text = string.Format("{0:#,##0} fab", Game.Revenue);
        CostNumber.text = string.Format("{0:#,##0} fab", Game.TotalCost);

        if (Game.isOnDevelopement)
        {
            Campaign.SetActive(false);
        }
        else
        {
            Campaign.SetActive(true);
        }
    }
}
