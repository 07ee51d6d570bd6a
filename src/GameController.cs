/*
 * Runs the game clock: fixed-step time accumulates and, every turnTime seconds, the player and
 * each controller take a turn in a fixed order. An exception in a turn is logged and reported
 * instead of stopping play. Start picks the language and may load a save, and saves also happen
 * every fifth day, on quit and on pause. Turns stop while lost, paused or at turnTime 0. Unity log
 * messages are kept for MenuLogger, and errors and warnings are sent as HTTP reports.
 */
using UnityEngine;
using System.Security.Policy;
using System;
using Jboy;
using Life;
using System.Collections.Generic;

public class GameController : MonoBehaviourSingleton<GameController>
{
    private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
    private const string TWEET_LANGUAGE = "en";
    private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
    private const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";
    public GoogleAnalyticsV3 googleAnalytics;
    /// <summary>
    /// Seconds of fixed time since the last turn; it is set back to zero rather than reduced by
    /// turnTime, so any overshoot is dropped.
    /// </summary>
    float timer;
    bool paused;
    bool Lose;
    [SerializeField]
    public bool saveGame = true;
    [SerializeField]
    public bool loadSavedGame = true;
    public string gameVersion = "0.0.0";
    /// <summary>
    /// Seconds per turn, set by TimeToggle: 2 for normal play, 0.5 for fast and 0 when stopped, and
    /// Paused treats 0 as paused.
    /// </summary>
    float turnTime = 2;
    public bool InGameDebug { get; set; }
    private List<DebugLog> dbgLogList = new List<DebugLog>();

    public struct DebugLog
    {
        public string text;
        public string trace;
        public LogType type;
    }

    public void GameLose(bool value)
    {
        Lose = value;
    }

    void Start()
    {
        // Mono reads this variable to make serialization use reflection instead of generated code;
        // it is set before the optional load below.
        Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

        // Russian, Belarusian and Ukrainian systems get Russian text; any other system language
        // falls back to English.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Russian:
            case SystemLanguage.Belarusian:
            case SystemLanguage.Ukrainian:
                LanguageManager.SetLanguage(LanguageManager.Languages.Russian);
                break;
            default:
                LanguageManager.SetLanguage(LanguageManager.Languages.English);
                break;
        }
        if (loadSavedGame)
            SaveLoad.Load();
    }

    /// <summary>
    /// Resets the player and every workpiece store first, then runs one OnTurn per controller so
    /// their lists rebuild from that state, then saves. Player.OnTurn is not called, so no day
    /// passes.
    /// </summary>
    public static void ResetGame()
    {
        try
        {
            Player.Instance.SetDefault();
            ItemWorkpieces.Instance.SetDefault();
            EventWorkpieces.Instance.SetDefault();
            EventLog.Instance.SetDefault();

            ActionWorkpieces.Instance.SetDefault();

            ObjectiveWorkpieces.Instance.SetDefault();
            AchievementWorkpieces.Instance.SetDefault();

            EventController.Instance.OnTurn();
            ItemController.Instance.OnTurn();
            ActivitiesController.Instance.OnTurn();
            ActionController.Instance.OnTurn();
            ObjectivesController.Instance.OnTurn();
            AchievementsController.Instance.OnTurn();

            SaveLoad.Save();
        }
        catch (Exception e)
        {
            // An exception skips all later steps, including the save; Debug.LogError also reaches
            // HandleLog, which sends an error report.
            Debug.LogError(e);
            if (GameController.Instance.googleAnalytics != null)
                GameController.Instance.googleAnalytics.LogEvent(new EventHitBuilder()
                    .SetEventCategory("Error")
                    .SetEventAction("GameController.ResetGame()"));
        }
    }

    public void FixedUpdate()
    {
        // While lost or paused the timer does not grow, so play resumes with the time already
        // accumulated.
        if (Lose || Paused()) return;

        timer += Time.fixedDeltaTime;

        if (Player.Day() == 1)
            EventWorkpieces.DoEventByID("Event_game_begin");

        // With a 0.02 s fixed step, a 2 s turnTime gives a turn about every 100 steps and 0.5 s
        // about every 25.
        if (timer >= turnTime)
        {
            timer = 0;

            try
            {
                // The player goes first; an exception in one controller skips the rest for this
                // turn only.
                Player.Instance.OnTurn();

                EventController.Instance.OnTurn();

                ItemController.Instance.OnTurn();
                ActivitiesController.Instance.OnTurn();

                ObjectivesController.Instance.OnTurn();
                AchievementsController.Instance.OnTurn();
                ActionController.Instance.OnTurn();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                if (GameController.Instance.googleAnalytics != null)
                    GameController.Instance.googleAnalytics.LogEvent(new EventHitBuilder()
                        .SetEventCategory("Error")
                        .SetEventAction("GameController.FixedUpdate()"));
            }

            // Runs even when the turn threw, on each turn that ends on a day divisible by 5, such
            // as 5, 10 or 15.
            if (saveGame && Player.Day() % 5 == 0)
                SaveLoad.Save();
        }
    }

    public bool Paused()
    {
        return turnTime == 0 || paused;
    }

    /// <summary>
    /// Pause and UnPause read UIToggle.current, which NGUI sets while a toggle's change callback
    /// runs, and act only when that toggle became checked.
    /// </summary>
    public void Pause()
    {
        if (UIToggle.current.value)
            paused = true;
    }

    public void UnPause()
    {
        if (UIToggle.current.value)
            paused = false;
    }

    /// <summary>
    /// Refreshes state without advancing time: no timer and no Player.OnTurn, only objectives,
    /// Do100PercentEvents, actions and the three list rebuilds.
    /// </summary>
    public void OnTurn()
    {
        if (Lose || Paused()) return;

        ObjectivesController.Instance.OnTurn();

        EventController.Instance.Do100PercentEvents();
        ActionController.Instance.OnTurn();

        ItemController.Instance.UpdateItemList();
        ActivitiesController.Instance.UpdateActivitiesList();
        ObjectivesController.Instance.UpdateObjectiveList();
    }

    void OnApplicationQuit()
    {
        if (saveGame)
            SaveLoad.Save();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (saveGame && pauseStatus)
            SaveLoad.Save();
    }

    /// <summary>
    /// The checked toggle's name picks the speed: PlayFast gives 0.5 s, Play gives 2 s, and any
    /// other name stops time. An unchecked toggle changes nothing.
    /// </summary>
    public void TimeToggle()
    {
        if (UIToggle.current.value)
        {
            if (UIToggle.current.name == "PlayFast")
            {
                turnTime = 0.5f;
                paused = false;
            }
            else if (UIToggle.current.name == "Play")
            {
                turnTime = 2;
                paused = false;
            }
            else
            {
                turnTime = 0;
                paused = true;
            }
        }
    }

    /// <summary>
    /// Logs a share event, then opens the web tweet form; text and trailer are escaped together, so
    /// newlines survive as %0A.
    /// </summary>
    internal static void ShareToTwitter(string textToDisplay)
    {
        if (GameController.Instance.googleAnalytics)
            GameController.Instance.googleAnalytics.LogEvent(new EventHitBuilder()
                .SetEventCategory("Share")
                .SetEventAction("Twitter")
                .SetEventLabel(textToDisplay));

        Application.OpenURL(TWITTER_ADDRESS + "?text=" +
            WWW.EscapeURL(textToDisplay + "\n@examplehandle\nhttps://play.google.com/store/apps/details?id=com.belsara.life") +
            "&lang=" + WWW.EscapeURL(TWEET_LANGUAGE));
    }

    internal static void ShareToFacebook(string captionParameter, string descriptionParameter)
    {
        if (GameController.Instance.googleAnalytics)
            GameController.Instance.googleAnalytics.LogEvent(new EventHitBuilder()
                .SetEventCategory("Share")
                .SetEventAction("Facebook")
                .SetEventLabel(descriptionParameter));

        Application.OpenURL(FACEBOOK_URL + "?app_id=" + FACEBOOK_APP_ID +
            "&link=" + WWW.EscapeURL("https://play.google.com/store/apps/details?id=com.belsara.life") +
            "&name=" + WWW.EscapeURL(LanguageManager.GetString("Im_playing")) +
            "&caption=" + WWW.EscapeURL(captionParameter) +
            "&description=" + WWW.EscapeURL(descriptionParameter) +
            "&picture=" + WWW.EscapeURL("https://pbs.twimg.com/media/CBbzQSHU8AAByx0.png") +
            "&redirect_uri=" + WWW.EscapeURL("https://www.facebook.com/"));
    }

    /// <summary>
    /// Unity keeps one such callback, so logs are captured only while this component is enabled.
    /// </summary>
    private void OnEnable()
    {
        Application.RegisterLogCallback(HandleLog);
    }
    private void OnDisable()
    {
        Application.RegisterLogCallback(null);
    }

    /// <summary>
    /// Every message is stored; errors and exceptions are also reported with their trace, warnings
    /// without one.
    /// </summary>
    void HandleLog(string logString, string stackTrace, LogType type)
    {

        DebugLog log = new DebugLog();

        log.text = logString;
        log.trace = stackTrace;
        log.type = type;

        dbgLogList.Add(log);

        if (type == LogType.Error || type == LogType.Exception)
            StartCoroutine(doSendReport(logString, stackTrace, Application.platform.ToString(), "error"));
        if (type == LogType.Warning)
            StartCoroutine(doSendReport(logString, string.Empty, Application.platform.ToString(), "warning"));
    }

    /// <summary>
    /// Sends the fields and gameVersion as escaped GET query parameters and waits for the request;
    /// the response is not read.
    /// </summary>
    System.Collections.IEnumerator doSendReport(string text, string trace, string platform, string type)
    {
        WWW reportPost = new WWW("http://syrinix.example/life/SendReport.php?" +
            "text=" + WWW.EscapeURL(text) +
            "&trace=" + WWW.EscapeURL(trace) +
            "&platform=" + WWW.EscapeURL(platform) +
            "&type=" + WWW.EscapeURL(type) +
            "&version=" + WWW.EscapeURL(gameVersion));

        yield return reportPost;
        if (reportPost.error == null)
        {
        }
    }

    public List<DebugLog> GetLog()
    {
        return dbgLogList;
    }
}
