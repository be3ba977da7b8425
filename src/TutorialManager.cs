/*
 * Runs a step-by-step tutorial by switching scene objects on and off according to TutorialNumber,
 * a float whose integer part is the step and whose fraction is a sub-step. While
 * DataManager.Instance.isNew is true, GuideImage_Open lays out the screen for the current step and
 * shows the one guide whose number equals TutorialNumber; otherwise it restores the normal screen.
 * GuideImage_Close handles closing a sub-step guide: it swaps which entry in GuideImage is active
 * and often resets TutorialNumber to the step's .1 value. At 3.4 and 8.4, GuideImage_Close instead
 * advances to the next step and calls GuideImage_Open again. Other scripts reach the component
 * through the static Instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    [Header("Basic UI")]
    public GameObject FinalGuide;
    public GameObject TutorialIntroduction;
    public GameObject Greeting;

    /// <summary>
    /// GuideImage_Open uses the integer part to pick the step, so 5.35 falls in step 5. The exact
    /// value picks the guide, and GuideImage_Close compares it against float literals, so a value
    /// matches only when it was stored from the same literal.
    /// </summary>
    [Header("Current Tutorial")]
    public float TutorialNumber;

    /// <summary>
    /// Set in Awake to the component that woke most recently.
    /// </summary>
    public static TutorialManager Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Applies the full layout for the current TutorialNumber, or for normal play, and then shows
    /// at most one guide. Because every step re-hides the earlier TutorialList entries, calling it
    /// again at any point resyncs the screen with TutorialNumber.
    /// </summary>
    public void GuideImage_Open()
    {
        // isNew alone decides between the tutorial layout and the normal screen.
        if (DataManager.Instance.isNew == true)
        {
            MenuManager.Instance.BottomPanel.SetActive(false);
            MenuManager.Instance.TutorialProgressBar.SetActive(true);

            // A value of exactly 1 keeps the greeting up; any other value swaps it for the
            // introduction.
            if (TutorialNumber != 1)
            {
                Greeting.SetActive(false);
                TutorialIntroduction.SetActive(true);
            }

            // Hides the normal-play objects and shows the tutorial-only ones before the step
            // blocks turn on their own objects.
            for (int i = 0; i < HideDuringTutorial.Count; i++)
            {
                HideDuringTutorial[i].SetActive(false);
            }
            for (int i = 0; i < HideAfterTutorial.Count; i++)
            {
                HideAfterTutorial[i].SetActive(true);
            }

            // Each block covers one whole step [k, k+1). It shows TutorialList[k-1] and
            // ProgressList[k-2] and hides every earlier TutorialList entry, leaving earlier
            // ProgressList entries as they were. For example, 3.2 shows TutorialList[2] and
            // ProgressList[1] and hides [0] and [1]. Values below 2 match no block, so no step
            // panel is switched for them.
            if (TutorialNumber < 3 && TutorialNumber >= 2)
            {
                for (int i = 0; i < Tutorial2HideInspector.Count; i++)
                {
                    Tutorial2HideInspector[i].SetActive(true);
                }

                TutorialList[1].SetActive(true);
                ProgressList[0].SetActive(true);

                TutorialList[0].SetActive(false);
            }
            if (TutorialNumber < 4 && TutorialNumber >= 3)
            {
                for (int i = 0; i < Tutorial2HideInspector.Count; i++)
                {
                    Tutorial2HideInspector[i].SetActive(true);
                }

                TutorialList[2].SetActive(true);
                ProgressList[1].SetActive(true);

                TutorialList[0].SetActive(false);
                TutorialList[1].SetActive(false);
            }
            // Step 4 turns on no extra HideInspector list.
            if (TutorialNumber < 5 && TutorialNumber >= 4)
            {
                TutorialList[3].SetActive(true);
                ProgressList[2].SetActive(true);

                TutorialList[0].SetActive(false);
                TutorialList[1].SetActive(false);
                TutorialList[2].SetActive(false);
            }
            if (TutorialNumber < 6 && TutorialNumber >= 5)
            {
                for (int i = 0; i < Tutorial5HideInspector.Count; i++)
                {
                    Tutorial5HideInspector[i].SetActive(true);
                }

                TutorialList[4].SetActive(true);
                ProgressList[3].SetActive(true);

                TutorialList[0].SetActive(false);
                TutorialList[1].SetActive(false);
                TutorialList[2].SetActive(false);
                TutorialList[3].SetActive(false);
            }
            if (TutorialNumber < 7 && TutorialNumber >= 6)
            {
                for (int i = 0; i < Tutorial6HideInspector.Count; i++)
                {
                    Tutorial6HideInspector[i].SetActive(true);
                }

                TutorialList[5].SetActive(true);
                ProgressList[4].SetActive(true);

                TutorialList[0].SetActive(false);
                TutorialList[1].SetActive(false);
                TutorialList[2].SetActive(false);
                TutorialList[3].SetActive(false);
                TutorialList[4].SetActive(false);
            }
            if (TutorialNumber < 8 && TutorialNumber >= 7)
            {
                for (int i = 0; i < Tutorial7HideInspector.Count; i++)
                {
                    Tutorial7HideInspector[i].SetActive(true);
                }

                TutorialList[6].SetActive(true);
                ProgressList[5].SetActive(true);

                TutorialList[0].SetActive(false);
                TutorialList[1].SetActive(false);
                TutorialList[2].SetActive(false);
                TutorialList[3].SetActive(false);
                TutorialList[4].SetActive(false);
                TutorialList[5].SetActive(false);
            }
            if (TutorialNumber < 9 && TutorialNumber >= 8)
            {
                for (int i = 0; i < Tutorial8HideInspector.Count; i++)
                {
                    Tutorial8HideInspector[i].SetActive(true);
                }

                TutorialList[7].SetActive(true);
                ProgressList[6].SetActive(true);

                TutorialList[0].SetActive(false);
                TutorialList[1].SetActive(false);
                TutorialList[2].SetActive(false);
                TutorialList[3].SetActive(false);
                TutorialList[4].SetActive(false);
                TutorialList[5].SetActive(false);
                TutorialList[6].SetActive(false);
            }
            if (TutorialNumber < 10 && TutorialNumber >= 9)
            {
                for (int i = 0; i < Tutorial8HideInspector.Count; i++)
                {
                    Tutorial8HideInspector[i].SetActive(true);
                }

                TutorialList[8].SetActive(true);
                ProgressList[7].SetActive(true);

                TutorialList[0].SetActive(false);
                TutorialList[1].SetActive(false);
                TutorialList[2].SetActive(false);
                TutorialList[3].SetActive(false);
                TutorialList[4].SetActive(false);
                TutorialList[5].SetActive(false);
                TutorialList[6].SetActive(false);
                TutorialList[7].SetActive(false);
            }
            if (TutorialNumber < 11 && TutorialNumber >= 10)
            {
                for (int i = 0; i < Tutorial10HideInspector.Count; i++)
                {
                    Tutorial10HideInspector[i].SetActive(true);
                }

                TutorialList[9].SetActive(true);
                ProgressList[8].SetActive(true);

                TutorialList[0].SetActive(false);
                TutorialList[1].SetActive(false);
                TutorialList[2].SetActive(false);
                TutorialList[3].SetActive(false);
                TutorialList[4].SetActive(false);
                TutorialList[5].SetActive(false);
                TutorialList[6].SetActive(false);
                TutorialList[7].SetActive(false);
                TutorialList[8].SetActive(false);
            }

            // Above 11, the normal-play objects come back, while the tutorial-only objects shown
            // earlier stay on.
            if (TutorialNumber > 11)
            {
                for (int i = 0; i < HideDuringTutorial.Count; i++)
                {
                    HideDuringTutorial[i].SetActive(true);
                }
            }

            // Walks GuideImage in order: guides numbered below TutorialNumber are hidden, and the
            // first guide with an equal number is shown before the method returns. Later entries
            // are left untouched, so lower-numbered guides must come before the matching one to be
            // hidden. If no number matches exactly, no guide is shown.
            for (int i = 0; i < GuideImage.Count; i++)
            {
                if (GuideImage[i].CurrentTutorialGuideNumber < TutorialNumber)
                {
                    GuideImage[i].InActive();
                }
                else if (GuideImage[i].CurrentTutorialGuideNumber == TutorialNumber)
                {
                    GuideImage[i].Active();
                    return;
                }
            }
        }
        else
        {
            // Outside the tutorial, the normal objects are shown and the tutorial-only ones
            // hidden, whatever TutorialNumber holds.
            for (int i = 0; i < HideDuringTutorial.Count; i++)
            {
                HideDuringTutorial[i].SetActive(true);
            }
            for (int i = 0; i < HideAfterTutorial.Count; i++)
            {
                HideAfterTutorial[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// TutorialList[k-1] is the panel for step k, and ProgressList[k-2] is its progress marker from
    /// step 2 on. The HideInspector lists hold extra objects that GuideImage_Open switches on when
    /// it applies the matching step.
    /// </summary>
    public List<GameObject> TutorialList = new List<GameObject>();
    public List<GameObject> Tutorial1HideInspector = new List<GameObject>();
    public List<GameObject> Tutorial2HideInspector = new List<GameObject>();
    public List<GameObject> Tutorial5HideInspector = new List<GameObject>();
    public List<GameObject> Tutorial6HideInspector = new List<GameObject>();
    public List<GameObject> Tutorial7HideInspector = new List<GameObject>();
    public List<GameObject> Tutorial8HideInspector = new List<GameObject>();
    public List<GameObject> Tutorial10HideInspector = new List<GameObject>();
    public List<GameObject> ProgressList = new List<GameObject>();
    /// <summary>
    /// Guide overlays whose CurrentTutorialGuideNumber decides when GuideImage_Open hides or shows
    /// them. GuideImage_Close addresses them by fixed index, so reordering the list changes which
    /// guides each sub-step toggles.
    /// </summary>
    public List<TutorialGuideInformation> GuideImage = new List<TutorialGuideInformation>();
    /// <summary>
    /// Normal-play objects, hidden while isNew is true and shown otherwise or past step 11.
    /// </summary>
    public List<GameObject> HideDuringTutorial = new List<GameObject>();
    /// <summary>
    /// Shown while isNew is true and hidden otherwise.
    /// </summary>
    public List<GameObject> HideAfterTutorial = new List<GameObject>();

    /// <summary>
    /// Called when a guide is closed. The checks are separate ifs, but every value a branch assigns
    /// is one that no later branch tests, so at most one branch acts per call. A TutorialNumber
    /// that matches none, such as 4.1, does nothing.
    /// </summary>
    public void GuideImage_Close()
    {
        // Sub-steps of steps 1 to 3 re-show the hub guide GuideImage[0], hide the guide just
        // closed and leave TutorialNumber as it is.
        if (TutorialNumber == 1.2f)
        {
            GuideImage[0].Active();
            GuideImage[1].InActive();
        }
        if (TutorialNumber == 1.3f)
        {
            GuideImage[0].Active();
            GuideImage[2].InActive();
        }

        if (TutorialNumber == 2.1f)
        {
            GuideImage[0].Active();
            GuideImage[3].InActive();
        }
        if (TutorialNumber == 2.2f)
        {
            GuideImage[0].Active();
            GuideImage[4].InActive();
        }

        if (TutorialNumber == 3.1f)
        {
            GuideImage[0].Active();
            GuideImage[5].InActive();
        }
        if (TutorialNumber == 3.2f)
        {
            GuideImage[0].Active();
            GuideImage[6].InActive();
        }
        if (TutorialNumber == 3.3f)
        {
            GuideImage[0].Active();
            GuideImage[7].InActive();
        }
        // The last sub-step of step 3 advances to 4.1 and lays out step 4 through GuideImage_Open,
        // which also shows a guide numbered 4.1 if one exists.
        if (TutorialNumber == 3.4f)
        {
            TutorialNumber = 4.1f;
            GuideImage_Open();
        }

        // In step 4 the hub is GuideImage[9] rather than [0].
        if (TutorialNumber == 4.2f)
        {
            GuideImage[9].Active();
            GuideImage[10].InActive();
        }

        if (TutorialNumber == 5.2f)
        {
            GuideImage[0].Active();
            GuideImage[12].InActive();
        }
        // Re-shows the hub and resets to 5.1, a value that no branch here tests.
        if (TutorialNumber == 5.3f)
        {
            TutorialNumber = 5.1f;
            GuideImage[0].Active();
            GuideImage[13].InActive();
        }
        // 5.35 is nested: it returns to guide 13 instead of the hub and keeps TutorialNumber
        // unchanged.
        if (TutorialNumber == 5.35f)
        {
            GuideImage[13].Active();
            GuideImage[14].InActive();
        }
        if (TutorialNumber == 5.4f)
        {
            TutorialNumber = 5.1f;
            GuideImage[0].Active();
            GuideImage[14].InActive();
        }

        // Step 6 uses GuideImage[16] as its hub and resets to 6.1 after closing any of its four
        // sub-guides.
        if (TutorialNumber == 6.2f)
        {
            TutorialNumber = 6.1f;
            GuideImage[16].Active();
            GuideImage[17].InActive();
        }
        if (TutorialNumber == 6.3f)
        {
            TutorialNumber = 6.1f;
            GuideImage[16].Active();
            GuideImage[18].InActive();
        }
        if (TutorialNumber == 6.4f)
        {
            TutorialNumber = 6.1f;
            GuideImage[16].Active();
            GuideImage[19].InActive();
        }
        if (TutorialNumber == 6.5f)
        {
            TutorialNumber = 6.1f;
            GuideImage[16].Active();
            GuideImage[20].InActive();
        }

        // Steps 7 and 8 follow the same pattern, with hubs GuideImage[21] and GuideImage[23].
        if (TutorialNumber == 7.2f)
        {
            TutorialNumber = 7.1f;
            GuideImage[21].Active();
            GuideImage[22].InActive();
        }

        if (TutorialNumber == 8.2f)
        {
            TutorialNumber = 8.1f;
            GuideImage[23].Active();
            GuideImage[24].InActive();
        }
        if (TutorialNumber == 8.3f)
        {
            TutorialNumber = 8.1f;
            GuideImage[23].Active();
            GuideImage[25].InActive();
        }
        // Ends step 8: moves to 9.1, sets two AdManager values before step 9 is laid out, then
        // calls GuideImage_Open.
        if (TutorialNumber == 8.4f)
        {
            TutorialNumber = 9.1f;
            AdManager.Instance.FreeReviewAdTime = 0.1f;
            AdManager.Instance.FreeReview.FreeReview_TimeLapsed = 30f;
            GuideImage_Open();
        }

        // Step 10 follows the step 6 pattern, with GuideImage[29] as the hub and 10.1 as the reset
        // value.
        if (TutorialNumber == 10.2f)
        {
            TutorialNumber = 10.1f;
            GuideImage[29].Active();
            GuideImage[30].InActive();
        }
        if (TutorialNumber == 10.3f)
        {
            TutorialNumber = 10.1f;
            GuideImage[29].Active();
            GuideImage[31].InActive();
        }
        if (TutorialNumber == 10.4f)
        {
            TutorialNumber = 10.1f;
            GuideImage[29].Active();
            GuideImage[32].InActive();
        }
    }
}
