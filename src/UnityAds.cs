/*
 * Plays Unity rewarded videos on request and, when one finishes, writes 1 under the dog or track
 * name captured as the video started. UIHandler's Update reads those same PlayerPrefs keys each
 * frame, so a finished video shows the play button for that item. Start initializes the ad service
 * before any button can use it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Plays rewarded videos that, once watched to the end, unlock the dog or track named in UIHandler.dog_name or
/// UIHandler.track_name. When no video is ready it shows a "video unavailable" panel instead.
/// </summary>
public class UnityAds : MonoBehaviour
{
    public  GameObject admob;
    public static string str;
    private bool flag;
    /// <summary>
    /// Copied at show time, so the callback still rewards the item shown when the video began even
    /// if the selection changes meanwhile.
    /// </summary>
    private string reward;
    public GameObject video_unavailable;

    void Awake()
    {
        // Runs before SetActive(false), because FindGameObjectWithTag does not find inactive
        // objects.
        video_unavailable = GameObject.FindGameObjectWithTag("video_not_available");
        video_unavailable.SetActive(false);
    }
    private void Start()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        admob.GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial();
    }

    // Update is called once per frame
    void Update()
    {
        // This key is never reset here, so after the first video the Watch_Video object is kept at
        // zero scale on every frame, also in later sessions.
        if(PlayerPrefs.GetInt("WatchVideoClicked")==1)
        if (GameObject.Find("Watch_Video"))         
            GameObject.Find("Watch_Video").GetComponent<RectTransform>().localScale = new Vector2(0,0);
    }


    public void ShowAd_dog()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackHandler;
        if (Advertisement.IsReady("rewardedVideo"))
        {
            reward = UIHandler.dog_name;
            Advertisement.Show("rewardedVideo", options);
            // Set when the video starts, not when it finishes.
            PlayerPrefs.SetInt("WatchVideoClicked", 1);
        }
        else
        {
            video_unavailable.SetActive(true);
        }
    }
    public void ShowAd_track()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackHandler;
        if (Advertisement.IsReady("rewardedVideo"))
        {
            reward = UIHandler.track_name;
            Advertisement.Show("rewardedVideo", options);
            PlayerPrefs.SetInt("WatchVideoClicked", 1);
        }
        else
        {
            video_unavailable.SetActive(true);
        }
    }

    public void close_video_unavailable()
    {
        video_unavailable.SetActive(false);
    }
   
    void AdCallbackHandler(ShowResult result)
    {
        // Skipped or failed videos grant nothing.
        if (result == ShowResult.Finished)
        {
            Debug.Log("Ad Finished. Rewarding player...");
            PlayerPrefs.SetInt(reward, 1);
            if(GameObject.Find("Desert Track"))
            {
            }
        }
    }
    IEnumerator renable(GameObject obj)
    {
        yield return (new WaitForSeconds(2f));
        obj.GetComponent<RectTransform>().localScale = new Vector2(0, 0);
    }

    public void ButtonClickedName(string btnname)
    {
        str = btnname;
        Debug.Log(str);
    }
   
}
