/*
 * Shows one staff member in training: the portrait, a specialist badge, the icon of the skill
 * being trained, and a fill that shrinks as the training time runs down. Edu_CountDown sets the
 * images once and starts the countdown, which hides the row when the time reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIObjectStaffEducationBar : MonoBehaviour
{
    [Header("ObjectPool Information")]
    public string ObjectName;

    [Header("Staff Information")]
    public StaffInformation Staff;
    public Image StaffImage;
    public Image StaffSpecialistImage;
    public Image SkillImage;
    public Image DevImage;
    public Image DesignImage;
    public Image PMImage;
    public Image MarketingImage;

    public Image TimeLapsed;

    public void Edu_CountDown()
    {
        // WhichSkill values 1 to 4 copy the development, design, PM or marketing sprite; any other
        // value leaves SkillImage as it was.
        if (Staff.WhichSkill == 1)
        {
            SkillImage.sprite = DevImage.sprite;
        }
        if (Staff.WhichSkill == 2)
        {
            SkillImage.sprite = DesignImage.sprite;
        }
        if (Staff.WhichSkill == 3)
        {
            SkillImage.sprite = PMImage.sprite;
        }
        if (Staff.WhichSkill == 4)
        {
            SkillImage.sprite = MarketingImage.sprite;
        }

        StaffImage.sprite = Staff.StaffImage;
        if (Staff.isSpecialist)
        {
            StaffSpecialistImage.gameObject.SetActive(true);
        }
        else
        {
            StaffSpecialistImage.gameObject.SetActive(false);
        }

        StartCoroutine("EducationDown");
    }

    private IEnumerator EducationDown()
    {
        while (Staff.EducationTime > 0)
        {
            // The time is read every frame and scaled against 300, so 150 gives a half-full bar.
            TimeLapsed.fillAmount = Staff.EducationTime / 300f;
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
