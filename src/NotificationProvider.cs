/*
 * Schedules local Android notifications while the game is in the background and cancels them when
 * it returns. Init reads the enabled setting and saved timestamps, clears pending notifications
 * and, when enabled, registers OnPause through StartService. On pause it schedules reminders one,
 * three and seven days out plus a chest-ready notice; on resume it cancels everything. Destroy
 * cancels, reschedules if enabled and saves the day timestamps for the next Init.
 */
using BrataRen.Bounzy;
using BrataRen.Framework.SceneAttach;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.Database;
using I2.Loc;
using System;
using System.Diagnostics;
using UnityEngine;

internal class NotificationProvider : INotification, IProvider
{
    private bool _isEnabled;
    private const int ID_1D_NOTIFICATION = 1;
    private const int ID_3D_NOTIFICATION = 3;
    private const int ID_7D_NOTIFICATION = 7;
    private const int ID_CHEST_NOTIFICATION = 10;
    private const int DAILY_CHALLENGE_NOTIFICATION = 100;
    private const int ID_TOURNAMENT_END_NOTIFICATION = 350;
    private const string KEY_INITED = "n_initialized";
    private const string KEY_D1_TIMESTAMP = "n_day1timestamp";
    private const string KEY_D3_TIMESTAMP = "n_day3timestamp";
    private const string KEY_D7_TIMESTAMP = "n_day7timestamp";
    private const string KEY_DAILY_CHALLENGE_TIMESTAMP = "n_dailychallengetimestamp";
    private long dailychallengestamp;
    private long day1timestamp;
    private long day3timestamp;
    private long day7timestamp;
    private const string KEY_ENABLED_SETTING = "notifications_enabled";
    private readonly string[] day1Strings;
    private readonly string[] day3Strings;
    private readonly string[] day7Strings;
    private readonly string[] tournamentEndStrings;
    private const double dailyChallengeNotificationMinutes = 1440.0;
    private const double d1NotificationMinutes = 1440.0;
    private const double d3NotificationMinutes = 4320.0;
    private const double d7NotificationMinutes = 10080.0;
    public bool isEnabled
    {
        get
        {
            return this._isEnabled;
        }
        set
        {
            UnityEngine.Debug.Log(value + " " + this.isEnabled);
            // Only a real change is stored and logged; disabling keeps the pause listener, but
            // OnPause then cancels instead of scheduling.
            if (value != this._isEnabled)
            {
                UnityEngine.Debug.Log("[NotificationProvider] " + (!value ? "Disabling" : "Enabling") + " notifications!");
                this._isEnabled = value;
                GameServices.GetDB().SetBool(SettingsType.NOTIFICATIONS_ENABLED.ToString(), value, true);
                if (value)
                {
                    // Removing before StartService adds it again keeps the pause listener from
                    // being registered twice.
                    SceneAttachment.RemovePauseListener(new Action<bool>(this.OnPause));
                    this.StartService();
                }
            }
        }
    }

    public NotificationProvider()
    {
        string[] strs = new string[] { "key_NotificationDayOne_1", "key_NotificationDayOne_2", "key_NotificationDayOne_3" };
        this.day1Strings = strs;
        strs = new string[] { "key_NotificationDayThree_1", "key_NotificationDayThree_2", "key_NotificationDayThree_3" };
        this.day3Strings = strs;
        strs = new string[] { "key_NotificationDaySeven_1", "key_NotificationDaySeven_2", "key_NotificationDaySeven_3" };
        this.day7Strings = strs;
        // Unlike the day keys, which are localized at send time, the tournament text is localized
        // once here, in the language active at construction.
        strs = new string[] { I2.Loc.ScriptLocalization.Get("key_NotificationTournamentEnd_1") };
        this.tournamentEndStrings = strs;
    }

    public void Awake()
    {
    }

    [Conditional("UNITY_IPHONE")]
    private void ClearBadge()
    {
    }

    private void CancelAll()
    {
        // Used on every resume, before rescheduling and at startup, so at most one set of
        // reminders is pending.
        Area730.Notifications.AndroidNotifications.clearAll();
    }

    public void Destroy()
    {
        SceneAttachment.RemovePauseListener(new Action<bool>(this.OnPause));
        this.CancelAll();
        if (this._isEnabled)
        {
            this.SetNotifications();
        }
        GameServices.GetDB().SetLong("n_day1timestamp", this.day1timestamp, true);
        GameServices.GetDB().SetLong("n_day3timestamp", this.day3timestamp, true);
        GameServices.GetDB().SetLong("n_day7timestamp", this.day7timestamp, true);
    }

    public void Init()
    {
        // Notifications default to enabled when the setting has never been stored; timestamps
        // default to 0.
        this._isEnabled = GameServices.GetDB().GetBool(SettingsType.NOTIFICATIONS_ENABLED.ToString(), true);
        this.day1timestamp = GameServices.GetDB().GetLong("n_day1timestamp", 0L);
        this.day3timestamp = GameServices.GetDB().GetLong("n_day3timestamp", 0L);
        this.day7timestamp = GameServices.GetDB().GetLong("n_day7timestamp", 0L);
        Area730.Notifications.AndroidNotifications.clearAll();
        if (this._isEnabled)
        {
            this.StartService();
        }
    }

    public void OnPause(bool pauseStatus)
    {
        // Only pausing while enabled schedules; resuming, or pausing while disabled, clears
        // everything pending.
        if (pauseStatus && this.isEnabled)
        {
            this.SetNotifications();
        }
        else
        {
            this.CancelAll();
        }
    }

    private void Send1dNotification()
    {
        // Unity's integer Random.Range excludes its upper bound, so this picks index 0, 1 or 2 of
        // the three message keys.
        string str = I2.Loc.ScriptLocalization.Get(this.day1Strings[UnityEngine.Random.Range(0, this.day1Strings.Length)]);
        // 1440 minutes is 24 hours; the 3-day and 7-day versions use 4320 and 10080 minutes.
        DateTime targetTime = DateTime.Now.AddMinutes(1440.0);
        this.day1timestamp = Util.GetTimestampFromDateTime(targetTime);
        this.SendTimedNotification(targetTime, str, 1);
    }

    private void Send3dNotification()
    {
        string str = I2.Loc.ScriptLocalization.Get(this.day3Strings[UnityEngine.Random.Range(0, this.day3Strings.Length)]);
        DateTime targetTime = DateTime.Now.AddMinutes(4320.0);
        this.day3timestamp = Util.GetTimestampFromDateTime(targetTime);
        this.SendTimedNotification(targetTime, str, 3);
    }

    private void Send7dNotification()
    {
        string str = I2.Loc.ScriptLocalization.Get(this.day7Strings[UnityEngine.Random.Range(0, this.day7Strings.Length)]);
        DateTime targetTime = DateTime.Now.AddMinutes(10080.0);
        this.day7timestamp = Util.GetTimestampFromDateTime(targetTime);
        this.SendTimedNotification(targetTime, str, 7);
    }

    private void SendDayNotifications()
    {
        this.Send1dNotification();
        this.Send3dNotification();
        this.Send7dNotification();
    }

    private void SendTimedNotification(DateTime targetTime, string body, int id)
    {
        string productName = Application.productName;
        // The delay is worked out again from the current time, so a target 1440 minutes ahead
        // gives a delay of about 24 hours.
        Area730.Notifications.NotificationBuilder builder = (new Area730.Notifications.NotificationBuilder(id, productName, body)).setDefaults(-1).setAlertOnlyOnce(true).setAutoCancel(true).setDelay(targetTime.Subtract(DateTime.Now)).setTicker(body).setLargeIcon("ic_launcher").setSmallIcon("ic_stat_hat_main");
        Area730.Notifications.AndroidNotifications.scheduleNotification(builder.build());
    }

    private void SetChestNotification()
    {
        // A chest notice is scheduled only while a chest is unlocking and its state exists, timed
        // by its remaining seconds.
        if (GameServices.GetChestService().GetChestStatus().Equals(BrataRen.Bounzy.ChestStatus.UNLOCKING) && (GameServices.GetChestService().chestState != null))
        {
            string str = I2.Loc.ScriptLocalization.Get("key_NotificationChestReady");
            DateTime dateTime = DateTime.Now.AddSeconds((double) GameServices.GetChestService().chestState.remainingTime);
            this.day1timestamp = Util.GetTimestampFromDateTime(dateTime);
            this.SendTimedNotification(dateTime, str, 10);
        }
    }

    private void SetNotifications()
    {
        UnityEngine.Debug.Log("[NotificationProvider] Notifications are set");
        this.SendDayNotifications();
        this.SetChestNotification();
    }

    private void SetTournamentNotification()
    {
        ITournamentService tournamentService = GameServices.GetTournamentService();
        if (tournamentService.IsTournamentAvailable())
        {
            string str = this.tournamentEndStrings[UnityEngine.Random.Range(0, this.tournamentEndStrings.Length)];
            DateTime dateTime = DateTime.Now.AddMinutes((double) tournamentService.GetRemainingMinuteCount());
            // The end-of-tournament time goes through PostponeToNextDayIfNight with 10 before it
            // is scheduled.
            dateTime = Util.PostponeToNextDayIfNight(dateTime, 10);
            this.day1timestamp = Util.GetTimestampFromDateTime(dateTime);
            this.SendTimedNotification(dateTime, str, 350);
        }
    }

    /// <summary>
    /// The time argument is in minutes from now; 1440 schedules the notice for the same time
    /// tomorrow.
    /// </summary>
    public void SetDailyLevelNotifications(double time)
    {
        UnityEngine.Debug.Log("Notif time" + DateTime.Now.AddMinutes(time));
        string body = "New Levels are available";
        DateTime targetTime = DateTime.Now.AddMinutes(time);
        this.dailychallengestamp = Util.GetTimestampFromDateTime(targetTime);
        this.SendTimedNotification(targetTime, body, 100);
    }

    public void Start()
    {
    }

    /// <summary>
    /// Cancels whatever is pending first, so nothing from an earlier session shows while the game
    /// is open.
    /// </summary>
    private void StartService()
    {
        this.CancelAll();
        SceneAttachment.AddPauseListener(new Action<bool>(this.OnPause));
    }

    public void RegisterNotificationService()
    {
    }
}
