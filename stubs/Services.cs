// Stand-ins for the notification plug-in (LocalNotification), Unity Analytics and the
// SmartLocalization plug-in: reminders are kept by id and events are written to the log; the texts
// come from the game's English data file, Resources/Language.en.txt beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class LocalNotification
{
    /// <summary>
    /// The reminders set, each message by its id.
    /// </summary>
    public static readonly Dictionary<int, string> notifications = new Dictionary<int, string>();

    public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
    {
        notifications[id] = message;
        Debug.Log("Notification " + id + " set: " + title + ": " + message + ", in " + delay + " s and every " + timeout + " s");
    }

    public static void CancelNotification(int id)
    {
        notifications.Remove(id);
        Debug.Log("Notification " + id + " cancelled");
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics: " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}

namespace SmartLocalization
{
    public class LanguageManager
    {
        private static LanguageManager instance;
        private readonly Dictionary<string, string> texts;

        private LanguageManager(string file)
        {
            // One "key=text" a line; the text is kept as written, spaces included.
            texts = File.ReadAllLines(file).Where(l => l.Contains('='))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
        }

        public static LanguageManager Instance
        {
            get { return instance ?? (instance = new LanguageManager(Path.Combine(AppContext.BaseDirectory, "Resources", "Language.en.txt"))); }
        }

        public string GetTextValue(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : null;
        }
    }
}
