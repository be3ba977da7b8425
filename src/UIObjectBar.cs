/*
 * Fills one staff row from its StaffInformation and decides which buttons and effects the row
 * shows. The specialist badge hides the Fire button on staff-list rows. On rows whose ObjectName
 * is StaffUI, a working or studying member loses both Education and Fire. Except on recruit rows,
 * each of the four skill flags in IAPManager either starts a coroutine that shows and spins that
 * skill's effect, or hides the effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIObjectBar : MonoBehaviour
{
    [Header("ObjectPool Information")]
    public string ObjectName;

    [Header("Staff Information")]
    public bool isStaffList;
    public bool isRecruit;

    public bool isStaff;
    public StaffInformation Staff;
    public Text StaffName;
    public Image StaffImage;
    public Image StaffSpecialistImage;
    public Text Salary;
    public Text Skill_Dev;
    public Text Skill_Design;
    public Text Skill_ProductManagement;
    public Text Skill_Marketing;

    public bool isWorking;
    public bool isEducation;
    public GameObject EducationButton;
    public GameObject Effect_Dev;
    public GameObject Effect_Des;
    public GameObject Effect_PM;
    public GameObject Effect_Marketer;
    public GameObject Fire;

    public void Information_Staff()
    {
        // Call only after Staff is set, since every line below reads from it.
        StaffName.text = Staff.StaffName;
        StaffImage.sprite = Staff.StaffImage;
        if (Staff.isSpecialist)
        {
            StaffSpecialistImage.gameObject.SetActive(true);
            if (isStaffList)
            {
                Fire.SetActive(false);
            }
        }
        else
        {
            StaffSpecialistImage.gameObject.SetActive(false);
            if (isStaffList)
            {
                Fire.SetActive(true);
            }
        }
        // #,##0 adds group separators and drops decimals, e.g. 12500 shows as Salary : 12,500 /
        // day where the culture groups with commas.
        Salary.text = string.Format("Salary : {0:#,##0} / day", Staff.Salary);
        Skill_Dev.text = string.Format("{0}", Staff.Skill_Dev);
        Skill_Design.text = string.Format("{0}", Staff.Skill_Design);
        Skill_ProductManagement.text = string.Format("{0}", Staff.Skill_ProductManagement);
        Skill_Marketing.text = string.Format("{0}", Staff.Skill_Marketing);
        
        // Copies of the staff flags, read by the button rule below.
        isWorking = Staff.isWorking;
        isEducation = Staff.isEducation;

        // On the staff screen a working or studying member has both Education and Fire hidden; a
        // free specialist still keeps Fire hidden.
        if (ObjectName == "StaffUI")
        {
            if (isWorking || isEducation)
            {
                EducationButton.SetActive(false);
                Fire.SetActive(false);
            }
            else
            {
                EducationButton.SetActive(true);
                Fire.SetActive(!Staff.isSpecialist);
            }
        }

        // Recruit rows skip the skill effects entirely.
        if (!isRecruit)
        {
            if (IAPManager.Instance.Skilldev)
            {
                // Restarted by name, so a refreshed row keeps one rotation.
                StopCoroutine("DevEffect");
                StartCoroutine("DevEffect");
            }
            else
            {
                Effect_Dev.SetActive(false);
            }

            if (IAPManager.Instance.Skilldes)
            {
                StopCoroutine("DesEffect");
                StartCoroutine("DesEffect");
            }
            else
            {
                Effect_Des.SetActive(false);
            }

            if (IAPManager.Instance.Skillpm)
            {
                StopCoroutine("PMEffect");
                StartCoroutine("PMEffect");
            }
            else
            {
                Effect_PM.SetActive(false);
            }

            if (IAPManager.Instance.Skillmarket)
            {
                StopCoroutine("MarketerEffect");
                StartCoroutine("MarketerEffect");
            }
            else
            {
                Effect_Marketer.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the effect and turns it 5 degrees about z every frame, about 300 degrees a second at
    /// 60 frames; the loop ends once the row is deactivated.
    /// </summary>
    private IEnumerator DevEffect()
    {
        Effect_Dev.SetActive(true);
        while (gameObject.activeSelf)
        {
            Effect_Dev.transform.Rotate(Vector3.forward, 5);
            yield return null;
        }
    }

    /// <summary>
    /// The design, product-management and marketing effects below spin in the same way.
    /// </summary>
    private IEnumerator DesEffect()
    {
        Effect_Des.SetActive(true);
        while (gameObject.activeSelf)
        {
            Effect_Des.transform.Rotate(Vector3.forward, 5);
            yield return null;
        }
    }

    private IEnumerator PMEffect()
    {
        Effect_PM.SetActive(true);
        while (gameObject.activeSelf)
        {
            Effect_PM.transform.Rotate(Vector3.forward, 5);
            yield return null;
        }
    }

    private IEnumerator MarketerEffect()
    {
        Effect_Marketer.SetActive(true);
        while (gameObject.activeSelf)
        {
            Effect_Marketer.transform.Rotate(Vector3.forward, 5);
            yield return null;
        }
    }
}
