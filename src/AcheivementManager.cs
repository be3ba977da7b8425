/*
 * Tracks twelve goals for the player, shows their progress in a UI panel, pays cash rewards when
 * the player claims them, and turns red indicator objects on when something is waiting.
 * CurrentGoalStatus reads live values from GroupManager and AdManager. For one goal or all of
 * them, it writes the progress text, the reward text and the fill bar, and it turns a claim button
 * on once the target is met, playing a star and confetti burst the first time. UpdatedReward pays
 * the reward, moves that goal's entry in CurrentProcess on, turns the button off and calls
 * CurrentGoalStatus again. Both methods end in RedAlarmCheck, which works out the indicator
 * objects from the claim buttons and the four SNS flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Goal n uses the fields ending in _n and entry n-1 of CurrentProcess. RedAlarmCheck reads every
/// claim button and every indicator object, and Awake runs it, so those inspector references must
/// be assigned before the scene starts.
/// </summary>
public class AcheivementManager : MonoBehaviour {
    /// <summary>
    /// Confetti launch points. Each burst places pooled objects at these two transforms.
    /// </summary>
    [Header("Celebration")]
    public Transform FireOnRight;
    public Transform FireOnLeft;
    /// <summary>
    /// Pool key passed to ObjectPool.PopFromPool for every confetti piece. The popped objects must
    /// carry a CelebrationInformation component, because Go_Celebrate calls it without a check.
    /// </summary>
    public string ObjectName;

    /// <summary>
    /// Per-goal UI references, numbered by goal. CurrentGoalStatus fills the Progress, Cash and
    /// FillProgress sets for the goals it refreshes.
    /// </summary>
    [Header("Acheivement Text")]
    public Text MissionName_1;
    public Text MissionName_2;
    public Text MissionName_3;
    public Text MissionName_4;
    public Text MissionName_5;
    public Text MissionName_6;
    public Text MissionName_7;
    public Text MissionName_8;
    public Text MissionName_9;
    public Text MissionName_10;
    public Text MissionName_11;
    public Text MissionName_12;


    /// <summary>
    /// Shown as "current / target" with the format {0:#,##0}, which groups thousands and rounds
    /// away decimals. For example, 1234567.8 against 2000000 reads 1,234,568 / 2,000,000 in an
    /// English culture.
    /// </summary>
    public Text Progress_1;
    public Text Progress_2;
    public Text Progress_3;
    public Text Progress_4;
    public Text Progress_5;
    public Text Progress_6;
    public Text Progress_7;
    public Text Progress_8;
    public Text Progress_9;
    public Text Progress_10;
    public Text Progress_11;
    public Text Progress_12;

    /// <summary>
    /// The reward for the goal's next claim. For goals 1 to 7, 11 and 12 it becomes "-" once every
    /// tier has been claimed.
    /// </summary>
    public Text Cash_1;
    public Text Cash_2;
    public Text Cash_3;
    public Text Cash_4;
    public Text Cash_5;
    public Text Cash_6;
    public Text Cash_7;
    public Text Cash_8;
    public Text Cash_9;
    public Text Cash_10;
    public Text Cash_11;
    public Text Cash_12;

    /// <summary>
    /// Fill values computed as current divided by target. Unity clamps fillAmount to the range 0 to
    /// 1, so a value past its target still shows a full bar.
    /// </summary>
    public Image FillProgress_1;
    public Image FillProgress_2;
    public Image FillProgress_3;
    public Image FillProgress_4;
    public Image FillProgress_5;
    public Image FillProgress_6;
    public Image FillProgress_7;
    public Image FillProgress_8;
    public Image FillProgress_9;
    public Image FillProgress_10;
    public Image FillProgress_11;
    public Image FillProgress_12;

    /// <summary>
    /// A goal's claim button is the only record of whether a reward is waiting. CurrentGoalStatus
    /// makes it interactable, UpdatedReward clears it, and RedAlarmCheck reads all twelve to decide
    /// on the goal indicator.
    /// </summary>
    [Header("Button")]
    public Button Claim_1;
    public Button Claim_2;
    public Button Claim_3;
    public Button Claim_4;
    public Button Claim_5;
    public Button Claim_6;
    public Button Claim_7;
    public Button Claim_8;
    public Button Claim_9;
    public Button Claim_10;
    public Button Claim_11;
    public Button Claim_12;


    /// <summary>
    /// For goals 1 to 7, 11 and 12, each list entry is one tier's target, and CurrentProcess walks
    /// the tiers in index order. Goals 8 to 10 hold a single step size instead.
    /// </summary>
    [Header("Criteria Process")]
    public List<int> CriteriaMission_1 = new List<int>();
    public List<int> CriteriaMission_2 = new List<int>();
    public List<int> CriteriaMission_3 = new List<int>();
    public List<int> CriteriaMission_4 = new List<int>();
    public List<int> CriteriaMission_5 = new List<int>();
    public List<int> CriteriaMission_6 = new List<int>();
    public List<int> CriteriaMission_7 = new List<int>();
    public int CriteriaMission_8 ;
    public int CriteriaMission_9 ;
    public int CriteriaMission_10 ;
    public List<int> CriteriaMission_11 = new List<int>();
    public List<int> CriteriaMission_12 = new List<int>();

    /// <summary>
    /// Cash paid per claim, paired with the criteria by index: tier k of goal 2 needs
    /// CriteriaMission_2[k] and pays MissionReward_2[k]. UpdatedReward caps the tier index at the
    /// reward list's Count, while CurrentGoalStatus treats the criteria list's Count as finished,
    /// so paired lists need the same length.
    /// </summary>
    [Header("Criteria Process")]
    public List<int> MissionReward_1 = new List<int>();
    public List<int> MissionReward_2 = new List<int>();
    public List<int> MissionReward_3 = new List<int>();
    public List<int> MissionReward_4 = new List<int>();
    public List<int> MissionReward_5 = new List<int>();
    public List<int> MissionReward_6 = new List<int>();
    public List<int> MissionReward_7 = new List<int>();
    public int MissionReward_8 ;
    public int MissionReward_9 ;
    public int MissionReward_10 ;
    public List<int> MissionReward_11 = new List<int>();
    public List<int> MissionReward_12 = new List<int>();

    /// <summary>
    /// Entry n-1 belongs to goal n, so the list needs at least 12 entries. For tiered goals it is
    /// the index of the active tier, and it equals the list's Count once every tier is claimed.
    /// </summary>
    [Header("Current Process")]
    public List<int> CurrentProcess = new List<int>();


    /// <summary>
    /// A false flag keeps that channel's indicator on, and with it the settings button, whenever
    /// RedAlarmCheck runs.
    /// </summary>
    [Header("SNS")]
    public bool C_Facebook;
    public bool C_Youtube;
    public bool C_Instagram;
    public bool C_Twitter;

    /// <summary>
    /// Indicator objects switched by RedAlarmCheck. Active_Setting is the overall indicator,
    /// Active_GoalButton and Active_SettingButton split it by cause, and there is one more per SNS
    /// channel.
    /// </summary>
    public GameObject Active_Setting;
    public GameObject Active_GoalButton;
    public GameObject Active_SettingButton;
    public GameObject Active_Facebook;
    public GameObject Active_Youtube;
    public GameObject Active_Instagram;
    public GameObject Active_Twitter;

    /// <summary>
    /// Static access point assigned in Awake. If a second instance wakes, its Awake replaces this
    /// reference.
    /// </summary>
    public static AcheivementManager Instance;
    /// <summary>
    /// RedAlarmCheck runs here using the claim buttons' scene state and the serialized SNS flags,
    /// so the indicators are correct before any goal is refreshed.
    /// </summary>
    void Awake() {
        Instance = this;
        RedAlarmCheck();
    }


    /// <summary>
    /// Because the coroutine is started by name, StopCoroutine("Go_Celebrate") can stop it. Each
    /// call starts another run, so calls close together fire overlapping bursts.
    /// </summary>
    public void CelebratePlayer() {
        StartCoroutine("Go_Celebrate");
    }
    /// <summary>
    /// Fires 20 rounds 0.1 seconds apart, with two pieces per round, one from each side. That is 40
    /// pooled objects over about two seconds.
    /// </summary>
    IEnumerator Go_Celebrate() {
        // A single WaitForSeconds is reused for every round rather than created per yield.
        WaitForSeconds Delay = new WaitForSeconds(0.1f);

        int TotalPaper = 20;

        while (TotalPaper > 0) {
            // The position is set before SetActive, so the piece appears at the launch point
            // before CelebrationInformation gives it its push and starts its effect.
            GameObject AnimationObject = ObjectPool.Instance.PopFromPool(ObjectName);
            AnimationObject.transform.position = FireOnRight.position;
            AnimationObject.SetActive(true);
            AnimationObject.GetComponent<CelebrationInformation>().AddForceRight();
            AnimationObject.GetComponent<CelebrationInformation>().Start_Effect();

            // Mirror of the right-hand piece, launched from FireOnLeft with the left-hand force.
            GameObject AnimationObject2 = ObjectPool.Instance.PopFromPool(ObjectName);
            AnimationObject2.transform.position = FireOnLeft.position;
            AnimationObject2.SetActive(true);
            AnimationObject2.GetComponent<CelebrationInformation>().AddForceLeft();
            AnimationObject2.GetComponent<CelebrationInformation>().Start_Effect();

            TotalPaper--;
            yield return Delay;
        }
    }
    /// <summary>
    /// Skipped entirely while the settings information tab is open, so a goal reached then gives no
    /// confetti or star. The caller still enables the claim button.
    /// </summary>
    public void StarAnimation() {
        if(!MenuManager.Instance.InformationTab_Setting.gameObject.activeSelf) {
            CelebratePlayer();

            GameObject AnimationStar = ObjectPool.Instance.PopFromPool("Star");
            // SetParent with worldPositionStays false keeps the pooled star's local values under
            // the new parent. The next line then moves it onto the parent's world position.
            AnimationStar.transform.SetParent(MenuManager.Instance.StarAnimation.transform, false);
            AnimationStar.transform.position = MenuManager.Instance.StarAnimation.transform.position;
            AnimationStar.SetActive(true);
            AnimationStar.GetComponent<Animation_Star>().Start_StarAnimation();
        }
    }

    /// <summary>
    /// Recomputes every indicator from scratch, so calling it repeatedly is harmless. The result
    /// depends only on the twelve claim buttons and the four SNS flags.
    /// </summary>
    public void RedAlarmCheck() {
        bool AcheivementSetting = false;

        // Any interactable claim button means at least one reward is waiting to be claimed.
        if (Claim_1.interactable ||
            Claim_2.interactable ||
            Claim_3.interactable ||
            Claim_4.interactable ||
            Claim_5.interactable ||
            Claim_6.interactable ||
            Claim_7.interactable ||
            Claim_8.interactable ||
            Claim_9.interactable ||
            Claim_10.interactable ||
            Claim_11.interactable ||
            Claim_12.interactable) {
            AcheivementSetting = true;
        }

        bool SNSSetting = false;

        // Each SNS channel whose flag is still false shows its own indicator and counts toward the
        // settings indicator.
        if (!C_Facebook) {
            Active_Facebook.SetActive(true);
            SNSSetting = true;
        }
        else {
            Active_Facebook.SetActive(false);
        }

        if(!C_Youtube) {
            Active_Youtube.SetActive(true);
            SNSSetting = true;
        }
        else {
            Active_Youtube.SetActive(false);
        }

        if(!C_Instagram) {
            Active_Instagram.SetActive(true);
            SNSSetting = true;
        }
        else {
            Active_Instagram.SetActive(false);
        }

        if(!C_Twitter) {
            Active_Twitter.SetActive(true);
            SNSSetting = true;
        }
        else {
            Active_Twitter.SetActive(false);
        }

        // Example: if button 3 is interactable and all four flags are true, Active_Setting and
        // Active_GoalButton turn on and Active_SettingButton turns off. With no buttons
        // interactable and all flags true, all three turn off.
        if (AcheivementSetting || SNSSetting) {
            Active_Setting.SetActive(true);

            if (AcheivementSetting) {
                Active_GoalButton.SetActive(true);
            }
            else {
                Active_GoalButton.SetActive(false);
            }

            if (SNSSetting) {
                Active_SettingButton.SetActive(true);
            } else {
                Active_SettingButton.SetActive(false);
            }
        } else {
            Active_Setting.SetActive(false);
            Active_GoalButton.SetActive(false);
            Active_SettingButton.SetActive(false);
        }

    }

    /// <summary>
    /// MissionNumber 0 refreshes all twelve goals, and 1 to 12 refreshes one goal. Any other value
    /// changes no goal and only runs RedAlarmCheck. This method only ever turns claim buttons on,
    /// so a met target stays claimable until UpdatedReward turns the button off.
    /// </summary>
    public void CurrentGoalStatus(int MissionNumber) {
        // Goals 1 to 7, 11 and 12 are skipped while MyCompany is null. Goals 8 to 10 read
        // AdManager and run either way.
        if (GroupManager.Instance.Player.MyCompany != null) {
            if (MissionNumber == 1 || MissionNumber == 0) {
                // A tier index below Count means there is a tier left to show. Example: with
                // CriteriaMission_1 = [100, 500], CurrentProcess[0] = 1 and CompanyValue 250, the
                // text reads "250 / 500", the reward is MissionReward_1[1], and the button is not
                // enabled.
                if (CurrentProcess[0] != CriteriaMission_1.Count) {
                    Progress_1.text = string.Format("{0:#,##0} / {1:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyValue, CriteriaMission_1[CurrentProcess[0]]);
                    Cash_1.text = string.Format("{0:#,##0}", MissionReward_1[CurrentProcess[0]]);
                    FillProgress_1.fillAmount = GroupManager.Instance.Player.MyCompany.CompanyValue / CriteriaMission_1[CurrentProcess[0]];

                    // The star and confetti play only when the button goes from off to on, so
                    // repeated refreshes while a reward waits do not replay them.
                    if (GroupManager.Instance.Player.MyCompany.CompanyValue >= CriteriaMission_1[CurrentProcess[0]]) {
                        if (!Claim_1.interactable) {
                            StarAnimation();
                        }
                        Claim_1.interactable = true;
                    }
                }
                else {
                    // An index equal to Count means every tier is claimed. The last target is
                    // shown, the reward reads "-", and the claim button is left as it is. The list
                    // needs at least one entry for the index Count - 1 to be valid.
                    Progress_1.text = string.Format("{0:#,##0} / {1:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyValue, CriteriaMission_1[CurrentProcess[0] - 1]);
                    Cash_1.text = "-";
                    FillProgress_1.fillAmount = GroupManager.Instance.Player.MyCompany.CompanyValue / CriteriaMission_1[CurrentProcess[0] - 1];
                }
            }

            if (MissionNumber == 2 || MissionNumber == 0) {
                if (CurrentProcess[1] != CriteriaMission_2.Count) {
                    // Goal 2 measures BuildingNumber. The float cast keeps the ratio fractional,
                    // so 2 of 3 gives about 0.67.
                    Progress_2.text = string.Format("{0:#,##0} / {1:#,##0}", GroupManager.Instance.Player.MyCompany.BuildingNumber, CriteriaMission_2[CurrentProcess[1]]);
                    Cash_2.text = string.Format("{0:#,##0}", MissionReward_2[CurrentProcess[1]]);
                    FillProgress_2.fillAmount = (float)GroupManager.Instance.Player.MyCompany.BuildingNumber / CriteriaMission_2[CurrentProcess[1]];

                    if (GroupManager.Instance.Player.MyCompany.BuildingNumber >= CriteriaMission_2[CurrentProcess[1]]) {
                        if (!Claim_2.interactable) {
                            StarAnimation();
                        }
                        Claim_2.interactable = true;
                    }
                }
                else {
                    Progress_2.text = string.Format("{0:#,##0} / {1:#,##0}", GroupManager.Instance.Player.MyCompany.BuildingNumber, CriteriaMission_2[CurrentProcess[1] - 1]);
                    Cash_2.text = "-";
                    FillProgress_2.fillAmount = (float)GroupManager.Instance.Player.MyCompany.BuildingNumber / CriteriaMission_2[CurrentProcess[1] - 1];
                }
            }

            if (MissionNumber == 3 || MissionNumber == 0) {
                if (CurrentProcess[2] != CriteriaMission_3.Count) {
                    // Goal 3 counts the entries in CompanyGame against the active tier.
                    Progress_3.text = string.Format("{0:#,##0} / {1:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyGame.Count, CriteriaMission_3[CurrentProcess[2]]);
                    Cash_3.text = string.Format("{0:#,##0}", MissionReward_3[CurrentProcess[2]]);
                    FillProgress_3.fillAmount = (float)GroupManager.Instance.Player.MyCompany.CompanyGame.Count / CriteriaMission_3[CurrentProcess[2]];

                    if (GroupManager.Instance.Player.MyCompany.CompanyGame.Count >= CriteriaMission_3[CurrentProcess[2]]) {
                        if (!Claim_3.interactable) {
                            StarAnimation();
                        }
                        Claim_3.interactable = true;
                    }
                }
                else {
                    Progress_3.text = string.Format("{0:#,##0} / {1:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyGame.Count, CriteriaMission_3[CurrentProcess[2] - 1]);
                    Cash_3.text = "-";
                    FillProgress_3.fillAmount = (float)GroupManager.Instance.Player.MyCompany.CompanyGame.Count / CriteriaMission_3[CurrentProcess[2] - 1];
                }
            }

            if (MissionNumber == 4 || MissionNumber == 0) {
                if (CurrentProcess[3] != CriteriaMission_4.Count) {
                    // Goal 4 counts the entries in CompanyStaff against the active tier.
                    Progress_4.text = string.Format("{0:#,##0} / {1:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyStaff.Count, CriteriaMission_4[CurrentProcess[3]]);
                    Cash_4.text = string.Format("{0:#,##0}", MissionReward_4[CurrentProcess[3]]);
                    FillProgress_4.fillAmount = (float)GroupManager.Instance.Player.MyCompany.CompanyStaff.Count / CriteriaMission_4[CurrentProcess[3]];

                    if (GroupManager.Instance.Player.MyCompany.CompanyStaff.Count >= CriteriaMission_4[CurrentProcess[3]]) {
                        if (!Claim_4.interactable) {
                            StarAnimation();
                        }
                        Claim_4.interactable = true;
                    }
                }
                else {
                    Progress_4.text = string.Format("{0:#,##0} / {1:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyStaff.Count, CriteriaMission_4[CurrentProcess[3] - 1]);
                    Cash_4.text = "-";
                    FillProgress_4.fillAmount = (float)GroupManager.Instance.Player.MyCompany.CompanyStaff.Count / CriteriaMission_4[CurrentProcess[3] - 1];
                }
            }

            if (MissionNumber == 5 || MissionNumber == 0) {
                if (CurrentProcess[4] != CriteriaMission_5.Count) {
                    // Goal 5 measures CompanyTotalEducation against the active tier.
                    Progress_5.text = string.Format("{0:#,##0} / {1:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyTotalEducation, CriteriaMission_5[CurrentProcess[4]]);
                    Cash_5.text = string.Format("{0:#,##0}", MissionReward_5[CurrentProcess[4]]);
                    FillProgress_5.fillAmount = GroupManager.Instance.Player.MyCompany.CompanyTotalEducation / CriteriaMission_5[CurrentProcess[4]];

                    if (GroupManager.Instance.Player.MyCompany.CompanyTotalEducation >= CriteriaMission_5[CurrentProcess[4]]) {
                        if (!Claim_5.interactable) {
                            StarAnimation();
                        }
                        Claim_5.interactable = true;
                    }
                }
                else {
                    Progress_5.text = string.Format("{0:#,##0} / {1:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyTotalEducation, CriteriaMission_5[CurrentProcess[4] - 1]);
                    Cash_5.text = "-";
                    FillProgress_5.fillAmount = GroupManager.Instance.Player.MyCompany.CompanyTotalEducation / CriteriaMission_5[CurrentProcess[4] - 1];
                }
            }

            if (MissionNumber == 6 || MissionNumber == 0) {
                if (CurrentProcess[5] != CriteriaMission_6.Count) {
                    // Goal 6 uses the magnitude of CompanyAdCost, so a cost stored as -1,500
                    // counts as 1,500 in the text, the bar and the target check.
                    Progress_6.text = string.Format("{0:#,##0} / {1:#,##0}", Mathf.Abs(GroupManager.Instance.Player.MyCompany.CompanyAdCost), CriteriaMission_6[CurrentProcess[5]]);
                    Cash_6.text = string.Format("{0:#,##0}", MissionReward_6[CurrentProcess[5]]);
                    FillProgress_6.fillAmount = Mathf.Abs(GroupManager.Instance.Player.MyCompany.CompanyAdCost) / CriteriaMission_6[CurrentProcess[5]];

                    if (Mathf.Abs(GroupManager.Instance.Player.MyCompany.CompanyAdCost) >= CriteriaMission_6[CurrentProcess[5]]) {
                        if (!Claim_6.interactable) {
                            StarAnimation();
                        }
                        Claim_6.interactable = true;
                    }
                }
                else {
                    Progress_6.text = string.Format("{0:#,##0} / {1:#,##0}", Mathf.Abs(GroupManager.Instance.Player.MyCompany.CompanyAdCost), CriteriaMission_6[CurrentProcess[5] - 1]);
                    Cash_6.text = "-";
                    FillProgress_6.fillAmount = Mathf.Abs(GroupManager.Instance.Player.MyCompany.CompanyAdCost) / CriteriaMission_6[CurrentProcess[5] - 1];
                }
            }

            if (MissionNumber == 7 || MissionNumber == 0) {
                if (CurrentProcess[6] != CriteriaMission_7.Count) {
                    // Goal 7 measures CompanyTotalDownload against the active tier.
                    Progress_7.text = string.Format("{0:#,##0} / {1:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyTotalDownload, CriteriaMission_7[CurrentProcess[6]]);
                    Cash_7.text = string.Format("{0:#,##0}", MissionReward_7[CurrentProcess[6]]);
                    FillProgress_7.fillAmount = GroupManager.Instance.Player.MyCompany.CompanyTotalDownload / CriteriaMission_7[CurrentProcess[6]];

                    if (GroupManager.Instance.Player.MyCompany.CompanyTotalDownload >= CriteriaMission_7[CurrentProcess[6]]) {
                        if (!Claim_7.interactable) {
                            StarAnimation();
                        }
                        Claim_7.interactable = true;
                    }
                }
                else {
                    Progress_7.text = string.Format("{0:#,##0} / {1:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyTotalDownload, CriteriaMission_7[CurrentProcess[6] - 1]);
                    Cash_7.text = "-";
                    FillProgress_7.fillAmount = GroupManager.Instance.Player.MyCompany.CompanyTotalDownload / CriteriaMission_7[CurrentProcess[6] - 1];
                }
            }

            if (MissionNumber == 11 || MissionNumber == 0) {
                if (CurrentProcess[10] != CriteriaMission_11.Count) {
                    // Goal 11 measures CompanyTotalMA and uses entry 10 of CurrentProcess.
                    Progress_11.text = string.Format("{0:#,##0} / {1:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyTotalMA, CriteriaMission_11[CurrentProcess[10]]);
                    Cash_11.text = string.Format("{0:#,##0}", MissionReward_11[CurrentProcess[10]]);
                    FillProgress_11.fillAmount = GroupManager.Instance.Player.MyCompany.CompanyTotalMA / CriteriaMission_11[CurrentProcess[10]];

                    if (GroupManager.Instance.Player.MyCompany.CompanyTotalMA >= CriteriaMission_11[CurrentProcess[10]]) {
                        if (!Claim_11.interactable) {
                            StarAnimation();
                        }
                        Claim_11.interactable = true;
                    }
                }
                else {
                    Progress_11.text = string.Format("{0:#,##0} / {1:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyTotalMA, CriteriaMission_11[CurrentProcess[10] - 1]);
                    Cash_11.text = "-";
                    FillProgress_11.fillAmount = GroupManager.Instance.Player.MyCompany.CompanyTotalMA / CriteriaMission_11[CurrentProcess[10] - 1];
                }
            }

            if (MissionNumber == 12 || MissionNumber == 0) {
                if (CurrentProcess[11] != CriteriaMission_12.Count) {
                    // Goal 12 measures the player's own cash, which UpdatedReward raises. Claiming
                    // another goal's reward can therefore push this goal past its target, and that
                    // shows on its next refresh.
                    Progress_12.text = string.Format("{0:#,##0} / {1:#,##0}", GroupManager.Instance.Player.PlayerCash, CriteriaMission_12[CurrentProcess[11]]);
                    Cash_12.text = string.Format("{0:#,##0}", MissionReward_12[CurrentProcess[11]]);
                    FillProgress_12.fillAmount = GroupManager.Instance.Player.PlayerCash / CriteriaMission_12[CurrentProcess[11]];

                    if (GroupManager.Instance.Player.PlayerCash >= CriteriaMission_12[CurrentProcess[11]]) {
                        if (!Claim_12.interactable) {
                            StarAnimation();
                        }
                        Claim_12.interactable = true;
                    }
                }
                else {
                    Progress_12.text = string.Format("{0:#,##0} / {1:#,##0}", GroupManager.Instance.Player.PlayerCash, CriteriaMission_12[CurrentProcess[11] - 1]);
                    Cash_12.text = "-";
                    FillProgress_12.fillAmount = GroupManager.Instance.Player.PlayerCash / CriteriaMission_12[CurrentProcess[11] - 1];
                }
            }
        }

        // Goals 8 to 10 have a single int target and reward rather than tiers. They have no
        // completed state: each claim, counted in CurrentProcess, moves the target one more on.
        if (MissionNumber == 8 || MissionNumber == 0) {
            // Worked example: with CriteriaMission_8 = 5 and two claims made, the target is 5 × 3
            // = 15, so HowMany_HeadHunter must reach 15.
            Progress_8.text = string.Format("{0:#,##0} / {1:#,##0}", AdManager.Instance.HowMany_HeadHunter, CriteriaMission_8 * (CurrentProcess[7] + 1));
            // The same fixed MissionReward_8 is paid at every step.
            Cash_8.text = string.Format("{0:#,##0}", MissionReward_8);
            FillProgress_8.fillAmount = (float)AdManager.Instance.HowMany_HeadHunter / (CriteriaMission_8 * (CurrentProcess[7] + 1));

            if (AdManager.Instance.HowMany_HeadHunter >= CriteriaMission_8 * (CurrentProcess[7] + 1)) {
                if (!Claim_8.interactable) {
                    StarAnimation();
                }
                Claim_8.interactable = true;
            }
        }

        if (MissionNumber == 9 || MissionNumber == 0) {
            // Goal 9 follows goal 8's rule, using HowMany_Review and entry 8 of CurrentProcess.
            Progress_9.text = string.Format("{0:#,##0} / {1:#,##0}", AdManager.Instance.HowMany_Review, CriteriaMission_9 * (CurrentProcess[8] + 1));
            Cash_9.text = string.Format("{0:#,##0}", MissionReward_9);
            FillProgress_9.fillAmount = (float)AdManager.Instance.HowMany_Review / (CriteriaMission_9 * (CurrentProcess[8] + 1));

            if (AdManager.Instance.HowMany_Review >= CriteriaMission_9 * (CurrentProcess[8] + 1)) {
                if (!Claim_9.interactable) {
                    StarAnimation();
                }
                Claim_9.interactable = true;
            }
        }

        if (MissionNumber == 10 || MissionNumber == 0) {
            // Goal 10 follows goal 8's rule, using HowMany_Subsidy and entry 9 of CurrentProcess.
            Progress_10.text = string.Format("{0:#,##0} / {1:#,##0}", AdManager.Instance.HowMany_Subsidy, CriteriaMission_10 * (CurrentProcess[9] + 1));
            Cash_10.text = string.Format("{0:#,##0}", MissionReward_10);
            FillProgress_10.fillAmount = (float)AdManager.Instance.HowMany_Subsidy / (CriteriaMission_10 * (CurrentProcess[9] + 1));

            if (AdManager.Instance.HowMany_Subsidy >= CriteriaMission_10 * (CurrentProcess[9] + 1)) {
                if (!Claim_10.interactable) {
                    StarAnimation();
                }
                Claim_10.interactable = true;
            }
        }

        // Runs on every call, so the indicators reflect any button just enabled above.
        RedAlarmCheck();
    }

    /// <summary>
    /// Pays and advances one goal. A MissionNumber outside 1 to 12 pays nothing but still runs
    /// RedAlarmCheck and ScoreBillionaires. This method does not check the claim button itself, so
    /// the caller decides when a claim is allowed.
    /// </summary>
    public void UpdatedReward(int MissionNumber) {
        if (MissionNumber == 1) {
            // The reward is read at the current tier before the index moves, so claiming tier k
            // pays MissionReward_1[k]. The guard then stops the index at the list's Count, which
            // CurrentGoalStatus treats as finished.
            GroupManager.Instance.Player.PlayerCash += MissionReward_1[CurrentProcess[0]];
            if (CurrentProcess[0] < MissionReward_1.Count) {
                CurrentProcess[0] += 1;
            }
            // The button must be turned off before the refresh. If the player already meets the
            // next tier, CurrentGoalStatus sees the button off, turns it back on and plays the
            // star animation again.
            Claim_1.interactable = false;
            CurrentGoalStatus(MissionNumber);
        }
        if (MissionNumber == 2) {
            GroupManager.Instance.Player.PlayerCash += MissionReward_2[CurrentProcess[1]];
            if (CurrentProcess[1] < MissionReward_2.Count) {
                CurrentProcess[1] += 1;
            }
            Claim_2.interactable = false;
            CurrentGoalStatus(MissionNumber);
        }
        if (MissionNumber == 3) {
            GroupManager.Instance.Player.PlayerCash += MissionReward_3[CurrentProcess[2]];
            if (CurrentProcess[2] < MissionReward_3.Count) {
                CurrentProcess[2] += 1;
            }
            Claim_3.interactable = false;
            CurrentGoalStatus(MissionNumber);
        }
        if (MissionNumber == 4) {
            GroupManager.Instance.Player.PlayerCash += MissionReward_4[CurrentProcess[3]];
            if (CurrentProcess[3] < MissionReward_4.Count) {
                CurrentProcess[3] += 1;
            }
            Claim_4.interactable = false;
            CurrentGoalStatus(MissionNumber);
        }
        if (MissionNumber == 5) {
            GroupManager.Instance.Player.PlayerCash += MissionReward_5[CurrentProcess[4]];
            if (CurrentProcess[4] < MissionReward_5.Count) {
                CurrentProcess[4] += 1;
            }
            Claim_5.interactable = false;
            CurrentGoalStatus(MissionNumber);
        }
        if (MissionNumber == 6) {
            GroupManager.Instance.Player.PlayerCash += MissionReward_6[CurrentProcess[5]];
            if (CurrentProcess[5] < MissionReward_6.Count) {
                CurrentProcess[5] += 1;
            }
            Claim_6.interactable = false;
            CurrentGoalStatus(MissionNumber);
        }
        if (MissionNumber == 7) {
            GroupManager.Instance.Player.PlayerCash += MissionReward_7[CurrentProcess[6]];
            if (CurrentProcess[6] < MissionReward_7.Count) {
                CurrentProcess[6] += 1;
            }
            Claim_7.interactable = false;
            CurrentGoalStatus(MissionNumber);
        }
        if (MissionNumber == 8) {
            // Goals 8 to 10 have no tier cap, so their count grows with every claim.
            GroupManager.Instance.Player.PlayerCash += MissionReward_8;
            // CurrentProcess[7] counts the claims, so the next claim needs the target reached
            // once more.
            CurrentProcess[7] += 1;
            Claim_8.interactable = false;

            CurrentGoalStatus(MissionNumber);
        }
        if (MissionNumber == 9) {
            GroupManager.Instance.Player.PlayerCash += MissionReward_9;
            CurrentProcess[8] += 1;
            Claim_9.interactable = false;


            CurrentGoalStatus(MissionNumber);
        }
        if (MissionNumber == 10) {
            GroupManager.Instance.Player.PlayerCash += MissionReward_10;
            CurrentProcess[9] += 1;
            Claim_10.interactable = false;

            CurrentGoalStatus(MissionNumber);
        }
        if (MissionNumber == 11) {
            // Goals 11 and 12 follow the same tier steps as goals 1 to 7.
            GroupManager.Instance.Player.PlayerCash += MissionReward_11[CurrentProcess[10]];
            if (CurrentProcess[10] < MissionReward_11.Count) {
                CurrentProcess[10] += 1;
            }
            Claim_11.interactable = false;

            CurrentGoalStatus(MissionNumber);
        }
        if (MissionNumber == 12) {
            // Paying goal 12's reward adds to PlayerCash, the same value goal 12 measures, so the
            // next tier may already be partly or fully met.
            GroupManager.Instance.Player.PlayerCash += MissionReward_12[CurrentProcess[11]];
            if (CurrentProcess[11] < MissionReward_12.Count) {
                CurrentProcess[11] += 1;
            }
            Claim_12.interactable = false;

            CurrentGoalStatus(MissionNumber);
        }

        // Repeats the indicator update that CurrentGoalStatus ran, so the indicators are also
        // updated when MissionNumber matched no goal.
        RedAlarmCheck();
        // Runs last, after the changes to cash, CurrentProcess and the buttons above.
        SocialRankManager.Instance.ScoreBillionaires();
    }
}
