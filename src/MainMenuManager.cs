/*
 * Runs the game's main menu on Unity's immediate-mode GUI. Each OnGUI call sets the skin, draws
 * the current screen (main, chapter select, scene select or store), then lets the base MenuManager
 * draw. Start builds three horizontal carousels: chapters, the scenes of the selected chapter, and
 * store products. It seeds them from GameManager counts and the last played chapter and scene.
 * InitCurrentScreen then points the shared scrollX, newScrollX and maxScrollX at whichever
 * carousel the screen shows. Each carousel frame works out its selection from scrollX, snaps back
 * to it when input stops and draws every panel, the selected one last. Picking an unlocked scene
 * leads to the Loading screen, and LoadScene then turns the chapter and scene selections into one
 * flat scene index.
 */
using UnityEngine;

public class MainMenuManager : MenuManager
{
    /// <summary>
    /// LoadScene works from the integer values of these enums. MenuScreenLoading gets them by
    /// casting the chapter and scene carousel selections, so their declared order is what maps to
    /// indices.
    /// </summary>
    public enum eMenuChapter { MenuChapterI, MenuChapterII, MenuChapterIII, MenuChapterIV, MenuChapterV };
    public enum eMenuScene { MenuSceneI, MenuSceneII, MenuSceneIII, MenuSceneIV, MenuSceneV };

    // public fields ///////////////////////////////////////////////////////

    //textures public fields
    public Texture[] textureChapterSel;
    /// <summary>
    /// Indexed by the flat scene index, chapter * maxSceneSel + scene, so it holds one entry per
    /// scene across all chapters. textureChapterSel is indexed by chapter alone.
    /// </summary>
    public Texture[] textureSceneSel;
    /// <summary>
    /// Indexed by product id. Ids 7, 8 and 9 draw the Button_Unlock background instead, so only
    /// entries 0 to 6 are read.
    /// </summary>
    public Texture[] textureProductSel;

    //private fields

    //ChapterSel private fields
    private sWindowsScroll chapterSelWS;

    //SceneSel private fields
    private sWindowsScroll sceneSelWS;
    /// <summary>
    /// Scenes per chapter, set in Start by integer division. For example, 25 scenes over 5 chapters
    /// gives 5, so chapter 2, scene 3 is flat index 13. Every conversion between chapter-local and
    /// flat scene indices uses this value.
    /// </summary>
    private int maxSceneSel;

    //StoreSel private fields
    private const int maxProducts = 10;
    /// <summary>
    /// Product carousel with maxProducts panels. Panel i maps to the in-app product ID_NoAds + i.
    /// </summary>
    private sWindowsScroll storeSelWS;

    //IniTime private fields
    private const float maxIniTime = 10.0f;
    /// <summary>
    /// Time.time taken at Start. MenuScreenMain measures elapsed time from it against maxIniTime
    /// (10 s) to end the intro logo phase.
    /// </summary>
    private float timeIniLogoScroll;
    /// <summary>
    /// Latched true once the intro time has passed. Until then the main screen shows only the logo
    /// and the loading text, with no buttons.
    /// </summary>
    private bool bIniTimePassed;

    //PlayChapter private fields
    private int openingChapterPlay;
    // public properties /////////////////////////////////////////////////////////

    // public methods ////////////////////////////////////////////////////////////

    public override void Start()
    {
        ///<summary>
        ///	Start: start script initializations.
        ///</summary>
        base.Start();

        // The chapter carousel opens on GameManager.openingChapterPlay, so the menu comes back to
        // the last played chapter.
        chapterSelWS.num = GameManager.maxChapters;
        // Must be computed before the scene carousel setup below, because its modulo and panel
        // count both depend on it.
        maxSceneSel = GameManager.maxScenes / GameManager.maxChapters;
        chapterSelWS.sel = GameManager.openingChapterPlay;
        // The rect's x and y are the panel centre in relative screen units; the right-edge cull
        // subtracts width / 2 from x. 0.5, 0.5 is the middle of the screen.
        chapterSelWS.rect = new Rect(0.5f, 0.5f, 0.5f, 0.9f);
        // Spacing between adjacent panel centres. Panel i is drawn at rect.x + i * 0.35 - scrollX,
        // so with panel 0 centred the next one sits at x = 0.85.
        chapterSelWS.maxDistX = 0.35f;
        // Scale a panel reaches when its centre is 0.5 or more away from the screen centre, i.e.
        // at or past a screen edge.
        chapterSelWS.minRelSize = 0.6f;

        sceneSelWS.num = maxSceneSel;
        // Converts the flat opening scene to a chapter-local index. For example, flat 13 with 5
        // scenes per chapter gives 3.
        sceneSelWS.sel = GameManager.openingScenePlay % maxSceneSel;
        sceneSelWS.rect = new Rect(0.5f, 0.5f, 0.5f, 0.9f);
        sceneSelWS.maxDistX = 0.35f;
        sceneSelWS.minRelSize = 0.6f;

        // The store carousel has a fixed 10 panels and starts on the first product.
        storeSelWS.num = maxProducts;
        storeSelWS.sel = 0;
        storeSelWS.rect = new Rect(0.5f, 0.5f, 0.5f, 0.9f);
        storeSelWS.maxDistX = 0.35f;
        storeSelWS.minRelSize = 0.6f;

        // Runs after all three carousels are configured, because it reads their sel, num and
        // maxDistX to set the scroll position.
        InitCurrentScreen();

        // fade in

        CameraFade.StartAlphaFade(Color.black, true, 5.0f);

        // Starts the intro timer that MenuScreenMain checks; bIniTimePassed stays false until it
        // expires.
        timeIniLogoScroll = Time.time;
        bIniTimePassed = false;
    }

    /// <summary>
    /// Called from Start and usable for re-entry. For a carousel screen it sets scrollX to the
    /// selected panel's position so the panel starts centred, and sets newScrollX equal so nothing
    /// animates. maxScrollX becomes the last panel's position; with 5 chapters that is 4 * 0.35 =
    /// 1.4.
    /// </summary>
    public override void InitCurrentScreen()
    {
        ///<summary>
        ///	InitCurrentScreen: (Re)initialization for the screens.
        ///</summary>
        switch (currentScreen)
        {
            case eMenuScreen.Main:
                // Only the main screen uses the light background; every carousel screen switches
                // to the dark one.
                LightBackground();

                break;

            case eMenuScreen.ChapterSel:
                DarkBackground();

                // For example, sel 2 gives scrollX 0.7, which places panel 2 exactly at rect.x.
                scrollX = chapterSelWS.sel * chapterSelWS.maxDistX;
                newScrollX = scrollX;
                maxScrollX = (chapterSelWS.num - 1) * chapterSelWS.maxDistX;

                break;

            case eMenuScreen.SceneSel:
                DarkBackground();

                // Scene selection restarts at 0 when the chapter is not the last played one. For
                // the last played chapter it reopens on the last played scene.
                if (chapterSelWS.sel != GameManager.openingChapterPlay)
                {
                    sceneSelWS.sel = 0;
                }
                else
                {
                    sceneSelWS.sel = GameManager.openingScenePlay % maxSceneSel; //last selected
                }

                scrollX = sceneSelWS.sel * sceneSelWS.maxDistX;
                newScrollX = scrollX;
                maxScrollX = (sceneSelWS.num - 1) * sceneSelWS.maxDistX;

                break;

            case eMenuScreen.Store:
                DarkBackground();

                // Store selection is reset to the first product every time this screen is entered.
                storeSelWS.sel = 0;
                scrollX = storeSelWS.sel * storeSelWS.maxDistX;
                newScrollX = scrollX;
                maxScrollX = (storeSelWS.num - 1) * storeSelWS.maxDistX;

                break;
        }
        // The base call comes last, after this class has set its scroll state.
        base.InitCurrentScreen();
    }

    /// <summary>
    /// Maps a flat scene index, cast to SceneData.eScene, to its gem price. Prices are per scene,
    /// not cumulative. Scene_I, Scene_XVI, Scene_XXI, the special scenes and any unlisted value
    /// cost 0. WindowChapterSel passes a chapter's first flat scene, id * maxSceneSel, so a
    /// chapter's price is that scene's price.
    /// </summary>
    int GetPriceGemsUnlockScene(int nScene)
    {
        switch ((SceneData.eScene)nScene)
        {
            case SceneData.eScene.Scene_I:
                return 0;
            case SceneData.eScene.Scene_II:
                return 1000;
            case SceneData.eScene.Scene_III:
                return 2000;
            case SceneData.eScene.Scene_IV:
                return 3000;
            case SceneData.eScene.Scene_V:
                return 5000;
            case SceneData.eScene.Scene_VI:
                return 9000;
            case SceneData.eScene.Scene_VII:
                return 3000;
            case SceneData.eScene.Scene_VIII:
                return 4000;
            case SceneData.eScene.Scene_IX:
                return 5000;
            case SceneData.eScene.Scene_X:
                return 8000;
            case SceneData.eScene.Scene_XI:
                return 12000;
            case SceneData.eScene.Scene_XII:
                return 4000;
            case SceneData.eScene.Scene_XIII:
                return 5000;
            case SceneData.eScene.Scene_XIV:
                return 6000;
            case SceneData.eScene.Scene_XV:
                return 10000;
            case SceneData.eScene.Scene_XVI:
                return 0;
            case SceneData.eScene.Scene_XVII:
                return 4000;
            case SceneData.eScene.Scene_XVIII:
                return 5000;
            case SceneData.eScene.Scene_XIX:
                return 6000;
            case SceneData.eScene.Scene_XX:
                return 10000;
            case SceneData.eScene.Scene_XXI:
                return 0;
            case SceneData.eScene.Scene_XXII:
                return 4000;
            case SceneData.eScene.Scene_XXIII:
                return 5000;
            case SceneData.eScene.Scene_XXIV:
                return 6000;
            case SceneData.eScene.Scene_XXV:
                return 10000;

            case SceneData.eScene.Sandbox:
                return 0;
            case SceneData.eScene.Camp:
                return 0;
            case SceneData.eScene.MainMenu:
                return 0;
            // Any value not listed, including an int outside the enum, is treated as free.
            default:
                return 0;
        }
    }

    #region Loading Scene
    /// <summary>
    /// idChapter and idScene are combined into a flat scene index unless the menu came from the
    /// help screen.
    /// </summary>
    void LoadScene(eMenuChapter idChapter, eMenuScene idScene)
    {
        ///<summary>
        ///	LoadScene: unsubscribe current script events and load next scene.
        ///</summary>
        if (!GameManager.isPC && GameManager.settings.AdMob)
        {
            AdMobPlugin.HideBannerView();
            AdMobPluginManager.UnregisterAdMobEvents();
        }

        // Coming from the help screen loads the help scene and ignores both arguments.
        if (previousScreen == eMenuScreen.GameHelp)
        {
            Application.LoadLevel(GameManager.GetSceneLoadName((int)SceneData.eScene.GameHelp));
        }
        else
        {
            // Flat index example: chapter 1, scene 2 with 5 scenes per chapter gives 1 * 5 + 2 =
            // 7, which GameManager turns into a scene name.
            Application.LoadLevel(GameManager.GetSceneLoadName((int)idChapter * maxSceneSel + (int)idScene));
        }
        // Finds the root object named Scripts by its path and destroys it after the load request.
        Destroy(GameObject.Find("/Scripts"));
    }
    #endregion Loading Scene

    /// <summary>
    /// Has two phases. During the intro it draws the logo and loading text only; after that it
    /// draws an arch of menu buttons plus service buttons. Any button press triggers a new banner
    /// ad request.
    /// </summary>
    void MenuScreenMain()
    {
        ///<summary>
        ///	MenuScreenMain
        ///</summary>

        // Intro Logo
        float timePassed = GameManager.TimePassed(timeIniLogoScroll);

        // Fires once, on the first frame more than 10 s after Start. It latches the flag, starts a
        // one-second fade from white, and marks the start video as played.
        if (!bIniTimePassed && timePassed > maxIniTime)
        {
            bIniTimePassed = true;

            // Fade in
            CameraFade.StartAlphaFade(Color.white, true, 1.0f);
            HeyzapManager.bStartVideoPlayed = true;
        }

        // Draw Logo

        float posLogoY = 0.62f;

        // The logo is drawn in both phases, at a fixed relative position and size.
        GUI.DrawTexture(AbsScreenCoord(0.5f, posLogoY, 0.75f, 0.75f), textureMisc[(int)eMiscTextures.Logo]);

        // Logo Intro

        if (!bIniTimePassed)
        {
            // The early return keeps every button below from being drawn or clicked while the
            // intro runs.
            DrawText(new Vector2(0.5f, 0.2f), LanguageManager.GetString(LanguageManager.eStrings.Loading), null, GetFontSize(eFontSize.VeryBig), TextAnchor.MiddleCenter, textColorNormal);
            return;
        }

        // Set by any button that fires this frame and checked at the end to request a fresh
        // banner.
        bool bButtonPressed = false;

        // Create windows
        Rect windowRect;
        GUIStyle uiStyle;

        // Seven buttons are laid out symmetrically around x = 0.5. Columns step 0.11 apart, with
        // an extra 0.02 gap beside the big Play button. Rows shift by 0.03 per column away from
        // the centre. Leaderboards lands at x 0.15, y 0.34; Play at 0.5, 0.31; Help at 0.85, 0.34.
        const float posMiddle = 0.5f;
        const float posRowOneY = 0.25f;

        // buttons middle row
        const float shiftButtonColMiddle = 0.11f;
        const float shiftBigButtonColMiddle = 0.02f;

        // buttons second row
        const float shiftRowSecond= 0.03f;

        //Leaderboards
        windowRect = new Rect(posMiddle - shiftButtonColMiddle * 3 - shiftBigButtonColMiddle,
                              posRowOneY + shiftRowSecond * 3, normalButtonSize.x, normalButtonSize.y);
        uiStyle = GUI.skin.GetStyle("Button_Leaderboards");

        if (GUIButton(windowRect, uiStyle, LanguageManager.GetString(LanguageManager.eStrings.Leaderboards)))
        {
            bButtonPressed = true;
            // Each online-service button checks reachability first and shows the offline dialog
            // instead of calling the service.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                SetCurrentDialog(eDialog.YouAreOffline);
            }
            else if (!GameManager.isPC && GameManager.settings.HeyZap)
            {
                // Opens the leaderboard whose level ID HeyzapManager builds from the number 1,
                // only on non-PC builds with HeyZap enabled.
                Heyzap.showLeaderboards(HeyzapManager.GetStringLevelID(1));
            }
        }

        //Achievements
        windowRect = new Rect(posMiddle - shiftButtonColMiddle * 2 - shiftBigButtonColMiddle,
                              posRowOneY + shiftRowSecond * 2, normalButtonSize.x, normalButtonSize.y);
        uiStyle = GUI.skin.GetStyle("Button_Achievements");

        if (GUIButton(windowRect, uiStyle, LanguageManager.GetString(LanguageManager.eStrings.Achievements)))
        {
            bButtonPressed = true;
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                SetCurrentDialog(eDialog.YouAreOffline);
            }
            else if (!GameManager.isPC && GameManager.settings.HeyZap)
            {
                Heyzap.showAchievements();
            }
        }

        //Store
        windowRect = new Rect(posMiddle - shiftButtonColMiddle - shiftBigButtonColMiddle,
                              posRowOneY + shiftRowSecond, normalButtonSize.x, normalButtonSize.y);
        uiStyle = GUI.skin.GetStyle("Button_Buy");

        if (GUIButton(windowRect, uiStyle, LanguageManager.GetString(LanguageManager.eStrings.Store)))
        {
            bButtonPressed = true;

            // Store, Play, Spells, Settings and Help only change screens, so they need no network
            // check.
            ChangeCurrentScreen(eMenuScreen.Store);
        }

        //Play
        windowRect = new Rect(posMiddle, posRowOneY + shiftRowSecond * 2, bigButtonSize.x, bigButtonSize.y);
        uiStyle = GUI.skin.GetStyle("Button_Play");

        if (GUIButton(windowRect, uiStyle, LanguageManager.GetString(LanguageManager.eStrings.Play)))
        {
            bButtonPressed = true;

            ChangeCurrentScreen(eMenuScreen.ChapterSel);
        }

        //Spells
        windowRect = new Rect(posMiddle + shiftButtonColMiddle + shiftBigButtonColMiddle,
                              posRowOneY + shiftRowSecond, normalButtonSize.x, normalButtonSize.y);
        uiStyle = GUI.skin.GetStyle("Button_Spells");

        if (GUIButton(windowRect, uiStyle, LanguageManager.GetString(LanguageManager.eStrings.Spells)))
        {
            bButtonPressed = true;

            ChangeCurrentScreen(eMenuScreen.Spells);
        }

        //Settings
        windowRect = new Rect(posMiddle + shiftButtonColMiddle * 2 + shiftBigButtonColMiddle,
                              posRowOneY + shiftRowSecond * 2, normalButtonSize.x, normalButtonSize.y);
        uiStyle = GUI.skin.GetStyle("Button_Settings");

        if (GUIButton(windowRect, uiStyle, LanguageManager.GetString(LanguageManager.eStrings.Settings)))
        {
            bButtonPressed = true;

            ChangeCurrentScreen(eMenuScreen.Settings);
        }

        //Help
        windowRect = new Rect(posMiddle + shiftButtonColMiddle * 3 + shiftBigButtonColMiddle,
                              posRowOneY + shiftRowSecond * 3, normalButtonSize.x, normalButtonSize.y);
        uiStyle = GUI.skin.GetStyle("Button_Help");

        if (GUIButton(windowRect, uiStyle, LanguageManager.GetString(LanguageManager.eStrings.GameHelp)))
        {
            bButtonPressed = true;

            ChangeCurrentScreen(eMenuScreen.GameHelp);
        }

        // The More Games and service check-in buttons exist only while the HeyZap setting is on.
        if (GameManager.settings.HeyZap)
        {

            //More Games
            windowRect = new Rect(0.06f, 0.91f, normalButtonSize.x, normalButtonSize.y);
            uiStyle = GUI.skin.GetStyle("Button_MoreGames");

            if (GUIButton(windowRect, uiStyle, LanguageManager.GetString(LanguageManager.eStrings.MoreGames)))
            {
                bButtonPressed = true;
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    SetCurrentDialog(eDialog.YouAreOffline);
                }
                else if (!GameManager.isPC && HZVideoAd.isAvailable("more_games_button"))
                {
                    HZVideoAd.show("more_games_button");
                    HZVideoAd.fetch("more_games_button");
                }
                else
                {
                    SetCurrentDialog(eDialog.NoVideosAvailable);
                }
            }

            //Heyzap
            windowRect = new Rect(0.91f, 0.92f, 0.14f, 0.1f);
            uiStyle = GUI.skin.GetStyle("Button_Heyzap");

            if (GUIButton(windowRect, uiStyle))
            {
                bButtonPressed = true;
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    SetCurrentDialog(eDialog.YouAreOffline);
                }
                else if (!GameManager.isPC)
                {
                    Heyzap.checkin();
                }
            }
        }
        //Studio logo
        windowRect = new Rect(0.92f, 0.1f, 0.2f, 0.1f * ScreenRatio());
        uiStyle = GUI.skin.GetStyle("Button_ZalriVoLogo");

        if (GUIButton(windowRect, uiStyle))
        {
            bButtonPressed = true;

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                SetCurrentDialog(eDialog.YouAreOffline);
            }
            else
            {
                // Opens the studio's web page in the system browser.
                Application.OpenURL("http://studio.example");
            }
        }

        // AdMob: We are doing any action, so request a new banner test ad
        if (bButtonPressed && !GameManager.isPC && GameManager.settings.AdMob)
        {
            AdMobPlugin.RequestBannerAd(AdMobPluginManager.sIsTesting);
        }

        // Escape button
        if (!AnyActiveDialog() && GameManager.bInputEscapePressed)
        {
            GameManager.bInputEscapePressed = false;

            //Confirm to exit
            SetCurrentDialog(eDialog.ExitGame);
        }
    }

    /// <summary>
    /// Draws one chapter panel. id is the chapter index and windowRect its centred rect at the
    /// current scroll. bRelSize shrinks the panel with distance from the centre, bDarken dims it,
    /// and bTexts draws titles and purchase controls once the panel is centred. For the selected
    /// locked chapter it manages payWithMoney and the unlock actions.
    /// </summary>
    void WindowChapterSel(int id, Rect windowRect, bool bRelSize, bool bDarken, bool bTexts, bool bAlphaTexts)
    {
        ///<summary>
        ///	WindowChapterSel: draws a chapter panel; a locked chapter shows how it can be unlocked with gems or money.
        ///</summary>
        float ratio = 1.0f;

        // image
        if (bRelSize)
        {
            // ratio = 1 - (1 - minRelSize) * 2 * dist. At x = 0.85, dist is 0.35 and ratio = 1 -
            // 0.4 * 0.7 = 0.72. Clamping x to [0, 1] caps dist at 0.5, so ratio never falls below
            // minRelSize (0.6).
            float dist = Mathf.Abs(Mathf.Clamp(windowRect.x, 0.0f, 1.0f) - 0.5f); // borders

            ratio -= (1 - chapterSelWS.minRelSize) * (dist * 2.0f);
        }

        // Scales around the unchanged centre, so smaller panels stay on the carousel line.
        windowRect.width *= ratio;
        windowRect.height *= ratio;

        // no more windows in the right side of screen
        if (windowRect.x - windowRect.width / 2.0f > 1)
            return;


        // A chapter counts as unlocked when its first flat scene is unlocked.
        bool bSelectPanel = PlayerManager.GetStats().GetUnlockedScene(id * maxSceneSel);

        // chapter image
        Texture texture = textureChapterSel[id];

        // unlock by gems
        int nGems = GetPriceGemsUnlockScene(id * maxSceneSel);
        // Compares the gem balance with the chapter's first-scene price; a price of 0 is always
        // affordable.
        bool bSufficientGems = (PlayerManager.GetStats().GetGems() >= nGems);

        // unlock by money            
        string productID = null;

        // Runs only for the selected locked chapter. If gems are short, money becomes the forced
        // payment mode. Once the billing query is ready it looks up product ID_MiniLaser + id - 1,
        // so chapter 1 maps to ID_MiniLaser. Otherwise productID stays null.
        if (id == chapterSelWS.sel && !bSelectPanel) // Chapter after last unlocked
        {
            if (!bSufficientGems)
            {
                payWithMoney = true;
            }

            if (IABPluginManager.IsQueryReady())
            {
                productID = IABPluginManager.GetProductID(IABPluginManager.eProducts.ID_MiniLaser + id - 1); // id 0 is not used by IAP
            }
        }

        if (bDarken)
        {
            // maxRatio = 1 - 0.4 / 3 ≈ 0.867. Brightness is normalised against it, mapped into 0.7
            // to 1 and clamped to 0 to 1. A centred panel (ratio 1) gets 1. At ratio 0.72 the
            // value is -1.1 * 0.3 + 0.7 ≈ 0.37; at 0.6 it is 0.1.
            float maxRatio = 1.0f - (1 - chapterSelWS.minRelSize) / 3;
            float brightness = (ratio - maxRatio) / (1.0f - maxRatio);
            // darkener
            float minRatio = 0.7f;

            brightness = brightness * (1.0f - minRatio) + minRatio;
            brightness = Mathf.Clamp01(brightness);

            // The GUI.color tint affects everything drawn until it is reset to white at the end of
            // the method.
            GUI.color = new Color(brightness, brightness, brightness, 1.0f);
        }

        // Draw Window
        GUI.DrawTexture(AbsScreenCoord(windowRect), textureMisc[(int)eMiscTextures.Panel]);

        // While a dialog is open, panels neither scroll on tap nor open.
        if (!AnyActiveDialog())
        {
            // set as activated it is not the current scene
            if (id != chapterSelWS.sel && CheckInputUpRect(AbsInputCoord(windowRect)) && LatestInputNear())
            {
                // if the options are not too much visible
                if (Mathf.Abs(0.5f - RelScreenX(GetInputPos().x)) > windowRect.width * 0.48f / ratio)
                {
                    // Targets the tapped panel's position; the base class then moves scrollX
                    // toward newScrollX.
                    SetNewScrollX(id * chapterSelWS.maxDistX);
                }
            }

            // panel square
            Rect windowRectPanel = new Rect(windowRect.x, windowRect.y + windowRect.height * 0.015f,
                                            windowRect.width * 0.8f, windowRect.width * 0.8f * ScreenRatio());

            // Texture: button
            GUI.DrawTexture(AbsScreenCoord(windowRectPanel), texture);

            // set as selected if activated 
            if (id == chapterSelWS.sel && bSelectPanel && CheckInputUpRect(AbsInputCoord(windowRectPanel))
                    && LatestInputNear() && GameManager.RealtimePassed(dialog.time) > 0.5f
                    && nextScreen != eMenuScreen.SceneSel)
            {
                SFXManager.PutSound(SFXManager.eSFX.UI_Button, SFXManager.cameraAS);

                ChangeCurrentScreen(eMenuScreen.SceneSel);
            }
        }

        // A locked panel gets an unlock button scaled with the panel. Only the selected panel's
        // button is clickable; the others draw its normal background texture.
        if (!bSelectPanel)
        {
            Vector2 vButtonSize = bigButtonSize * ratio;
            windowRect = new Rect(windowRect.x, windowRect.y, vButtonSize.x, vButtonSize.y);
            GUIStyle uiStyle = GUI.skin.GetStyle("Button_Unlock");

            if (id == chapterSelWS.sel)
            {
                if (GUIButton(windowRect, uiStyle))
                {
                    // Money mode starts an in-app purchase of productID. Otherwise enough gems
                    // open the UnlockWithGems dialog with the price and the chapter's first flat
                    // scene, and too few open NotEnoughGems.
                    if (payWithMoney)
                    {
                        // Buy with money
                        GoogleIAB.purchaseProduct(productID, GameManager.sSecretKey);
                    }
                    else if (bSufficientGems)
                    {
                        // Buy with gems
                        SetCurrentDialog(eDialog.UnlockWithGems, nGems, id * maxSceneSel);
                    }
                    else
                    {
                        // Not enought gems
                        SetCurrentDialog(eDialog.NotEnoughGems);
                    }
                }
            }
            else
            {
                GUI.DrawTexture(AbsScreenCoord(windowRect), uiStyle.normal.background);
            }
        }

        // Texts appear only when ratio is within 0.0001 of 1, i.e. the panel has settled at the
        // centre. The layout then switches to the carousel's base rect, so the texts ignore the
        // remaining scroll offset.
        if (bTexts && Mathf.Abs(1f - ratio) < 0.0001f)
        {
            ratio = 1f;
            windowRect = chapterSelWS.rect;

            // Texts
            Vector2 vPos = new Vector2(windowRect.x, windowRect.y + windowRect.height / 2 - 0.11f * ratio);
            // Title
            DrawText(vPos, LanguageManager.GetString(LanguageManager.eStrings.Chapter_I + id),
                     null, GetFontSize(eFontSize.Normal) * ratio, TextAnchor.MiddleCenter, textColorNormal);
            // Moves the subtitle down by 0.8 of a normal font height.
            vPos.y -= GetFontSize(eFontSize.Normal, true) * 0.8f * ratio;
            // Subtitle
            DrawText(vPos, LanguageManager.GetString(LanguageManager.eStrings.ChapterName_I + id),
                     null, GetFontSize(eFontSize.Normal) * ratio, TextAnchor.MiddleCenter, textColorActive);

            string sText, sMaxScore;
            GUIContent guiText, guiScore;

            // The label and score are centred as a pair. The label shifts left by half the score's
            // width and the score right by half the label's width. The style's font size is set
            // first so CalcSize measures at the size that is drawn.
            if (bSelectPanel)
            {
                vPos = new Vector2(windowRect.x, windowRect.y - windowRect.height / 2 + 0.11f * ratio);

                // High Score
                sText = LanguageManager.GetString(LanguageManager.eStrings.HighScore) + ":";
                // N0 formats the score with the current language's group separators and no
                // decimals.
                sMaxScore = " " + PlayerManager.GetStats().GetHighScoreChapter(id).ToString("N0", LanguageManager.GetCurrentCultureInfo());

                guiText = new GUIContent(sText);
                guiScore = new GUIContent(sMaxScore);

                sTextsStyle.fontSize = (int)AbsScreenY(GetFontSize(eFontSize.Normal) * ratio);

                float textWidth = RelScreenX(sTextsStyle.CalcSize(guiText).x);
                float scoreWidth = RelScreenX(sTextsStyle.CalcSize(guiScore).x);

                DrawText(vPos - new Vector2(scoreWidth / 2, 0.0f), sText, null,
                        GetFontSize(eFontSize.Normal) * ratio, TextAnchor.MiddleCenter, textColorNormal);
                DrawText(vPos + new Vector2(textWidth / 2, 0.0f), sMaxScore, null,
                        GetFontSize(eFontSize.Normal) * ratio, TextAnchor.MiddleCenter, textColorActive);

                DrawStars(new Vector2(windowRect.x, windowRect.y - 0.26f * ratio), 
                          GetFontSize(eFontSize.Normal, true), PlayerManager.GetStats().GetStarsChapter(id));
            }
            else
            {
                vPos = new Vector2(windowRect.x, windowRect.y - 0.27f * ratio);

                Vector2 vToggleSize, vTogglePos;

                // The first three chapters offer a gem toggle and a money toggle on either side of
                // the Select text. Later chapters force money and show a single toggle.
                if (chapterSelWS.sel < 3)
                {
                    // Choose Mode
                    sText = "<< " + LanguageManager.GetString(LanguageManager.eStrings.Select) + " >>";
                    guiText = new GUIContent(sText);

                    sTextsStyle.fontSize = (int)AbsScreenY(GetFontSize(eFontSize.Small));
                    // Width of the Select text plus a 0.02 margin; the two toggles are placed
                    // outside this gap.
                    float wGui = RelScreenX(sTextsStyle.CalcSize(guiText).x) + 0.02f;

                    DrawText(vPos, sText, null, GetFontSize(eFontSize.Small), TextAnchor.MiddleCenter, textColorNormal);

                    // Buy Mode
                    vToggleSize = new Vector2((windowRect.width * 0.875f - wGui) / 2, GetFontSize(eFontSize.Small, true) * 1.6f);
                    vTogglePos = new Vector2(vPos.x - (wGui + vToggleSize.x) / 2, vPos.y + GetFontSize(eFontSize.Small, true) * 0.05f);
                    windowRect = new Rect(vTogglePos.x, vTogglePos.y, vToggleSize.x, vToggleSize.y);

                    // Avoid the button is clicked, toggle then selected, and the load screen starts instantly
                    if (AnyInputInsideRect(AbsInputCoord(windowRect)))
                    {
                        bInputOnGUI = true;
                    }

                    // This toggle shows gem mode, which is on whenever money is not selected.
                    // Clicking it in money mode switches to gems only if they suffice; otherwise
                    // it opens NotEnoughGems.
                    bool bToggle = GUI.Toggle(AbsScreenCoord(windowRect), !payWithMoney, string.Empty,
                                              GUI.skin.GetStyle("SelectBox"));

                    if (bToggle && payWithMoney && !AnyActiveDialog())
                    {
                        if (!bSufficientGems)
                        {
                            // Not enough gems: new dialog
                            SetCurrentDialog(eDialog.NotEnoughGems);
                        }
                        else
                        {
                            // Set new toggle selection
                            payWithMoney = false;

                            SFXManager.PutSound(SFXManager.eSFX.UI_Toggle_Button_On, SFXManager.cameraAS);
                        }
                    }

                    // The gem price is drawn with the gem icon just left of the gem toggle.
                    DrawText(new Vector2(vTogglePos.x - GetFontSize(eFontSize.Small, true) * 0.15f, vPos.y), 
                             nGems.ToString("N0", LanguageManager.GetCurrentCultureInfo()), textureMisc[(int)eMiscTextures.Gem],
                             GetFontSize(eFontSize.Small), TextAnchor.MiddleCenter, textColorGems);

                    // The money toggle mirrors the gem toggle on the right side of the text.
                    vTogglePos = new Vector2(vPos.x + (wGui + vToggleSize.x) / 2, vPos.y + GetFontSize(eFontSize.Small, true) * 0.05f);
                    windowRect = new Rect(vTogglePos.x, vTogglePos.y, vToggleSize.x, vToggleSize.y);
                }
                else
                {
                    // Buy Mode
                    payWithMoney = true;
                    // A single centred money toggle, 30% of the panel width.
                    vToggleSize = new Vector2(windowRect.width * 0.3f, GetFontSize(eFontSize.Small, true) * 1.6f);
                    vTogglePos = new Vector2(vPos.x, vPos.y + GetFontSize(eFontSize.Small, true) * 0.05f);
                    windowRect = new Rect(vTogglePos.x, vTogglePos.y, vToggleSize.x, vToggleSize.y);
                }

                // The money toggle and price appear for the first three chapters. Later chapters
                // show them only once flat scene 14 is unlocked.
                if (chapterSelWS.sel < 3 || PlayerManager.GetStats().GetUnlockedScene(14))
                {
                    // Avoid the button is clicked, toggle then selected, and the load screen starts instantly
                    if (AnyInputInsideRect(AbsInputCoord(windowRect)))
                    {
                        bInputOnGUI = true;
                    }

                    bool bToggle = GUI.Toggle(AbsScreenCoord(windowRect), payWithMoney, string.Empty, GUI.skin.GetStyle("SelectBox"));

                    // Clicking the toggle in gem mode switches to money, with no affordability
                    // check.
                    if (bToggle && !payWithMoney && !AnyActiveDialog())
                    {
                        payWithMoney = true;

                        SFXManager.PutSound(SFXManager.eSFX.UI_Toggle_Button_On, SFXManager.cameraAS);
                    }

                    string priceText = null;
                    // The price text stays null until the billing query is ready.
                    if (IABPluginManager.IsQueryReady())
                    {
                        priceText = IABPluginManager.GetPriceFromProductID(productID);
                    }
                    DrawText(new Vector2(vTogglePos.x, vPos.y), priceText, null, GetFontSize(eFontSize.Small), TextAnchor.MiddleCenter, textColorActive);

                    vPos.y -= GetFontSize(eFontSize.Small, true) * 1.2f;
                }
                // The buy-to-unlock hint is shown for the first three chapters only.
                if (chapterSelWS.sel < 3)
                {
                    // Buy to unlock
                    DrawText(vPos, LanguageManager.GetString(LanguageManager.eStrings.BuyToUnlockChapter),
                             null, GetFontSize(eFontSize.VerySmall), TextAnchor.MiddleCenter, textColorActive);
                }
            }
        }
        // Resets the tint so later GUI drawing in the frame is not dimmed.
        GUI.color = Color.white;
    }

    /// <summary>
    /// Each frame, the selection is the panel nearest the scroll position. For example, scrollX 0.5
    /// / 0.35 ≈ 1.43 rounds to 1, clamped to the valid chapter range.
    /// </summary>
    void MenuScreenChapterSel()
    {
        // Set sel and restore new scroll
        chapterSelWS.sel = Mathf.RoundToInt(scrollX / chapterSelWS.maxDistX);

        // Clamp
        chapterSelWS.sel = Mathf.Clamp(chapterSelWS.sel, 0, chapterSelWS.num - 1);

        // Once input stops and the scroll is within 0.01 of its target, the target is reset to the
        // selected panel's exact position, so the carousel snaps onto it.
        if (!AnyInput() && Mathf.Abs(scrollX - newScrollX) < 0.01f)
        {
            SetNewScrollX(chapterSelWS.sel * chapterSelWS.maxDistX);
        }

        // Non-selected panels are drawn first, without texts. The selected panel is drawn last so
        // it sits on top and carries the texts and controls.
        for (int i = 0; i < chapterSelWS.num; i++)
        {
            if (i != chapterSelWS.sel)
            {
                // For example, with scrollX 0.35, panel 0 is centred at 0.15, panel 1 at 0.5 and
                // panel 2 at 0.85.
                WindowChapterSel(i, new Rect(chapterSelWS.rect.x + i * chapterSelWS.maxDistX - scrollX, chapterSelWS.rect.y,
                                         chapterSelWS.rect.width, chapterSelWS.rect.height),
                                         true, true, false, false);
            }
        }

        WindowChapterSel(chapterSelWS.sel, new Rect(chapterSelWS.rect.x + chapterSelWS.sel * chapterSelWS.maxDistX - scrollX, chapterSelWS.rect.y,
                                         chapterSelWS.rect.width, chapterSelWS.rect.height),
                                         true, true, true, true);
		// The gem balance appears near the top centre, formatted for the current language.
		string sGems = PlayerManager.GetStats().GetGems().ToString("N0", LanguageManager.GetCurrentCultureInfo());

        DrawText(new Vector2(0.52f, 0.93f), sGems, textureMisc[(int)eMiscTextures.Gem],
                    GetFontSize(eFontSize.Normal), TextAnchor.MiddleLeft, textColorGems);

        // Free gems square
        Rect windowRect = new Rect(0.94f, 0.91f, normalButtonSize.x, normalButtonSize.y);
        GUIStyle uiStyle = GUI.skin.GetStyle("Button_FreeGems");

        // Rewarded video for free gems: offline opens the offline dialog. With network, it shows a
        // video and prefetches the next on non-PC builds with HeyZap when one is available, and
        // otherwise opens NoVideosAvailable.
        if (GUIButton(windowRect, uiStyle))
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                SetCurrentDialog(eDialog.YouAreOffline);
            }
            else if (!GameManager.isPC && GameManager.settings.HeyZap && HZIncentivizedAd.isAvailable())
            {
                HZIncentivizedAd.show();
                HZIncentivizedAd.fetch();
            }
            else
            {
                SetCurrentDialog(eDialog.NoVideosAvailable);
            }
        }

        // The FreeGems text shows the gems that a rewarded video gives.
        DrawText(new Vector2(windowRect.x - windowRect.width / 1.8f, windowRect.y), string.Format(LanguageManager.GetString(LanguageManager.eStrings.FreeGems), HeyzapManager.freeGems),
                 null, GetFontSize(eFontSize.VerySmall), TextAnchor.MiddleRight, textColorActive);

        // The back button returns to the main screen.
        BackButton(eMenuScreen.Main);
    }

    // Scene Selection

    void WindowSceneSel(int id, Rect windowRect, bool bRelSize, bool bDarken, bool bTexts, bool bAlphaTexts)
    {
        ///<summary>
        ///	WindowScene: draws a scene panel; a locked scene shows its price in gems.
        ///</summary>
        float ratio = 1.0f;

        // image
        if (bRelSize)
        {
            // Same scaling as the chapter panels: ratio falls linearly from 1 at the centre to
            // minRelSize at the screen edges.
            float dist = Mathf.Abs(Mathf.Clamp(windowRect.x, 0.0f, 1.0f) - 0.5f); // borders

            ratio -= (1 - sceneSelWS.minRelSize) * (dist * 2.0f);
        }

        windowRect.width *= ratio;
        windowRect.height *= ratio;

        // no more windows in the right side of screen
        if (windowRect.x - windowRect.width / 2.0f > 1)
            return;


        // scene image
        bool bSelectPanel = PlayerManager.GetStats().GetUnlockedScene(chapterSelWS.sel * maxSceneSel + id);
        // Unlock state, texture, price, titles and scores all use the flat index chapter *
        // maxSceneSel + id.
        Texture texture = textureSceneSel[chapterSelWS.sel * maxSceneSel + id];

        // Unlock by Gems
        int nGems = GetPriceGemsUnlockScene(chapterSelWS.sel * maxSceneSel + id);
        // Scenes can be unlocked only with gems; no money option or product lookup exists here.
        bool bSufficientGems = (PlayerManager.GetStats().GetGems() >= nGems);

        if (bDarken)
        {
            float maxRatio = 1.0f - (1 - sceneSelWS.minRelSize) / 3;
            float brightness = (ratio - maxRatio) / (1.0f - maxRatio);
            // darkener
            float minRatio = 0.7f;

            brightness = brightness * (1.0f - minRatio) + minRatio;
            brightness = Mathf.Clamp01(brightness);

            GUI.color = new Color(brightness, brightness, brightness, 1.0f);
        }

        // Draw Window
        GUI.DrawTexture(AbsScreenCoord(windowRect), textureMisc[(int)eMiscTextures.Panel]);

        if (!AnyActiveDialog())
        {
            // set as activated it is not the current scene
            if (id != sceneSelWS.sel && CheckInputUpRect(AbsInputCoord(windowRect)) && LatestInputNear())
            {
                // if the options are not too much visible
                if (Mathf.Abs(0.5f - RelScreenX(GetInputPos().x)) > windowRect.width * 0.48f / ratio)
                {
                    // Scrolls toward a tapped side panel, as on the chapter screen.
                    SetNewScrollX(id * sceneSelWS.maxDistX);
                }
            }

            // Panel square
            Rect windowRectPanel = new Rect(windowRect.x, windowRect.y + windowRect.height * 0.015f,
                                            windowRect.width * 0.8f, windowRect.width * 0.8f * ScreenRatio());
            // Texture: button
            GUI.DrawTexture(AbsScreenCoord(windowRectPanel), texture);

            // set as selected if activated 
            if (id == sceneSelWS.sel && bSelectPanel && CheckInputUpRect(AbsInputCoord(windowRectPanel))
                    && LatestInputNear() && GameManager.RealtimePassed(dialog.time) > 0.5f
                    && nextScreen != eMenuScreen.Loading)
            {
                SFXManager.PutSound(SFXManager.eSFX.UI_Button, SFXManager.cameraAS);

                ChangeCurrentScreen(eMenuScreen.Loading);
            }
        }

        if (!bSelectPanel)
        {
            Vector2 vButtonSize = bigButtonSize * ratio;
            windowRect = new Rect(windowRect.x, windowRect.y, vButtonSize.x, vButtonSize.y);
            GUIStyle uiStyle = GUI.skin.GetStyle("Button_Unlock");

            if (id == sceneSelWS.sel)
            {
                if (GUIButton(windowRect, uiStyle))
                {
                    // Sufficient gems open the UnlockWithGems dialog with the scene's price and
                    // flat index; otherwise NotEnoughGems opens.
                    if (bSufficientGems)
                    {
                        // Buy with gems
                        SetCurrentDialog(eDialog.UnlockWithGems, nGems, chapterSelWS.sel * maxSceneSel + id);
                    }
                    else
                    {
                        // Not enought gems
                        SetCurrentDialog(eDialog.NotEnoughGems);
                    }
                }
            }
            else
            {
                GUI.DrawTexture(AbsScreenCoord(windowRect), uiStyle.normal.background);
            }
        }

        if (bTexts && Mathf.Abs(1f - ratio) < 0.0001f)
        {
            ratio = 1f;
            windowRect = sceneSelWS.rect;

            // Texts
            Vector2 vPos = new Vector2(windowRect.x, windowRect.y + windowRect.height / 2 - 0.11f * ratio);
            // Title
            DrawText(vPos, LanguageManager.GetString(LanguageManager.eStrings.Scene_I + chapterSelWS.sel * maxSceneSel + id),
                     null, GetFontSize(eFontSize.Normal) * ratio, TextAnchor.MiddleCenter, textColorNormal);
            vPos.y -= GetFontSize(eFontSize.Normal, true) * 0.8f * ratio;
            // Subtitle
            DrawText(vPos, LanguageManager.GetString(LanguageManager.eStrings.SceneName_I + chapterSelWS.sel * maxSceneSel + id),
                     null, GetFontSize(eFontSize.Normal) * ratio, TextAnchor.MiddleCenter, textColorActive);

            if (bSelectPanel)
            {
                vPos = new Vector2(windowRect.x, windowRect.y - windowRect.height / 2 + 0.11f * ratio);

                // High Score
                string sText = LanguageManager.GetString(LanguageManager.eStrings.HighScore) + ":";
                string sMaxScore = " " + PlayerManager.GetStats().GetHighScoreScene(chapterSelWS.sel * maxSceneSel + id).ToString("N0", LanguageManager.GetCurrentCultureInfo());

                GUIContent guiText = new GUIContent(sText);
                GUIContent guiScore = new GUIContent(sMaxScore);

                sTextsStyle.fontSize = (int)AbsScreenY(GetFontSize(eFontSize.Normal) * ratio);

                float textWidth = RelScreenX(sTextsStyle.CalcSize(guiText).x);
                float scoreWidth = RelScreenX(sTextsStyle.CalcSize(guiScore).x);

                DrawText(vPos - new Vector2(scoreWidth / 2, 0.0f), sText, null,
                        GetFontSize(eFontSize.Normal) * ratio, TextAnchor.MiddleCenter, textColorNormal);
                DrawText(vPos + new Vector2(textWidth / 2, 0.0f), sMaxScore, null,
                        GetFontSize(eFontSize.Normal) * ratio, TextAnchor.MiddleCenter, textColorActive);

                DrawStars(new Vector2(windowRect.x, windowRect.y - 0.26f * ratio),
                            GetFontSize(eFontSize.Normal, true), PlayerManager.GetStats().GetStarsScene(chapterSelWS.sel * maxSceneSel + id));
            }
            else
            {
                vPos = new Vector2(windowRect.x, windowRect.y - 0.27f * ratio);

                // Buy Mode
                Vector2 vToggleSize = new Vector2(windowRect.width * 0.3f, GetFontSize(eFontSize.Small, true) * 1.6f);
                Vector2 vTogglePos = new Vector2(vPos.x, vPos.y + GetFontSize(eFontSize.Small, true) * 0.05f);
                windowRect = new Rect(vTogglePos.x, vTogglePos.y, vToggleSize.x, vToggleSize.y);

                // The toggle's return value is ignored. It only shows, as a tick, whether the
                // player can currently afford the scene.
                GUI.Toggle(AbsScreenCoord(windowRect), bSufficientGems, string.Empty, GUI.skin.GetStyle("SelectBox"));

                DrawText(new Vector2(vTogglePos.x - GetFontSize(eFontSize.Small, true) * 0.15f, vPos.y), nGems.ToString("N0", LanguageManager.GetCurrentCultureInfo()), textureMisc[(int)eMiscTextures.Gem],
                         GetFontSize(eFontSize.Small), TextAnchor.MiddleCenter, textColorGems);

                vPos.y -= GetFontSize(eFontSize.Small, true) * 1.2f;

                // Buy to unlock
                DrawText(vPos, LanguageManager.GetString(LanguageManager.eStrings.BuyToUnlockScene),
                         null, GetFontSize(eFontSize.VerySmall), TextAnchor.MiddleCenter, textColorActive);
            }
        }
        GUI.color = Color.white;
    }

    /// <summary>
    /// Same snapping carousel as chapter selection, over the scenes of the selected chapter.
    /// </summary>
    void MenuScreenSceneSel()
    {
        // Set sel and restore new scroll
        sceneSelWS.sel = Mathf.RoundToInt(scrollX / sceneSelWS.maxDistX);

        // Clamp
        sceneSelWS.sel = Mathf.Clamp(sceneSelWS.sel, 0, sceneSelWS.num - 1);

        if (!AnyInput() && Mathf.Abs(scrollX - newScrollX) < 0.01f)
        {
            SetNewScrollX(sceneSelWS.sel * sceneSelWS.maxDistX);
        }

        for (int i = 0; i < sceneSelWS.num; i++)
        {
            if (i != sceneSelWS.sel)
            {
                WindowSceneSel(i, new Rect(sceneSelWS.rect.x + i * sceneSelWS.maxDistX - scrollX, sceneSelWS.rect.y,
                                         sceneSelWS.rect.width, sceneSelWS.rect.height),
                                         true, true, false, false);
            }
        }

        WindowSceneSel(sceneSelWS.sel, new Rect(sceneSelWS.rect.x + sceneSelWS.sel * sceneSelWS.maxDistX - scrollX, sceneSelWS.rect.y,
                                         sceneSelWS.rect.width, sceneSelWS.rect.height),
                                         true, true, true, true);

        string sGems = PlayerManager.GetStats().GetGems().ToString("N0", LanguageManager.GetCurrentCultureInfo());

        DrawText(new Vector2(0.52f, 0.93f), sGems, textureMisc[(int)eMiscTextures.Gem],
                  GetFontSize(eFontSize.Normal), TextAnchor.MiddleLeft, textColorGems);

        // Free gems square
        Rect windowRect = new Rect(0.94f, 0.91f, normalButtonSize.x, normalButtonSize.y);
        GUIStyle uiStyle = GUI.skin.GetStyle("Button_FreeGems");

        if (GUIButton(windowRect, uiStyle))
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                SetCurrentDialog(eDialog.YouAreOffline);
            }
            else if (!GameManager.isPC && GameManager.settings.HeyZap && HZIncentivizedAd.isAvailable())
            {
                HZIncentivizedAd.show();
                HZIncentivizedAd.fetch();
            }
            else
            {
                SetCurrentDialog(eDialog.NoVideosAvailable);
            }
        }

        DrawText(new Vector2(windowRect.x - windowRect.width / 1.8f, windowRect.y), string.Format(LanguageManager.GetString(LanguageManager.eStrings.FreeGems), HeyzapManager.freeGems),
                 null, GetFontSize(eFontSize.VerySmall), TextAnchor.MiddleRight, textColorActive);

        // Back returns to chapter selection, not the main screen.
        BackButton(eMenuScreen.ChapterSel);
    }
    
    /// <summary>
    /// Draws one store panel. Ids 7 to 9 use the unlock icon as their image. Purchase state is read
    /// from settings for ids 0, 1 and 9; every other product always shows the buy controls.
    /// </summary>
    void WindowStoreSel(int id, Rect windowRect, bool bRelSize, bool bDarken, bool bTexts, bool bAlphaTexts)
    {
        ///<summary>
        ///	WindowStoreSel
        ///</summary>
        float ratio = 1.0f;

        // take a little the images
        if (bRelSize)
        {
            float dist = Mathf.Abs(Mathf.Clamp(windowRect.x, 0.0f, 1.0f) - 0.5f); // borders

            ratio -= (1 - storeSelWS.minRelSize) * (dist * 2.0f);
        }

        windowRect.width *= ratio;
        windowRect.height *= ratio;

        // no more windows in the right side of screen
        if (windowRect.x - windowRect.width / 2.0f > 1)
            return;

        // store image
        Texture texture;
        if (id == 7 || id == 8 || id == 9)
        {
            texture = GUI.skin.GetStyle("Button_Unlock").normal.background;

        }
        else
        {
            texture = textureProductSel[id];
        }

        // is already purchased        
        bool bPurchased = false;
        string productID = null;

        // Purchase state and productID are resolved only for the selected panel, the only one that
        // draws texts and buttons.
        if (id == storeSelWS.sel)  // the active ->
        {
            switch (id)
            {
                case 0:
                    bPurchased = GameManager.settings.bNoAds;
                    break;
                case 1:
                    bPurchased = GameManager.settings.bGemsDoubler;
                    break;
                case 9:
                    bPurchased = GameManager.settings.bUnlockAll;
                    break;
            }

            if (IABPluginManager.IsQueryReady())
            {
                // Product lookup is ID_NoAds + id, so panel order must match the product enum
                // order.
                productID = IABPluginManager.GetProductID(IABPluginManager.eProducts.ID_NoAds + id);
            }
        }

                
        if (bDarken)
        {
            float maxRatio = 1.0f - (1 - storeSelWS.minRelSize) / 3;
            float brightness = (ratio - maxRatio) / (1.0f - maxRatio);
            // darkener
            float minRatio = 0.7f;

            brightness = brightness * (1.0f - minRatio) + minRatio;
            brightness = Mathf.Clamp01(brightness);

            GUI.color = new Color(brightness, brightness, brightness, 1.0f);
        }

        // Draw Window
        GUI.DrawTexture(AbsScreenCoord(windowRect), textureMisc[(int)eMiscTextures.Panel]);        

        // Unlike the other carousels, tap-to-scroll here shares one condition with the dialog
        // check.
        if (id != storeSelWS.sel && !AnyActiveDialog() && CheckInputUpRect(AbsInputCoord(windowRect)) && LatestInputNear())
        {
            // if the options are not too much visible
            if (Mathf.Abs(0.5f - RelScreenX(GetInputPos().x)) > windowRect.width * 0.48f / ratio)
            {
                SetNewScrollX(id * storeSelWS.maxDistX);
            }
        }


        // panel square
        Rect windowRectPanel = new Rect(windowRect.x, windowRect.y + 0.06f,
                                        windowRect.width * 0.6f, windowRect.width * 0.6f * ScreenRatio());

        // Texture: button
        GUI.DrawTexture(AbsScreenCoord(windowRectPanel), texture);

        if (bTexts && Mathf.Abs(1f - ratio) < 0.0001f)
        {
            ratio = 1f;
            windowRect = storeSelWS.rect;

            // Texts
            Vector2 vPos = new Vector2(windowRect.x, windowRect.y + windowRect.height / 2 - 0.12f);
            // Title
            DrawText(vPos, LanguageManager.GetString(LanguageManager.eStrings.Product_I + id),
                     null, GetFontSize(eFontSize.Normal), TextAnchor.MiddleCenter, textColorNormal);

            vPos = new Vector2(windowRect.x, windowRect.y - 0.23f);

            // An already purchased product shows a Purchased label instead of the buy button,
            // price and description.
            if (bPurchased)
            {
                // Already purchased
                DrawText(vPos, LanguageManager.GetString(LanguageManager.eStrings.Purchased),
                         null, GetFontSize(eFontSize.Normal) * ratio, TextAnchor.MiddleCenter, textColorActive);
            }
            else
            {
                // Buy button
                Rect buttonRect = new Rect(vPos.x - 0.024f - normalButtonSize.x * 0.75f, vPos.y, normalButtonSize.x, normalButtonSize.y);
                GUIStyle uiStyle = GUI.skin.GetStyle("Button_Buy");

                if (GUIButton(buttonRect, uiStyle))
                {
                    // Buy with money
                    GoogleIAB.purchaseProduct(productID, GameManager.sSecretKey);
                }

                // Price
                Vector2 vToggleSize = new Vector2(windowRect.width * 0.3f, GetFontSize(eFontSize.Small, true) * 1.6f);
                Vector2 vTogglePos = new Vector2(vPos.x - 0.024f + vToggleSize.x / 2, vPos.y + GetFontSize(eFontSize.Small, true) * 0.05f);
                buttonRect = new Rect(vTogglePos.x, vTogglePos.y, vToggleSize.x, vToggleSize.y);

                // Always ticked, for display only; it frames the price.
                GUI.Toggle(AbsScreenCoord(buttonRect), true, string.Empty, GUI.skin.GetStyle("SelectBox"));

                string priceText = null;
                if (IABPluginManager.IsQueryReady())
                {
                    priceText = IABPluginManager.GetPriceFromProductID(productID);
                }
                DrawText(new Vector2(vTogglePos.x, vPos.y), priceText, null, GetFontSize(eFontSize.Small), TextAnchor.MiddleCenter, textColorActive);

                vPos.y -= GetFontSize(eFontSize.Small, true) * 1.2f + 0.03f;

                // Description
                string sDescription = string.Format(LanguageManager.GetString(LanguageManager.eStrings.ProductDescription_I + id),
                                                    IABPluginManager.GetNGems(IABPluginManager.eProducts.ID_NoAds + id).ToString("N0", LanguageManager.GetCurrentCultureInfo()));
                DrawText(vPos, sDescription, null, GetFontSize(eFontSize.VerySmall), TextAnchor.MiddleCenter, textColorActive);
            }
        }

        GUI.color = Color.white;
    }

    void MenuScreenStore()
    {
        ///<summary>
        ///	MenuScreenStore
        ///</summary>

        if (!GameManager.settings.debugInfo) // IAB on Editor not Implemented
        {
            string sGems = PlayerManager.GetStats().GetGems().ToString("N0", LanguageManager.GetCurrentCultureInfo());

            DrawText(new Vector2(0.52f, 0.93f), sGems, textureMisc[(int)eMiscTextures.Gem],
                     GetFontSize(eFontSize.Normal), TextAnchor.MiddleLeft, textColorGems);

            // Same nearest-panel selection and snapping as the other carousels.
            storeSelWS.sel = Mathf.RoundToInt(scrollX / storeSelWS.maxDistX);

            // Clamp
            storeSelWS.sel = Mathf.Clamp(storeSelWS.sel, 0, storeSelWS.num - 1);

            if (!AnyInput() && Mathf.Abs(scrollX - newScrollX) < 0.01f)
            {
                SetNewScrollX(storeSelWS.sel * storeSelWS.maxDistX);
            }

            for (int i = 0; i < storeSelWS.num; i++)
            {
                if (i != storeSelWS.sel)
                {
                    WindowStoreSel(i, new Rect(storeSelWS.rect.x + i * storeSelWS.maxDistX - scrollX, storeSelWS.rect.y,
                                             storeSelWS.rect.width, storeSelWS.rect.height),
                                             true, true, false, false);
                }
            }

            // latest one on the middle (over others)
            WindowStoreSel(storeSelWS.sel, new Rect(storeSelWS.rect.x + storeSelWS.sel * storeSelWS.maxDistX - scrollX, storeSelWS.rect.y,
                                             storeSelWS.rect.width, storeSelWS.rect.height),
                                             true, true, true, true);
        }

        BackButton(eMenuScreen.Main);
    }


    /// <summary>
    /// Loads the chosen scene once the base loading step returns true, and passes that result on.
    /// </summary>
    public override bool MenuScreenLoading()
    {
        ///<summary>
        ///	MenuScreenLoading
        ///</summary>

        if (base.MenuScreenLoading())
        {
            // The chapter and scene selections are cast to the menu enums; LoadScene turns them
            // back into a flat scene index.
            LoadScene((eMenuChapter) chapterSelWS.sel, (eMenuScene) sceneSelWS.sel);
            return true;
        }

        return false;
    }

    /// <summary>
    /// No extra per-frame logic; it only runs the base Update.
    /// </summary>
    public override void Update()
    {
        ///<summary>
        ///	Update.
        ///</summary>
        base.Update();
    }

    /// <summary>
    /// The skin is set on every call, before any style lookup by name. Screens not listed here get
    /// no drawing from this class.
    /// </summary>
    public override void OnGUI()
    {
        ///<summary>
        ///	OnGUI.
        ///</summary>

        // Set GUISkin
        GUI.skin = gameGUISkin;

        // Screens
        switch (currentScreen)
        {
            case eMenuScreen.Main:
                MenuScreenMain();
                break;

            case eMenuScreen.ChapterSel:
                MenuScreenChapterSel();
                break;

            case eMenuScreen.SceneSel:
                MenuScreenSceneSel();
                break;

            case eMenuScreen.Store:
                MenuScreenStore();
                break;
        }
        // Base drawing runs after the screen's own controls, so anything it draws is layered over
        // them.
        base.OnGUI();
    }
}
