using System.Collections;
using UnityEngine;

/// <summary>
/// One staff member: a candidate, a hire, a bought specialist or the player as CEO. Skills run from
/// 0 to 100. A member is a pooled "Staff" object and must be active for its coroutines to run.
/// </summary>
public class StaffInformation : MonoBehaviour
{
    [Header("Basic Information")]
    public string StaffName;
    public Sprite StaffImage;
    public bool isSpecialist;
    public CompanyInformation MyCompany;

    /// <summary>
    /// The daily salary. Event_StaffCost pays it out of the company's cash a second at a time.
    /// </summary>
    public float Salary;

    [Header("Skill Information")]
    public float Skill_Dev;
    public float Skill_Design;
    public float Skill_ProductManagement;
    public float Skill_Marketing;

    [Header("Work Information")]
    public bool isWorking;
    public float WorkingTime;

    [Header("Education Information")]
    public bool isEducation;
    public float EducationTime;
    public int WhichSkill;

    [Header("Skill Package Information")]
    public bool isSkillDev;
    public bool isSkillDes;
    public bool isSkillPm;
    public bool isSkillMarket;

    // A training course lasts 300 seconds, the full length UIObjectStaffEducationBar draws its
    // bar against, and raises the chosen skill by 10.
    float EducationTime_Reset = 300f;
    float EducationPoint = 10f;

    // A bought skill package raises its skill by 10 for each member, once.
    float SkillPackagePoint = 10f;

    // Salary per day for each skill point, so a member with skills 20, 30, 10 and 40 costs 1,000
    // a day.
    float SalaryPerSkill = 10f;

    /// <summary>
    /// Rolls a candidate: a name from the owner-name row of the name table, a picture from the
    /// profile pictures, each skill from 1 to 50, and the salary that follows the skills.
    /// </summary>
    public void RandomStaffSetting()
    {
        // The index starts at 1, because cell 0 of a name row is its heading.
        StaffName = string.Format("{0}", TranslateManager.Instance.NameWords[2][Random.Range(1, TranslateManager.Instance.NameWords[2].Length)]);
        StaffImage = UIAnimationManager.Instance.PlayerImage[Random.Range(0, UIAnimationManager.Instance.PlayerImage.Count)];
        isSpecialist = false;

        // Integer Range excludes the upper bound, so each skill is 1 to 50.
        Skill_Dev = Random.Range(1, 51);
        Skill_Design = Random.Range(1, 51);
        Skill_ProductManagement = Random.Range(1, 51);
        Skill_Marketing = Random.Range(1, 51);

        SalarySetting();
    }

    /// <summary>
    /// Makes this member the CEO: the player's name, and the picture and skills of the chosen
    /// profile preset. The CEO draws no salary. Skill packages already bought are applied again on
    /// top of the new skills.
    /// </summary>
    public void PlayerSetting(StaffInformation Profile)
    {
        StaffName = GroupManager.Instance.Player.PlayerName;
        StaffImage = Profile.StaffImage;

        Skill_Dev = Profile.Skill_Dev;
        Skill_Design = Profile.Skill_Design;
        Skill_ProductManagement = Profile.Skill_ProductManagement;
        Skill_Marketing = Profile.Skill_Marketing;

        Salary = 0;

        isSkillDev = false;
        isSkillDes = false;
        isSkillPm = false;
        isSkillMarket = false;
        CheckSkillPackage(0);
    }

    /// <summary>
    /// Rolls a bought specialist: 0 dev, 1 design, 2 PM, 3 marketing. The chosen skill is 80 to
    /// 100 and the others 1 to 50; specialists cannot be fired and stay through a restart.
    /// </summary>
    public void SpecialistStaffSetting(int WhichSpecialist)
    {
        RandomStaffSetting();
        isSpecialist = true;

        if (WhichSpecialist == 0)
        {
            Skill_Dev = Random.Range(80, 101);
        }
        if (WhichSpecialist == 1)
        {
            Skill_Design = Random.Range(80, 101);
        }
        if (WhichSpecialist == 2)
        {
            Skill_ProductManagement = Random.Range(80, 101);
        }
        if (WhichSpecialist == 3)
        {
            Skill_Marketing = Random.Range(80, 101);
        }

        SalarySetting();
    }

    void SalarySetting()
    {
        Salary = (Skill_Dev + Skill_Design + Skill_ProductManagement + Skill_Marketing) * SalaryPerSkill;
    }

    /// <summary>
    /// Starts paying the salary to the player's company, which the member has just joined. Stopping
    /// by name first keeps a second call from paying twice.
    /// </summary>
    public void Event_StaffCost()
    {
        MyCompany = GroupManager.Instance.Player.MyCompany;
        StopCoroutine("StaffCost");
        StartCoroutine("StaffCost");
    }

    /// <summary>
    /// The salary is a daily figure spread over 86400 one-second ticks, as the building's
    /// maintenance is; 864 a day costs 0.01 each tick. The cost is kept as a negative amount, like
    /// the other expense fields.
    /// </summary>
    IEnumerator StaffCost()
    {
        WaitForSeconds Delay = new WaitForSeconds(1);

        while (true)
        {
            MyCompany.CompanyStaffCost -= Salary / 86400;
            MyCompany.CompanyCash -= Salary / 86400;

            yield return Delay;
        }
    }

    /// <summary>
    /// 0 applies every skill package bought so far, 1 to 4 the dev, design, PM or marketing package
    /// just bought. Each package raises its skill once for each member, capped at 100.
    /// </summary>
    public void CheckSkillPackage(int WhichPackage)
    {
        if ((WhichPackage == 0 && IAPManager.Instance.Skilldev) || WhichPackage == 1)
        {
            if (!isSkillDev)
            {
                isSkillDev = true;
                Skill_Dev = Mathf.Min(Skill_Dev + SkillPackagePoint, 100);
            }
        }
        if ((WhichPackage == 0 && IAPManager.Instance.Skilldes) || WhichPackage == 2)
        {
            if (!isSkillDes)
            {
                isSkillDes = true;
                Skill_Design = Mathf.Min(Skill_Design + SkillPackagePoint, 100);
            }
        }
        if ((WhichPackage == 0 && IAPManager.Instance.Skillpm) || WhichPackage == 3)
        {
            if (!isSkillPm)
            {
                isSkillPm = true;
                Skill_ProductManagement = Mathf.Min(Skill_ProductManagement + SkillPackagePoint, 100);
            }
        }
        if ((WhichPackage == 0 && IAPManager.Instance.Skillmarket) || WhichPackage == 4)
        {
            if (!isSkillMarket)
            {
                isSkillMarket = true;
                Skill_Marketing = Mathf.Min(Skill_Marketing + SkillPackagePoint, 100);
            }
        }
    }

    /// <summary>
    /// Starts a 300 second training of the skill in WhichSkill (1 dev, 2 design, 3 PM, 4
    /// marketing). The caller adds the member to GroupManager's OnEducating first.
    /// </summary>
    public void EducationStart()
    {
        isEducation = true;
        EducationTime = EducationTime_Reset;
        StopCoroutine("Education");
        StartCoroutine("Education");
    }

    /// <summary>
    /// Counts down every frame, so setting EducationTime to 0.01 finishes the training on the next
    /// frame. The skill rises by 10 up to 100, goal 5 advances, and the member leaves the training
    /// list; the list's row hides itself once the time is up.
    /// </summary>
    IEnumerator Education()
    {
        while (EducationTime > 0)
        {
            EducationTime -= Time.deltaTime;
            yield return null;
        }
        EducationTime = 0;

        if (WhichSkill == 1)
        {
            Skill_Dev = Mathf.Min(Skill_Dev + EducationPoint, 100);
        }
        if (WhichSkill == 2)
        {
            Skill_Design = Mathf.Min(Skill_Design + EducationPoint, 100);
        }
        if (WhichSkill == 3)
        {
            Skill_ProductManagement = Mathf.Min(Skill_ProductManagement + EducationPoint, 100);
        }
        if (WhichSkill == 4)
        {
            Skill_Marketing = Mathf.Min(Skill_Marketing + EducationPoint, 100);
        }

        isEducation = false;

        // Only the player trains staff, so the count goes to the player's company.
        GroupManager.Instance.Player.MyCompany.CompanyTotalEducation++;
        AcheivementManager.Instance.CurrentGoalStatus(5);

        GroupManager.Instance.OnEducating.Remove(this);
        GroupManager.Instance.CheckList();
    }

    /// <summary>
    /// Started by name by GameInformation.DevelopementStart. The game copies its remaining time into
    /// WorkingTime each second, so the member is busy until that reaches 0.
    /// </summary>
    IEnumerator WorkingCheck()
    {
        isWorking = true;

        while (WorkingTime > 0)
        {
            yield return null;
        }

        WorkingTime = 0;
        isWorking = false;
    }

    /// <summary>
    /// Stops the salary, training and work, clears the member and returns it to the "Staff" pool.
    /// The caller removes it from the company's staff list.
    /// </summary>
    public void StopAll()
    {
        StopAllCoroutines();

        if (GroupManager.Instance.OnEducating.Contains(this))
        {
            GroupManager.Instance.OnEducating.Remove(this);
            GroupManager.Instance.CheckList();
        }

        StaffName = null;
        StaffImage = null;
        isSpecialist = false;
        MyCompany = null;
        Salary = 0;
        Skill_Dev = 0;
        Skill_Design = 0;
        Skill_ProductManagement = 0;
        Skill_Marketing = 0;
        isWorking = false;
        WorkingTime = 0;
        isEducation = false;
        EducationTime = 0;
        WhichSkill = 0;
        isSkillDev = false;
        isSkillDes = false;
        isSkillPm = false;
        isSkillMarket = false;

        ObjectPool.Instance.PushToPool("Staff", this.gameObject, null);
    }
}
