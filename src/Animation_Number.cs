/*
 * Plays number and panel animations for several result popups: four merger counters, a no-ads
 * reveal, four fixed-amount packages, four spinning skill effects and chains of specialist panels.
 * Each public Set method resets its texts and starts a coroutine by its string name. Each counting
 * coroutine first splits its target into digits with SetNumberAnimation, which refills the shared
 * TotalNumber list, then raises a shown value one place value at a time until it equals the
 * target. The merger counters hand off through UIAnimationManager: fan starts the game panel, game
 * starts the asset panel, and asset ends by showing Ok. Specialist sequences alternate between
 * sliding a panel into place and counting one staff skill, then empty the manager's SpecialStaff
 * list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Each coroutine is started by its string name, so renaming one of them without updating the
/// matching StartCoroutine string breaks the chain silently at run time rather than at compile
/// time.
/// </summary>
public class Animation_Number : MonoBehaviour
{
    /// <summary>
    /// Digits of the current target, least significant first; for 345 it holds [5, 4, 3]. Every
    /// counting coroutine refills this list at its start and reads it on every step, so two
    /// counters running at once on this component would overwrite each other's digits.
    /// </summary>
    public List<int> TotalNumber = new List<int>();


    /// <summary>
    /// The plus text shows the amount as it climbs; once counting ends it is hidden and the final
    /// text shows the player's cash.
    /// </summary>
    [Header("M & A PlusPlayerAsset")]
    public Text PlayerAssetFinalNumber;
    public Text PlayerAssetPlusNumber;
    /// <summary>
    /// Activated when the player-asset count finishes, and activated again just before this object
    /// is deactivated.
    /// </summary>
    public GameObject NextCompany;


    [Header("M & A PlusFan")]
    public Text FanFinalNumber;
    /// <summary>
    /// Shows the rising fan count; FanFinalNumber then shows the company's fan total read at the
    /// end.
    /// </summary>
    public Text FanPlusNumber;


    [Header("M & A PlusGame")]
    public Text GameFinalNumber;
    /// <summary>
    /// Shows the rising game count; GameFinalNumber then shows how many games the company holds.
    /// </summary>
    public Text GamePlusNumber;


    [Header("M & A PlusAsset")]
    public Text AssetFinalNumber;
    public Text AssetPlusNumber;
    /// <summary>
    /// Shown only at the end of the asset count, which is the last step of the merger chain.
    /// </summary>
    public GameObject Ok;


    /// <summary>
    /// Hidden all at once by SetNoAds, then turned back on one at a time, in list order.
    /// </summary>
    [Header("IAP No Ads")]
    public List<GameObject> NoAds_Check = new List<GameObject>();


    /// <summary>
    /// Each package text counts up to a fixed amount written in its coroutine, and its matching _Ok
    /// object appears only after that count ends.
    /// </summary>
    [Header("IAP Fab Package")]
    public Text Fab3;
    public GameObject Fab3_Ok;

    public Text Fab5;
    public GameObject Fab5_Ok;

    public Text Fab10;
    public GameObject Fab10_Ok;

    public Text Fab30;
    public GameObject Fab30_Ok;


    /// <summary>
    /// Each Effect object spins every frame while this object is active, and its OK object is shown
    /// at once when the matching Set method runs.
    /// </summary>
    [Header("IAP Skill Package")]
    public GameObject Effect_Skill_Dev;
    public GameObject OK_Skill_Dev;
    public GameObject Effect_Skill_Des;
    public GameObject OK_Skill_Des;
    public GameObject Effect_Skill_Pm;
    public GameObject OK_Skill_Pm;
    public GameObject Effect_Skill_Marketer;
    public GameObject OK_Skill_Marketer;


    /// <summary>
    /// Panels slide from the manager's Special_StartPos entry to the Special_TargetPos entry with
    /// the same index; the all-specialists sequence uses indexes 0 to 3, and each pair sequence
    /// uses 0 and 1.
    /// </summary>
    [Header("IAP Special Package")]
    public List<GameObject> Special_All = new List<GameObject>();
    /// <summary>
    /// Skill texts paired by index with Special_All; a text is activated 0.5 s after its panel
    /// arrives. Its text is not reset here, so it keeps its old content until the first counting
    /// step writes it.
    /// </summary>
    public List<Text> Special_All_Skill = new List<Text>();
    /// <summary>
    /// Shown after the last skill count of any specialist sequence, right after SpecialStaff is
    /// cleared.
    /// </summary>
    public GameObject OK_Special_All;


    /// <summary>
    /// Hides the eight merger number texts only; NextCompany and Ok keep their current state.
    /// </summary>
    public void SetDefault()
    {
        PlayerAssetFinalNumber.gameObject.SetActive(false);
        PlayerAssetPlusNumber.gameObject.SetActive(false);

        FanFinalNumber.gameObject.SetActive(false);
        FanPlusNumber.gameObject.SetActive(false);

        GameFinalNumber.gameObject.SetActive(false);
        GamePlusNumber.gameObject.SetActive(false);

        AssetFinalNumber.gameObject.SetActive(false);
        AssetPlusNumber.gameObject.SetActive(false);
    }

    /// <summary>
    /// Splits Number into its decimal digits, lowest first, and stores them in TotalNumber for the
    /// counting loops.
    /// </summary>
    public void SetNumberAnimation(int Number)
    {
        TotalNumber.Clear();

        // Digit count from the base-10 logarithm: 345 gives log10 of about 2.54, truncated to 2,
        // plus 1, so 3 digits.
        int TotalDigit = (int)Mathf.Log10(Number) + 1;
        int MyNumber = Number;
        
        for (int i = 1; i < TotalDigit + 1; i++)
        {
            // Reads the digit at place i-1: for 345 and i = 2, the value is 345 - 5 = 340, then
            // 340 % 100 = 40, and 40 / 10 = 4.
            int Degit = (MyNumber % ((int)Mathf.Pow(10, i))) / ((int)Mathf.Pow(10, (i - 1)));
            TotalNumber.Add(Degit);

            // Subtracting the bare digit only changes places already read. The place just read
            // holds at least that digit's value, so no borrow reaches the higher places: 340 - 4 =
            // 336 still has 3 in the hundreds.
            MyNumber -= Degit;
        }
    }

    /// <summary>
    /// Starts the player-asset count from "0"; the amount comes from
    /// UIAnimationManager.PlusPlayerAssetNumber.
    /// </summary>
    public void SetPlusPlayerAsset()
    {
        PlayerAssetPlusNumber.text = "0";
        PlayerAssetFinalNumber.text = "0";

        StartCoroutine("HowManyPlusPlayerAsset");
    }

    /// <summary>
    /// Waits 1 s, shows the plus text, then advances one step per frame. When the count reaches the
    /// target it waits 0.5 s, swaps to the final cash text, shows NextCompany, waits 1 s and
    /// deactivates this object. Deactivating the GameObject also stops any coroutine still running
    /// on it.
    /// </summary>
    IEnumerator HowManyPlusPlayerAsset()
    {
        // The manager's value is cast to int both here and in the loop test, so the digits and the
        // stop condition use the same number.
        SetNumberAnimation((int)UIAnimationManager.Instance.PlusPlayerAssetNumber);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        // Both waits are built once and reused on every pass through the loop.
        WaitForSeconds Delay = new WaitForSeconds(1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            // Runs only on the first pass, so the 1 s delay and the reveal happen once before
            // counting starts.
            if (!PlusAnimation)
            {
                yield return Delay;
                PlayerAssetPlusNumber.gameObject.SetActive(true);
                PlusAnimation = true;
            }

            // Outer test: if the target is already 0 or less, counting is skipped and the loop
            // goes straight to the final display.
            if (PlusNumber < (int)UIAnimationManager.Instance.PlusPlayerAssetNumber)
            {
                // Each frame either adds one unit of the current place or moves to the next place.
                // For 345 (digits [5,4,3]) the value goes 1…5, then a switch frame, then 15, 25,
                // 35, 45 (45 ≥ 40 ends the tens), a switch frame, then 145, 245, 345. Each place
                // adds exactly its digit, so the count lands on the target without passing it.
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    // On a switch frame the value does not change; a zero digit costs one frame
                    // and adds nothing.
                    PlusDegit++;
                }
                // "#,##0" adds group separators in the current culture, so 12345 shows as "+
                // 12,345".
                PlayerAssetPlusNumber.text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                // This branch runs once. Finished is set only after the final wait, and the loop's
                // trailing yield still runs once more before the loop exits.
                yield return Final;
                PlayerAssetPlusNumber.gameObject.SetActive(false);

                // The final figure is the player's current cash, read here rather than worked out
                // from the counted amount.
                PlayerAssetFinalNumber.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.PlayerCash);
                PlayerAssetFinalNumber.gameObject.SetActive(true);


                NextCompany.SetActive(true);

                yield return Delay;

                Finished = true;
            }

            yield return null;
        }

        // Repeats the activation from the final branch, so NextCompany is on however the loop
        // exits.
        NextCompany.SetActive(true);

        // Hides this popup; the next step is left to whatever reacts to NextCompany.
        this.gameObject.SetActive(false);
    }

    public void SetPlusFan()
    {
        FanPlusNumber.text = "0";
        FanFinalNumber.text = "0";

        // Like the other merger counters, it starts the coroutine by name after resetting both
        // texts to "0".
        StartCoroutine("HowManyPlusFan");
    }

    /// <summary>
    /// Same counting scheme as the player-asset counter, targeting PlusFanNumber without a cast,
    /// and ending on the company's fan total.
    /// </summary>
    IEnumerator HowManyPlusFan()
    {
        SetNumberAnimation(UIAnimationManager.Instance.PlusFanNumber);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        WaitForSeconds Delay = new WaitForSeconds(1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            if (!PlusAnimation)
            {
                yield return Delay;
                FanPlusNumber.gameObject.SetActive(true);
                PlusAnimation = true;
            }

            if (PlusNumber < UIAnimationManager.Instance.PlusFanNumber)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                FanPlusNumber.text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                yield return Final;
                FanPlusNumber.gameObject.SetActive(false);

                // The total is read from the company at this moment, independently of the amount
                // just counted.
                FanFinalNumber.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.TheNumber_Fan);
                FanFinalNumber.gameObject.SetActive(true);

                yield return Delay;

                Finished = true;
            }

            yield return null;
        }

        // The next panel coroutine runs on the manager, so it does not belong to this object,
        // which is deactivated on the next line.
        UIAnimationManager.Instance.StartCoroutine("PlusGameMovingPanel");

        this.gameObject.SetActive(false);
    }

    public void SetPlusGame()
    {
        GamePlusNumber.text = "0";
        GameFinalNumber.text = "0";

        StartCoroutine("HowManyPlusGame");
    }

    /// <summary>
    /// Counts up to PlusGameNumber; the final text is the size of the company's game list.
    /// </summary>
    IEnumerator HowManyPlusGame()
    {
        SetNumberAnimation(UIAnimationManager.Instance.PlusGameNumber);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        WaitForSeconds Delay = new WaitForSeconds(1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            if (!PlusAnimation)
            {
                yield return Delay;
                GamePlusNumber.gameObject.SetActive(true);
                PlusAnimation = true;
            }

            if (PlusNumber < UIAnimationManager.Instance.PlusGameNumber)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                GamePlusNumber.text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                yield return Final;
                GamePlusNumber.gameObject.SetActive(false);

                // Count of CompanyGame entries, formatted with group separators like the other
                // totals.
                GameFinalNumber.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyGame.Count);
                GameFinalNumber.gameObject.SetActive(true);

                yield return Delay;

                Finished = true;
            }

            yield return null;
        }

        // Continues the merger chain with the asset panel, again started on the manager.
        UIAnimationManager.Instance.StartCoroutine("PlusAssetMovingPanel");

        this.gameObject.SetActive(false);
    }

    public void SetPlusAsset()
    {
        AssetPlusNumber.text = "0";
        AssetFinalNumber.text = "0";

        StartCoroutine("HowManyPlusAsset");
    }

    /// <summary>
    /// Last merger counter. It counts PlusAssetNumber, shows the company asset total and Ok, and
    /// then simply ends, leaving this object active.
    /// </summary>
    IEnumerator HowManyPlusAsset()
    {
        SetNumberAnimation((int)UIAnimationManager.Instance.PlusAssetNumber);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        WaitForSeconds Delay = new WaitForSeconds(1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            if (!PlusAnimation)
            {
                yield return Delay;
                AssetPlusNumber.gameObject.SetActive(true);
                PlusAnimation = true;
            }

            // The test uses the same int cast as the SetNumberAnimation call above, so the digits
            // and the stop value agree.
            if (PlusNumber < (int)UIAnimationManager.Instance.PlusAssetNumber)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                AssetPlusNumber.text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                yield return Final;
                AssetPlusNumber.gameObject.SetActive(false);

                AssetFinalNumber.text = string.Format("{0:#,##0}", GroupManager.Instance.Player.MyCompany.CompanyAsset);
                AssetFinalNumber.gameObject.SetActive(true);

                // Ok appears before the final 1 s wait, so it is visible while the loop winds
                // down.
                Ok.SetActive(true);

                yield return Delay;

                Finished = true;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Hides every check first, so the reveal always starts from an empty row even if a previous
    /// run left some shown.
    /// </summary>
    public void SetNoAds()
    {
        for (int i = 0; i < NoAds_Check.Count; i++)
        {
            NoAds_Check[i].SetActive(false);
        }

        StartCoroutine("NoAdsComeOut");
    }

    /// <summary>
    /// Shows the checks one after another with 0.5 s between them; with three checks the last
    /// appears at about 1 s and the coroutine ends at about 1.5 s.
    /// </summary>
    IEnumerator NoAdsComeOut()
    {
        bool Finished = false;
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            // The pause follows each activation, including the last, so the loop ends 0.5 s after
            // the final check appears.
            for (int i = 0; i < NoAds_Check.Count; i++)
            {
                NoAds_Check[i].SetActive(true);
                yield return Final;
            }

            // The outer while loop runs only once, because Finished is set after a single pass
            // over the list.
            Finished = true;

            yield return null;
        }
    }

    /// <summary>
    /// Resets the text to "0" and starts the fixed 100,000 count.
    /// </summary>
    public void Set_Fab3()
    {
        Fab3.text = "0";

        StartCoroutine("HowManyFab3");
    }

    /// <summary>
    /// Fixed-amount counter: waits 1 s, shows the text, steps once per frame to the constant, waits
    /// 0.5 s and then shows Fab3_Ok.
    /// </summary>
    IEnumerator HowManyFab3()
    {
        // 100000 splits into [0,0,0,0,0,1]: five frames only move up through the zero places, and
        // then one step adds 100,000.
        SetNumberAnimation(100000);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        WaitForSeconds Delay = new WaitForSeconds(1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            if (!PlusAnimation)
            {
                yield return Delay;
                Fab3.gameObject.SetActive(true);
                PlusAnimation = true;
            }

            // This constant must match the one passed to SetNumberAnimation, or the loop will stop
            // short or run past the end of TotalNumber's places.
            if (PlusNumber < 100000)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                Fab3.text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                yield return Final;
                Finished = true;
            }

            yield return null;
        }

        // Shown only after the count and its 0.5 s wait, so the confirm button never appears
        // during the count.
        Fab3_Ok.SetActive(true);
    }

    /// <summary>
    /// Same as Set_Fab3 with a target of 200,000.
    /// </summary>
    public void Set_Fab5()
    {
        Fab5.text = "0";

        StartCoroutine("HowManyFab5");
    }

    IEnumerator HowManyFab5()
    {
        // 200000 gives digits [0,0,0,0,0,2]: five switch frames, then two steps of 100,000.
        SetNumberAnimation(200000);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        WaitForSeconds Delay = new WaitForSeconds(1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            if (!PlusAnimation)
            {
                yield return Delay;
                Fab5.gameObject.SetActive(true);
                PlusAnimation = true;
            }

            if (PlusNumber < 200000)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                Fab5.text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                yield return Final;
                Finished = true;
            }

            yield return null;
        }

        Fab5_Ok.SetActive(true);
    }

    /// <summary>
    /// Same as Set_Fab3 with a target of 500,000.
    /// </summary>
    public void Set_Fab10()
    {
        Fab10.text = "0";

        StartCoroutine("HowManyFab10");
    }

    IEnumerator HowManyFab10()
    {
        // 500000 gives five switch frames, then five steps of 100,000.
        SetNumberAnimation(500000);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        WaitForSeconds Delay = new WaitForSeconds(1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            if (!PlusAnimation)
            {
                yield return Delay;
                Fab10.gameObject.SetActive(true);
                PlusAnimation = true;
            }

            if (PlusNumber < 500000)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                Fab10.text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                yield return Final;
                Finished = true;
            }

            yield return null;
        }

        Fab10_Ok.SetActive(true);
    }

    /// <summary>
    /// Same as Set_Fab3 with a target of 2,000,000.
    /// </summary>
    public void Set_Fab30()
    {
        Fab30.text = "0";

        StartCoroutine("HowManyFab30");
    }

    IEnumerator HowManyFab30()
    {
        // Seven digits here: six zero places are skipped, then two steps of 1,000,000 reach
        // 2,000,000.
        SetNumberAnimation(2000000);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        WaitForSeconds Delay = new WaitForSeconds(1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            if (!PlusAnimation)
            {
                yield return Delay;
                Fab30.gameObject.SetActive(true);
                PlusAnimation = true;
            }

            if (PlusNumber < 2000000)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                Fab30.text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                yield return Final;
                Finished = true;
            }

            yield return null;
        }
        
        // Shown once the 2,000,000 count and the 0.5 s wait are done.
        Fab30_Ok.SetActive(true);
    }


    /// <summary>
    /// Shows the confirm object at once and starts the endless spin for the dev effect.
    /// </summary>
    public void Set_SkillDev()
    {
        OK_Skill_Dev.SetActive(true);
        StartCoroutine("HowManySkillDev");
    }

    /// <summary>
    /// Turns the effect 5 degrees about its forward axis every frame. The speed depends on frame
    /// rate: at 60 fps that is 300 degrees per second.
    /// </summary>
    IEnumerator HowManySkillDev()
    {
        // The check reads this object's own active flag. Deactivating the object also stops the
        // coroutine, so the spin lasts until the popup is hidden.
        while (this.gameObject.activeSelf == true)
        {
            Effect_Skill_Dev.transform.Rotate(Vector3.forward, 5);

            yield return null;
        }
    }


    /// <summary>
    /// Shows the designer confirm object and starts its spin.
    /// </summary>
    public void Set_SkillDes()
    {
        OK_Skill_Des.SetActive(true);
        StartCoroutine("HowManySkillDes");
    }

    /// <summary>
    /// Same per-frame 5-degree spin, applied to the designer effect.
    /// </summary>
    IEnumerator HowManySkillDes()
    {
        while (this.gameObject.activeSelf == true)
        {
            Effect_Skill_Des.transform.Rotate(Vector3.forward, 5);

            yield return null;
        }
    }


    /// <summary>
    /// Shows the product-manager confirm object and starts its spin.
    /// </summary>
    public void Set_SkillPm()
    {
        OK_Skill_Pm.SetActive(true);
        StartCoroutine("HowManySkillPm");
    }

    /// <summary>
    /// Same per-frame 5-degree spin, applied to the product-manager effect.
    /// </summary>
    IEnumerator HowManySkillPm()
    {
        while (this.gameObject.activeSelf == true)
        {
            Effect_Skill_Pm.transform.Rotate(Vector3.forward, 5);

            yield return null;
        }
    }


    /// <summary>
    /// Shows the marketer confirm object and starts its spin.
    /// </summary>
    public void Set_SkillMarketer()
    {
        OK_Skill_Marketer.SetActive(true);
        StartCoroutine("HowManySkillMarketer");
    }

    /// <summary>
    /// Same per-frame 5-degree spin, applied to the marketer effect.
    /// </summary>
    IEnumerator HowManySkillMarketer()
    {
        while (this.gameObject.activeSelf == true)
        {
            Effect_Skill_Marketer.transform.Rotate(Vector3.forward, 5);

            yield return null;
        }
    }


    /// <summary>
    /// Starts a four-step chain: each step slides panel i into place and then counts one skill of
    /// SpecialStaff[i] (dev, design, product management, marketing). Special_All,
    /// Special_All_Skill, the manager's start and target positions and SpecialStaff all need at
    /// least four entries.
    /// </summary>
    public void Set_SpecialAll()
    {
        StartCoroutine("IAP_SpecialistDevMovingPanel");
    }

    /// <summary>
    /// Snaps panel 0 to its start point and shows it, then moves it toward its target at 10 world
    /// units per second until it arrives.
    /// </summary>
    IEnumerator IAP_SpecialistDevMovingPanel()
    {
        // The panel is placed at the start point before it is activated, so it never appears at a
        // leftover position.
        Special_All[0].transform.position = UIAnimationManager.Instance.Special_StartPos[0].transform.position;
        Special_All[0].SetActive(true);

        bool isMoving = true;

        while (isMoving)
        {
            // The target is read again every frame, so the panel follows the target if the target
            // moves.
            Vector3 dirVec = UIAnimationManager.Instance.Special_TargetPos[0].transform.position - Special_All[0].transform.position;
            Vector3 direction = dirVec.normalized;
            float dirVecMag = dirVec.magnitude;

            // If the panel is farther than one frame's step, it moves a full step. At a deltaTime
            // of 0.02 s the step is 0.2 units.
            if (dirVecMag > (10f * Time.deltaTime))
            {
                direction *= 10f * Time.deltaTime;
            }
            else
            {
                // When it is closer than one step, it moves exactly the remaining distance, so it
                // lands on the target without passing it. A zero distance also lands here and ends
                // the loop on the first frame.
                direction *= dirVecMag;
                isMoving = false;
            }

            Special_All[0].transform.position += direction;

            yield return null;
        }

        // Counting starts only after the panel has arrived.
        StartCoroutine("HowMany_SpecialAll_Dev");

    }

    /// <summary>
    /// Waits 0.5 s, shows the skill text, then steps the count every 0.1 s rather than every frame.
    /// For a skill of 23 (digits [3,2]) that is three unit steps, a switch, two tens steps and a
    /// finishing pass: seven passes, about 0.7 s.
    /// </summary>
    IEnumerator HowMany_SpecialAll_Dev()
    {
        // The skill value is cast to int, and the same cast is used in the stop test below.
        SetNumberAnimation((int)UIAnimationManager.Instance.SpecialStaff[0].Skill_Dev);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        // Here Delay is the 0.1 s pace between steps, and Final is the 0.5 s wait before the text
        // appears.
        WaitForSeconds Delay = new WaitForSeconds(0.1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            // Unlike the merger counters, this wait uses Final (0.5 s), not the step delay.
            if (!PlusAnimation)
            {
                yield return Final;
                Special_All_Skill[0].gameObject.SetActive(true);
                PlusAnimation = true;
            }

            if (PlusNumber < (int)UIAnimationManager.Instance.SpecialStaff[0].Skill_Dev)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                Special_All_Skill[0].text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                Finished = true;
            }

            // Every pass waits 0.1 s, including the pass that sets Finished, so each count ends
            // with one extra step of delay.
            yield return Delay;
        }

        // Continues the chain with panel 1 and the second staff member.
        StartCoroutine("IAP_SpecialistDesMovingPanel");
    }

    /// <summary>
    /// Same slide as panel 0, using index 1 for the panel and for both manager positions.
    /// </summary>
    IEnumerator IAP_SpecialistDesMovingPanel()
    {
        Special_All[1].transform.position = UIAnimationManager.Instance.Special_StartPos[1].transform.position;
        Special_All[1].SetActive(true);

        bool isMoving = true;

        while (isMoving)
        {
            Vector3 dirVec = UIAnimationManager.Instance.Special_TargetPos[1].transform.position - Special_All[1].transform.position;
            Vector3 direction = dirVec.normalized;
            float dirVecMag = dirVec.magnitude;

            if (dirVecMag > (10f * Time.deltaTime))
            {
                direction *= 10f * Time.deltaTime;
            }
            else
            {
                direction *= dirVecMag;
                isMoving = false;
            }

            Special_All[1].transform.position += direction;

            yield return null;
        }

        StartCoroutine("HowMany_SpecialAll_Des");
    }

    /// <summary>
    /// Counts the design skill of SpecialStaff[1] into Special_All_Skill[1].
    /// </summary>
    IEnumerator HowMany_SpecialAll_Des()
    {
        SetNumberAnimation((int)UIAnimationManager.Instance.SpecialStaff[1].Skill_Design);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        WaitForSeconds Delay = new WaitForSeconds(0.1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            if (!PlusAnimation)
            {
                yield return Final;
                Special_All_Skill[1].gameObject.SetActive(true);
                PlusAnimation = true;
            }

            if (PlusNumber < (int)UIAnimationManager.Instance.SpecialStaff[1].Skill_Design)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                Special_All_Skill[1].text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                Finished = true;
            }

            yield return Delay;
        }

        // Continues with panel 2 and the product-management skill.
        StartCoroutine("IAP_SpecialistPMMovingPanel");
    }

    /// <summary>
    /// Slides panel 2 using the manager's index-2 start and target points.
    /// </summary>
    IEnumerator IAP_SpecialistPMMovingPanel()
    {
        Special_All[2].transform.position = UIAnimationManager.Instance.Special_StartPos[2].transform.position;
        Special_All[2].SetActive(true);

        bool isMoving = true;

        while (isMoving)
        {
            Vector3 dirVec = UIAnimationManager.Instance.Special_TargetPos[2].transform.position - Special_All[2].transform.position;
            Vector3 direction = dirVec.normalized;
            float dirVecMag = dirVec.magnitude;

            if (dirVecMag > (10f * Time.deltaTime))
            {
                direction *= 10f * Time.deltaTime;
            }
            else
            {
                direction *= dirVecMag;
                isMoving = false;
            }

            Special_All[2].transform.position += direction;

            yield return null;
        }

        StartCoroutine("HowMany_SpecialAll_PM");
    }

    /// <summary>
    /// Counts SpecialStaff[2]'s product-management skill into the third skill text.
    /// </summary>
    IEnumerator HowMany_SpecialAll_PM()
    {
        SetNumberAnimation((int)UIAnimationManager.Instance.SpecialStaff[2].Skill_ProductManagement);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        WaitForSeconds Delay = new WaitForSeconds(0.1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            if (!PlusAnimation)
            {
                yield return Final;
                Special_All_Skill[2].gameObject.SetActive(true);
                PlusAnimation = true;
            }

            if (PlusNumber < (int)UIAnimationManager.Instance.SpecialStaff[2].Skill_ProductManagement)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                Special_All_Skill[2].text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                Finished = true;
            }

            yield return Delay;
        }

        // Continues with the last panel, index 3.
        StartCoroutine("IAP_SpecialistMarketerMovingPanel");
    }

    /// <summary>
    /// Slides panel 3 using the manager's index-3 positions.
    /// </summary>
    IEnumerator IAP_SpecialistMarketerMovingPanel()
    {
        Special_All[3].transform.position = UIAnimationManager.Instance.Special_StartPos[3].transform.position;
        Special_All[3].SetActive(true);

        bool isMoving = true;

        while (isMoving)
        {
            Vector3 dirVec = UIAnimationManager.Instance.Special_TargetPos[3].transform.position - Special_All[3].transform.position;
            Vector3 direction = dirVec.normalized;
            float dirVecMag = dirVec.magnitude;

            if (dirVecMag > (10f * Time.deltaTime))
            {
                direction *= 10f * Time.deltaTime;
            }
            else
            {
                direction *= dirVecMag;
                isMoving = false;
            }

            Special_All[3].transform.position += direction;

            yield return null;
        }

        StartCoroutine("HowMany_SpecialAll_Marketer");
    }

    /// <summary>
    /// Last count of the chain: the marketing skill of SpecialStaff[3].
    /// </summary>
    IEnumerator HowMany_SpecialAll_Marketer()
    {
        SetNumberAnimation((int)UIAnimationManager.Instance.SpecialStaff[3].Skill_Marketing);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        WaitForSeconds Delay = new WaitForSeconds(0.1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            if (!PlusAnimation)
            {
                yield return Final;
                Special_All_Skill[3].gameObject.SetActive(true);
                PlusAnimation = true;
            }

            if (PlusNumber < (int)UIAnimationManager.Instance.SpecialStaff[3].Skill_Marketing)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                Special_All_Skill[3].text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                Finished = true;
            }

            yield return Delay;
        }

        // Empties the manager's shared list, so the manager must fill SpecialStaff again before
        // any later special sequence runs.
        UIAnimationManager.Instance.SpecialStaff.Clear();
        OK_Special_All.SetActive(true);
    }


    /// <summary>
    /// Two-panel chain for two developers: panel 0 and staff 0, then panel 1 and staff 1, both
    /// counting Skill_Dev.
    /// </summary>
    public void Set_SpecialDev()
    {
        StartCoroutine("IAP_SpecialistDev1_MovingPanel");
    }

    /// <summary>
    /// Same slide as the all-specialists opening, here leading into the first developer's count.
    /// </summary>
    IEnumerator IAP_SpecialistDev1_MovingPanel()
    {
        Special_All[0].transform.position = UIAnimationManager.Instance.Special_StartPos[0].transform.position;
        Special_All[0].SetActive(true);

        bool isMoving = true;

        while (isMoving)
        {
            Vector3 dirVec = UIAnimationManager.Instance.Special_TargetPos[0].transform.position - Special_All[0].transform.position;
            Vector3 direction = dirVec.normalized;
            float dirVecMag = dirVec.magnitude;

            if (dirVecMag > (10f * Time.deltaTime))
            {
                direction *= 10f * Time.deltaTime;
            }
            else
            {
                direction *= dirVecMag;
                isMoving = false;
            }

            Special_All[0].transform.position += direction;

            yield return null;
        }

        StartCoroutine("HowMany_Special_Dev1");

    }

    /// <summary>
    /// Counts Skill_Dev of the first staff member into skill text 0, with a 0.1 s step pace.
    /// </summary>
    IEnumerator HowMany_Special_Dev1()
    {
        SetNumberAnimation((int)UIAnimationManager.Instance.SpecialStaff[0].Skill_Dev);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        WaitForSeconds Delay = new WaitForSeconds(0.1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            if (!PlusAnimation)
            {
                yield return Final;
                Special_All_Skill[0].gameObject.SetActive(true);
                PlusAnimation = true;
            }

            if (PlusNumber < (int)UIAnimationManager.Instance.SpecialStaff[0].Skill_Dev)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                Special_All_Skill[0].text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                Finished = true;
            }

            yield return Delay;
        }

        // Moves on to the second developer's panel.
        StartCoroutine("IAP_SpecialistDev2_MovingPanel");
    }

    /// <summary>
    /// Slides panel 1 into place for the second developer.
    /// </summary>
    IEnumerator IAP_SpecialistDev2_MovingPanel()
    {
        Special_All[1].transform.position = UIAnimationManager.Instance.Special_StartPos[1].transform.position;
        Special_All[1].SetActive(true);

        bool isMoving = true;

        while (isMoving)
        {
            Vector3 dirVec = UIAnimationManager.Instance.Special_TargetPos[1].transform.position - Special_All[1].transform.position;
            Vector3 direction = dirVec.normalized;
            float dirVecMag = dirVec.magnitude;

            if (dirVecMag > (10f * Time.deltaTime))
            {
                direction *= 10f * Time.deltaTime;
            }
            else
            {
                direction *= dirVecMag;
                isMoving = false;
            }

            Special_All[1].transform.position += direction;

            yield return null;
        }

        StartCoroutine("HowMany_Special_Dev2");
    }

    /// <summary>
    /// Second developer: the same Skill_Dev field, read from SpecialStaff[1].
    /// </summary>
    IEnumerator HowMany_Special_Dev2()
    {
        SetNumberAnimation((int)UIAnimationManager.Instance.SpecialStaff[1].Skill_Dev);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        WaitForSeconds Delay = new WaitForSeconds(0.1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            if (!PlusAnimation)
            {
                yield return Final;
                Special_All_Skill[1].gameObject.SetActive(true);
                PlusAnimation = true;
            }

            if (PlusNumber < (int)UIAnimationManager.Instance.SpecialStaff[1].Skill_Dev)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                Special_All_Skill[1].text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                Finished = true;
            }

            yield return Delay;
        }

        // The pair sequence ends like the four-panel one: it clears SpecialStaff and then shows
        // the confirm object.
        UIAnimationManager.Instance.SpecialStaff.Clear();
        OK_Special_All.SetActive(true);
    }


    /// <summary>
    /// Two-panel chain counting Skill_Design for SpecialStaff[0] and SpecialStaff[1].
    /// </summary>
    public void Set_SpecialDes()
    {
        StartCoroutine("IAP_SpecialistDes1_MovingPanel");
    }

    /// <summary>
    /// Slides panel 0 in before the first designer's count.
    /// </summary>
    IEnumerator IAP_SpecialistDes1_MovingPanel()
    {
        Special_All[0].transform.position = UIAnimationManager.Instance.Special_StartPos[0].transform.position;
        Special_All[0].SetActive(true);

        bool isMoving = true;

        while (isMoving)
        {
            Vector3 dirVec = UIAnimationManager.Instance.Special_TargetPos[0].transform.position - Special_All[0].transform.position;
            Vector3 direction = dirVec.normalized;
            float dirVecMag = dirVec.magnitude;

            if (dirVecMag > (10f * Time.deltaTime))
            {
                direction *= 10f * Time.deltaTime;
            }
            else
            {
                direction *= dirVecMag;
                isMoving = false;
            }

            Special_All[0].transform.position += direction;

            yield return null;
        }

        StartCoroutine("HowMany_Special_Des1");

    }

    /// <summary>
    /// Counts the first designer's Skill_Design into skill text 0.
    /// </summary>
    IEnumerator HowMany_Special_Des1()
    {
        SetNumberAnimation((int)UIAnimationManager.Instance.SpecialStaff[0].Skill_Design);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        WaitForSeconds Delay = new WaitForSeconds(0.1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            if (!PlusAnimation)
            {
                yield return Final;
                Special_All_Skill[0].gameObject.SetActive(true);
                PlusAnimation = true;
            }

            if (PlusNumber < (int)UIAnimationManager.Instance.SpecialStaff[0].Skill_Design)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                Special_All_Skill[0].text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                Finished = true;
            }

            yield return Delay;
        }

        // Hands off to the second designer's panel.
        StartCoroutine("IAP_SpecialistDes2_MovingPanel");
    }

    /// <summary>
    /// Slides panel 1 in for the second designer.
    /// </summary>
    IEnumerator IAP_SpecialistDes2_MovingPanel()
    {
        Special_All[1].transform.position = UIAnimationManager.Instance.Special_StartPos[1].transform.position;
        Special_All[1].SetActive(true);

        bool isMoving = true;

        while (isMoving)
        {
            Vector3 dirVec = UIAnimationManager.Instance.Special_TargetPos[1].transform.position - Special_All[1].transform.position;
            Vector3 direction = dirVec.normalized;
            float dirVecMag = dirVec.magnitude;

            if (dirVecMag > (10f * Time.deltaTime))
            {
                direction *= 10f * Time.deltaTime;
            }
            else
            {
                direction *= dirVecMag;
                isMoving = false;
            }

            Special_All[1].transform.position += direction;

            yield return null;
        }

        StartCoroutine("HowMany_Special_Des2");
    }

    /// <summary>
    /// Counts the second designer's Skill_Design into skill text 1.
    /// </summary>
    IEnumerator HowMany_Special_Des2()
    {
        SetNumberAnimation((int)UIAnimationManager.Instance.SpecialStaff[1].Skill_Design);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        WaitForSeconds Delay = new WaitForSeconds(0.1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            if (!PlusAnimation)
            {
                yield return Final;
                Special_All_Skill[1].gameObject.SetActive(true);
                PlusAnimation = true;
            }

            if (PlusNumber < (int)UIAnimationManager.Instance.SpecialStaff[1].Skill_Design)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                Special_All_Skill[1].text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                Finished = true;
            }

            yield return Delay;
        }

        // Clears the staff list shared with the manager, then shows OK_Special_All.
        UIAnimationManager.Instance.SpecialStaff.Clear();
        OK_Special_All.SetActive(true);
    }


    /// <summary>
    /// Two-panel chain counting Skill_ProductManagement for the first two staff entries.
    /// </summary>
    public void Set_SpecialPm()
    {
        StartCoroutine("IAP_SpecialistPm1_MovingPanel");
    }

    /// <summary>
    /// Slides panel 0 in for the first product manager.
    /// </summary>
    IEnumerator IAP_SpecialistPm1_MovingPanel()
    {
        Special_All[0].transform.position = UIAnimationManager.Instance.Special_StartPos[0].transform.position;
        Special_All[0].SetActive(true);

        bool isMoving = true;

        while (isMoving)
        {
            Vector3 dirVec = UIAnimationManager.Instance.Special_TargetPos[0].transform.position - Special_All[0].transform.position;
            Vector3 direction = dirVec.normalized;
            float dirVecMag = dirVec.magnitude;

            if (dirVecMag > (10f * Time.deltaTime))
            {
                direction *= 10f * Time.deltaTime;
            }
            else
            {
                direction *= dirVecMag;
                isMoving = false;
            }

            Special_All[0].transform.position += direction;

            yield return null;
        }

        StartCoroutine("HowMany_Special_Pm1");
    }

    /// <summary>
    /// Counts SpecialStaff[0]'s product-management skill.
    /// </summary>
    IEnumerator HowMany_Special_Pm1()
    {
        SetNumberAnimation((int)UIAnimationManager.Instance.SpecialStaff[0].Skill_ProductManagement);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        WaitForSeconds Delay = new WaitForSeconds(0.1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            if (!PlusAnimation)
            {
                yield return Final;
                Special_All_Skill[0].gameObject.SetActive(true);
                PlusAnimation = true;
            }

            if (PlusNumber < (int)UIAnimationManager.Instance.SpecialStaff[0].Skill_ProductManagement)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                Special_All_Skill[0].text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                Finished = true;
            }

            yield return Delay;
        }

        // Hands off to panel 1.
        StartCoroutine("IAP_SpecialistPm2_MovingPanel");
    }

    /// <summary>
    /// Slides panel 1 in for the second product manager.
    /// </summary>
    IEnumerator IAP_SpecialistPm2_MovingPanel()
    {
        Special_All[1].transform.position = UIAnimationManager.Instance.Special_StartPos[1].transform.position;
        Special_All[1].SetActive(true);

        bool isMoving = true;

        while (isMoving)
        {
            Vector3 dirVec = UIAnimationManager.Instance.Special_TargetPos[1].transform.position - Special_All[1].transform.position;
            Vector3 direction = dirVec.normalized;
            float dirVecMag = dirVec.magnitude;

            if (dirVecMag > (10f * Time.deltaTime))
            {
                direction *= 10f * Time.deltaTime;
            }
            else
            {
                direction *= dirVecMag;
                isMoving = false;
            }

            Special_All[1].transform.position += direction;

            yield return null;
        }

        StartCoroutine("HowMany_Special_Pm2");
    }

    /// <summary>
    /// Counts SpecialStaff[1]'s product-management skill into skill text 1.
    /// </summary>
    IEnumerator HowMany_Special_Pm2()
    {
        SetNumberAnimation((int)UIAnimationManager.Instance.SpecialStaff[1].Skill_ProductManagement);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        WaitForSeconds Delay = new WaitForSeconds(0.1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            if (!PlusAnimation)
            {
                yield return Final;
                Special_All_Skill[1].gameObject.SetActive(true);
                PlusAnimation = true;
            }

            if (PlusNumber < (int)UIAnimationManager.Instance.SpecialStaff[1].Skill_ProductManagement)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                Special_All_Skill[1].text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                Finished = true;
            }

            yield return Delay;
        }

        // Ends the product-manager pair by emptying SpecialStaff and showing the confirm object.
        UIAnimationManager.Instance.SpecialStaff.Clear();
        OK_Special_All.SetActive(true);
    }


    /// <summary>
    /// Two-panel chain counting Skill_Marketing for the first two staff entries.
    /// </summary>
    public void Set_SpecialMarketer()
    {
        StartCoroutine("IAP_SpecialistMarketer1_MovingPanel");
    }

    /// <summary>
    /// Slides panel 0 in for the first marketer.
    /// </summary>
    IEnumerator IAP_SpecialistMarketer1_MovingPanel()
    {
        Special_All[0].transform.position = UIAnimationManager.Instance.Special_StartPos[0].transform.position;
        Special_All[0].SetActive(true);

        bool isMoving = true;

        while (isMoving)
        {
            Vector3 dirVec = UIAnimationManager.Instance.Special_TargetPos[0].transform.position - Special_All[0].transform.position;
            Vector3 direction = dirVec.normalized;
            float dirVecMag = dirVec.magnitude;

            if (dirVecMag > (10f * Time.deltaTime))
            {
                direction *= 10f * Time.deltaTime;
            }
            else
            {
                direction *= dirVecMag;
                isMoving = false;
            }

            Special_All[0].transform.position += direction;

            yield return null;
        }

        StartCoroutine("HowMany_Special_Marketer1");
    }

    /// <summary>
    /// Counts SpecialStaff[0]'s marketing skill into skill text 0.
    /// </summary>
    IEnumerator HowMany_Special_Marketer1()
    {
        SetNumberAnimation((int)UIAnimationManager.Instance.SpecialStaff[0].Skill_Marketing);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        WaitForSeconds Delay = new WaitForSeconds(0.1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            if (!PlusAnimation)
            {
                yield return Final;
                Special_All_Skill[0].gameObject.SetActive(true);
                PlusAnimation = true;
            }

            if (PlusNumber < (int)UIAnimationManager.Instance.SpecialStaff[0].Skill_Marketing)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                Special_All_Skill[0].text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                Finished = true;
            }

            yield return Delay;
        }

        // Hands off to the second marketer's panel.
        StartCoroutine("IAP_SpecialistMarketer2_MovingPanel");
    }

    /// <summary>
    /// Slides panel 1 in for the second marketer.
    /// </summary>
    IEnumerator IAP_SpecialistMarketer2_MovingPanel()
    {
        Special_All[1].transform.position = UIAnimationManager.Instance.Special_StartPos[1].transform.position;
        Special_All[1].SetActive(true);

        bool isMoving = true;

        while (isMoving)
        {
            Vector3 dirVec = UIAnimationManager.Instance.Special_TargetPos[1].transform.position - Special_All[1].transform.position;
            Vector3 direction = dirVec.normalized;
            float dirVecMag = dirVec.magnitude;

            if (dirVecMag > (10f * Time.deltaTime))
            {
                direction *= 10f * Time.deltaTime;
            }
            else
            {
                direction *= dirVecMag;
                isMoving = false;
            }

            Special_All[1].transform.position += direction;

            yield return null;
        }

        StartCoroutine("HowMany_Special_Marketer2");
    }

    /// <summary>
    /// Counts SpecialStaff[1]'s marketing skill into skill text 1.
    /// </summary>
    IEnumerator HowMany_Special_Marketer2()
    {
        SetNumberAnimation((int)UIAnimationManager.Instance.SpecialStaff[1].Skill_Marketing);

        int PlusDegit = 0;
        bool Finished = false;

        int PlusNumber = 0;
        bool PlusAnimation = false;

        WaitForSeconds Delay = new WaitForSeconds(0.1f);
        WaitForSeconds Final = new WaitForSeconds(0.5f);

        while (!Finished)
        {
            if (!PlusAnimation)
            {
                yield return Final;
                Special_All_Skill[1].gameObject.SetActive(true);
                PlusAnimation = true;
            }

            if (PlusNumber < (int)UIAnimationManager.Instance.SpecialStaff[1].Skill_Marketing)
            {
                if (PlusNumber < (TotalNumber[PlusDegit] * ((int)Mathf.Pow(10, PlusDegit))))
                {
                    PlusNumber += (int)Mathf.Pow(10, PlusDegit);
                }
                else
                {
                    PlusDegit++;
                }
                Special_All_Skill[1].text = string.Format("+ {0:#,##0}", PlusNumber);
            }
            else
            {
                Finished = true;
            }

            yield return Delay;
        }

        // Final step of the marketer pair: it empties the shared staff list, so a later special
        // sequence needs a refilled list, and then shows OK_Special_All.
        UIAnimationManager.Instance.SpecialStaff.Clear();
        OK_Special_All.SetActive(true);
    }
}
