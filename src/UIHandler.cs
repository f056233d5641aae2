using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the menu screens and the track and dog pickers. Lock state lives in PlayerPrefs under
/// each track or dog GameObject's name. A stored 1 means unlocked, and a missing key reads as 0,
/// which means locked.
/// </summary>
public class UIHandler : MonoBehaviour
{
    public GameObject mainMenuObject;   //It refer to the Our main Menu Canvas
    public GameObject trackSelection;    //It refer the Track selection Screen
    public GameObject fakeloading;      //It refer  to the fake loading screen
    public GameObject DogSelection;     //It refer to the Dog selection Canvas screen
    public GameObject[] tracks;      //Multiple tracks
    public int selectedTrackIndex;      //it store the index of the tracks
    public GameObject[] Dogs;  
    public int selectedDogIndex; 

    public Slider fakeLoadingSlider;   //It refer to the slider of fake loading screen
    public Slider dogLoadingSlider;   // It refer to the Slider of Dog Loading screen
    public float fakeLoadingSpeed;   //speed of the Fake Loading slider
    public float dogLoadingSpeed;    //Speed of the Dog Loading slider
    public bool callLoading;         //it refer to the flag to confirm if called the fake loading or not
    public bool LoadingHandler;  
    private Text player_score_track;  
    private Text player_score_dog_screen;
    public GameObject popup_are_u_sure;
    public GameObject play_button;
    public GameObject watch_video;
    public GameObject purchase_button;
    public GameObject lock_screen_image;
    public int lock_unlock_dog;

    public GameObject track_select_play_button;
    public GameObject track_watch_button;
    public GameObject track_purchase_button;
    public GameObject track_lock_screen;
    public GameObject track_cross_button;
    public GameObject track_tick_button;
    public GameObject track_are_u_sure_panel;

    private int player_score;
    public static int dog_selection_index;
    public static int track_selection_index;

    public GameObject not_enough_score;
    private Text dog_popup_score;
    private Text track_popup_score;

    public GameObject scene_switch;
    private bool speed_slider;

    public GameObject dog_slider_image1;
    public GameObject dog_slider_image2;

    public GameObject close_the_game;

    public GameObject sound_on_toggle; 
    public GameObject sound_off_toggle;

    public GameObject music_off_toggle;
    public GameObject music_on_toggle;

    public GameObject setting_panel;

    public GameObject main_menu_sound;
    private bool stop_main_menu_sound;

    private bool show_unity_video;
    public GameObject admob;

    public static int counter;
    public static string dog_name;
    public static string track_name;
    public static int count_dog_death;

    /// <summary>
    /// Each tag must belong to an active object when this runs, because FindGameObjectWithTag does
    /// not find inactive objects. That is why Awake calls this before hiding any panel.
    /// </summary>
    void Get_All_Object()
    {   
        player_score_track = GameObject.FindGameObjectWithTag("panel_score_track").GetComponent<Text>();
        player_score_dog_screen = GameObject.FindGameObjectWithTag("panel_score_dog_screen").GetComponent<Text>();
        popup_are_u_sure = GameObject.FindGameObjectWithTag("popup_panel");
        play_button = GameObject.FindGameObjectWithTag("play_button");
        watch_video = GameObject.FindGameObjectWithTag("watch");
        purchase_button = GameObject.FindGameObjectWithTag("purchase");
        lock_screen_image = GameObject.FindGameObjectWithTag("dog_lock_screen");

        track_select_play_button = GameObject.FindGameObjectWithTag("track_play_button");
        track_watch_button = GameObject.FindGameObjectWithTag("track_watch_button");
        track_purchase_button = GameObject.FindGameObjectWithTag("track_purchase_button");
        track_lock_screen = GameObject.FindGameObjectWithTag("track_lock_screen");
        track_are_u_sure_panel = GameObject.FindGameObjectWithTag("track_popup_panel");

        not_enough_score = GameObject.FindGameObjectWithTag("not_enough_score");
        dog_popup_score = GameObject.FindGameObjectWithTag("dog_popup_score").GetComponent<Text>();
        track_popup_score = GameObject.FindGameObjectWithTag("track_popup_score").GetComponent<Text>();

        close_the_game = GameObject.FindGameObjectWithTag("close_game");

        sound_on_toggle = GameObject.FindGameObjectWithTag("sound_on_toggle");
        sound_off_toggle = GameObject.FindGameObjectWithTag("sound_off_toggle");

        music_on_toggle = GameObject.FindGameObjectWithTag("music_on_toggle");
        music_off_toggle = GameObject.FindGameObjectWithTag("music_off_toggle");

        main_menu_sound = GameObject.FindGameObjectWithTag("main_menu_sound");

        setting_panel = GameObject.FindGameObjectWithTag("setting_panel");
    }

    private void Awake()
    {
        // The switch to Gameplay_Scene leaves timeScale at 0, and that value persists across scene
        // loads. At 0, Time.deltaTime is 0 and the loading bars in Update would never fill.
        Time.timeScale = 1;
        Screen.SetResolution(1280, 800, true);
        Get_All_Object();
        play_button.SetActive(false);
        not_enough_score.SetActive(false);
        dog_slider_image1.SetActive(false);
        dog_slider_image2.SetActive(false);
        close_the_game.SetActive(false);
        popup_are_u_sure.SetActive(false);
        track_are_u_sure_panel.SetActive(false);
        scene_switch.SetActive(false);
        setting_panel.SetActive(false);

    }

    void Start()
    {

        mainMenuObject.SetActive(true);
        trackSelection.SetActive(false);
        fakeloading.SetActive(false);
        selectedTrackIndex = 0;
        fakeLoadingSlider.value = 0;
        dogLoadingSlider.value = 0;
        fakeLoadingSpeed = 0.2f;
        dogLoadingSpeed = 0.2f;
        callLoading = false;
        LoadingHandler = false;
        DogSelection.SetActive(false);
        selectedDogIndex = 0;
        

        // The first dog and track are unlocked on every start, so there is always something
        // playable. Keys are object names, so renaming an object in the scene makes it start
        // locked again.
        PlayerPrefs.SetInt(Dogs[0].name, 1);
        PlayerPrefs.SetInt(tracks[0].name, 1);
        // Only index 0 stays visible, matching the selected indexes set above.
        for (int i = 1; i < Dogs.Length; i++)
        {
            Dogs[i].SetActive(false);
        }
        for (int i = 1; i < tracks.Length; i++)
        {
            tracks[i].SetActive(false);

        }
        //Ads

        admob.GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial();

    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();

        }
        // A stored 1 is the off state for both "music" and "sound". The whole listener goes silent
        // only when both are 1.
        if (PlayerPrefs.GetInt("music", 0)==1 && PlayerPrefs.GetInt("sound", 0)==1)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;

        }

        // Re-read every frame so that scores changed by purchases or by other scripts show up
        // without extra calls.
        player_score = PlayerPrefs.GetInt("player_score", 0);

        // Each frame adds deltaTime times speed. At 0.2 the bar takes about 5 seconds to go from 0
        // to 1.
        if (fakeLoadingSlider.value < 1 && callLoading == true)   //checked if fake slider is loaded if not then continue to load the slider
        {
            fakeLoadingSlider.value = fakeLoadingSlider.value + Time.deltaTime * fakeLoadingSpeed; //adding the value to slider for load
        }

        // Setting the value back to 0 and clearing callLoading keeps this branch and the fill from
        // running again on the next frame.
        if (fakeLoadingSlider.value >= 1 && LoadingHandler == false)     //if slider is fully loaded then comes to its original position then we have to switch the screen if the call is not for the play button
        {
            DogSelection.SetActive(true);                                //making Dog selection screen active
            fakeloading.SetActive(false);
            callLoading = false;
            fakeLoadingSlider.value = 0;
        }

        if (fakeLoadingSlider.value >= 1 && LoadingHandler == true)    //if slider is fully loaded then comes to its original position then we have to switch the screen for the home button action.
        {
            mainMenuObject.SetActive(true);
            fakeloading.SetActive(false);
            callLoading = false;
            fakeLoadingSlider.value = 0;
        }

        // show_unity_video lets the Unity video show once each time it is set. It starts false, and only
        // HomeButton and Dog_back_button set it, so until then the AdMob interstitial branch is
        // taken. The bar is reset above on its last frame, so no ad call happens on that frame.
        if(fakeLoadingSlider.value > 0.5)
        {
            if(Advertisement.IsReady()==true && show_unity_video==true)
            {
                Debug.Log("in Ads : ");
                show_unity_video = false;
                Advertisement.Show("video");
                Debug.Log("ad is running");
            }
            else
            {
              admob.GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();  //show the admob any interstitial.
              
            }
        }

        // speed_slider is set only by Load_Game_Scene. At 0.2 this bar also needs about 5 seconds.
        if (dogLoadingSlider.value < 1 && speed_slider == true)
        {
            dogLoadingSlider.value = dogLoadingSlider.value + Time.deltaTime * dogLoadingSpeed; //filling the dog loading slider  
            
            Debug.Log("Slider condition is running");
        }

        // Past halfway, the second loading image replaces the first.
        if (dogLoadingSlider.value > 0.5)
        {
            dog_slider_image2.SetActive(true);
            dog_slider_image1.SetActive(false);
        }
        else
        {
           
        }


        // Gameplay_Scene must be in the build settings for loading by name. Awake sets timeScale
        // back to 1 when this menu loads again.
        if (dogLoadingSlider.value >= 1)      //if dog slider filled fully then go to the game scene
        {
            
            Time.timeScale = 0;
            SceneManager.LoadScene("Gameplay_Scene");
        }

        // Checked every frame, so an unlock written elsewhere, such as by the rewarded video in
        // UnityAds, updates the buttons on the next frame.
        int isSelectedDogPurchased = PlayerPrefs.GetInt(Dogs[selectedDogIndex].name);    //get saved the value of the dog in the first time it will be 0
        if (isSelectedDogPurchased == 1)     //if the selected dog index stored value is 1 then active the play button and
        {
            play_button.SetActive(true);
            watch_video.SetActive(false);
            purchase_button.SetActive(false);
            lock_screen_image.SetActive(false);
        }
        else                    //if the value is 0 then deactive the play button and active the purchase button and the watch button
        {
            play_button.SetActive(false);
            watch_video.SetActive(true);
            purchase_button.SetActive(true);
            lock_screen_image.SetActive(true);
        }

        int isSelectedTrackPurchased = PlayerPrefs.GetInt(tracks[selectedTrackIndex].name);    //get saved the value of the track in the first time it will be 0
        if (isSelectedTrackPurchased == 1)     //if the selected track index stored value is 1 then active the play button and
        {
            track_select_play_button.SetActive(true);
            track_watch_button.SetActive(false);
            track_purchase_button.SetActive(false);
            track_lock_screen.SetActive(false);
        }
        else                    //if the value is 0 then deactive the play button and active the purchase button and the watch button
        {
            track_select_play_button.SetActive(false);
            track_watch_button.SetActive(true);
            track_purchase_button.SetActive(true);
            track_lock_screen.SetActive(true);
        }


        player_score_track.text = "" + player_score;
        player_score_dog_screen.text = "" + player_score;
        dog_popup_score.text = "" + player_score;
        track_popup_score.text = "" + player_score;

        // The default 0 means music on. Music is stopped by disabling the main_menu_sound object
        // rather than by changing volume.
        if(PlayerPrefs.GetInt("music",0)==0)
        {
            music_on_toggle.SetActive(true);
            music_off_toggle.SetActive(false);
            main_menu_sound.SetActive(true);          
        }
        else if(PlayerPrefs.GetInt("music", 0) == 1)
        {
            music_on_toggle.SetActive(false);
            music_off_toggle.SetActive(true);
            main_menu_sound.SetActive(false);
        }

        if (PlayerPrefs.GetInt("sound", 0) == 0)
        {
            sound_on_toggle.SetActive(true);
            sound_off_toggle.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("sound", 0) == 1)
        {
            Debug.Log("In sound==1");
            sound_on_toggle.SetActive(false);
            sound_off_toggle.SetActive(true);
        }

    }

    public void PlayButton()    //on the main menu screen , when click on the play button then diactive the main menu ortherway active the track screen
    {
        mainMenuObject.SetActive(false);
        trackSelection.SetActive(true);
    }

    public void MoreGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000&hl=en");
       
    }

    public void Settingbutton()
    {
        setting_panel.SetActive(true);
    }

    public void ShopButton()
    {

    }

    public void ExitButton()
    {

    }

    public void RateButton()
    {

    }

    public void LeaderButton()
    {

    }

    /// <summary>
    /// The static index survives the scene load, unlike this component's fields. LoadingHandler
    /// false sends the finished fake loading to the dog screen.
    /// </summary>
    public void track_play_button()   //it is called when click on the play bit on the track selection screen, Actually when the tracksection is on and the track on which the click is done then it will store the index of the track at which it is present and send it to the next screen that is dog selection
    {
        track_selection_index = selectedTrackIndex;
        fakeloading.SetActive(true);
        trackSelection.SetActive(false);
        callLoading = true;
        LoadingHandler = false;
    }

    /// <summary>
    /// Example with 3 tracks: index 2 wraps to 0. UnityAds uses track_name as the unlock key. It is
    /// set only here and in LeftButtonClicked, so it keeps its default until an arrow is pressed.
    /// </summary>
    public void RightButtonClicked()   //it called when the right buttoon on the track selection screen will be clicked, in this first we deactive the present track then increment the selected track index, if this index goes more than the maximum lenght then set it to the first one.
    {
        
        tracks[selectedTrackIndex].SetActive(false);
        if(selectedTrackIndex<tracks.Length-1)
        {
            selectedTrackIndex++;
        }
        else
        {
            selectedTrackIndex = 0;
        }
        tracks[selectedTrackIndex].SetActive(true);
        track_name = tracks[selectedTrackIndex].name;
    }

    public void LeftButtonClicked()     //it called when the left buttoon on the track selection screen will be clicked, in this first we deactive the present track then decrement the selected track index, if this index goes less than zero then set it to last index.
    {
        tracks[selectedTrackIndex].SetActive(false);
        if(selectedTrackIndex>0)
        {
            selectedTrackIndex--;
        }
        else
        {
            selectedTrackIndex = tracks.Length - 1;
        }
        tracks[selectedTrackIndex].SetActive(true);
        track_name = tracks[selectedTrackIndex].name;
    }

    /// <summary>
    /// Sets show_unity_video again so the Unity video can show during the next fake loading.
    /// </summary>
    public void HomeButton()                //from any screen when home button is clicked then we have to return to the main menu screen
    {
        mainMenuObject.SetActive(true);
        DogSelection.SetActive(false);
        trackSelection.SetActive(false);
        show_unity_video = true;
    }
    
    /// <summary>
    /// Clearing callLoading stops a bar that was mid-fill.
    /// </summary>
    public void Dog_back_button()       //this is the combined statement if the back button of Tracks and Dogs selection screen both back to the main menu then deactive the track and dog screen active the main menu and deactive the fake loading screen
    {
        mainMenuObject.SetActive(true);
        trackSelection.SetActive(false);
        DogSelection.SetActive(false);
        fakeloading.SetActive(false);
        show_unity_video = true;
        callLoading = false;
        LoadingHandler = false;
    }

    public void Dog_play_Button()
    {

    }

    /// <summary>
    /// Example with 4 dogs: index 3 wraps to 0. dog_name is the key UnityAds unlocks after a
    /// rewarded video.
    /// </summary>
    public void DogRightButtonClicked()
    {
        Dogs[selectedDogIndex].SetActive(false);

        if(selectedDogIndex<Dogs.Length-1)
        {
            selectedDogIndex++;
            Dogs[selectedDogIndex].SetActive(true);
        }
        else
        {
            selectedDogIndex = 0;
            Dogs[selectedDogIndex].SetActive(true);
        }
        dog_name = Dogs[selectedDogIndex].name;
    }

    public void DogLeftDogButtonClicked()
    {
        Dogs[selectedDogIndex].SetActive(false);

        if(selectedDogIndex>0)
        {
            selectedDogIndex--;
        }
        else
        {
            selectedDogIndex = Dogs.Length - 1;
        }
        Dogs[selectedDogIndex].SetActive(true);
        dog_name = Dogs[selectedDogIndex].name;
    }

    public void show_popup_screen_dog()
    {
        popup_are_u_sure.SetActive(true);
    }
    public void show_popup_screen_track()
    {
        track_are_u_sure_panel.SetActive(true);
    }

    public void close_popup_screen()
    {
        popup_are_u_sure.SetActive(false);
        track_are_u_sure_panel.SetActive(false);
    }
    /// <summary>
    /// The comparison is inclusive, so exactly 2000 buys and leaves 0, and 2500 leaves 500. The new
    /// score and the unlock are saved together, and only on success.
    /// </summary>
    public void Sure_To_Purchase_Dog()      //here we set the score if the player_score is greater than of 2000 then continue to reduce 2000 from the player score
    {
        if (player_score >= 2000)
        {
            player_score = player_score - 2000;
            PlayerPrefs.SetInt("player_score", player_score);
            PlayerPrefs.SetInt(Dogs[selectedDogIndex].name, 1);
        }
        else
        {
            PlayerPrefs.SetInt(Dogs[selectedDogIndex].name, 0);
            not_enough_score.SetActive(true);
        }
        popup_are_u_sure.SetActive(false);
    }
    /// <summary>
    /// Also inclusive: 1000 buys and leaves 0, and 1500 leaves 500.
    /// </summary>
    public void Sure_To_Purchase_Track()      //here we set the score if the player_score is greater than of 1000 then continue to reduce 1000 from the player score
    {
        if (player_score >= 1000)
        {
            player_score = player_score - 1000;
            PlayerPrefs.SetInt("player_score", player_score);
            PlayerPrefs.SetInt(tracks[selectedTrackIndex].name, 1);
        }
        else
        {
            PlayerPrefs.SetInt(tracks[selectedTrackIndex].name, 0);
            not_enough_score.SetActive(true);
        }
        track_are_u_sure_panel.SetActive(false);
    }
    /// <summary>
    /// The scene change itself happens later, in Update, once the dog bar reaches 1.
    /// </summary>
    public void Load_Game_Scene()      //it is called only before switching to the game screen, first save the selected index here for the dog into the static variable
    {
        dog_selection_index = selectedDogIndex;
        speed_slider = true;
        scene_switch.SetActive(true);
        DogSelection.SetActive(false);
        dog_slider_image1.SetActive(true);

    }

    public void close_not_Enough_Coin_Popup()  //when a without sufficient points the purchase then he need points so this game is active if he don't have sufficient point.
    {
        not_enough_score.SetActive(false);
    }

    public void close_game_panel()
    {
        close_the_game.SetActive(true);
    }

    public void did_not_close_game()
    {
        setting_panel.SetActive(false);
        close_the_game.SetActive(false);
    }

    public void close_game()
    {
        close_the_game.SetActive(false);
        Application.Quit();
    }

    /// <summary>
    /// Stores 1, which Update reads as music off: the off toggle shows and main_menu_sound is
    /// disabled.
    /// </summary>
    public void music_on()
    {
        PlayerPrefs.SetInt("music", 1);
    }
    public void music_ff()
    {
        PlayerPrefs.SetInt("music", 0);
    }

    /// <summary>
    /// Stores 1, which Update reads as sound off. With music also at 1, the listener volume drops
    /// to 0.
    /// </summary>
    public void sound_on()
    {
        PlayerPrefs.SetInt("sound", 1);
    }

    public void sound_ff()
    {
        PlayerPrefs.SetInt("sound", 0);
    }


}
