/*
 * CloseAll hides each of the thirteen menu panels referenced here, then stops every coroutine
 * running on MenuManager's GameViewportManager so nothing it started keeps running after the
 * panels close.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenSize : MonoBehaviour
{
    public GameObject Profile;
    public GameObject Value;
    public GameObject Asset;
    public GameObject MarketShare;
    public GameObject MA;
    public GameObject NewProject;
    public GameObject Staff;
    public GameObject Game;
    public GameObject Rank;
    public GameObject User;
    public GameObject Shop;
    public GameObject Goal;
    public GameObject Setting;

    public void CloseAll()
    {
        Profile.SetActive(false);
        Value.SetActive(false);
        Asset.SetActive(false);
        MarketShare.SetActive(false);
        MA.SetActive(false);
        NewProject.SetActive(false);
        Staff.SetActive(false);
        Game.SetActive(false);
        Rank.SetActive(false);
        User.SetActive(false);
        Shop.SetActive(false);
        Goal.SetActive(false);
        Setting.SetActive(false);

        // StopAllCoroutines reaches only coroutines started on that behaviour, not ones running on
        // the panels themselves.
        MenuManager.Instance.GameViewportManager.StopAllCoroutines();
    }
}
