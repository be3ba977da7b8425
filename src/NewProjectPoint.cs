/*
 * Estimates a planned game from its assigned staff and genre, and writes the results into the
 * GameInformation in Project and into the UI texts. For each role (dev, product management,
 * design, marketing), it sums up to two members' matching skill, scales the sum by 0.125 and adds
 * it to the total points. It then runs that role's estimate: review stars and retention, ARPU
 * revenue, design cost per install, or marketing cost. The genre, read from the GameGenre text,
 * picks the build time and the ARPU and design-cost ceilings from three parallel lists. ResetAll
 * clears the form back to its placeholders.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewProjectPoint : MonoBehaviour
{
    [Header("Basic Information")]
    public GameInformation Project;
    public Text TotalPoint;
    public GameObject HalfRating;
    public List<GameObject> Rating = new List<GameObject>();
    public Text Revenue;
    public Text Cost_Design;
    public Text Cost_Marketing;
    public Text GameName;
    public Text GameGenre;
    public Text DevelopingTime;

    [Header("Estimated Information")]
    public float Estimated_TotalPoints;
    /// <summary>
    /// The Skill_ fields hold each role's summed skill times 0.125, e.g. two developers of 20 and
    /// 20 give 5, and they feed the estimates below.
    /// </summary>
    public float Skill_Dev;
    public float Skill_Design;
    public float Skill_ProductManagement;
    public float Skill_Marketing;

    /// <summary>
    /// Parallel per-genre tables, indexed 0 to 17 in the order of the genre checks in
    /// Estimated_DevelopingTime, so each needs at least 18 entries.
    /// </summary>
    public List<float> Genre_DevelopingTime = new List<float>();
    public List<float> Genre_Maxarpu = new List<float>();
    public List<float> Genre_Max_cpi_Design = new List<float>();
    /// <summary>
    /// Ceilings copied from the chosen genre's entries; the revenue and design-cost estimates scale
    /// them by skill.
    /// </summary>
    public float Maxarpu;
    public float Max_cpi_Design;

    //입력하면 출력
    public void EstimatedGamePoint()
    {
        // Order matters: this fills Maxarpu and Max_cpi_Design from the genre, which the revenue
        // and cost estimates read next. Skill_Dev there still holds the previous run's value, so
        // the build time is worked out again once this team's skills are summed.
        Estimated_DevelopingTime();
        Estimated_TotalPoint();
        Estimated_DevelopingTime();
        // Estimated_DevelopingTime above matched on GameGenre.text before this line, so that text
        // must already hold the chosen genre.
        GameName.text = Project.GameName;
        GameGenre.text = Project.GameGenre;
    }

    /// <summary>
    /// Sets all four role skills and the total back to zero first, so repeated runs don't pile up
    /// on the last result.
    /// </summary>
    public void Estimated_TotalPoint()
    {
        Estimated_TotalPoints = 0;
        Skill_Dev = 0;
        Skill_Design = 0;
        Skill_ProductManagement = 0;
        Skill_Marketing = 0;

        // Either member alone counts; when both are set their skills add together.
        if (Project.Dev1 != null || Project.Dev2 != null)
        {
            if (Project.Dev1 != null)
            {
                Skill_Dev += Project.Dev1.Skill_Dev;
            }

            if (Project.Dev2 != null)
            {
                Skill_Dev += Project.Dev2.Skill_Dev;
            }

            // Each role scales the pair's summed skill by 0.125, e.g. 16 + 24 = 40 gives 5.
            Skill_Dev *= 0.125f;
            Estimated_TotalPoints += Skill_Dev;
            Estimated_Review();
        }
        else
        {
            // A role with nobody assigned still runs its estimate, so its Project fields and text
            // show the zero-skill result.
            Skill_Dev = 0;
            Estimated_TotalPoints += Skill_Dev;
            Estimated_Review();
        }

        if (Project.PM1 != null || Project.PM2 != null)
        {
            if (Project.PM1 != null)
            {
                Skill_ProductManagement += Project.PM1.Skill_ProductManagement;
            }

            if (Project.PM2 != null)
            {
                Skill_ProductManagement += Project.PM2.Skill_ProductManagement;
            }

            Skill_ProductManagement *= 0.125f;
            Estimated_TotalPoints += Skill_ProductManagement;
            Estimated_Revenue();
        }
        else
        {
            Skill_ProductManagement = 0;
            Estimated_TotalPoints += Skill_ProductManagement;
            Estimated_Revenue();
        }

        if (Project.Designer1 != null || Project.Designer2 != null)
        {
            if (Project.Designer1 != null)
            {
                Skill_Design += Project.Designer1.Skill_Design;
            }

            if (Project.Designer2 != null)
            {
                Skill_Design += Project.Designer2.Skill_Design;
            }

            Skill_Design *= 0.125f;
            Estimated_TotalPoints += Skill_Design;
            // Runs before the marketing block because Estimated_Cost_Marketing reads the
            // Project.CPI_Design that this writes.
            Estimated_Cost_Design();
        }
        else
        {
            Skill_Design = 0;
            Estimated_TotalPoints += Skill_Design;
            Estimated_Cost_Design();
        }

        if (Project.Marketer1 != null || Project.Marketer2 != null)
        {
            if (Project.Marketer1 != null)
            {
                Skill_Marketing += Project.Marketer1.Skill_Marketing;
            }

            if (Project.Marketer2 != null)
            {
                Skill_Marketing += Project.Marketer2.Skill_Marketing;
            }

            Skill_Marketing *= 0.125f;
            Estimated_TotalPoints += Skill_Marketing;
            Estimated_Cost_Marketing();
        }
        else
        {
            Skill_Marketing = 0;
            Estimated_TotalPoints += Skill_Marketing;
            Estimated_Cost_Marketing();
        }

    }

    /// <summary>
    /// Turns dev skill into a star rating (Skill_Dev / 5) and retention (rating / 8): a Skill_Dev
    /// of 12.5 gives 2.5 stars and 0.3125 retention.
    /// </summary>
    public void Estimated_Review()
    {
        float Review = Skill_Dev / 5;

        if (Skill_Dev == 0)
        {
            Project.Review = 0;
        }

        int FullStars = (int)Review;
        Project.Review = Review;
        Project.Retention = Project.Review / 8;

        HalfRating.SetActive(false);
        for (int i = 0; i < Rating.Count; i++)
        {
            Rating[i].SetActive(false);
        }

        // Needs at least FullStars entries in Rating, or indexing throws.
        for (int i = 0; i < FullStars; i++)
        {
            Rating[i].SetActive(true);
            // After the full stars, Review keeps only the fractional part, which decides the half star.
            Review = Review - 1;
        }

        // Only a remainder above one half lights the half star: 2.7 shows two stars and a half,
        // while 2.5 shows just two.
        if (Review > 0.5f)
        {
            HalfRating.SetActive(true);
        }
    }

    /// <summary>
    /// ARPU grows linearly with product-management skill and reaches Maxarpu at a skill of 25; e.g.
    /// skill 5 with Maxarpu 2 gives 0.4.
    /// </summary>
    public void Estimated_Revenue()
    {
        float ARPU = Skill_ProductManagement / 25 * Maxarpu;

        if (Skill_ProductManagement == 0)
        {
            ARPU = 0;
        }

        Project.ARPU = ARPU;
        Revenue.text = string.Format("{0:0.00} fab", ARPU);
    }

    /// <summary>
    /// Design cost per install falls as design skill rises: Max_cpi_Design 3 with skill 2 gives
    /// 1.5. With no design skill it stays at the ceiling instead of dividing by zero.
    /// </summary>
    public void Estimated_Cost_Design()
    {
        float CPI_Design = Max_cpi_Design / Skill_Design;

        if (Skill_Design == 0)
        {
            CPI_Design = Max_cpi_Design;
        }

        Project.CPI_Design = CPI_Design;
        Cost_Design.text = string.Format("{0:0.00} fab", CPI_Design);
    }

    public void Estimated_Cost_Marketing()
    {
        // Marketing cost is 90% of the design cost, scaled by marketing skill over 25: skill 5
        // with a design cost of 1.5 gives 5 / 25 × 1.35 = 0.27.
        float CPI_Marketer = Skill_Marketing / 25 * (Project.CPI_Design * 0.9f);

        if (Skill_Marketing == 0)
        {
            CPI_Marketer = 0;
        }

        Project.CPI_Marketer = CPI_Marketer;
        Cost_Marketing.text = string.Format("- {0:0.00} fab", CPI_Marketer);
    }

    /// <summary>
    /// Sets both TimeToDevelpement and TimeToDevelpement_Setting to the genre's base time divided
    /// by Skill_Dev, and loads that genre's ARPU and design-cost ceilings. The factor is 1 when
    /// Skill_Dev is 0, and a Skill_Dev below 1 lengthens the time, e.g. 0.5 doubles it. A genre
    /// text matching none of the names leaves all of these as they were.
    /// </summary>
    public void Estimated_DevelopingTime()
    {
        float TimeFactor = 1 / Skill_Dev;

        if (Skill_Dev == 0)
        {
            TimeFactor = 1;
        }


        // Each branch takes the same index from all three tables, and the name must match the text
        // exactly, case included.
        if (GameGenre.text == "Action")
        {
            Project.TimeToDevelpement = Genre_DevelopingTime[0] * TimeFactor;
            Project.TimeToDevelpement_Setting = Genre_DevelopingTime[0] * TimeFactor;
            Maxarpu = Genre_Maxarpu[0];
            Max_cpi_Design = Genre_Max_cpi_Design[0];
        }

        if (GameGenre.text == "Adventure")
        {
            Project.TimeToDevelpement = Genre_DevelopingTime[1] * TimeFactor;
            Project.TimeToDevelpement_Setting = Genre_DevelopingTime[1] * TimeFactor;
            Maxarpu = Genre_Maxarpu[1];
            Max_cpi_Design = Genre_Max_cpi_Design[1];
        }

        if (GameGenre.text == "Arcade")
        {
            Project.TimeToDevelpement = Genre_DevelopingTime[2] * TimeFactor;
            Project.TimeToDevelpement_Setting = Genre_DevelopingTime[2] * TimeFactor;
            Maxarpu = Genre_Maxarpu[2];
            Max_cpi_Design = Genre_Max_cpi_Design[2];
        }

        if (GameGenre.text == "Board")
        {
            Project.TimeToDevelpement = Genre_DevelopingTime[3] * TimeFactor;
            Project.TimeToDevelpement_Setting = Genre_DevelopingTime[3] * TimeFactor;
            Maxarpu = Genre_Maxarpu[3];
            Max_cpi_Design = Genre_Max_cpi_Design[3];
        }

        if (GameGenre.text == "Card")
        {
            Project.TimeToDevelpement = Genre_DevelopingTime[4] * TimeFactor;
            Project.TimeToDevelpement_Setting = Genre_DevelopingTime[4] * TimeFactor;
            Maxarpu = Genre_Maxarpu[4];
            Max_cpi_Design = Genre_Max_cpi_Design[4];
        }

        if (GameGenre.text == "Casino")
        {
            Project.TimeToDevelpement = Genre_DevelopingTime[5] * TimeFactor;
            Project.TimeToDevelpement_Setting = Genre_DevelopingTime[5] * TimeFactor;
            Maxarpu = Genre_Maxarpu[5];
            Max_cpi_Design = Genre_Max_cpi_Design[5];
        }

        if (GameGenre.text == "Dice")
        {
            Project.TimeToDevelpement = Genre_DevelopingTime[6] * TimeFactor;
            Project.TimeToDevelpement_Setting = Genre_DevelopingTime[6] * TimeFactor;
            Maxarpu = Genre_Maxarpu[6];
            Max_cpi_Design = Genre_Max_cpi_Design[6];
        }

        if (GameGenre.text == "Educational")
        {
            Project.TimeToDevelpement = Genre_DevelopingTime[7] * TimeFactor;
            Project.TimeToDevelpement_Setting = Genre_DevelopingTime[7] * TimeFactor;
            Maxarpu = Genre_Maxarpu[7];
            Max_cpi_Design = Genre_Max_cpi_Design[7];
        }

        if (GameGenre.text == "Family")
        {
            Project.TimeToDevelpement = Genre_DevelopingTime[8] * TimeFactor;
            Project.TimeToDevelpement_Setting = Genre_DevelopingTime[8] * TimeFactor;
            Maxarpu = Genre_Maxarpu[8];
            Max_cpi_Design = Genre_Max_cpi_Design[8];
        }

        if (GameGenre.text == "Music")
        {
            Project.TimeToDevelpement = Genre_DevelopingTime[9] * TimeFactor;
            Project.TimeToDevelpement_Setting = Genre_DevelopingTime[9] * TimeFactor;
            Maxarpu = Genre_Maxarpu[9];
            Max_cpi_Design = Genre_Max_cpi_Design[9];
        }

        if (GameGenre.text == "Puzzle")
        {
            Project.TimeToDevelpement = Genre_DevelopingTime[10] * TimeFactor;
            Project.TimeToDevelpement_Setting = Genre_DevelopingTime[10] * TimeFactor;
            Maxarpu = Genre_Maxarpu[10];
            Max_cpi_Design = Genre_Max_cpi_Design[10];
        }

        if (GameGenre.text == "Racing")
        {
            Project.TimeToDevelpement = Genre_DevelopingTime[11] * TimeFactor;
            Project.TimeToDevelpement_Setting = Genre_DevelopingTime[11] * TimeFactor;
            Maxarpu = Genre_Maxarpu[11];
            Max_cpi_Design = Genre_Max_cpi_Design[11];
        }

        if (GameGenre.text == "Role Playing")
        {
            Project.TimeToDevelpement = Genre_DevelopingTime[12] * TimeFactor;
            Project.TimeToDevelpement_Setting = Genre_DevelopingTime[12] * TimeFactor;
            Maxarpu = Genre_Maxarpu[12];
            Max_cpi_Design = Genre_Max_cpi_Design[12];
        }

        if (GameGenre.text == "Simulation")
        {
            Project.TimeToDevelpement = Genre_DevelopingTime[13] * TimeFactor;
            Project.TimeToDevelpement_Setting = Genre_DevelopingTime[13] * TimeFactor;
            Maxarpu = Genre_Maxarpu[13];
            Max_cpi_Design = Genre_Max_cpi_Design[13];
        }

        if (GameGenre.text == "Sports")
        {
            Project.TimeToDevelpement = Genre_DevelopingTime[14] * TimeFactor;
            Project.TimeToDevelpement_Setting = Genre_DevelopingTime[14] * TimeFactor;
            Maxarpu = Genre_Maxarpu[14];
            Max_cpi_Design = Genre_Max_cpi_Design[14];
        }

        if (GameGenre.text == "Strategy")
        {
            Project.TimeToDevelpement = Genre_DevelopingTime[15] * TimeFactor;
            Project.TimeToDevelpement_Setting = Genre_DevelopingTime[15] * TimeFactor;
            Maxarpu = Genre_Maxarpu[15];
            Max_cpi_Design = Genre_Max_cpi_Design[15];
        }

        if (GameGenre.text == "Trivia")
        {
            Project.TimeToDevelpement = Genre_DevelopingTime[16] * TimeFactor;
            Project.TimeToDevelpement_Setting = Genre_DevelopingTime[16] * TimeFactor;
            Maxarpu = Genre_Maxarpu[16];
            Max_cpi_Design = Genre_Max_cpi_Design[16];
        }

        if (GameGenre.text == "Word")
        {
            Project.TimeToDevelpement = Genre_DevelopingTime[17] * TimeFactor;
            Project.TimeToDevelpement_Setting = Genre_DevelopingTime[17] * TimeFactor;
            Maxarpu = Genre_Maxarpu[17];
            Max_cpi_Design = Genre_Max_cpi_Design[17];
        }

        // Splits the whole seconds into hours, minutes and seconds: a base of 18000 with Skill_Dev
        // 4 gives 4500 s, shown as 01 : 15 : 00.
        int hours = (int)Project.TimeToDevelpement / 3600;
        int minutes = ((int)Project.TimeToDevelpement % 3600) / 60;
        int secs = ((int)Project.TimeToDevelpement % 3600) % 60;

        DevelopingTime.text = string.Format("{0:00} : {1:00} : {2:00}", hours, minutes, secs);
        // The 00 format rounds the float total to a whole number of at least two digits, e.g. 5.25
        // shows as 05.
        TotalPoint.text = string.Format("{0:00}", Estimated_TotalPoints);
    }


    //개발 리셋
    public void ResetAll()
    {
        Project.GameName = null;
        Project.GameGenre = null;
        GameName.text = null;
        GameGenre.text = null;

        HalfRating.SetActive(false);
        for (int i = 0; i < Rating.Count; i++)
        {
            Rating[i].SetActive(false);
        }

        Estimated_TotalPoints = 0;
        Skill_Dev = 0;
        Skill_Design = 0;
        Skill_ProductManagement = 0;
        Skill_Marketing = 0;

        Reset_GameName.text = "SET PROJECT NAME";
        Reset_GameGenre.text = "Genre";
        Revenue.text = "0 fab";
        Cost_Design.text = "0 fab";
        Cost_Marketing.text = "-0 fab";
        TotalPoint.text = "0";
        DevelopingTime.text = "00 : 00 : 00";
    }

    [Header("Reset Information")]
    public InputField Reset_GameName;
    public Text Reset_GameGenre;
}
