/*
 * Wraps Unity Monetization reward videos. It initializes the service in Start, shows the placement
 * on request, and turns the result into game actions. A finished video unlocks the hint and answer
 * through UIManager. Two feedback panels each hide themselves two seconds after they were last
 * shown.
 */
using UnityEngine;
using UnityEngine.Monetization;

public class Ads : MonoBehaviour
{
    public static Ads Instance;
    private string gameId = "YOUR_GAME_ID";
    public string placementId = "rewardedVideo";

    public GameObject waitPanel;
    public GameObject textPanel;

    public void ShowWaitPanel()
    {
        // Cancelling the pending hide first restarts the two-second timer on repeat calls; Invoke
        // finds the method by its name string, so renaming HideWaitPanel breaks it without a
        // compile error.
        CancelInvoke("HideWaitPanel");
        waitPanel.SetActive(true);
        Invoke("HideWaitPanel",2f);
    }
    void HideWaitPanel()
    {
        waitPanel.SetActive(false);
    }

    public void ShowTextPanel()
    {
        CancelInvoke("HideTextPanel");
        textPanel.SetActive(true);
        Invoke("HideTextPanel", 2f);
    }
    void HideTextPanel()
    {
        textPanel.SetActive(false);
    }


    /// <summary>
    /// 单例模式创建实例
    /// </summary>
    void Start()
    {
        // Instance is set in Start, not Awake, so other scripts must not use Ads.Instance before
        // this Start has run; a second Ads leaves the first as Instance.
        if (Instance == null)
        {
            Instance = this;
        }

        // Initialize the Monetization service with the given Game ID
        if (Monetization.isSupported)
        {
            // The false argument turns test mode off.
            Monetization.Initialize(gameId, false);
        }
    }
    /// <summary>
    /// 播放视频广告
    /// </summary>
    public void ShowRewardedAd()
    {
        ShowAdCallbacks options = new ShowAdCallbacks();
        options.finishCallback = HandleShowResult;

        ShowAdPlacementContent ad = Monetization.GetPlacementContent(placementId) as ShowAdPlacementContent;
        // A placement that is not ready, or offline, gives no content: that is a failed video.
        if (ad == null)
        {
            HandleShowResult(ShowResult.Failed);
            return;
        }
        ad.Show(options);
    }

    private void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            HideWaitPanel();
            UIManager._instance.OpenHit();
            UIManager._instance.OpenAnswer();
        }
        else if (result == ShowResult.Skipped)
        {
            // DO NOT REWARD THE PLAYER
            HideWaitPanel();
            Debug.LogWarning("The player skipped the video - DO NOT REWARD!");
        }
        else if (result == ShowResult.Failed)
        {
            HideWaitPanel();
            ShowTextPanel();
            Debug.LogError("Video failed to show");
        }
    }
}
