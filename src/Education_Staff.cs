/*
 * Fills one staff card in the UI from its StaffInformation and points the card's four training
 * buttons at the same staff record. Staff must be assigned before Information_Staff is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class Education_Staff : MonoBehaviour
{
    public StaffInformation Staff;

    public Image StaffImage;
    public Text StaffName;
    public Text Salary;
    public Text Skill_Dev;
    public Text Skill_Design;
    public Text Skill_ProductManagement;
    public Text Skill_Marketing;

    public ButtonEvent Education_Dev;
    public ButtonEvent Education_Design;
    public ButtonEvent Education_ProductManagement;
    public ButtonEvent Education_Marketing;

    public void Information_Staff()
    {
        StaffName.text = Staff.StaffName;
        StaffImage.sprite = Staff.StaffImage;
        // The #,##0 pattern groups thousands and shows at least one digit, so 1234567 becomes
        // "1,234,567 fab" and 0 becomes "0 fab". The separator follows the current culture.
        Salary.text = string.Format("{0:#,##0} fab", Staff.Salary);
        Skill_Dev.text = string.Format("{0}"   , Staff.Skill_Dev);
        Skill_Design.text = string.Format("{0}"   , Staff.Skill_Design);
        Skill_ProductManagement.text = string.Format("{0}"   , Staff.Skill_ProductManagement);
        Skill_Marketing.text = string.Format("{0}"   , Staff.Skill_Marketing);

        Education_Dev.ProfileInformation = Staff;
        Education_Design.ProfileInformation = Staff;
        Education_ProductManagement.ProfileInformation = Staff;
        Education_Marketing.ProfileInformation = Staff;

    }
}
