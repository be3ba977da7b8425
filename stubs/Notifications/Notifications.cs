// Stand-in for the mobile notifications package (Unity.Notifications.Android): registering a
// channel and scheduling notifications, which are recorded in AndroidNotificationCenter.Scheduled.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Notifications.Android
{
    public enum Importance
    {
        None = 0,
        Low = 2,
        Default = 3,
        High = 4
    }

    public struct AndroidNotificationChannel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Importance Importance { get; set; }

        public AndroidNotificationChannel(string id, string name, string description, Importance importance)
        {
            Id = id;
            Name = name;
            Description = description;
            Importance = importance;
        }
    }

    public struct AndroidNotification
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime FireTime { get; set; }
        public string SmallIcon { get; set; }
        public string LargeIcon { get; set; }
        public TimeSpan? RepeatInterval { get; set; }
        public int? Number { get; set; }

        public AndroidNotification(string title, string text, DateTime fireTime) : this()
        {
            Title = title;
            Text = text;
            FireTime = fireTime;
        }
    }

    /// <summary>A scheduled notification as recorded by the stand-in.</summary>
    public class ScheduledNotification
    {
        public int Id;
        public string ChannelId;
        public AndroidNotification Notification;

        public string Title { get { return Notification.Title; } }
        public string Text { get { return Notification.Text; } }
        public DateTime FireTime { get { return Notification.FireTime; } }

        public override string ToString()
        {
            return Id + " [" + ChannelId + "] " + FireTime.ToString("yyyy-MM-dd HH:mm:ss") + " " + Title + ": " + Text;
        }
    }

    public static class AndroidNotificationCenter
    {
        static int nextId = 1;

        /// <summary>Stand-in record: the registered channels by id.</summary>
        public static readonly Dictionary<string, AndroidNotificationChannel> Channels = new Dictionary<string, AndroidNotificationChannel>();

        /// <summary>Stand-in record: the scheduled notifications, in order.</summary>
        public static readonly List<ScheduledNotification> Scheduled = new List<ScheduledNotification>();

        static AndroidNotificationCenter()
        {
            Engine.OnReset(() =>
            {
                nextId = 1;
                Channels.Clear();
                Scheduled.Clear();
            });
        }

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel)
        {
            if (string.IsNullOrEmpty(channel.Id)) throw new Exception("Cannot register notification channel, the channel ID is not specified.");
            Channels[channel.Id] = channel;
        }

        /// <summary>Records the notification and returns its id. The channel must be registered.</summary>
        public static int SendNotification(AndroidNotification notification, string channelId)
        {
            if (channelId == null || !Channels.ContainsKey(channelId))
                Debug.LogError("SendNotification: channel '" + channelId + "' is not registered");
            int id = nextId++;
            Scheduled.Add(new ScheduledNotification { Id = id, ChannelId = channelId, Notification = notification });
            return id;
        }

        public static void CancelNotification(int id)
        {
            Scheduled.RemoveAll(n => n.Id == id);
        }

        public static void CancelAllNotifications()
        {
            Scheduled.Clear();
        }

        public static void CancelAllScheduledNotifications()
        {
            Scheduled.Clear();
        }
    }
}
