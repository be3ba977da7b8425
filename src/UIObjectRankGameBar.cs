/*
 * Fills one pooled ranking row from its GameInformation: name, genre, a star rating and a bar
 * scaled against the largest value in the ranking. ViewportManager sets Game and the rank text,
 * then calls Information_Game, and ObjectName decides whether the Download or the Revenue bar is
 * filled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIObjectRankGameBar : MonoBehaviour
{
    [Header("ObjectPool Information")]
    public string ObjectName;

    [Header("Game Information")]
    public GameInformation Game;
    public Text GameRank;
    public Text GameName;
    public Text GameGenre;

    public List<GameObject> Rating = new List<GameObject>();
    public GameObject HalfRating;
    public Image Download;
    public Image Revenue;

    public void Information_Game()
    {
        // The rank colour is reset before the ownership check because the row may be reused from
        // the pool for another game; games of the player's company take the company colour
        // instead.
        GameRank.color = new Color32(252, 249, 240, 255);
        if (GroupManager.Instance.Player.MyCompany.CompanyGame.Contains(Game))
        {
            GameRank.color = GroupManager.Instance.Player.MyCompany.CompanyBI;
        }
        GameName.text = Game.GameName;
        GameGenre.text = Game.GameGenre;

        float TempRating = Game.Review;
        int WholeStars = (int) TempRating;

        // All stars are hidden first so a reused row does not keep the stars of its previous game.
        HalfRating.SetActive(false);
        for (int i = 0; i < Rating.Count; i++)
        {
            Rating[i].SetActive(false);
        }

        // Each lit star subtracts one from Review, which leaves the fraction. For example, 3.7
        // lights three stars and leaves 0.7, which shows the half star, while 3.5 leaves exactly
        // 0.5 and shows none.
        for (int i = 0; i < WholeStars; i++)
        {
            Rating[i].SetActive(true);
            TempRating--;
        }

        if (TempRating > 0.5f)
        {
            HalfRating.SetActive(true);
        }

        if (ObjectName == "DownloadRank")
        {
            Download.color = new Color32(252, 249, 237, 255);
            if (MenuManager.Instance.Rank_MaxDownload != 0)
            {
                // The float cast forces float division. For example, 250 of 1000 gives a fill of
                // 0.25.
                Download.fillAmount = (float)Game.Download / MenuManager.Instance.Rank_MaxDownload;
            }
            else
            {
                Download.fillAmount = 0;
            }
        }

        if (ObjectName == "RevenueRank")
        {
            Revenue.color = new Color32(190, 252, 193, 255);
            if (MenuManager.Instance.Rank_MaxRevenue != 0)
            {
                Revenue.fillAmount = Game.Revenue / MenuManager.Instance.Rank_MaxRevenue;
            }
            else
            {
                Revenue.fillAmount = 0;
            }

        }
    }
}
