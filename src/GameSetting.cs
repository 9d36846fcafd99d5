/*
 * Runs the menu and in-game menu of a Unity scene as a singleton that other scripts reach through
 * instance. It wires button clicks to play, challenge, settings, VIP and purchase actions, and
 * shows cross-promotion icon, banner and video assets taken from Controller. Start registers the
 * video listener, restores the mute states from the PlayerPrefs keys "music" and "volume", and
 * hides the VIP button when "isBuyVipAccess" is 1. Next-level flow runs on flags:
 * AutoClickNextLevel and _click_NextLevel set isClickNextLevel, and flag_NextLevel, once set true,
 * is consumed by Update on the next frame. The settings and VIP panels disable colliders when they
 * open or close and re-enable them after half-second coroutines, so quick repeated taps are
 * ignored.
 */
using LormeTix.Bridge;
using LormeTix.CrossPromotion;
using UnityEngine;
using UnityEngine.Video;
using System.Collections;
using UnityEngine.UI;
using LormeTix.Ulti;

public class GameSetting : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake with no check, so if several GameSetting objects exist the last one to
    /// wake is the one other classes reach.
    /// </summary>
    public static GameSetting instance;

    public static int ID;
    public static int numVideo;
    /// <summary>
    /// Cached copy of the PlayerPrefs key isBuyVipAccess, refreshed only by KtraBuyVipAccess; the
    /// purchase callback stores 1 after VIP access is bought.
    /// </summary>
    public static int isBuyVipAccess;
    public static int day;
    public static int music;
    public static int volume;
    /// <summary>
    /// Set true to request the next-level effect; Update clears it and starts EffectNextLevel once
    /// for each time it is set.
    /// </summary>
    [HideInInspector] public bool flag_NextLevel;
    [HideInInspector] public bool isClickHint;
    [HideInInspector] public bool isClickRePlay;
    [HideInInspector] public bool isClickTaptoPlay;
    [HideInInspector] public bool isClickChanllenger;
    [HideInInspector] public bool isMoved;
    [HideInInspector] public bool flag_destroyTutorial;
    /// <summary>
    /// Becomes true on a Next Level tap or after AutoClickNextLevel's delay; Update resets it to
    /// false whenever it handles flag_NextLevel.
    /// </summary>
    [HideInInspector] public bool isClickNextLevel;
    public GameObject targetLevel;
    public GameObject taptoplay;
    public GameObject UIGamePlay;
    public GameObject ButtonBackToMenu;
    //Game Object
    [SerializeField] private GameObject ButtonSettingSound;

    [SerializeField] private GameObject PanelSetting;
    [SerializeField] private GameObject BG;
    [SerializeField] private GameObject Tutorial;
    [SerializeField] private GameObject BlurObj;
    [SerializeField] private GameObject OnOffMusic;
    [SerializeField] private GameObject OnOffSound;
    [SerializeField] private BoxCollider BoxTapToPlay;
    [SerializeField] private BoxCollider BoxChallenge;
    [SerializeField] private BoxCollider BoxSetting;
    [SerializeField] private BoxCollider BoxExitSetting;
    [SerializeField] private BoxCollider BoxVip;

    private bool isClickTapPlay;
    private UISprite UISpritePannelSetting;
    /// <summary>
    /// Sprite names swapped onto UISprite_Sound and UISprite_Music to show whether each channel is
    /// on or off.
    /// </summary>
    string sound_On = "sound_on_button";
    string sound_Off = "sound_off_button";
    string music_On = "music_on_button";
    string music_Off = "music_off_button";

    [SerializeField] UISprite UISprite_Sound;
    [SerializeField] UISprite UISprite_Music;

    private TweenAlpha TwABlurObj;
    private TweenScale TwSPanelSetting;
    private float deltaPosYPannelSetting;
    private bool firstMakeTutorial;
    [SerializeField] private UIGrid mUIGrid;

    [SerializeField]
    private GameObject ButtonVip;

    //Cross Promotion
    public GameObject ButtonIcon;
    public UnityEngine.UI.Image sprIcon;
    public GameObject ButtonBanner;
    public UI2DSprite sprBanner;
    [SerializeField]
    private BoxCollider BoxBanner;

    [SerializeField] private VideoPlayer video;
    [SerializeField] private GameObject ObjVideo;
    [SerializeField] private GameObject BGphiasau;

    /// <summary>
    /// Holds the pending ActiveClickNextLevel coroutine so a new AutoClickNextLevel call can cancel
    /// the earlier timer instead of running two.
    /// </summary>
    private Coroutine coroNextLevel;

    [SerializeField]
    private GameObject EffectMainMenu;
    //-- VipAccess
    public GameObject VipObj;
    [SerializeField] GameObject TutorialVip;
    [SerializeField] Transform TrsfParentVip;
    /// <summary>
    /// Set true whenever the settings or VIP panel closes, and false when the VIP panel opens.
    /// </summary>
    public bool flagDestroyTutorialVip;
    GameObject ObjTutorialVIP;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Builds a UI sprite from the whole icon texture with a centred pivot; with no icon the button
    /// is hidden. The button is shown only while the tap-to-play screen is up and no promo video is
    /// active, so it stays hidden during the video.
    /// </summary>
    public void ShowIcon()
    {
        Texture2D icon = Controller.instance.GetIcon();
        if (icon == null)
        {
            ButtonIcon.SetActive(false);
            return;
        }
        sprIcon.sprite = Sprite.Create(icon, new Rect(0, 0, icon.width, icon.height), new Vector2(0.5f, 0.5f));
        if (taptoplay.activeInHierarchy && !ObjVideo.activeInHierarchy)
        {
            ButtonIcon.SetActive(true);
        }
    }
    public void _click_Icon()
    {
        Debug.Log("Click Icon");
        Application.OpenURL(Controller.instance.GetStoreURL());
    }

    public void ShowBanner()
    {
        Debug.Log("Show Banner");
        Texture2D banner = Controller.instance.GetBanner();
        if (banner == null)
        {
            Debug.Log("No Banner");
            ButtonBanner.SetActive(false);
            return;
        }

        // MakePixelPerfect sizes the sprite to the texture's pixels, and the collider set at the
        // end copies that width and height so the whole banner takes taps.
        sprBanner.sprite2D = Sprite.Create(banner, new Rect(0, 0, banner.width, banner.height), new Vector2(0.5f, 0.5f));
        sprBanner.MakePixelPerfect();
        if (sprBanner.sprite2D != null)
        {
            if (UIGamePlay.activeInHierarchy)
            {
                // Shown on level 16 or when the normal and challenge level sum to a multiple of 5;
                // for example currentLevel 7 with currentLevelChallenger 3 gives 10, so it shows,
                // while 7 with 4 gives 11 and it stays hidden.
                if (MakeLevel.instance.currentLevel == 16 || (MakeLevel.instance.currentLevel + MakeLevel.instance.currentLevelChallenger) % 5 == 0)
                {
                    ButtonBanner.SetActive(true);
                }
            }
        }
        BoxBanner.size = new Vector3(sprBanner.width, sprBanner.height, 100);
    }

    public void _click_Banner()
    {
        Debug.Log("Click Banner");
        Application.OpenURL(Controller.instance.GetStoreURL());
    }

    void SetPosAndSize(GameObject Obj, Vector3 trsf, Vector3 size)
    {
        Obj.transform.position = trsf;
        Obj.transform.localScale = size;
    }

    /// <summary>
    /// Reached through Controller.videoReady, which Start registers only when this is not the first
    /// play. Music volume drops to 0 while the video plays, and _click_ExitVideo sets it back to 1.
    /// </summary>
    public void ShowVideo()
    {
        ObjVideo.SetActive(true);
        ButtonIcon.SetActive(false);
        BGphiasau.SetActive(true);
        video.Play();
        MusicAndSoundsController.instance.AudioSourceMusic.volume = 0;
    }

    public void _click_Video()
    {
        Debug.Log("Click Video");
        // The video closes first, so music volume is restored before the store page opens.
        _click_ExitVideo();
        Application.OpenURL(Controller.instance.GetStoreURL());
    }

    public void _click_ExitVideo()
    {
        ObjVideo.SetActive(false);
        // The icon returns only if ShowIcon already built a sprite from a texture.
        if (sprIcon.sprite != null)
        {
            ButtonIcon.SetActive(true);
        }
        BGphiasau.SetActive(false);
        video.Stop();
        MusicAndSoundsController.instance.AudioSourceMusic.volume = 1;
    }

    private void Start()
    {
        // On first play the listener is not added, so videoReady does not open the promo video
        // from this class during that session.
        if (!LoadJsonData.instance.isFirstPlay)
        {
            Controller.instance.videoReady.AddListener(ShowVideo);
        }

        Controller.instance.Init("com.lormetix.polyconnection");
        // Runs right after Init; if no icon texture is available yet, GetIcon gives null and the
        // icon button is hidden.
        ShowIcon();

        TwABlurObj = BlurObj.GetComponent<TweenAlpha>();
        TwSPanelSetting = PanelSetting.GetComponent<TweenScale>();
        // An unset key reads as 0, so with nothing stored music starts muted and the off sprite is
        // shown.
        if (PlayerPrefs.GetInt("music") == 1)
        {
            UISprite_Music.spriteName = music_On;
            MusicAndSoundsController.instance.AudioSourceMusic.mute = false;
        }
        else
        {
            UISprite_Music.spriteName = music_Off;
            MusicAndSoundsController.instance.AudioSourceMusic.mute = true;
        }

        if (PlayerPrefs.GetInt("volume") == 1)
        {
            UISprite_Sound.spriteName = sound_On;
            MusicAndSoundsController.instance.AudioSourceSounds.mute = false;
        }
        else
        {
            UISprite_Sound.spriteName = sound_Off;
            MusicAndSoundsController.instance.AudioSourceSounds.mute = true;
        }
        // Syncs the VIP button with the stored purchase state.
        KtraBuyVipAccess();
    }

    private void Update()
    {
        if (!firstMakeTutorial)
            firstMakeTutorial = true;
        if (flag_NextLevel)
        {
            flag_NextLevel = false;
            isClickNextLevel = false;

            StartCoroutine(EffectNextLevel());
        }
        // While the back-to-menu button is visible, the TouchPos tutorial flag is forced off every
        // frame.
        if (ButtonBackToMenu.activeInHierarchy && TouchPos.instance.isTutorial)
        {
            TouchPos.instance.isTutorial = false;
        }
    }
    /// <summary>
    /// Restarts the timer: a second call before delay elapses stops the earlier coroutine, so
    /// isClickNextLevel turns true only delay seconds after the latest call.
    /// </summary>
    public void AutoClickNextLevel(float delay)
    {
        if (coroNextLevel != null)
        {
            StopCoroutine(coroNextLevel);
        }
        coroNextLevel = StartCoroutine(ActiveClickNextLevel(delay));
    }
    IEnumerator ActiveClickNextLevel(float delay)
    {
        yield return new WaitForSeconds(delay);
        isClickNextLevel = true;
    }

    /// <summary>
    /// Only in normal mode (isClickTaptoPlay, not challenge) and only while the gameplay UI is
    /// active, the pass tween plays in reverse over 0.5 s with no start delay.
    /// </summary>
    IEnumerator EffectNextLevel()
    {
        if (isClickTaptoPlay)
        {
            if (UIInGameController.instance.UIGamePlay.activeInHierarchy)
            {
                UIInGameController.instance.TwAPass.delay = 0f;
                UIInGameController.instance.TwAPass.duration = 0.5f;
                UIInGameController.instance.TwAPass.PlayReverse();
            }

            yield return new WaitForSeconds(0.5f);
            yield return new WaitForSeconds(0.1f);
        }
    }
    public void _click_tapToPlay()
    {
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd();
        // Disabling the collider makes further taps on tap-to-play do nothing, so the level is
        // built once.
        BoxTapToPlay.enabled = false;
        // isClickTaptoPlay and isClickChanllenger are set as an opposite pair; FadeTaptoPlay reads
        // isClickChanllenger to pick the normal or challenge level index.
        isClickTaptoPlay = true;
        isClickChanllenger = false;
        MusicAndSoundsController.instance.isSoundButton = true;
        ButtonIcon.SetActive(false);
        StartCoroutine(FadeTaptoPlay());

    }
    public void _click_Challenger()
    {
        BoxChallenge.enabled = false;
        isClickTaptoPlay = false;
        isClickChanllenger = true;
        MusicAndSoundsController.instance.isSoundButton = true;
        MakeLevel.instance.ObjUnlock.SetActive(false);
        ButtonIcon.SetActive(false);
        StartCoroutine(FadeTaptoPlay());
    }
    IEnumerator FadeTaptoPlay()
    {
        // Level building is deferred to the end of the current frame.
        yield return new WaitForEndOfFrame();
        if (!isClickChanllenger) MakeLevel.instance.Make_Level(MakeLevel.instance.currentLevel);
        else MakeLevel.instance.Make_Level(MakeLevel.instance.currentLevelChallenger);

        taptoplay.SetActive(false);
        UIGamePlay.SetActive(true);
        // Must come after UIGamePlay is activated, because ShowBanner reveals the banner only
        // while that object is active in the hierarchy.
        ShowBanner();
        flag_destroyTutorial = true;
        EffectMainMenu.SetActive(false);
    }


    public void _click_Rate()
    {
        MusicAndSoundsController.instance.isSoundButton = true;
        BridgeController.instance.RateGame();
    }
    public void _click_BackToMenu()
    {
        MusicAndSoundsController.instance.isSoundButton = true;
        // Reloads the GamePlay scene with a half-second fade out and a half-second fade in.
        AutoFade.LoadLevel("GamePlay", 0.5f, 0.5f, Color.clear);
        MakeLevel.instance.ReActiveTutorialInGame();
    }
    public void _click_RePlay()
    {
        isClickRePlay = true;
    }
    public void _click_SettingSound()
    {
        MusicAndSoundsController.instance.isSoundButton = true;
        ButtonIcon.SetActive(false);
        BoxSetting.enabled = false;
        TwABlurObj.PlayForward();
        TwSPanelSetting.PlayForward();
        // PlayForward followed by ResetToBeginning restarts the scale tween from its start each
        // time the panel opens.
        TwSPanelSetting.ResetToBeginning();
        PanelSetting.SetActive(true);
        flag_destroyTutorial = true;
        StartCoroutine(ActiveExit());
    }
    /// <summary>
    /// Blocks the exit collider for 0.5 s after a panel opens, so a tap in that window does not
    /// close it.
    /// </summary>
    IEnumerator ActiveExit()
    {
        BoxExitSetting.enabled = false;
        yield return new WaitForSeconds(0.5f);
        BoxExitSetting.enabled = true;
    }
    public void _click_ExitSetting()
    {
        MusicAndSoundsController.instance.isSoundButton = true;
        BoxExitSetting.enabled = false;
        TwABlurObj.PlayReverse();
        PanelSetting.SetActive(false);
        VipObj.SetActive(false);
        flagDestroyTutorialVip = true;

        StartCoroutine(ActiveSetting());
    }
    /// <summary>
    /// Re-enables the VIP and settings buttons 0.5 s after a panel closes; each was disabled when
    /// its panel opened.
    /// </summary>
    IEnumerator ActiveSetting()
    {
        yield return new WaitForSeconds(0.5f);
        BoxVip.enabled = true;
        BoxSetting.enabled = true;
    }
    public void _click_ADS()
    {
        UnityStringEvent purchaseevent = new UnityStringEvent();
        // When the purchase callback fires, ads are switched off through BridgeController.
        purchaseevent.AddListener((result) =>
        {
            #region NoAds
            BridgeController.instance.CanShowAds = false;
            #endregion

        });

        BridgeController.instance.PurchaseProduct("poly_new_noads",purchaseevent);

        MusicAndSoundsController.instance.isSoundButton = true;
    }
    public void _click_SetMusic()
    {
        MusicAndSoundsController.instance.isSoundButton = true;
        // Reads the stored value: 0, which is also the default when unset, turns music on and
        // stores 1; any other value turns it off and stores 0.
        if (PlayerPrefs.GetInt("music") == 0)
        {
            UISprite_Music.spriteName = music_On;
            PlayerPrefs.SetInt("music", 1);
            MusicAndSoundsController.instance.AudioSourceMusic.mute = false;


        }
        else
        {
            UISprite_Music.spriteName = music_Off;
            PlayerPrefs.SetInt("music", 0);
            MusicAndSoundsController.instance.AudioSourceMusic.mute = true;

        }
    }
    public void _click_SetVolume()
    {
        MusicAndSoundsController.instance.isSoundButton = true;
        // Same toggle as music, applied to the sounds audio source under the "volume" key.
        if (PlayerPrefs.GetInt("volume") == 0)
        {
            UISprite_Sound.spriteName = sound_On;
            PlayerPrefs.SetInt("volume", 1);
            MusicAndSoundsController.instance.AudioSourceSounds.mute = false;

        }
        else
        {
            UISprite_Sound.spriteName = sound_Off;
            PlayerPrefs.SetInt("volume", 0);
            MusicAndSoundsController.instance.AudioSourceSounds.mute = true;
        }
    }
    public void _click_RestorePurchase()
    {
        MusicAndSoundsController.instance.isSoundButton = true;
        BridgeController.instance.RestorePurchase();
    }


    public void _click_Share()
    {
        MusicAndSoundsController.instance.isSoundButton = true;
        BridgeController.instance.ShareGame();
    }

    public void _click_Vip()
    {
        MusicAndSoundsController.instance.isSoundButton = true;
        ButtonIcon.SetActive(false);
        BoxVip.enabled = false;
        TwABlurObj.PlayForward();
        VipObj.SetActive(true);
        flag_destroyTutorial = true;
        flagDestroyTutorialVip = false;
        // A new tutorial instance is created under TrsfParentVip each time the panel opens;
        // ObjTutorialVIP refers only to the latest one.
        ObjTutorialVIP = Instantiate(TutorialVip, TrsfParentVip);
        StartCoroutine(ActiveExit());
    }
    public void RefreshTutorialVIP()
    {
        StartCoroutine(WaitDetroyVIP());
    }
    /// <summary>
    /// Closes and then reopens the VIP panel: the exit sets flagDestroyTutorialVip true, and the
    /// reopen sets it false and instantiates a fresh tutorial. The zero-second wait still yields,
    /// so the reopen happens on a later frame.
    /// </summary>
    IEnumerator WaitDetroyVIP()
    {
        _click_ExitSetting();
        yield return new WaitForSeconds(0f);
        _click_Vip();
    }
    /// <summary>
    /// Closes the panels the way _click_ExitSetting does, then requests the VIP purchase; its
    /// callback stores isBuyVipAccess as 1 and hides the VIP button through KtraBuyVipAccess.
    /// </summary>
    public void _click_StartForFree()
    {
        MusicAndSoundsController.instance.isSoundButton = true;
        Debug.Log("_click_StartForFree");
        flagDestroyTutorialVip = true;
        BoxExitSetting.enabled = false;
        TwABlurObj.PlayReverse();
        PanelSetting.SetActive(false);
        VipObj.SetActive(false);
        StartCoroutine(ActiveSetting());

        UnityStringEvent purchaseevent = new UnityStringEvent();
        purchaseevent.AddListener((result) =>
        {
            #region VipAcsess
                PlayerPrefs.SetInt("isBuyVipAccess", 1);
                KtraBuyVipAccess();
            #endregion

        });

        BridgeController.instance.PurchaseProduct("poly_new_vip_access", purchaseevent);
    }
    public void _click_PrivacyPolicy()
    {
        Debug.Log("_click_PrivacyPolicy");

        Application.OpenURL("http://studio.example/privacy-policy/");

    }
    public void _click_TermOfUse()
    {
        Debug.Log("_click_TermOfUse");

        Application.OpenURL("http://studio.example/terms-of-service/");

    }
    /// <summary>
    /// Clears the stored VIP access and shows the VIP button again.
    /// </summary>
    public void HuyVip()
    {
        PlayerPrefs.SetInt("isBuyVipAccess", 0);
        KtraBuyVipAccess();
    }

    private void KtraBuyVipAccess()
    {
        isBuyVipAccess = PlayerPrefs.GetInt("isBuyVipAccess");
        // Any stored value other than 1, including the default 0, leaves the button visible.
        ButtonVip.SetActive(isBuyVipAccess != 1);
    }

    /// <summary>
    /// Sets isClickNextLevel at once, unlike AutoClickNextLevel; a pending auto timer is not
    /// stopped and will set the flag again when it ends.
    /// </summary>
    public void _click_NextLevel()
    {
        MusicAndSoundsController.instance.isSoundButton = true;
        isClickNextLevel = true;
        MakeLevel.instance.ObjUnlock.SetActive(false);
        LormeTix.Bridge.BridgeController.instance.ShowIntersitialAd();
    }
}
