using UnityEngine;

/// <summary>
/// The player's saved state and the analytics events. isNew is true for a player who has not
/// finished the tutorial.
/// </summary>
public class DataManager : MonoBehaviour
{
    [Header("Player Data")]
    public bool isNew = true;

    public static DataManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void PlayerNameEvent()
    {
    }

    public void CompanyNameEvent()
    {
    }

    public void HireStaffEvent()
    {
    }

    public void EducateStaffEvent()
    {
    }

    public void GameNameEvent(string GameName)
    {
    }

    public void DevelopedGameEvent()
    {
    }

    public void UpgradeBuilding()
    {
    }

    public void InitNotification()
    {
    }
}
