using UnityEngine;

namespace Host
{
    /// <summary>
    /// The ads part of the scene. SceneUI.cs builds AdManager with its countdowns and the
    /// Ad_RewardedTrigger with both side panels, the on-air panel and the subsidy's reward panel;
    /// this part names the buttons of the two side panels, whose clicks go to the trigger.
    /// </summary>
    public static partial class Scene
    {
        static partial void BuildAds()
        {
            Ad_RewardedTrigger trigger = (Ad_RewardedTrigger)Names["Ad_RewardedTrigger"];

            // The review panel's button (Request_FreeReview) and the subsidy panel's (Request_Subsidy).
            Name("FreeReview", trigger);
            Name("Subsidy", trigger);
        }
    }
}
