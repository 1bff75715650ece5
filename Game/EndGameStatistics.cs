/*
 * Reports gameplay, monetisation and social events to Unity Analytics as custom events, and keeps
 * several lifetime and session counters in GameGlobal's shared progress data. The component stores
 * itself in a static instance during Awake and, while enabled, listens to GameManager's
 * state-change event. When a run reaches the EndGame state, it reads the run's score, coins,
 * difficulty, character, shotgun and weapon level, plus the stored best score and coin total, and
 * sends them twice: once as raw values and once as text labels. Each of the other public methods
 * sends one kind of event when it is called. Many of them first increment a progress counter, so
 * the sent value includes the current occurrence, and two of them also request a Play Game
 * Services achievement on the first occurrence.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// Sends analytics events for runs, rewarded videos, purchases, gifts, buttons, bosses and social
/// actions; every sender except SendInitGame returns early in the Windows and macOS editors.
/// </summary>
public class EndGameStatistics : MonoBehaviour
{
    #region Singleton
    /// <summary>
    /// Each Awake overwrites this, so with several instances the last one to wake wins.
    /// </summary>
    public static EndGameStatistics instance { get; private set; }

    /// <summary>
    /// Unity calls Awake before OnEnable on the same object, so instance is set before the
    /// subscription below. Any script that reads EndGameStatistics.instance before this Awake has
    /// run sees null.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Unity runs this every time the component or its object becomes enabled, including straight
    /// after Awake on the first activation.
    /// </summary>
    void OnEnable()
    {
        // Subscribes on enable and unsubscribes on disable so a disabled object gets no end-of-run
        // callback; GameManager.instance must already exist when this runs.
        GameManager.instance.gameStateChanged += SendStatisticsEndGame;
    }

    /// <summary>
    /// Removing the method that OnEnable added keeps enable and disable cycles from stacking
    /// handlers. Without this, each re-enable would add another copy, and every EndGame state would
    /// send both end-game events once per copy.
    /// </summary>
    void OnDisable()
    {
        GameManager.instance.gameStateChanged -= SendStatisticsEndGame;
    }
    #endregion
    /// <summary>
    /// Runs on every game state change, but only the EndGame state sends anything: first raw values
    /// as "gameOverI", then the same values grouped into labelled ranges as "gameOverL".
    /// </summary>
    public void SendStatisticsEndGame(GameManager.GameState mState)
    {
        // Checked before the state test, so editor play never sends any end-game events.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            // Returning here skips every read of GameManager, GameGlobal and Sector below, so in
            // the editor none of them has to be set up for this handler.
            return;
        }
        // Any other state falls through and does nothing, so every non-EndGame state change costs
        // only the two checks above.
        if (mState == GameManager.GameState.EndGame)
        {
            // All eight strings are filled in below before parameters2 is built, and none is read
            // before it is assigned.
            GameManager myGameManager;
            string pointsRange;
            string highScoreRange;
            string totalCoinsRange;
            string currentCoinsRange;
            string textContinue;
            string strDificult;
            string strPJ;
            string strWeaponLevel;


            // This is cached once. The continue checks below read GameManager.instance directly,
            // which at that point is the same object.
            myGameManager = GameManager.instance;

            // The four-way test that follows assigns a label in every case before textContinue is
            // read.
            textContinue = string.Empty;

            // The four branches cover every combination of the two flags, so textContinue always
            // ends up as one of the four labels.
            if (GameManager.instance.coinContinued == true && GameManager.instance.videoContinued == true)
            {
                // Worked case: when both flags are true, this label is sent later as
                // "_Continue_coins_video" under GOcontinueI.
                textContinue = "Continue_coins_video";
            }
            else if (GameManager.instance.coinContinued == false && GameManager.instance.videoContinued == true)
            {
                textContinue = "Continue_video";
            }
            else if (GameManager.instance.coinContinued == true && GameManager.instance.videoContinued == false)
            {
                textContinue = "Continue_coins";
            }
            else if (GameManager.instance.coinContinued == false && GameManager.instance.videoContinued == false)
            {
                // Worked case: a run that ended with no continue of either kind is sent as
                // "_Continue_nothing".
                textContinue = "Continue_nothing";
            }

            // Values go in unchanged, with no labels or padding, under keys ending in "I". The
            // dictionary is new on each call, so Add never meets a duplicate key.
            Dictionary<string, object> parameters1 = new Dictionary<string, object>();
            parameters1.Add("GOcurrentPointsI", myGameManager.currentPoints);
            // This method never writes maxPoints or totalCoins. It sends whatever GameGlobal's
            // progress holds at the moment the EndGame state arrives.
            parameters1.Add("GOhighScoreI", GameGlobal.Instance.gameProgress.myProgress.maxPoints);
            parameters1.Add("GOcurrentCoinsI", myGameManager.currentCoins);
            parameters1.Add("GOtotalCoinsI", GameGlobal.Instance.gameProgress.myProgress.totalCoins);
            // The raw return of GetDifficult is sent here; the label form below calls it again
            // rather than reusing this value.
            parameters1.Add("GOdifficultI", Sector.instance.GetDifficult());
            parameters1.Add("GOpjNumberI", GameGlobal.Instance.gameProgress.myProgress.currentPJ);
            // The shotgun value is sent raw here, and in gameOverL only with a fixed "_0" prefix
            // and no padding.
            parameters1.Add("GOshotgunI", GameGlobal.Instance.gameProgress.myProgress.currentShotgun);
            // The weapon level is read from the run's GameManager, not from stored progress,
            // unlike the character and shotgun above.
            parameters1.Add("GOweaponLevelI", myGameManager.weaponLevel);

            // The raw numbers are sent before the grouped labels; both events read the same
            // values, so they describe the same run.
            Analytics.CustomEvent("gameOverI", parameters1);

            //CURRENT POINTS

            pointsRange = "_0-50";
            // Ranges include their upper bound: 50 gives "AA_0-50" and 51 gives "AB_50-100". The
            // letter prefix keeps the labels in numeric order when sorted as text.
            if (myGameManager.currentPoints >= 0 && myGameManager.currentPoints <= 50)
            {
                // Only this first test uses >= on its lower bound, so 0 and 50 both land here.
                pointsRange = "AA_0-50";
            }
            else if (myGameManager.currentPoints > 50 && myGameManager.currentPoints <= 100)
            {
                pointsRange = "AB_50-100";
            }
            else if (myGameManager.currentPoints > 100 && myGameManager.currentPoints <= 200)
            {
                pointsRange = "AC_100-200";
            }
            else if (myGameManager.currentPoints > 200 && myGameManager.currentPoints <= 300)
            {
                // Bands are 50 wide up to 100 and 100 wide from 100 to 500. After that they widen
                // to 500, 1000, 3000, 5000, 5000, 15000, 20000 and 50000.
                pointsRange = "AD_200-300";
            }
            else if (myGameManager.currentPoints > 300 && myGameManager.currentPoints <= 400)
            {
                pointsRange = "AE_300-400";
            }
            else if (myGameManager.currentPoints > 400 && myGameManager.currentPoints <= 500)
            {
                pointsRange = "AF_400-500";
            }
            else if (myGameManager.currentPoints > 500 && myGameManager.currentPoints <= 1000)
            {
                // Worked case: 750 points fails every earlier upper bound from 50 to 500 and
                // passes > 500 && <= 1000, which gives "AG_500-1000". A score of 1000 stays here,
                // and 1001 moves to AH.
                pointsRange = "AG_500-1000";
            }
            else if (myGameManager.currentPoints > 1000 && myGameManager.currentPoints <= 2000)
            {
                pointsRange = "AH_1000-2000";
            }
            else if (myGameManager.currentPoints > 2000 && myGameManager.currentPoints <= 5000)
            {
                pointsRange = "AI_2000-5000";
            }
            else if (myGameManager.currentPoints > 5000 && myGameManager.currentPoints <= 10000)
            {
                pointsRange = "AJ_5000-10000";
            }
            else if (myGameManager.currentPoints > 10000 && myGameManager.currentPoints <= 15000)
            {
                pointsRange = "AK_10000-15000";
            }
            else if (myGameManager.currentPoints > 15000 && myGameManager.currentPoints <= 30000)
            {
                pointsRange = "AL_15000-30000";
            }
            else if (myGameManager.currentPoints > 30000 && myGameManager.currentPoints <= 50000)
            {
                pointsRange = "AM_30000-50000";
            }
            else if (myGameManager.currentPoints > 50000 && myGameManager.currentPoints <= 100000)
            {
                pointsRange = "AN_50000-100000";
            }
            else
            {
                // Everything above 100000 lands here, including values over 200000, despite the
                // label.
                pointsRange = "AO_100000-200000";
            }
            // Same ranges as above, applied to the stored best score.
            highScoreRange = "_0-50";
            // Each ladder is a separate copy rather than shared code. Any change to the bounds or
            // labels has to be made in all four copies to keep the labelled values comparable.
            if (GameGlobal.Instance.gameProgress.myProgress.maxPoints >= 0 && GameGlobal.Instance.gameProgress.myProgress.maxPoints <= 50)
            {
                highScoreRange = "AA_0-50";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.maxPoints > 50 && GameGlobal.Instance.gameProgress.myProgress.maxPoints <= 100)
            {
                highScoreRange = "AB_50-100";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.maxPoints > 100 && GameGlobal.Instance.gameProgress.myProgress.maxPoints <= 200)
            {
                highScoreRange = "AC_100-200";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.maxPoints > 200 && GameGlobal.Instance.gameProgress.myProgress.maxPoints <= 300)
            {
                highScoreRange = "AD_200-300";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.maxPoints > 300 && GameGlobal.Instance.gameProgress.myProgress.maxPoints <= 400)
            {
                highScoreRange = "AE_300-400";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.maxPoints > 400 && GameGlobal.Instance.gameProgress.myProgress.maxPoints <= 500)
            {
                highScoreRange = "AF_400-500";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.maxPoints > 500 && GameGlobal.Instance.gameProgress.myProgress.maxPoints <= 1000)
            {
                highScoreRange = "AG_500-1000";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.maxPoints > 1000 && GameGlobal.Instance.gameProgress.myProgress.maxPoints <= 2000)
            {
                highScoreRange = "AH_1000-2000";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.maxPoints > 2000 && GameGlobal.Instance.gameProgress.myProgress.maxPoints <= 5000)
            {
                highScoreRange = "AI_2000-5000";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.maxPoints > 5000 && GameGlobal.Instance.gameProgress.myProgress.maxPoints <= 10000)
            {
                // Worked case: a stored best of 8000 lands here as "AJ_5000-10000", even when this
                // run's points fall in a low band such as "AA_0-50".
                highScoreRange = "AJ_5000-10000";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.maxPoints > 10000 && GameGlobal.Instance.gameProgress.myProgress.maxPoints <= 15000)
            {
                highScoreRange = "AK_10000-15000";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.maxPoints > 15000 && GameGlobal.Instance.gameProgress.myProgress.maxPoints <= 30000)
            {
                highScoreRange = "AL_15000-30000";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.maxPoints > 30000 && GameGlobal.Instance.gameProgress.myProgress.maxPoints <= 50000)
            {
                highScoreRange = "AM_30000-50000";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.maxPoints > 50000 && GameGlobal.Instance.gameProgress.myProgress.maxPoints <= 100000)
            {
                highScoreRange = "AN_50000-100000";
            }
            else
            {
                // The stored best uses the same final catch-all as the run's points.
                highScoreRange = "AO_100000-200000";
            }
            // Same ranges, applied to the stored lifetime coin total.
            totalCoinsRange = "_0-50";
            // Worked case: a lifetime coin total of 3500 passes > 2000 && <= 5000 further down and
            // is sent as "AI_2000-5000".
            if (GameGlobal.Instance.gameProgress.myProgress.totalCoins >= 0 && GameGlobal.Instance.gameProgress.myProgress.totalCoins <= 50)
            {
                totalCoinsRange = "AA_0-50";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.totalCoins > 50 && GameGlobal.Instance.gameProgress.myProgress.totalCoins <= 100)
            {
                totalCoinsRange = "AB_50-100";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.totalCoins > 100 && GameGlobal.Instance.gameProgress.myProgress.totalCoins <= 200)
            {
                totalCoinsRange = "AC_100-200";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.totalCoins > 200 && GameGlobal.Instance.gameProgress.myProgress.totalCoins <= 300)
            {
                totalCoinsRange = "AD_200-300";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.totalCoins > 300 && GameGlobal.Instance.gameProgress.myProgress.totalCoins <= 400)
            {
                totalCoinsRange = "AE_300-400";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.totalCoins > 400 && GameGlobal.Instance.gameProgress.myProgress.totalCoins <= 500)
            {
                totalCoinsRange = "AF_400-500";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.totalCoins > 500 && GameGlobal.Instance.gameProgress.myProgress.totalCoins <= 1000)
            {
                totalCoinsRange = "AG_500-1000";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.totalCoins > 1000 && GameGlobal.Instance.gameProgress.myProgress.totalCoins <= 2000)
            {
                totalCoinsRange = "AH_1000-2000";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.totalCoins > 2000 && GameGlobal.Instance.gameProgress.myProgress.totalCoins <= 5000)
            {
                totalCoinsRange = "AI_2000-5000";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.totalCoins > 5000 && GameGlobal.Instance.gameProgress.myProgress.totalCoins <= 10000)
            {
                totalCoinsRange = "AJ_5000-10000";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.totalCoins > 10000 && GameGlobal.Instance.gameProgress.myProgress.totalCoins <= 15000)
            {
                totalCoinsRange = "AK_10000-15000";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.totalCoins > 15000 && GameGlobal.Instance.gameProgress.myProgress.totalCoins <= 30000)
            {
                totalCoinsRange = "AL_15000-30000";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.totalCoins > 30000 && GameGlobal.Instance.gameProgress.myProgress.totalCoins <= 50000)
            {
                totalCoinsRange = "AM_30000-50000";
            }
            else if (GameGlobal.Instance.gameProgress.myProgress.totalCoins > 50000 && GameGlobal.Instance.gameProgress.myProgress.totalCoins <= 100000)
            {
                totalCoinsRange = "AN_50000-100000";
            }
            else
            {
                // Totals above 100000 are grouped here as well.
                totalCoinsRange = "AO_100000-200000";
            }

            // Same ranges, applied to the coins earned in this run.
            currentCoinsRange = "_0-50";
            // Worked case: ending a run with 0 coins gives "AA_0-50", and 101 coins gives
            // "AC_100-200".
            if (myGameManager.currentCoins >= 0 && myGameManager.currentCoins <= 50)
            {
                currentCoinsRange = "AA_0-50";
            }
            else if (myGameManager.currentCoins > 50 && myGameManager.currentCoins <= 100)
            {
                currentCoinsRange = "AB_50-100";
            }
            else if (myGameManager.currentCoins > 100 && myGameManager.currentCoins <= 200)
            {
                currentCoinsRange = "AC_100-200";
            }
            else if (myGameManager.currentCoins > 200 && myGameManager.currentCoins <= 300)
            {
                currentCoinsRange = "AD_200-300";
            }
            else if (myGameManager.currentCoins > 300 && myGameManager.currentCoins <= 400)
            {
                currentCoinsRange = "AE_300-400";
            }
            else if (myGameManager.currentCoins > 400 && myGameManager.currentCoins <= 500)
            {
                currentCoinsRange = "AF_400-500";
            }
            else if (myGameManager.currentCoins > 500 && myGameManager.currentCoins <= 1000)
            {
                currentCoinsRange = "AG_500-1000";
            }
            else if (myGameManager.currentCoins > 1000 && myGameManager.currentCoins <= 2000)
            {
                currentCoinsRange = "AH_1000-2000";
            }
            else if (myGameManager.currentCoins > 2000 && myGameManager.currentCoins <= 5000)
            {
                currentCoinsRange = "AI_2000-5000";
            }
            else if (myGameManager.currentCoins > 5000 && myGameManager.currentCoins <= 10000)
            {
                currentCoinsRange = "AJ_5000-10000";
            }
            else if (myGameManager.currentCoins > 10000 && myGameManager.currentCoins <= 15000)
            {
                currentCoinsRange = "AK_10000-15000";
            }
            else if (myGameManager.currentCoins > 15000 && myGameManager.currentCoins <= 30000)
            {
                currentCoinsRange = "AL_15000-30000";
            }
            else if (myGameManager.currentCoins > 30000 && myGameManager.currentCoins <= 50000)
            {
                currentCoinsRange = "AM_30000-50000";
            }
            else if (myGameManager.currentCoins > 50000 && myGameManager.currentCoins <= 100000)
            {
                currentCoinsRange = "AN_50000-100000";
            }
            else
            {
                // Run coins above 100000 share this single label.
                currentCoinsRange = "AO_100000-200000";
            }

            // Order matters: the "0" is appended first and the number afterwards, so the padding
            // lands in front.
            strDificult = string.Empty;

            // Pads single digits to two, so difficulty 7 becomes "07" and 12 stays "12", keeping
            // the labels in text order.
            if (Sector.instance.GetDifficult() < 10)
            {
                // Only one "0" is ever added, which brings a single-digit value up to two
                // characters.
                strDificult += "0";
            }

            // Joining with a string turns the number into its decimal text. Difficulty 12 skips
            // the padding and gives "12", and 100 gives "100": three digits, with nothing trimmed.
            strDificult = strDificult + string.Empty + Sector.instance.GetDifficult();

            // This is built the same way as the difficulty label, from the character number in
            // stored progress.
            strPJ = string.Empty;

            // Same two-digit padding for the character number: 3 becomes "03".
            if (GameGlobal.Instance.gameProgress.myProgress.currentPJ < 10)
            {
                strPJ += "0";
            }

            // Worked case: character 10 gets no padding, stays "10", and goes out as "_010" after
            // the prefix below.
            strPJ = strPJ + string.Empty + GameGlobal.Instance.gameProgress.myProgress.currentPJ;

            // This is built the same way again, from the run's weapon level.
            strWeaponLevel = string.Empty;

            // Same two-digit padding for the weapon level: 5 becomes "05".
            if (myGameManager.weaponLevel < 10)
            {
                strWeaponLevel += "0";
            }

            // Worked case: weapon level 5 becomes "05" here and is sent as "_05".
            strWeaponLevel = strWeaponLevel + string.Empty + myGameManager.weaponLevel;

            // This dictionary holds nine values, all strings, so this event carries text labels
            // while gameOverI carries the numbers.
            Dictionary<string, object> parameters2 = new Dictionary<string, object>();
            parameters2.Add("GOcurrentPointsL", pointsRange);
            parameters2.Add("GOhighScoreL", highScoreRange);
            parameters2.Add("GOcurrentCoinsL", currentCoinsRange);
            parameters2.Add("GOtotalCoinsL", totalCoinsRange);
            // Worked case: difficulty 7 is sent as "_07", and 12 as "_12".
            parameters2.Add("GOdifficultL", "_" + strDificult);
            // An extra "0" goes in front of the padded value, so character 3 is sent as "_003".
            parameters2.Add("GOpjNumberL", "_0" + strPJ);
            // There is no padding here, so shotgun 5 goes out as "_05" but 12 goes out as "_012";
            // the prefix is always the same.
            parameters2.Add("GOshotgunL", "_0" + GameGlobal.Instance.gameProgress.myProgress.currentShotgun);
            // The key ends in "I" even though the value is a label. It is one of
            // "_Continue_coins_video", "_Continue_video", "_Continue_coins" or
            // "_Continue_nothing".
            parameters2.Add("GOcontinueI", "_" + textContinue);
            // The key ends in "IL", unlike the other "L" keys; dashboards must use this exact
            // name.
            parameters2.Add("GOweaponLevelIL", "_" + strWeaponLevel);

            // The method keeps no state between calls, so every later EndGame state sends both
            // events again.
            Analytics.CustomEvent("gameOverL", parameters2);
        }
    }

    /// <summary>
    /// Every video sender bumps both the lifetime and session counters before sending, so the sent
    /// values already include this view: the first view of a session is "sesion1".
    /// </summary>
    public void SendVideoContinue()
    {
        // The return comes before the increments, so editor play leaves videoLifetime and
        // videoSession unchanged.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        // Worked case: with videoLifetime at 11 and videoSession at 0 before the call, the event
        // carries "lifetime12" and "sesion1", and the counters stay at 12 and 1.
        GameGlobal.Instance.gameProgress.myProgress.videoLifetime++;
        GameGlobal.Instance.gameProgress.myProgress.videoSession++;

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // "total" is always 1, so summing it counts events; the counters travel as text labels,
        // like "lifetime12".
        parameters.Add("total", 1);
        parameters.Add("lifetime", "lifetime" + GameGlobal.Instance.gameProgress.myProgress.videoLifetime);
        // The key and prefix "sesion" are spelled as they stand, and filters on this event have to
        // use that exact string.
        parameters.Add("sesion", "sesion" + GameGlobal.Instance.gameProgress.myProgress.videoSession);
        // "tipo" is the only field that tells the video kinds apart; every kind goes under the
        // single event name "Video".
        parameters.Add("tipo", "VideoContinue");
        Analytics.CustomEvent("Video", parameters);
    }

    /// <summary>
    /// This follows the same steps as SendVideoContinue; only the "tipo" value differs.
    /// </summary>
    public void SendVideoMoreCoins()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        // All the video senders share these counters. A continue video followed by this one
        // therefore carries lifetime values one apart, for example "lifetime12" then "lifetime13".
        GameGlobal.Instance.gameProgress.myProgress.videoLifetime++;
        GameGlobal.Instance.gameProgress.myProgress.videoSession++;

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("total", 1);
        parameters.Add("lifetime", "lifetime" + GameGlobal.Instance.gameProgress.myProgress.videoLifetime);
        parameters.Add("sesion", "sesion" + GameGlobal.Instance.gameProgress.myProgress.videoSession);
        parameters.Add("tipo", "VideoCoins");
        Analytics.CustomEvent("Video", parameters);
    }

    /// <summary>
    /// This is one of five weapon video senders that differ only in the "tipo" suffix, 01 to 05.
    /// </summary>
    public void SendVideoWeapon01()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        GameGlobal.Instance.gameProgress.myProgress.videoLifetime++;
        GameGlobal.Instance.gameProgress.myProgress.videoSession++;

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("total", 1);
        parameters.Add("lifetime", "lifetime" + GameGlobal.Instance.gameProgress.myProgress.videoLifetime);
        parameters.Add("sesion", "sesion" + GameGlobal.Instance.gameProgress.myProgress.videoSession);
        parameters.Add("tipo", "VideoWeapon01");
        Analytics.CustomEvent("Video", parameters);
    }

    /// <summary>
    /// This is identical to SendVideoWeapon01 apart from the type "VideoWeapon02".
    /// </summary>
    public void SendVideoWeapon02()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        GameGlobal.Instance.gameProgress.myProgress.videoLifetime++;
        GameGlobal.Instance.gameProgress.myProgress.videoSession++;

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("total", 1);
        parameters.Add("lifetime", "lifetime" + GameGlobal.Instance.gameProgress.myProgress.videoLifetime);
        parameters.Add("sesion", "sesion" + GameGlobal.Instance.gameProgress.myProgress.videoSession);
        parameters.Add("tipo", "VideoWeapon02");
        Analytics.CustomEvent("Video", parameters);
    }

    /// <summary>
    /// This is identical to SendVideoWeapon01 apart from the type "VideoWeapon03".
    /// </summary>
    public void SendVideoWeapon03()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        GameGlobal.Instance.gameProgress.myProgress.videoLifetime++;
        GameGlobal.Instance.gameProgress.myProgress.videoSession++;

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("total", 1);
        parameters.Add("lifetime", "lifetime" + GameGlobal.Instance.gameProgress.myProgress.videoLifetime);
        parameters.Add("sesion", "sesion" + GameGlobal.Instance.gameProgress.myProgress.videoSession);
        parameters.Add("tipo", "VideoWeapon03");
        Analytics.CustomEvent("Video", parameters);
    }

    /// <summary>
    /// This is identical to SendVideoWeapon01 apart from the type "VideoWeapon04".
    /// </summary>
    public void SendVideoWeapon04()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        GameGlobal.Instance.gameProgress.myProgress.videoLifetime++;
        GameGlobal.Instance.gameProgress.myProgress.videoSession++;

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("total", 1);
        parameters.Add("lifetime", "lifetime" + GameGlobal.Instance.gameProgress.myProgress.videoLifetime);
        parameters.Add("sesion", "sesion" + GameGlobal.Instance.gameProgress.myProgress.videoSession);
        parameters.Add("tipo", "VideoWeapon04");
        Analytics.CustomEvent("Video", parameters);
    }

    /// <summary>
    /// This is identical to SendVideoWeapon01 apart from the type "VideoWeapon05".
    /// </summary>
    public void SendVideoWeapon05()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }

        GameGlobal.Instance.gameProgress.myProgress.videoLifetime++;
        GameGlobal.Instance.gameProgress.myProgress.videoSession++;

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("total", 1);
        parameters.Add("lifetime", "lifetime" + GameGlobal.Instance.gameProgress.myProgress.videoLifetime);
        parameters.Add("sesion", "sesion" + GameGlobal.Instance.gameProgress.myProgress.videoSession);
        parameters.Add("tipo", "VideoWeapon05");
        Analytics.CustomEvent("Video", parameters);
    }

    /// <summary>
    /// pj is appended as given, so "3" gives the type "VideoPJ3".
    /// </summary>
    public void SendVideoPJ(string pj)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }

        // It shares the counters with the other video senders, so a character video also advances
        // the lifetime and session numbers those senders report.
        GameGlobal.Instance.gameProgress.myProgress.videoLifetime++;
        GameGlobal.Instance.gameProgress.myProgress.videoSession++;

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("total", 1);
        parameters.Add("lifetime", "lifetime" + GameGlobal.Instance.gameProgress.myProgress.videoLifetime);
        parameters.Add("sesion", "sesion" + GameGlobal.Instance.gameProgress.myProgress.videoSession);
        // A null pj gives plain "VideoPJ", because C# string concatenation treats null as empty.
        parameters.Add("tipo", "VideoPJ" + pj);
        Analytics.CustomEvent("Video", parameters);
    }

    /// <summary>
    /// The counter is incremented before the check, so the achievement unlock is requested only on
    /// the first win.
    /// </summary>
    public void SendWinACharacter()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        // The editor check returns first, so editor wins never reach this increment or the
        // first-win test.
        GameGlobal.Instance.gameProgress.myProgress.numWinAChar++;

        // Because the test is equality, later wins, with the counter at 2 or more, skip the
        // achievement request.
        if (GameGlobal.Instance.gameProgress.myProgress.numWinAChar == 1)
            Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_WIN_CHARACTER", true);

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("total", 1);
        // Worked case: the third win sends "char3" under the "lifetime" key.
        parameters.Add("lifetime", "char" + GameGlobal.Instance.gameProgress.myProgress.numWinAChar);
        Analytics.CustomEvent("WinACharacter", parameters);
    }

    public void SendTutoFinish()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        // Only the event name is sent. There is no counter, so repeated calls send identical
        // events.
        Analytics.CustomEvent("TutorialFinished", null);
    }

    /// <summary>
    /// This is the only sender without the editor check, so it also sends from the editor.
    /// </summary>
    public void SendInitGame()
    {
        
        // This method reads and changes no progress data, so it does not depend on GameGlobal or
        // Sector being set up.
        Analytics.CustomEvent("GameStarted", null);
    }

    /// <summary>
    /// The product id is sent as a label with the "inapp" prefix, and the lifetime purchase count
    /// goes with it.
    /// </summary>
    public void InAPP(string inapp)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        // Worked case: a stored purchase count of 2 becomes 3, and the event carries "lifetime3".
        GameGlobal.Instance.gameProgress.myProgress.inAppLifetime++;

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("total", 1);
        // The id is appended as given, so "5" becomes "inapp5" and a null id gives just "inapp".
        parameters.Add("inApp", "inapp" + inapp);
        parameters.Add("lifetime", "lifetime" + GameGlobal.Instance.gameProgress.myProgress.inAppLifetime);
        Analytics.CustomEvent("InApp", parameters);
    }

    /// <summary>
    /// The gift id is sent under the "lifetime" key, not as a counter.
    /// </summary>
    public void Regalo(string regalo)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        // Nothing in progress changes, so sending the same gift twice produces two identical
        // events.
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("total", 1);
        // Worked case: a gift id of "2" is sent as "regalo2".
        parameters.Add("lifetime", "regalo" + regalo);
        Analytics.CustomEvent("Regalo", parameters);
    }

    /// <summary>
    /// The button name is sent unchanged with no prefix, unlike the other labelled senders.
    /// </summary>
    public void Buttons(string button)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("total", 1);
        parameters.Add("button", button);
        Analytics.CustomEvent("Buttons", parameters);
    }

    /// <summary>
    /// The boss count goes up on every kill, but "BossDie" is sent only for the first kill ever, so
    /// its "anyBoss" label is always "anyboss1".
    /// </summary>
    public void Boss()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        // This increment runs on every kill, even though only the first kill reaches the send
        // below.
        GameGlobal.Instance.gameProgress.myProgress.numBosses++;

        // Worked case: the first kill makes numBosses 1 and sends the event. Later kills raise the
        // count to 2, 3 and so on without sending anything.
        if (GameGlobal.Instance.gameProgress.myProgress.numBosses == 1)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("totalBoss", 1);
            // The difficulty label here is unpadded, for example "difficult7", unlike the "_07"
            // form in gameOverL.
            parameters.Add("difficult", "difficult" + Sector.instance.GetDifficult());
            parameters.Add("anyBoss", "anyboss" + GameGlobal.Instance.gameProgress.myProgress.numBosses);
            Analytics.CustomEvent("BossDie", parameters);
        }
    }

    /// <summary>
    /// Unlike Boss, this sends "MiniBossDie" on every kill; the achievement is requested only on
    /// the first.
    /// </summary>
    public void MiniBoss()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        // The editor check comes before this increment, so editor kills never count toward the
        // first-kill achievement test.
        GameGlobal.Instance.gameProgress.myProgress.numMiniBosses++;

        // The request is made before the event is sent, and only when the count has just become 1.
        if (GameGlobal.Instance.gameProgress.myProgress.numMiniBosses == 1)
            Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_MINI_BOSS", true);

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("totalMiniBoss", 1);
        parameters.Add("difficult", "difficult" + Sector.instance.GetDifficult());
        // Worked case: the third mini-boss kill sends "anyminiboss3", with the difficulty in the
        // same unpadded form as in Boss.
        parameters.Add("anyMiniBoss", "anyminiboss" + GameGlobal.Instance.gameProgress.myProgress.numMiniBosses);
        Analytics.CustomEvent("MiniBossDie", parameters);
    }

    /// <summary>
    /// The four social senders carry no parameters and touch no counters; each call sends exactly
    /// one event.
    /// </summary>
    public void FacebookRead()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }

        Analytics.CustomEvent("FacebookRead", null);
    }

    /// <summary>
    /// This sends only the "FacebookWrite" event name after the editor check.
    /// </summary>
    public void FacebookWrite()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        Analytics.CustomEvent("FacebookWrite", null);
    }

    /// <summary>
    /// Like the other social senders, repeated calls send identical "FacebookInvite" events.
    /// </summary>
    public void FacebookInvite()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        Analytics.CustomEvent("FacebookInvite", null);
    }

    /// <summary>
    /// The method name and the event name use a different word order: this sends
    /// "FacebookPreInvite", and that is the string any filter has to match.
    /// </summary>
    public void PreFacebookInvite()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        Analytics.CustomEvent("FacebookPreInvite", null);
    }
}
