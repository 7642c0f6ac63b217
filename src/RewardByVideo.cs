/*
 * Handles rewarded video ads through static state shared by every instance. FindingVideo, or
 * FindingVideoForLessCoins, asks DeveloperCtaInterface whether a video is ready, then polls each
 * frame until its callback sets isChecked. GetOnceVideoActive reports a ready video once per
 * completed check. Watching a video grants coins only through the collectGems flag, which Update
 * turns into PickupGems followed by a new check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardByVideo : MonoBehaviour
{
    public bool restartInEnabled;
    public GameObject adAlarm;
    public GameObject lessCoins;
    private static GameObject adAlarmStatic;
    /// <summary>
    /// Static, so the key is set once per run even when a new instance starts in another scene.
    /// </summary>
    private static bool videoSetup;
    public static RewardByVideo _rewardVideo;
    public static bool collectGems;
    public static bool videoAvialble;
    /// <summary>
    /// isChecked is set by the availability callback. isFinding blocks a second search while one is
    /// running. isVideoChecking marks a finished check that GetOnceVideoActive has not yet
    /// consumed.
    /// </summary>
    static bool isChecked;
    static bool isFinding;
    static bool isVideoChecking;
    public static bool gemsByVideoAdRefresh;
    public static string gemsByVideoAd = string.Empty;
    public static bool pickupGemsByAd;

    // Use this for initialization
    void Start()
    {
        _rewardVideo = this;
        adAlarmStatic = adAlarm;
        if (!videoSetup)
        {
            videoSetup = true;
            Debug.Log("VideoSetup");

            string tapsellKey = "YOUR_TAPSELL_KEY";
            TapsellDeveloper.getInstance().setKey(tapsellKey);
        }
        // Skips a new check when an earlier instance has already found a video.
        if (!videoAvialble)
        {
            SetupNewVideo();
        }
        // The reduce-coins offer shows only while lessCoinsReward is below getVideoCoinsReward2.
        if (videoAvialble && lessCoins)
        {
            if (CenterManager.GameStore.lessCoinsReward < CenterManager.getVideoCoinsReward2)
            {
                lessCoins.SetActive(true);
            }
        }
    }

    private void OnEnable()
    {
        if (restartInEnabled)
        {
            SetupNewVideo();
        }
    }

    void SetupNewVideo()
    {
        RestartVideoChecking();
        StartCoroutine(FindingVideo());
    }

    // Update is called once per frame
    void Update()
    {
        // The grant callback only raises collectGems; the reward and the next search happen here
        // in Update.
        if (collectGems)
        {
            collectGems = false;
            PickupGems();
            SetupNewVideo();
        }
        if (GameManager._gManager.getAvilableVideoOnTime)
        {
            // Runs once per successful check. Turning the alarm off and on again fires its
            // OnDisable and OnEnable once more.
            if (GetOnceVideoActive())
            {
                if (gemsByVideoAd == string.Empty)
                {
                    gemsByVideoAdRefresh = true;
                }
                pickupGemsByAd = false;
                if (adAlarmStatic)
                {
                    adAlarmStatic.SetActive(false);
                    adAlarmStatic.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Adds getVideoCoinsReward coins, raises both refresh flags and updates GameManager's
    /// messages, leaving the alarm hidden.
    /// </summary>
    static void PickupGems()
    {
        if (adAlarmStatic)
        {
            adAlarmStatic.SetActive(false);
        }
        CenterManager.GameStore.SetCoinsScore(CenterManager.getVideoCoinsReward);
        gemsByVideoAdRefresh = true;
        pickupGemsByAd = true;
        GameManager._gManager.MessageSetup();
        if (adAlarmStatic)
        {
            adAlarmStatic.SetActive(false);
        }
    }

    public static void RestartVideoChecking()
    {
        // Clearing isFinding lets the next FindingVideo start even if an earlier search has not
        // finished.
        videoAvialble = false;
        isChecked = false;
        isFinding = false;
    }

    public static IEnumerator FindingVideo()
    {
        // After one frame, a call made while a search is running returns without querying
        // DeveloperCtaInterface.
        yield return new WaitForEndOfFrame();
        if (isFinding)
            yield break;
        isChecked = false;
        isFinding = true;
        videoAvialble = false;
        isVideoChecking = false;

        System.Action<bool, bool> actionFX = (bool connected, bool isAvailable) =>
        {
            Debug.Log("Connect: " + connected + " IsAvailable: " + isAvailable);
            GameManager._gManager.videoSeenStepB = isAvailable;
            if (isAvailable)
            {
                videoAvialble = true;
                GameManager._gManager.MessageSetup();
            }
            isChecked = true;
        };
        DeveloperCtaInterface.getInstance()
                    .checkCtaAvailability(DeveloperCtaInterface.VIDEO_PLAY, 0, true, actionFX);
        // Polls once per frame. If the callback never runs, isFinding stays true until
        // RestartVideoChecking clears it.
        while (!isChecked)
        {
            yield return new WaitForEndOfFrame();
        }
        isFinding = false;
        isVideoChecking = true;
    }

    public void WatchingVideo()
    {
        collectGems = false;
        System.Action<bool, bool, int> actionGrant = (bool connected, bool isAvailable, int award) =>
        {
            collectGems = false;
            Debug.Log("Connect: " + connected + " IsAvailable: " + isAvailable + " Award: " + award);
            GameManager._gManager.videoSeenStepB = isAvailable;
            if (isAvailable)
            {
                // Only awards above 3 grant coins; smaller or unavailable results leave
                // collectGems false.
                if (award > 3)
                {
                    collectGems = true;
                    GameManager._gManager.VideoADSTime();
                }
            }
        };

        DeveloperCtaInterface.getInstance()
                .showNewCta(DeveloperCtaInterface.VIDEO_PLAY, 0, actionGrant);
    }

    /// <summary>
    /// Consumes isVideoChecking, so after one successful check only the first call returns true.
    /// </summary>
    public static bool GetOnceVideoActive()
    {
        bool retValue = false;
        if (videoAvialble && isVideoChecking)
        {
            isVideoChecking = false;
            retValue = true;
        }
        return retValue;
    }

    /// <summary>
    /// The same search as FindingVideo, sharing its static flags, but it also shows or hides
    /// lessCoins by comparing against getVideoCoinsReward2.
    /// </summary>
    public IEnumerator FindingVideoForLessCoins()
    {
        yield return new WaitForEndOfFrame();
        if (isFinding)
            yield break;
        isChecked = false;
        isFinding = true;
        videoAvialble = false;
        isVideoChecking = false;

        System.Action<bool, bool> actionFX = (bool connected, bool isAvailable) =>
        {
            Debug.Log("Connect: " + connected + " IsAvailable: " + isAvailable);
            GameManager._gManager.videoSeenStepB = isAvailable;
            if (isAvailable)
            {
                videoAvialble = true;
                if (lessCoins)
                {
                    if (CenterManager.GameStore.lessCoinsReward < CenterManager.getVideoCoinsReward2)
                    {
                        lessCoins.SetActive(true);
                    }
                    else
                    {
                        lessCoins.SetActive(false);
                    }
                }
            }
            isChecked = true;
        };
        DeveloperCtaInterface.getInstance()
                    .checkCtaAvailability(DeveloperCtaInterface.VIDEO_PLAY, 0, true, actionFX);
        while (!isChecked)
        {
            yield return new WaitForEndOfFrame();
        }
        isFinding = false;
        isVideoChecking = true;
    }

    public void WatchingVideoForLessCoins()
    {
        System.Action<bool, bool, int> actionGrant = (bool connected, bool isAvailable, int award) =>
        {
            Debug.Log("Connect: " + connected + " IsAvailable: " + isAvailable + " Award: " + award);
            GameManager._gManager.videoSeenStepB = isAvailable;
            if (isAvailable)
            {
                // This path accepts awards above 1 and hides the offer once LessCoinsByVideo has
                // run.
                if (award > 1)
                {
                    GameManager._gManager.LessCoinsByVideo();
                    if (lessCoins)
                    {
                        lessCoins.SetActive(false);
                    }
                }
            }
        };

        DeveloperCtaInterface.getInstance()
                .showNewCta(DeveloperCtaInterface.VIDEO_PLAY, 0, actionGrant);
    }
}
