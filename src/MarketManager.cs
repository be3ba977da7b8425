using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The takeover markets: companies listed locally, companies listed globally, and the company
/// value a listing needs.
/// </summary>
public class MarketManager : MonoBehaviour
{
    [Header("Market Information")]
    public List<CompanyInformation> MALocalMarket = new List<CompanyInformation>();
    public List<CompanyInformation> MAGlobalMarket = new List<CompanyInformation>();
    public float AvailableIPOValue;

    public static MarketManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void GlobalCompanyBuyMyCompany(bool isOnMarket)
    {
    }

    public void StartNew()
    {
    }
}
