using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the company and setting menu tabs, plays the takeover result chain and the purchase
/// reward panels, and keeps the picture, logo and colour lists the companies draw from.
/// </summary>
public class UIAnimationManager : MonoBehaviour
{
    [Header("Player Image")]
    public List<Sprite> PlayerImage = new List<Sprite>();
    public List<int> PlayerImageCount = new List<int>();

    [Header("Company Logo")]
    public List<Sprite> CompanyLogo = new List<Sprite>();
    public List<int> CompanyLogoCount = new List<int>();
    public List<Color32> CompanyBI = new List<Color32>();

    [Header("M & A Result")]
    public float PlusPlayerAssetNumber;
    public int PlusFanNumber;
    public int PlusGameNumber;
    public float PlusAssetNumber;

    [Header("IAP Specialist")]
    public List<StaffInformation> SpecialStaff = new List<StaffInformation>();
    public List<Transform> Special_StartPos = new List<Transform>();
    public List<Transform> Special_TargetPos = new List<Transform>();

    public static UIAnimationManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void CompanyInformationUI(int Current_CompanyTab)
    {
    }

    public void CompanyInformation_NumberCheck(int Current_CompanyTab)
    {
    }

    public void SettingInformation_NumberCheck(int Current_SettingTab)
    {
    }

    public void MA_Animation()
    {
    }

    IEnumerator PlusGameMovingPanel()
    {
        yield break;
    }

    IEnumerator PlusAssetMovingPanel()
    {
        yield break;
    }

    public void IAP_NoAdsAnimation()
    {
    }

    public void IAP_Fab3()
    {
    }

    public void IAP_Fab5()
    {
    }

    public void IAP_Fab10()
    {
    }

    public void IAP_Fab30()
    {
    }

    public void IAP_SkillDev()
    {
    }

    public void IAP_SkillDes()
    {
    }

    public void IAP_SkillPm()
    {
    }

    public void IAP_SkillMarketer()
    {
    }

    public void IAP_SpecialistAll()
    {
    }

    public void IAP_SpecialistDev()
    {
    }

    public void IAP_SpecialistDes()
    {
    }

    public void IAP_SpecialistPm()
    {
    }

    public void IAP_SpecialistMarketer()
    {
    }
}
