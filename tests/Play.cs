using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;

/// <summary>What the tests share: the scene's names and the presses most of them start with.</summary>
static class Play
{
    public static T N<T>(string name) { return (T)Scene.Names[name]; }
    public static ButtonEvent B(string name) { return N<ButtonEvent>(name); }
    public static PlayerInformation Player { get { return N<PlayerInformation>("Player"); } }
    public static CompanyInformation Company { get { return Player.MyCompany; } }
    public static MenuManager Menu { get { return MenuManager.Instance; } }
    public static GameObject Notice(int n) { return AlarmManager.Instance.Notice[n]; }

    /// <summary>A new scene, its first frame, and the player's first naming, which founds the nine companies.</summary>
    public static void Found(int seed, string name = "Ann")
    {
        Scene.Build(seed);
        Engine.Step();
        N<InputField>("PlayerNameInput").text = name;
        B("NameConfirm").Player_ChangeName();
    }

    /// <summary>All of the player's cash into the company.</summary>
    public static void InvestAll()
    {
        N<Slider>("InvestSlider").value = 1;
        B("Invest").Player_InvestToCompany();
    }

    /// <summary>Hires the first candidate through its row's button and returns the hire.</summary>
    public static StaffInformation Hire()
    {
        UIObjectBar row = Menu.StaffRecruitViewportManager.UIObject[0];
        row.GetComponentInChildren<ButtonEvent>().Staff_Hiring();
        return row.Staff;
    }

    /// <summary>Puts that member in a project slot through the slot's list of free staff.</summary>
    public static void Assign(string slot, StaffInformation staff)
    {
        B("Add" + slot).Game_TeamOpen();
        Menu.ProjectViewportManager.UIObject.First(r => r.Staff == staff).GetComponentInChildren<ButtonEvent>().Game_TeamSelect();
    }
}
