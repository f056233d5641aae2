/*
 * Drives the menu scene through Program.Do as typed commands would, then checks which objects are
 * active, what PlayerPrefs holds and which lines the stubs printed. The constructor sends console
 * output and errors into two writers, clears PlayerPrefs and starts the scene, so each test begins
 * from a freshly loaded scene after its first frame. Run feeds commands in order; most advance one
 * frame, and a wait advances as many 1/60 s frames as its seconds cover. Timing checks therefore
 * bracket a moment between two waits rather than hitting it exactly, and Count matches whole
 * printed lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// Engine state is static, so the tests run one at a time, each from a freshly loaded scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Everything printed since the constructor stays in these writers, so counts include lines
    /// from start-up and from every earlier step of the same test.
    /// </summary>
    readonly StringWriter output = new StringWriter(), log = new StringWriter();
    readonly UIHandler ui;
    readonly UnityAds ads;

    /// <summary>
    /// Order matters: the writers must be in place before Program.Start so that start-up lines are
    /// captured, and PlayerPrefs is static, so it is cleared first or values bought in an earlier
    /// test would carry over.
    /// </summary>
    public JobTests()
    {
        Console.SetOut(output);
        Console.SetError(log);
        PlayerPrefs.DeleteAll();
        GameObject manager = Program.Start();
        ui = manager.GetComponent<UIHandler>();
        ads = manager.GetComponent<UnityAds>();
    }

    static void Run(params string[] lines) { foreach (string line in lines) Program.Do(line); }

    /// <summary>
    /// Exact line match: a count of "Unity Ads: video plays" leaves out lines such as "Unity Ads:
    /// video plays (video)".
    /// </summary>
    int Count(string line) => output.ToString().Split(Environment.NewLine).Count(l => l == line);

    /// <summary>
    /// Uses activeInHierarchy, so an object under a hidden screen counts as hidden even when its
    /// own flag is set.
    /// </summary>
    static bool Shown(GameObject o) => o.activeInHierarchy;

    [Fact]
    public void OpeningTheMenuShowsOnlyTheMainMenuAndUnlocksTheFirstTrackAndDog()
    {
        Assert.True(Shown(ui.mainMenuObject));
        Assert.All(new[] { ui.trackSelection, ui.DogSelection, ui.fakeloading, ui.scene_switch, ui.setting_panel, ui.popup_are_u_sure,
            ui.track_are_u_sure_panel, ui.close_the_game, ui.not_enough_score, ads.video_unavailable }, o => Assert.False(Shown(o)));
        // The first track and dog are expected to hold 1 after start-up; a key never set reads as
        // 0, as for the second dog.
        Assert.Equal(1, PlayerPrefs.GetInt(ui.tracks[0].name));
        Assert.Equal(1, PlayerPrefs.GetInt(ui.Dogs[0].name));
        Assert.Equal(0, PlayerPrefs.GetInt(ui.Dogs[1].name));
        Assert.Contains("Unity Ads: initialised for YOUR_UNITY_ADS_GAME_ID", output.ToString());
        Assert.Equal(2, Count("AdMob: interstitial loaded"));
        Assert.Contains("Screen: 1280x800, full screen", output.ToString());
    }

    [Fact]
    public void TheStartAdShowsOnce()
    {
        // Three seconds come to about 180 frames; the placement-less video is expected exactly
        // once in that span.
        Run("wait 3");
        Assert.Equal(1, Count("Unity Ads: video plays"));
    }

    [Fact]
    public void PlayGoesToTheTracks()
    {
        Run("PlayButton");
        Assert.False(Shown(ui.mainMenuObject));
        Assert.True(Shown(ui.trackSelection));
    }

    [Fact]
    public void BrowsingTracksWrapsAndShowsTheLockState()
    {
        Run("PlayButton", "RightButtonClicked");
        Assert.True(Shown(ui.tracks[1]) && !Shown(ui.tracks[0]));
        Assert.Equal(ui.tracks[1].name, UIHandler.track_name);
        Assert.True(Shown(ui.track_watch_button) && Shown(ui.track_purchase_button) && Shown(ui.track_lock_screen));
        Assert.False(Shown(ui.track_select_play_button));
        // From index 1, two lefts go to 0 and then wrap to the last track, index 2; one right from
        // there wraps back to 0.
        Run("LeftButtonClicked", "LeftButtonClicked");
        Assert.True(Shown(ui.tracks[2]));
        Run("RightButtonClicked");
        Assert.True(Shown(ui.tracks[0]) && Shown(ui.track_select_play_button));
        Assert.False(Shown(ui.track_watch_button));
    }

    [Fact]
    public void BuyingATrackTakes1000OrSaysNotEnoughScore()
    {
        // 999 is one short of the track price; the later 1000 is exactly enough and leaves 0.
        PlayerPrefs.SetInt("player_score", 999);
        Run("PlayButton", "RightButtonClicked", "show_popup_screen_track", "Sure_To_Purchase_Track");
        Assert.True(Shown(ui.not_enough_score));
        Assert.False(Shown(ui.track_are_u_sure_panel));
        Assert.Equal(0, PlayerPrefs.GetInt(ui.tracks[1].name));
        Assert.Equal(999, PlayerPrefs.GetInt("player_score"));
        Run("close_not_Enough_Coin_Popup", "show_popup_screen_track", "close_popup_screen");
        Assert.False(Shown(ui.not_enough_score) || Shown(ui.track_are_u_sure_panel));
        PlayerPrefs.SetInt("player_score", 1000);
        Run("show_popup_screen_track", "Sure_To_Purchase_Track");
        Assert.Equal(0, PlayerPrefs.GetInt("player_score"));
        Assert.Equal(1, PlayerPrefs.GetInt(ui.tracks[1].name));
        Assert.True(Shown(ui.track_select_play_button));
        Assert.False(Shown(ui.track_are_u_sure_panel) || Shown(ui.not_enough_score));
    }

    [Fact]
    public void PlayingATrackLoadsForFiveSecondsWithAnInterstitialThenShowsTheDogs()
    {
        // Measured from the play click, the interstitial is expected between 2.4 and 2.6 s and the
        // dog screen between 4.8 and 5.1 s.
        Run("PlayButton", "track_play_button", "wait 2.4");
        Assert.True(Shown(ui.fakeloading));
        Assert.Equal(0, Count("AdMob: interstitial shows"));
        Run("wait 0.2");
        Assert.Equal(1, Count("AdMob: interstitial shows"));
        Run("wait 2.2");
        Assert.False(Shown(ui.DogSelection));
        Run("wait 0.3");
        Assert.True(Shown(ui.DogSelection));
        Assert.False(Shown(ui.fakeloading));
        // No "video" placement plays on this first pass through the loading; the next test expects
        // one after going Home first.
        Assert.Equal(0, Count("Unity Ads: video plays (video)"));
    }

    [Fact]
    public void AfterHomeTheTrackLoadingShowsTheUnityVideoOnce()
    {
        Run("HomeButton", "PlayButton", "track_play_button", "wait 5.1");
        Assert.Equal(1, Count("Unity Ads: video plays (video)"));
    }

    [Fact]
    public void BrowsingDogsWrapsAndShowsTheLockState()
    {
        Run("DogRightButtonClicked");
        // The dog screen is never opened in this test, so activeSelf is checked; activeInHierarchy
        // would be false for every dog.
        Assert.True(ui.Dogs[1].activeSelf && !ui.Dogs[0].activeSelf);
        Assert.Equal(ui.Dogs[1].name, UIHandler.dog_name);
        Assert.True(ui.watch_video.activeSelf && ui.purchase_button.activeSelf && ui.lock_screen_image.activeSelf);
        Assert.False(ui.play_button.activeSelf);
        // From index 1, two lefts go to 0 and then wrap to the last dog, index 3; one right from
        // there wraps back to 0.
        Run("DogLeftDogButtonClicked", "DogLeftDogButtonClicked");
        Assert.True(ui.Dogs[3].activeSelf);
        Run("DogRightButtonClicked");
        Assert.True(ui.Dogs[0].activeSelf && ui.play_button.activeSelf);
        Assert.False(ui.watch_video.activeSelf);
    }

    [Fact]
    public void BuyingADogTakes2000OrSaysNotEnoughScore()
    {
        PlayerPrefs.SetInt("player_score", 1999);
        // 1999 is one short of the dog price, and 2000 is exactly enough and leaves 0.
        Run("DogRightButtonClicked", "show_popup_screen_dog", "Sure_To_Purchase_Dog");
        Assert.True(Shown(ui.not_enough_score));
        Assert.False(ui.popup_are_u_sure.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt(ui.Dogs[1].name));
        Assert.Equal(1999, PlayerPrefs.GetInt("player_score"));
        PlayerPrefs.SetInt("player_score", 2000);
        Run("close_not_Enough_Coin_Popup", "show_popup_screen_dog", "Sure_To_Purchase_Dog");
        Assert.Equal(0, PlayerPrefs.GetInt("player_score"));
        Assert.Equal(1, PlayerPrefs.GetInt(ui.Dogs[1].name));
        Assert.False(ui.popup_are_u_sure.activeSelf || Shown(ui.not_enough_score));
    }

    [Fact]
    public void TheRaceLoadsForFiveSecondsThenLoadsTheGameplayScene()
    {
        // After 5.1 s the dog screen is up; race loading is then expected to swap image 1 for
        // image 2 by 2.6 s and load the gameplay scene by 5.2 s.
        Run("PlayButton", "track_play_button", "wait 5.1", "Load_Game_Scene");
        Assert.False(Shown(ui.DogSelection));
        Assert.True(Shown(ui.scene_switch) && Shown(ui.dog_slider_image1) && !Shown(ui.dog_slider_image2));
        Run("wait 2.6");
        Assert.True(Shown(ui.dog_slider_image2) && !Shown(ui.dog_slider_image1));
        Assert.False(PlayerLoop.Ended);
        Run("wait 2.6");
        // LoadScene sets Ended during a frame, and PlayerLoop clears its object list at that
        // frame's end; the fields held here still point at the old objects.
        Assert.True(PlayerLoop.Ended);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Count("Loading scene Gameplay_Scene"));
    }

    [Fact]
    public void HomeAndBackReturnToTheMainMenuAndBackStopsTheLoading()
    {
        Run("PlayButton", "track_play_button", "wait 5.1", "HomeButton");
        Assert.True(Shown(ui.mainMenuObject));
        Assert.False(Shown(ui.DogSelection) || Shown(ui.trackSelection) || Shown(ui.fakeloading));
        // Back is pressed one second into the loading; an unchanged slider value a second later
        // shows the loading stopped advancing.
        Run("PlayButton", "track_play_button", "wait 1", "Dog_back_button");
        float stopped = ui.fakeLoadingSlider.value;
        Run("wait 1");
        Assert.Equal(stopped, ui.fakeLoadingSlider.value);
        Assert.True(Shown(ui.mainMenuObject));
        Assert.False(Shown(ui.DogSelection) || Shown(ui.trackSelection) || Shown(ui.fakeloading));
    }

    [Fact]
    public void SettingsTurnMusicAndSoundOffAndBothMuteTheListener()
    {
        // Handler names are as the scripts spell them: music_on turns music off, hiding the main
        // menu sound, and the listener is expected at 0 once both are off and back at 1 once both
        // are on.
        Run("Settingbutton", "music_on");
        Assert.True(Shown(ui.setting_panel) && Shown(ui.music_off_toggle));
        Assert.False(Shown(ui.music_on_toggle) || Shown(ui.main_menu_sound));
        Assert.Equal(1, AudioListener.volume);
        Run("sound_on");
        Assert.True(Shown(ui.sound_off_toggle) && !Shown(ui.sound_on_toggle));
        Assert.Equal(0, AudioListener.volume);
        Run("music_ff", "sound_ff");
        Assert.True(Shown(ui.music_on_toggle) && Shown(ui.main_menu_sound) && Shown(ui.sound_on_toggle));
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void QuitAsksFirstAndEscapeQuits()
    {
        Run("Settingbutton", "close_game_panel");
        Assert.True(Shown(ui.close_the_game));
        Run("did_not_close_game");
        Assert.False(Shown(ui.close_the_game) || Shown(ui.setting_panel));
        // close_game ends the run; Program.Start then reloads the scene so Escape can be tried on
        // a fresh one, and the count of 2 spans both runs because output is never reset.
        Run("close_game_panel", "close_game");
        Assert.True(PlayerLoop.Ended);
        Program.Start();
        Run("escape");
        Assert.True(PlayerLoop.Ended);
        Assert.Equal(2, Count("Application quits"));
    }

    [Fact]
    public void MoreGamesOpensTheStorePage()
    {
        Run("MoreGame");
        Assert.Contains("Opening https://play.google.com/store/apps/dev?id=", output.ToString());
    }

    [Fact]
    public void TheStoredScoreShowsOnTheFourLabels()
    {
        PlayerPrefs.SetInt("player_score", 1234);
        // A single frame after the score is stored, all four Score labels are expected to show it.
        PlayerLoop.Frame();
        Assert.Equal(4, PlayerLoop.Objects.Count(o => o.GetComponent<Text>()?.text == "1234"));
    }

    [Fact]
    public void ARewardedVideoUnlocksTheTrackOrDogOnShowAndShrinksTheWatchButton()
    {
        // With the stub's default Finished result the unlock is expected at once, with no wait.
        Run("PlayButton", "RightButtonClicked", "ShowAd_track");
        Assert.Equal(1, PlayerPrefs.GetInt(ui.tracks[1].name));
        Assert.True(Shown(ui.track_select_play_button));
        Run("track_play_button", "wait 5.1", "DogRightButtonClicked", "ShowAd_dog");
        Assert.Equal(1, PlayerPrefs.GetInt(ui.Dogs[1].name));
        Assert.True(Shown(ui.play_button));
        Assert.Equal(2, Count("Unity Ads: video plays (rewardedVideo)"));
        Run("DogRightButtonClicked");
        Assert.True(Shown(ui.watch_video));
        // The watch button stays active but has zero scale, which the printer treats as hidden.
        Assert.Equal(0, ui.watch_video.GetComponent<RectTransform>().localScale.x);
    }

    [Fact]
    public void WithNoVideoReadyTheUnavailablePanelShowsAndNothingUnlocks()
    {
        // Loading without running a frame leaves every behaviour's Start uncalled; the test
        // expects no video to be ready then, so both rewarded calls show the unavailable panel.
        UnityAds fresh = MenuScene.Load().GetComponent<UnityAds>();
        fresh.ShowAd_dog();
        Assert.True(Shown(fresh.video_unavailable));
        fresh.close_video_unavailable();
        fresh.ShowAd_track();
        Assert.True(Shown(fresh.video_unavailable));
        Assert.Equal(0, Count("Unity Ads: video plays (rewardedVideo)"));
        Assert.Equal(0, PlayerPrefs.GetInt("WatchVideoClicked"));
        fresh.close_video_unavailable();
        Assert.False(Shown(fresh.video_unavailable));
    }

    [Fact]
    public void ASkippedVideoOrAnUnloadedRewardedPlacementUnlocksNothing()
    {
        // PlayerLoop.Load resets these stub statics, so they do not leak into the next test, whose
        // constructor reloads the scene.
        Advertisement.viewerResult = ShowResult.Skipped;
        Run("PlayButton", "RightButtonClicked", "ShowAd_track", "DogRightButtonClicked", "ShowAd_dog");
        Assert.Equal(2, Count("Unity Ads: video plays (rewardedVideo)"));
        // Marking the rewarded placement as not loaded makes IsReady false for it alone, while
        // placement-less checks still pass.
        Advertisement.notLoaded = "rewardedVideo";
        Run("ShowAd_dog");
        Assert.True(Shown(ads.video_unavailable));
        Assert.Equal(0, PlayerPrefs.GetInt(ui.tracks[1].name) + PlayerPrefs.GetInt(ui.Dogs[1].name));
    }

    [Fact]
    public void AButtonNameIsLogged()
    {
        // The second word becomes the handler's one string argument, and Debug.Log writes to the
        // error writer captured in log.
        Run("ButtonClickedName Shop");
        Assert.Equal("Shop", log.ToString().Trim());
    }

    [Fact]
    public void AdOnClickShowsAVideo()
    {
        Run("UnityAdShow");
        // Output holds every line since start-up, so this count takes in any placement-less play
        // from start-up as well as the click's.
        Assert.Equal(2, Count("Unity Ads: video plays"));
    }
}
