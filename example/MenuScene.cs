// The menu scene as the engine would load it: the objects, names, tags and inspector fields that the
// scripts in src/ look up. Every object is active at load, as a scene is authored.
using UnityEngine;
using UnityEngine.UI;

public static class MenuScene
{
    /// <summary>Starts the game with the menu scene and returns the object that carries the scripts.</summary>
    public static GameObject Load()
    {
        // Load takes an Action with no result, so the built root comes back through this captured
        // local; PlayerLoop.Load first clears all objects and resets the ad state, then runs
        // Build, then calls Awake on each active behaviour, so every field set below is in place
        // before any script wakes.
        GameObject manager = null;
        PlayerLoop.Load(() => manager = Build());
        return manager;
    }

    /// <summary>
    /// Every object joins PlayerLoop.objects as it is constructed, so creation order is search
    /// order: GameObject.Find and FindGameObjectWithTag return the first active match, and Program
    /// prints siblings in this order.
    /// </summary>
    static GameObject Build()
    {
        // Program's printer skips any object that carries a MonoBehaviour, so Manager and AdMob
        // never appear in the printed view.
        GameObject manager = new GameObject("Manager");
        UIHandler ui = manager.AddComponent<UIHandler>();
        // Program dispatches typed commands to public methods on these three scripts, tried in
        // this order, so a name found on UIHandler is used before the others are looked at.
        UnityAds ads = manager.AddComponent<UnityAds>();
        manager.AddComponent<UnityAvertisement>();
        // Both scripts are given the same AdMob object, so they share one demo script and its one
        // loaded flag.
        ui.admob = ads.admob = new GameObject("AdMob");
        ui.admob.AddComponent<GoogleMobileAdsDemoScript>();

        ui.mainMenuObject = new GameObject("Main Menu");
        Tagged("Main Menu Sound", "main_menu_sound", ui.mainMenuObject);
        GameObject settings = Tagged("Settings", "setting_panel", ui.mainMenuObject);
        Tagged("Music On", "music_on_toggle", settings);
        Tagged("Music Off", "music_off_toggle", settings);
        Tagged("Sound On", "sound_on_toggle", settings);
        Tagged("Sound Off", "sound_off_toggle", settings);
        Tagged("Quit? Yes / No", "close_game", ui.mainMenuObject);

        ui.trackSelection = new GameObject("Track Selection");
        // Array order is browse order, index 0 first; as children of the selection screen they are
        // hidden whenever it is.
        ui.tracks = new[] { new GameObject("City Track", ui.trackSelection), new GameObject("Desert Track", ui.trackSelection), new GameObject("Snow Track", ui.trackSelection) };
        // Label adds a Text whose text starts empty; the scene has four such Score labels, which
        // the tests count.
        Label("Score", "panel_score_track", ui.trackSelection);
        Tagged("Play", "track_play_button", ui.trackSelection);
        Tagged("Watch Video", "track_watch_button", ui.trackSelection);
        Tagged("Purchase 1000", "track_purchase_button", ui.trackSelection);
        Tagged("Locked", "track_lock_screen", ui.trackSelection);
        // The popup's score label is a child of the popup panel, so it shows only when the panel
        // and the track screen are both active.
        Label("Score", "track_popup_score", Tagged("Sure to purchase?", "track_popup_panel", ui.trackSelection));

        ui.fakeloading = new GameObject("Loading");
        // The stub Slider clamps its value to 0 to 1, and the printer shows it with two decimals.
        ui.fakeLoadingSlider = new GameObject("Loading Bar", ui.fakeloading).AddComponent<Slider>();

        ui.DogSelection = new GameObject("Dog Selection");
        ui.Dogs = new[] { new GameObject("Greyhound", ui.DogSelection), new GameObject("Whippet", ui.DogSelection), new GameObject("Saluki", ui.DogSelection), new GameObject("Beagle", ui.DogSelection) };
        Label("Score", "panel_score_dog_screen", ui.DogSelection);
        Tagged("Play", "play_button", ui.DogSelection);
        // Only this button gets a RectTransform; the printer hides an object whose scale is zero
        // on both axes, so shrinking it hides it while it stays active.
        Tagged("Watch_Video", "watch", ui.DogSelection).AddComponent<RectTransform>();
        Tagged("Purchase 2000", "purchase", ui.DogSelection);
        Tagged("Locked", "dog_lock_screen", ui.DogSelection);
        Label("Score", "dog_popup_score", Tagged("Sure to purchase?", "popup_panel", ui.DogSelection));

        ui.scene_switch = new GameObject("Race Loading");
        ui.dogLoadingSlider = new GameObject("Loading Bar", ui.scene_switch).AddComponent<Slider>();
        ui.dog_slider_image1 = new GameObject("Loading Image 1", ui.scene_switch);
        ui.dog_slider_image2 = new GameObject("Loading Image 2", ui.scene_switch);

        // With no parent, whether these show depends only on their own active flag, whichever
        // screen is up.
        Tagged("Not enough score", "not_enough_score", null);
        Tagged("Video unavailable", "video_not_available", null);
        return manager;
    }

    /// <summary>
    /// The tag set here is what FindGameObjectWithTag matches; the initializer runs after the
    /// constructor has already registered the object.
    /// </summary>
    static GameObject Tagged(string name, string tag, GameObject parent) => new GameObject(name, parent) { tag = tag };

    static void Label(string name, string tag, GameObject parent) => Tagged(name, tag, parent).AddComponent<Text>();
}
