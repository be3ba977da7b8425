using UnityEngine;

/// <summary>
/// Reports the player's cash and the company's worth to the leaderboards and shows them.
/// </summary>
public class SocialRankManager : MonoBehaviour
{
    public static SocialRankManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ScoreBillionaires()
    {
    }

    public void ScoreBestGameCompany()
    {
    }

    public void ShowLeaderBoard()
    {
    }
}
