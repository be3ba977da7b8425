// Stand-in for the mobile notifications package (Unity.Notifications.Android): registering a
// channel and scheduling notifications, which are recorded in AndroidNotificationCenter.Scheduled.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Notifications.Android
{
    public enum Importance
    {
        Default = 3
    }

    public struct AndroidNotificationChannel
    {
        public string Id { get; }

        public AndroidNotificationChannel(string id, string name, string description, Importance importance)
        {
            Id = id;
        }
    }

    public struct AndroidNotification
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime FireTime { get; set; }
    }

    /// <summary>A scheduled notification as recorded by the stand-in.</summary>
    public class ScheduledNotification
    {
        public string ChannelId;
        public AndroidNotification Notification;

        public DateTime FireTime { get { return Notification.FireTime; } }
    }

    public static class AndroidNotificationCenter
    {
        /// <summary>Stand-in record: the registered channels by id.</summary>
        public static readonly Dictionary<string, AndroidNotificationChannel> Channels = new Dictionary<string, AndroidNotificationChannel>();

        /// <summary>Stand-in record: the scheduled notifications, in order.</summary>
        public static readonly List<ScheduledNotification> Scheduled = new List<ScheduledNotification>();

        static AndroidNotificationCenter()
        {
            Engine.OnReset(() =>
            {
                Channels.Clear();
                Scheduled.Clear();
            });
        }

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel)
        {
            if (string.IsNullOrEmpty(channel.Id)) throw new Exception("Cannot register notification channel, the channel ID is not specified.");
            Channels[channel.Id] = channel;
        }

        /// <summary>Records the notification. The channel must be registered.</summary>
        public static void SendNotification(AndroidNotification notification, string channelId)
        {
            if (channelId == null || !Channels.ContainsKey(channelId))
                Debug.LogError("SendNotification: channel '" + channelId + "' is not registered");
            Scheduled.Add(new ScheduledNotification { ChannelId = channelId, Notification = notification });
        }

        public static void CancelAllNotifications()
        {
            Scheduled.Clear();
        }
    }
}
