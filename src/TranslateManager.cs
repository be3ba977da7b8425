/*
 * Loads two comma-separated text assets into row-and-column tables at Start. It then writes one
 * row of the language table into a list of UI Text labels, picking the row from MyLanguage or,
 * when that is empty, from the device's system language. The other public methods refresh specific
 * labels from GroupManager.Instance.Player and its MyCompany, formatting numbers with thousands
 * grouping and sometimes a " fab" suffix. MA_Rest runs five of these refreshers in a row. Other
 * scripts reach the component through the static Instance set in Awake, and TranslateLanguage must
 * have run before CompanyTab copies text back out of Translation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the parsed tables and every label it writes. The labels are assigned in the Inspector, and
/// each must be set before the method that writes it runs, because the shown methods assign to them
/// without checking for null.
/// </summary>
public class TranslateManager : MonoBehaviour
{
    /// <summary>
    /// Raw lines of Language, one per row; Start appends to it without clearing it first.
    /// </summary>
    public List<string> Data = new List<string>();
    /// <summary>
    /// Words[r][c] is field c of line r. Row r selects a language (0 English through 15 Portuguese,
    /// in the order TranslateLanguage tests them), and column c+1 feeds Translation[c].
    /// </summary>
    public List<string[]> Words = new List<string[]>();
    /// <summary>
    /// Labels filled by TranslateLanguage. Position i takes column i+1 of the chosen row, so every
    /// row used needs at least Translation.Count + 1 fields. CompanyTab also reads entries 9 to 18
    /// back as source text.
    /// </summary>
    public List<Text> Translation = new List<Text>();

    /// <summary>
    /// Built from Name in the same way that Data and Words are built from Language.
    /// </summary>
    public List<string> NameData = new List<string>();
    public List<string[]> NameWords = new List<string[]>();
    public List<Text> NameTranslation = new List<Text>();

    /// <summary>
    /// If MyLanguage is an empty string, TranslateLanguage picks the row by
    /// Application.systemLanguage. Otherwise the value must equal one of the sixteen names
    /// TranslateLanguage tests, or no label changes.
    /// </summary>
    [Header("Basic Translation")]
    public string MyLanguage;
    /// <summary>
    /// The language table has one line per language and fields split on every comma with no
    /// quoting, so a translated text cannot itself contain a comma.
    /// </summary>
    public TextAsset Language;

    [Header("Name Translation")]
    public TextAsset Name;

    [Header("Top UI Text")]
    public Text Top_CorporateValueNumber;
    public Text Top_CorporateAssetNumber;
    public Text Top_GameNumber;
    public Text Top_UserNumber;
    public Text Camera_PlayName;
    public Text Camera_CompanyName;

    [Header("Company UI Text")]
    public Text CompanyTab_Text;
    public Text Profile_PlayName;
    public Text Profile_CompanyName;
    public Text Value_CompanyValueNumber;
    public Text Value_CompanyActiveUser;
    public Text Value_CompanyProfitperDownload;
    public Text Value_SellingPrice;
    public Text Game_RemainingBudget;
    public Text Game_AddBudget;
    public Text Users_ActiveUser;
    public Text Users_Fan;

    [Header("Asset UI Text")]
    public Text Profile_UserAssetNumber;
    public Text Profile_CompanyAssetNumber;
    public Text Invest_UserAssetNumber;
    public Text Invest_CompanyAssetNumber;
    public Text Invest_NewStartUserAssetNumber;
    public Text Invest_NewStartCompanyAssetNumber;
    public Text Asset_Asset;
    public Text Asset_Capital;
    public Text Asset_Cash;
    public Text Asset_Revenue_Game;
    public Text Asset_Revenue_Subsidy;
    public Text Asset_Cost_Ad;
    public Text Asset_Cost_Staff;
    public Text Asset_Cost_Maintenance;
    public Text Asset_Cost_BuildingUp;
    public Text Asset_Cost_MA;
    public Text Asset_Building;
    public Text Asset_Building_Level;
    public Text Asset_Building_MaxWorker;
    public Text Asset_Building_Price;
    public Text Upgrade_Building_Level;
    public Text Upgrade_Building_MaxWorker;
    public Text Upgrade_Building_Price;

    [Header("Staff UI Text")]
    public Text Staff_MaxStaffNumber;

    /// <summary>
    /// Set in Awake to the component that woke most recently; other scripts call the refresh
    /// methods through it.
    /// </summary>
    public static TranslateManager Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Lines are split on '\n' only. A file saved with "\r\n" endings leaves a '\r' at the end
        // of each row's last field, and a trailing newline yields an empty last row.
        string[] Data_Lines = Language.text.Split(new char[] { '\n' });

        for (int i = 0; i < Data_Lines.Length; i++)
        {
            Data.Add(Data_Lines[i]);
        }
        for (int i = 0; i < Data.Count; i++)
        {
            // Each line becomes a row of fields; a line with no comma becomes a one-field row.
            Words.Add(Data[i].Split(new char[] { ',' }));
        }

        string[] Data_NameLines = Name.text.Split(new char[] { '\n' });
        for (int i = 0; i < Data_NameLines.Length; i++)
        {
            NameData.Add(Data_NameLines[i]);
        }
        for (int i = 0; i < NameData.Count; i++)
        {
            NameWords.Add(NameData[i].Split(new char[] { ',' }));
        }
        
        // Logs the field counts of the first six name rows. Name needs at least six lines, or
        // indexing throws before TranslateLanguage is reached.
        Debug.Log(NameWords[0].Length);
        Debug.Log(NameWords[1].Length);
        Debug.Log(NameWords[2].Length);
        Debug.Log(NameWords[3].Length);
        Debug.Log(NameWords[4].Length);
        Debug.Log(NameWords[5].Length);

        // Runs only after both tables are filled, because it indexes Words.
        TranslateLanguage();
    }

    /// <summary>
    /// Overwrites every Translation label with one row of Words and can be called again after
    /// MyLanguage changes. Both branches map a language to the same row; for example, with three
    /// labels, Japanese gives Translation[0..2] the texts in Words[2][1..3]. A system language or
    /// name outside the sixteen leaves all labels unchanged.
    /// </summary>
    public void TranslateLanguage()
    {
        // A null MyLanguage is not equal to "", so it goes to the named branch, where nothing
        // matches.
        if (MyLanguage == "")
        {
            // These are separate ifs, but systemLanguage has a single value, so at most one loop
            // runs.
            if (Application.systemLanguage == SystemLanguage.English)
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    // Column 0 of each row is skipped, and label i takes column i+1.
                    Translation[i].text = string.Format($"{Words[0][i + 1]}");
                }
            }
            if (Application.systemLanguage == SystemLanguage.Korean)
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[1][i + 1]}");
                }
            }
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[2][i + 1]}");
                }
            }
            if (Application.systemLanguage == SystemLanguage.German)
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[3][i + 1]}");
                }
            }
            if (Application.systemLanguage == SystemLanguage.Dutch)
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[4][i + 1]}");
                }
            }
            if (Application.systemLanguage == SystemLanguage.French)
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[5][i + 1]}");
                }
            }
            if (Application.systemLanguage == SystemLanguage.Spanish)
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[6][i + 1]}");
                }
            }
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[7][i + 1]}");
                }
            }
            if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[8][i + 1]}");
                }
            }
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[9][i + 1]}");
                }
            }
            if (Application.systemLanguage == SystemLanguage.Thai)
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[10][i + 1]}");
                }
            }
            if (Application.systemLanguage == SystemLanguage.Turkish)
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[11][i + 1]}");
                }
            }
            if (Application.systemLanguage == SystemLanguage.Italian)
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[12][i + 1]}");
                }
            }
            if (Application.systemLanguage == SystemLanguage.Czech)
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[13][i + 1]}");
                }
            }
            if (Application.systemLanguage == SystemLanguage.Indonesian)
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[14][i + 1]}");
                }
            }
            if (Application.systemLanguage == SystemLanguage.Portuguese)
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[15][i + 1]}");
                }
            }
        }
        else
        {
            // String == is an ordinal, case-sensitive comparison, so "english" matches no branch.
            if (MyLanguage == "English")
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[0][i + 1]}");
                }
            }
            if (MyLanguage == "Korean")
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[1][i + 1]}");
                }
            }
            if (MyLanguage == "Japanese")
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[2][i + 1]}");
                }
            }
            if (MyLanguage == "German")
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[3][i + 1]}");
                }
            }
            if (MyLanguage == "Dutch")
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[4][i + 1]}");
                }
            }
            if (MyLanguage == "French")
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[5][i + 1]}");
                }
            }
            if (MyLanguage == "Spanish")
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[6][i + 1]}");
                }
            }
            if (MyLanguage == "Russian")
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[7][i + 1]}");
                }
            }
            if (MyLanguage == "ChineseTraditional")
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[8][i + 1]}");
                }
            }
            if (MyLanguage == "Vietnamese")
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[9][i + 1]}");
                }
            }
            if (MyLanguage == "Thai")
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[10][i + 1]}");
                }
            }
            if (MyLanguage == "Turkish")
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[11][i + 1]}");
                }
            }
            if (MyLanguage == "Italian")
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[12][i + 1]}");
                }
            }
            if (MyLanguage == "Czech")
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[13][i + 1]}");
                }
            }
            if (MyLanguage == "Indonesian")
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[14][i + 1]}");
                }
            }
            if (MyLanguage == "Portuguese")
            {
                for (int i = 0; i < Translation.Count; i++)
                {
                    Translation[i].text = string.Format($"{Words[15][i + 1]}");
                }
            }
        }
    }

    /// <summary>
    /// Tab numbers 1 to 10 map to Translation[tab + 8]; for example, tab 3 shows Translation[11]'s
    /// text, and any other number keeps the label as it is. It copies that label's current text, so
    /// the tab name follows whatever language TranslateLanguage last applied.
    /// </summary>
    public void CompanyTab(int Current_CompanyTab)
    {
        if (Current_CompanyTab == 1) { CompanyTab_Text.text = Translation[9].text; }
        if (Current_CompanyTab == 2) { CompanyTab_Text.text = Translation[10].text; }
        if (Current_CompanyTab == 3) { CompanyTab_Text.text = Translation[11].text; }
        if (Current_CompanyTab == 4) { CompanyTab_Text.text = Translation[12].text; }
        if (Current_CompanyTab == 5) { CompanyTab_Text.text = Translation[13].text; }
        if (Current_CompanyTab == 6) { CompanyTab_Text.text = Translation[14].text; }
        if (Current_CompanyTab == 7) { CompanyTab_Text.text = Translation[15].text; }
        if (Current_CompanyTab == 8) { CompanyTab_Text.text = Translation[16].text; }
        if (Current_CompanyTab == 9) { CompanyTab_Text.text = Translation[17].text; }
        if (Current_CompanyTab == 10) { CompanyTab_Text.text = Translation[18].text; }
    }

    /// <summary>
    /// Refreshes the game count, names, asset, value and user, and staff labels in one call. Each
    /// of the five only reads the player and writes its own labels, so no call depends on another's
    /// result.
    /// </summary>
    public void MA_Rest()
    {
        Player_Information();
        Player_Name();
        Player_Asset_Information();
        Player_User_Fan();
        Staff_Number();
    }

    public void Player_Information()
    {
        // The format "#,##0" groups thousands using the current culture and always shows at least
        // one digit. Zero games shows "0", and 1234 shows "1,234" under a culture that groups with
        // commas.
        Top_GameNumber.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyGame.Count);
    }

    /// <summary>
    /// Writes each name to both the profile label and the camera label, but only when there is a
    /// name to show; otherwise the labels keep their earlier text.
    /// </summary>
    public void Player_Name()
    {
        if (GroupManager.Instance.Player.PlayerName != null)
        {
            Profile_PlayName.text = GroupManager.Instance.Player.PlayerName;
            Camera_PlayName.text = GroupManager.Instance.Player.PlayerName;
        }
        // The && stops before CompanyName is read when MyCompany is null.
        if (GroupManager.Instance.Player.MyCompany != null && GroupManager.Instance.Player.MyCompany.CompanyName != "")
        {
            Profile_CompanyName.text = GroupManager.Instance.Player.MyCompany.CompanyName;
            Camera_CompanyName.text = GroupManager.Instance.Player.MyCompany.CompanyName;
        }
    }

    public void Player_Asset_Information()
    {
        // Player-facing totals carry a " fab" suffix, while the Asset_ breakdown lines below show
        // bare numbers, except Asset_Asset.
        Profile_UserAssetNumber.text = string.Format("{0:#,##0} fab", GroupManager.Instance.Player.PlayerCash);
        Profile_CompanyAssetNumber.text = string.Format("{0:#,##0} fab", GroupManager.Instance.Player.MyCompany.CompanyCash);

        Top_CorporateAssetNumber.text = string.Format("{0:#,##0} fab", GroupManager.Instance.Player.MyCompany.CompanyAsset);

        Asset_Asset.text = string.Format("{0:#,##0} fab", GroupManager.Instance.Player.MyCompany.CompanyAsset);
        Asset_Cash.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyCash);
        Asset_Capital.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyCapital);
        Asset_Revenue_Game.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyRevenue);
        Asset_Revenue_Subsidy.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.CompanySubsidy);
        Asset_Cost_Ad.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyAdCost);
        Asset_Cost_Staff.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyStaffCost);
        Asset_Cost_Maintenance.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyMaintenanceCost);
        Asset_Cost_BuildingUp.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyBuildingUpCost);
        Asset_Cost_MA.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyMACost);
        // The building label shows the current building's price, the same value that
        // Asset_Building_Price shows.
        Asset_Building.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.Current_Building_Price);
        Asset_Building_Level.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.BuildingNumber);
        // Worker capacity is four per building level, so BuildingNumber 3 shows 12; Staff_Number
        // uses the same product.
        Asset_Building_MaxWorker.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.BuildingNumber * 4);
        Asset_Building_Price.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.Current_Building_Price);
        Upgrade_Building_Level.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.BuildingNumber);
        Upgrade_Building_MaxWorker.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.BuildingNumber * 4);
        // This shows the price of the next level, read from Building_Price at BuildingNumber + 1.
        // The highest level, the last entry, has no next one, and the label keeps its price.
        if (GroupManager.Instance.Player.MyCompany.BuildingNumber + 1 < GroupManager.Instance.Player.MyCompany.Building_Price.Count)
        {
            // Example: with BuildingNumber 2 and five prices, this reads index 3; with three
            // prices, the test 3 < 3 fails and nothing is written.
            Upgrade_Building_Price.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.Building_Price[GroupManager.Instance.Player.MyCompany.BuildingNumber + 1]);
        }
    }

    /// <summary>
    /// Refreshes the company value, user and fan labels; the active-user count goes to three
    /// separate labels.
    /// </summary>
    public void Player_User_Fan()
    {
        Top_CorporateValueNumber.text = string.Format("{0:#,##0} fab", GroupManager.Instance.Player.MyCompany.CompanyValue);
        Value_CompanyValueNumber.text = string.Format("{0:#,##0} fab", GroupManager.Instance.Player.MyCompany.CompanyValue);
        Value_CompanyActiveUser.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.TheNumber_ActiveUser);
        // Before the first download there is no profit per download, and 0 shows, as the company
        // value does.
        Value_CompanyProfitperDownload.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyTotalDownload > 0 ? GroupManager.Instance.Player.MyCompany.CompanyProfit / GroupManager.Instance.Player.MyCompany.CompanyTotalDownload : 0);
        // Shows the sale price as a sum: asset 1,000 and value 2,500 give "3,500 = 1,000 + 2,500".
        Value_SellingPrice.text = string.Format("{0:#,##0} = {1:#,##0} + {2:#,##0}",
            (GroupManager.Instance.Player.MyCompany.CompanyAsset + GroupManager.Instance.Player.MyCompany.CompanyValue), GroupManager.Instance.Player.MyCompany.CompanyAsset, GroupManager.Instance.Player.MyCompany.CompanyValue);

        Top_UserNumber.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.TheNumber_ActiveUser);
        Users_ActiveUser.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.TheNumber_ActiveUser);
        Users_Fan.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.TheNumber_Fan);
    }

    /// <summary>
    /// Shows the given game's remaining ad budget and resets the amount-to-add label to "0 fab". It
    /// reads only the game passed in, not GroupManager.
    /// </summary>
    public void Game_AdBudget(GameInformation Game)
    {
        Game_RemainingBudget.text = string.Format("{0:#,##0} fab", Game.AdBudget);
        Game_AddBudget.text = "0 fab";
    }

    public void Staff_Number()
    {
        // Shows "staff / capacity", so 5 staff at BuildingNumber 2 gives "5 / 8". The "{0}"
        // placeholders use no thousands grouping, unlike the other labels.
        Staff_MaxStaffNumber.text = string.Format("{0} / {1}", GroupManager.Instance.Player.MyCompany.CompanyStaff.Count, (GroupManager.Instance.Player.MyCompany.BuildingNumber * 4));
    }
}
