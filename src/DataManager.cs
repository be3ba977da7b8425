using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using Unity.Notifications.Android;

/// <summary>
/// Whether the player is new, the analytics events and the reminder notifications. isNew is true
/// for a player who has not finished the tutorial.
/// </summary>
public class DataManager : MonoBehaviour
{
    [Header("Player Data")]
    public bool isNew = true;

    [Header("Notification")]
    public string ChannelId = "reminder";
    string NotificationTitle = "Your company is waiting";
    string NotificationText = "Your staff and games are waiting for their CEO.";
    // Hours from now at which each reminder fires; one notification each.
    List<float> NotificationHours = new List<float> { 24, 72, 168 };

    public static DataManager Instance;

    void Awake()
    {
        Instance = this;

        // The analytics SDK is set up before any event can be logged; ActivateApp counts the launch.
        if (!FB.IsInitialized)
        {
            FB.Init(InitCallback);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to initialize the analytics SDK");
        }
    }

    // Event Data
    public void PlayerNameEvent()
    {
        FB.LogAppEvent("PlayerName");
    }

    public void CompanyNameEvent()
    {
        FB.LogAppEvent("CompanyName");
    }

    public void HireStaffEvent()
    {
        FB.LogAppEvent("HireStaff");
    }

    public void EducateStaffEvent()
    {
        FB.LogAppEvent("EducateStaff");
    }

    public void GameNameEvent(string GameName)
    {
        var Parameters = new Dictionary<string, object>();
        Parameters["GameName"] = GameName;
        FB.LogAppEvent("GameName", null, Parameters);
    }

    public void DevelopedGameEvent()
    {
        FB.LogAppEvent("DevelopedGame");
    }

    public void UpgradeBuilding()
    {
        FB.LogAppEvent("UpgradeBuilding");
    }

    // Notification
    /// <summary>
    /// Registers the reminder channel and schedules one reminder for each of NotificationHours.
    /// Reminders already scheduled are cancelled first, so calling this again does not double them.
    /// </summary>
    public void InitNotification()
    {
        var Channel = new AndroidNotificationChannel(ChannelId, "Reminder", "Reminders to come back to the company", Importance.Default);
        AndroidNotificationCenter.RegisterNotificationChannel(Channel);
        AndroidNotificationCenter.CancelAllNotifications();

        for (int i = 0; i < NotificationHours.Count; i++)
        {
            var Notification = new AndroidNotification();
            Notification.Title = NotificationTitle;
            Notification.Text = NotificationText;
            Notification.FireTime = DateTime.Now.AddHours(NotificationHours[i]);
            AndroidNotificationCenter.SendNotification(Notification, ChannelId);
        }
    }
}
