using UnityEngine;

/// <summary>
/// Reports the player's cash and the company's worth to the leaderboards and shows them.
/// </summary>
public class SocialRankManager : MonoBehaviour
{
    [Header("Leaderboard")]
    public string Billionaires = "Billionaires";
    public string BestGameCompany = "BestGameCompany";

    public static SocialRankManager Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Sign in to the phone's game service once at the start.
        Social.localUser.Authenticate(success =>
        {
            if (!success)
            {
                Debug.Log("Leaderboard sign-in failed");
            }
        });
    }

    /// <summary>The player's own cash, to the Billionaires board.</summary>
    public void ScoreBillionaires()
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore((long)GroupManager.Instance.Player.PlayerCash, Billionaires, success => { });
        }
    }

    /// <summary>
    /// The company's asset (cash plus building, as EstimatedAsset counts it and the top bar shows
    /// it), to the BestGameCompany board.
    /// </summary>
    public void ScoreBestGameCompany()
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore((long)GroupManager.Instance.Player.MyCompany.CompanyAsset, BestGameCompany, success => { });
        }
    }

    public void ShowLeaderBoard()
    {
        // Not signed in (the sign-in failed or was refused): try again, then show the boards.
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            Social.localUser.Authenticate(success =>
            {
                if (success)
                {
                    Social.ShowLeaderboardUI();
                }
            });
        }
    }
}
