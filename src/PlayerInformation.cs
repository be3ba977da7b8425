/*
 * Sets up one company owner, the player or a rival, and manages the portrait and logo indices they
 * share. PlayerSetting pops a company from the object pool, links it both ways to this owner, and
 * starts it with BuildingCheck for the player or with Competitor_NewStart for a rival. When the
 * player picks a portrait or logo, its index leaves the matching UIAnimationManager pool, each
 * rival in GroupManager draws and removes a random remaining index, and the pool is refilled with
 * 0 to 8. Rival draws come back through the same Check methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInformation : MonoBehaviour
{
    [Header("Basic Information")]
    public bool isPlayer;
    public string PlayerName;
    public float PlayerCash;
    /// <summary>
    /// 0 means no portrait yet, which makes Check_PlayerImage create the CEO staff; 1 to 8 select
    /// PlayerImage[0] to [7].
    /// </summary>
    public int PlayerProfile;
    /// <summary>
    /// Index into the parallel CompanyLogo and CompanyBI arrays; a rival with 0 skips applying it
    /// during setup.
    /// </summary>
    public int CompanyLogo;
    public CompanyInformation MyCompany;

    [Header("Player Image Information")]
    public Image PlayerMainScreenProfile;
    public Image PlayerProfileScreenProfile;
    public Image CameraProfile;
    public Image CompanyProfileScreenLogo;

    public void PlayerSetting(bool New)
    {
        // With New false nothing happens.
        if (New == true)
        {
            if (isPlayer)
            {
                GameObject NewCompany = ObjectPool.Instance.PopFromPool("Company", null);
                // Parented keeping its local transform, then placed at the owner's position a few
                // lines below.
                NewCompany.transform.SetParent(this.transform, false);
                CompanyInformation CompanyScript = NewCompany.GetComponent<CompanyInformation>();
                GroupManager.Instance.CarPersonAnimation.Add(CompanyScript);
                // Owner and MyCompany link both ways; GameInformation's owner checks reach this
                // object through MyCompany.Owner.
                CompanyScript.Owner = this;
                MyCompany = CompanyScript;
                NewCompany.transform.position = this.transform.position;
                MyCompany.gameObject.SetActive(true);

                // The player's company runs BuildingCheck; a rival's runs Competitor_NewStart
                // after its name, cash and logo are set.
                MyCompany.BuildingCheck();
            }
            else
            {
                RandomOwnerName();
                // Unity's int Random.Range excludes the top, so starting cash is 10000 to 19999.
                PlayerCash = Random.Range(10000, 20000);
                GameObject NewCompany = ObjectPool.Instance.PopFromPool("Company", null);
                NewCompany.transform.SetParent(this.transform, false);
                CompanyInformation CompanyScript = NewCompany.GetComponent<CompanyInformation>();
                GroupManager.Instance.CarPersonAnimation.Add(CompanyScript);
                CompanyScript.Owner = this;
                MyCompany = CompanyScript;
                NewCompany.transform.position = this.transform.position;
                MyCompany.gameObject.SetActive(true);

                if (CompanyLogo != 0)
                {
                    Check_CompanyLogo(CompanyLogo);
                }

                MyCompany.Competitor_NewStart();
            }
            
        }
    }

    public void RandomOwnerName()
    {
        // The index starts at 1, so entry 0 of NameWords[2] is never chosen; the exclusive top
        // still allows the last entry.
        PlayerName = string.Format("{0}", TranslateManager.Instance.NameWords[2][Random.Range(1, TranslateManager.Instance.NameWords[2].Length)]);
    }

    /// <summary>
    /// With a non-null Profile, this sets the player's portrait and then lets each rival draw from
    /// the images that remain. With null, it only records the number.
    /// </summary>
    public void Check_PlayerImage(StaffInformation Profile, int PlayerProfileNumber)
    {
        if (Profile != null)
        {
            // A zero profile means the CEO does not exist yet: one is popped from the pool,
            // parented to the player's company from GroupManager, added to this owner's staff and
            // marked specialist. Later choices reuse CompanyStaff[0], so the CEO must stay first
            // in that list.
            if (PlayerProfile == 0)
            {
                GameObject CeoStaff = ObjectPool.Instance.PopFromPool("Staff", null);
                CeoStaff.transform.SetParent(GroupManager.Instance.Player.MyCompany.transform, false);
                MyCompany.CompanyStaff.Add(CeoStaff.GetComponent<StaffInformation>());
                CeoStaff.GetComponent<StaffInformation>().PlayerSetting(Profile);
                CeoStaff.GetComponent<StaffInformation>().isSpecialist = true;
                CeoStaff.SetActive(true);
            }
            else
            {
                MyCompany.CompanyStaff[0].PlayerSetting(Profile);
            }

            PlayerProfile = PlayerProfileNumber;

            // Values outside 1 to 8 leave all three images unchanged.
            if (PlayerProfile == 1)
            {
                PlayerMainScreenProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[0];
                PlayerProfileScreenProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[0];
                CameraProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[0];
            }
            if (PlayerProfile == 2)
            {
                PlayerMainScreenProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[1];
                PlayerProfileScreenProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[1];
                CameraProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[1];
            }
            if (PlayerProfile == 3)
            {
                PlayerMainScreenProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[2];
                PlayerProfileScreenProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[2];
                CameraProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[2];
            }
            if (PlayerProfile == 4)
            {
                PlayerMainScreenProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[3];
                PlayerProfileScreenProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[3];
                CameraProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[3];
            }
            if (PlayerProfile == 5)
            {
                PlayerMainScreenProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[4];
                PlayerProfileScreenProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[4];
                CameraProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[4];
            }
            if (PlayerProfile == 6)
            {
                PlayerMainScreenProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[5];
                PlayerProfileScreenProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[5];
                CameraProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[5];
            }
            if (PlayerProfile == 7)
            {
                PlayerMainScreenProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[6];
                PlayerProfileScreenProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[6];
                CameraProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[6];
            }
            if (PlayerProfile == 8)
            {
                PlayerMainScreenProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[7];
                PlayerProfileScreenProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[7];
                CameraProfile.GetComponent<Image>().sprite = UIAnimationManager.Instance.PlayerImage[7];
            }

            // Removes the value PlayerProfile, before the rivals draw, so no rival gets the player's
            // portrait.
            UIAnimationManager.Instance.PlayerImageCount.Remove(PlayerProfile);

            // Each rival's draw calls Check_PlayerImage with a null profile, which only records
            // the number, so this loop does not recurse.
            for (int i = 0; i < GroupManager.Instance.Competitor.Count; i++)
            {
                GroupManager.Instance.Competitor[i].CompetitorProfileSetting();
            }

            // Refills 0 to 8, without what the rivals left, after every rival has drawn.
            UIAnimationManager.Instance.PlayerImageCount.Clear();
            UIAnimationManager.Instance.PlayerImageCount.Add(0);
            UIAnimationManager.Instance.PlayerImageCount.Add(1);
            UIAnimationManager.Instance.PlayerImageCount.Add(2);
            UIAnimationManager.Instance.PlayerImageCount.Add(3);
            UIAnimationManager.Instance.PlayerImageCount.Add(4);
            UIAnimationManager.Instance.PlayerImageCount.Add(5);
            UIAnimationManager.Instance.PlayerImageCount.Add(6);
            UIAnimationManager.Instance.PlayerImageCount.Add(7);
            UIAnimationManager.Instance.PlayerImageCount.Add(8);
        }
        else
        {
            PlayerProfile = PlayerProfileNumber;
        }
    }

    public void Check_CompanyLogo(int CompanyLogoNumber)
    {
        // One index selects the logo, the UI sprite and the BI entry, so the three arrays must
        // line up.
        CompanyLogo = CompanyLogoNumber;
        MyCompany.CompanyLogo = UIAnimationManager.Instance.CompanyLogo[CompanyLogo];
        MyCompany.UI_CompanyLogo.sprite = UIAnimationManager.Instance.CompanyLogo[CompanyLogo];
        MyCompany.CompanyBI = UIAnimationManager.Instance.CompanyBI[CompanyLogo];

        // Only the player hands the choice on; a rival's draw, whose isPlayer is false, sets its
        // visuals and stops here, so the loop below does not recurse.
        if (isPlayer)
        {
            CompanyProfileScreenLogo.GetComponent<Image>().sprite = UIAnimationManager.Instance.CompanyLogo[CompanyLogo];
            // Removes by value, so the player's logo is out of the pool before any rival draws.
            UIAnimationManager.Instance.CompanyLogoCount.Remove(CompanyLogo);

            for (int i = 0; i < GroupManager.Instance.Competitor.Count; i++)
            {
                GroupManager.Instance.Competitor[i].CompetitorLogoSetting();
            }

            // Refilled with 0 to 8 after all rivals have drawn, discarding what they left.
            UIAnimationManager.Instance.CompanyLogoCount.Clear();
            UIAnimationManager.Instance.CompanyLogoCount.Add(0);
            UIAnimationManager.Instance.CompanyLogoCount.Add(1);
            UIAnimationManager.Instance.CompanyLogoCount.Add(2);
            UIAnimationManager.Instance.CompanyLogoCount.Add(3);
            UIAnimationManager.Instance.CompanyLogoCount.Add(4);
            UIAnimationManager.Instance.CompanyLogoCount.Add(5);
            UIAnimationManager.Instance.CompanyLogoCount.Add(6);
            UIAnimationManager.Instance.CompanyLogoCount.Add(7);
            UIAnimationManager.Instance.CompanyLogoCount.Add(8);
        }
    }

    public void CompetitorProfileSetting()
    {
        // Draws a position, reads its index, then removes that value from the pool: pool [0, 2, 5]
        // with position 1 gives portrait 2 and leaves [0, 5]. The pool must not be empty, or
        // indexing at 0 fails.
        int Number = Random.Range(0, UIAnimationManager.Instance.PlayerImageCount.Count);
        int Image = UIAnimationManager.Instance.PlayerImageCount[Number];
        UIAnimationManager.Instance.PlayerImageCount.Remove(UIAnimationManager.Instance.PlayerImageCount[Number]);
        Check_PlayerImage(null, Image);
    }

    public void CompetitorLogoSetting()
    {
        // Same draw for logos; Remove deletes the first match by value, which equals the drawn
        // entry while pool values stay distinct.
        int Number = Random.Range(0, UIAnimationManager.Instance.CompanyLogoCount.Count);
        int Logo = UIAnimationManager.Instance.CompanyLogoCount[Number];
        UIAnimationManager.Instance.CompanyLogoCount.Remove(UIAnimationManager.Instance.CompanyLogoCount[Number]);
        Check_CompanyLogo(Logo);
    }
}
