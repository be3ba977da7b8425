/*
 * Fills one company-trading row from TradingCompany with owner, logo, name, profit and price, then
 * shows exactly one of its two buttons: Cancel for the player's own company, Buy for any other.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIObjectMA : MonoBehaviour
{
    [Header("Company")]
    public string ObjectName;
    public CompanyInformation TradingCompany;

    [Header("View")]
    public Text OwnerName;
    public Image CompanyLogo;
    public Text CompanyName;
    public Text CompanyProfit;
    public Text CompanyBuyingNumber;
    public GameObject BuyButton;
    public GameObject CancelButton;

    public void Information_Active()
    {
        // Both buttons start hidden so that a row filled again never keeps both showing.
        BuyButton.SetActive(false);
        CancelButton.SetActive(false);

        // A company without an owning player shows the name stored in OwnerNameIfGlobal instead.
        if (TradingCompany.Owner != null)
        {
            OwnerName.text = TradingCompany.Owner.PlayerName;
        }
        else
        {
            OwnerName.text = TradingCompany.OwnerNameIfGlobal;
        }

        CompanyLogo.sprite = TradingCompany.CompanyLogo;
        CompanyName.text = TradingCompany.CompanyName;
        CompanyProfit.text = string.Format("Profit : {0:#,##0} fab", TradingCompany.CompanyProfit);
        CompanyBuyingNumber.text = string.Format("Price : {0:#,##0} fab", TradingCompany.CompanySellingNumber);

        if (GroupManager.Instance.Player.MyCompany == TradingCompany)
        {
            CancelButton.SetActive(true);
        }
        else
        {
            BuyButton.SetActive(true);
        }
    }
}
