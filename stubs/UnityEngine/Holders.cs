// Stand-in for the Unity engine: what is not rebuilt here (the renderer, sound, the network layer,
// sign-in, the device's notifications) as plain holders that keep what they were told, for the
// host to show.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {

    public class Sprite : Object { }

    public class SpriteRenderer : Component {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;
    }

    public class ParticleSystem : Component {
        public int maxParticles = 1000;
    }

    public class Animator : Behaviour {
        public float speed = 1f;
        public string lastTrigger;
        Dictionary<string, string> events = new Dictionary<string, string>();

        /// <summary>For the host: the method that the clip started by this trigger calls as its
        /// animation event.</summary>
        public void AddEvent(string trigger, string methodName) { events[trigger] = methodName; }

        public void SetFloat(string name, float value) { }

        public void SetTrigger(string name) {
            lastTrigger = name;
            if (events.TryGetValue(name, out string method)) gameObject.SendMessage(method);
        }
    }

    public class AudioClip : Object {
        public float length = 1f;
    }

    /// <summary>Plays nothing: a clip counts as playing from Play until its length has passed.</summary>
    public class AudioSource : Behaviour {
        public AudioClip clip;
        public AudioClip lastOneShot;
        bool playing;
        float stopAt;

        public bool isPlaying { get { return enabled && playing && Time.time < stopAt; } }

        public void Play() {
            playing = true;
            stopAt = Time.time + (clip == null ? 0f : clip.length);
        }

        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
    }

    /// <summary>A real HTTP GET; the HTTP client follows the environment's proxy setting. The frame
    /// that first asks whether it is done waits for it.</summary>
    public class WWW {
        readonly Task request;
        public string error;
        public string text;

        public WWW(string url) { request = Get(url); }

        async Task Get(string url) {
            try {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) }) {
                    HttpResponseMessage response = await client.GetAsync(url);
                    text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode) error = (int) response.StatusCode + " " + response.ReasonPhrase;
                }
            } catch (Exception e) {
                error = e.Message;
            }
        }

        public bool isDone { get { request.Wait(); return true; } }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    public static class Social {
        /// <summary>Sign-in and leaderboards are not rebuilt: a plain local platform by default.</summary>
        public static SocialPlatforms.ISocialPlatform Active = new SocialPlatforms.Local();
        public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }

    /// <summary>A notification the device would show; nothing is delivered here.</summary>
    public class LocalNotification {
        public DateTime fireDate;
        public string alertBody;
        public int applicationIconBadgeNumber;
    }

    public static class NotificationServices {
        public static List<LocalNotification> scheduledLocalNotifications = new List<LocalNotification>();
        public static int iconBadge;

        public static void ScheduleLocalNotification(LocalNotification notification) {
            scheduledLocalNotifications.Add(notification);
            Debug.Log("Notification at " + notification.fireDate + ": " + notification.alertBody);
        }

        public static void PresentLocalNotificationNow(LocalNotification notification) {
            iconBadge = Math.Max(0, notification.applicationIconBadgeNumber);
        }

        /// <summary>Discards the notifications already delivered.</summary>
        public static void ClearLocalNotifications() {
            scheduledLocalNotifications.RemoveAll(n => n.fireDate <= DateTime.Now);
        }
    }
}

namespace UnityEngine.SocialPlatforms {

    public interface ILocalUser {
        void Authenticate(Action<bool> callback);
        string userName { get; }
        bool authenticated { get; }
    }

    public interface ISocialPlatform {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    /// <summary>Sign-in succeeds only while a user is signed in on the device (the host's user
    /// name); keeps the scores and achievements it was sent, and its Show calls print them.</summary>
    public class Local : ISocialPlatform, ILocalUser {
        public List<string> scores = new List<string>();
        public List<string> achievements = new List<string>();
        public List<string> shown = new List<string>();

        public ILocalUser localUser { get { return this; } }
        public string userName { get { return authenticated ? Host.userName : ""; } }
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback) {
            authenticated = !string.IsNullOrEmpty(Host.userName);
            callback(authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback) {
            scores.Add(board + " " + score);
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            if (!achievements.Contains(achievementID)) achievements.Add(achievementID);
            callback(true);
        }

        public void ShowAchievementsUI() { Show("achievements: " + string.Join(", ", achievements)); }
        public void ShowLeaderboardUI() { Show("leaderboard: " + string.Join(", ", scores)); }

        protected void Show(string what) {
            shown.Add(what);
            Debug.Log(what);
        }
    }
}
