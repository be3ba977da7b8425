using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// UIAnimationManager's part of the scene: the company menu it opens, the staff list and the
    /// market-share pie (each a ViewportManager with the object its rows go under), and the
    /// takeover and shop result panels (built in SceneUI.cs) it shows.
    /// </summary>
    public static partial class Scene
    {
        static void BuildPanels()
        {
            UIAnimationManager animation = (UIAnimationManager)Names["UIAnimationManager"];
            animation.InformationTab = (GameObject)Names["CompanyMenu"];

            // The staff tab's list of the company's members, and the market-share tab's pie.
            animation.StaffViewportManager = ViewportList("StaffViewportManager", ((GameObject)Names["StaffPanel"]).transform, true, out animation.StaffParent);
            animation.MarketShareViewportManager = ViewportList("MarketShareViewportManager", ((GameObject)Names["MarketSharePanel"]).transform, true, out animation.MarketShareParent);

            // The takeover result: the fans count where they stand; the games and then the asset
            // slide in from the left below them.
            GameObject takeover = (GameObject)Names["TakeoverResult"];
            animation.MA_Result = takeover;
            animation.MA_PlusFan = (Animation_Number)Names["Animation_Fan"];
            animation.MA_PlusGame = (Animation_Number)Names["Animation_Game"];
            animation.MA_PlusAsset = (Animation_Number)Names["Animation_Asset"];
            animation.MA_StartPos = new List<Transform>();
            animation.MA_TargetPos = new List<Transform>();
            for (int i = 0; i < 2; i++)
            {
                animation.MA_StartPos.Add(Position("MA_Start " + (i + 1), takeover.transform, new Vector3(-10, -2 - 2 * i, 0)));
                animation.MA_TargetPos.Add(Position("MA_Target " + (i + 1), takeover.transform, new Vector3(0, -2 - 2 * i, 0)));
            }

            // The shop's reward panels, by their names, each with an OK button ("Fab3OK", ...) that
            // closes it. The counter shows its OK when the count ends, through its Fab..._Ok,
            // OK_Skill_... or OK_Special_All field; the no-ads panel has no such field.
            foreach (string panel in ShopRewardPanels)
            {
                Animation_Number reward = (Animation_Number)Names["Animation_" + panel];
                SetField(animation, "Reward_" + panel, reward);
                ButtonEvent ok = Press(panel + "OK", reward.transform, "ButtonEvent_Close");
                ok.OpenUI = reward.gameObject;
                string field = panel.StartsWith("Fab") ? panel + "_Ok" : panel.StartsWith("Skill") ? "OK_Skill_" + panel.Substring(5) : panel.StartsWith("Special") ? "OK_Special_All" : null;
                if (field != null)
                {
                    SetField(reward, field, ok.gameObject);
                }
            }
        }
    }
}
