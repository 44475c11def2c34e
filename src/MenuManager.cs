using UnityEngine;

public class MenuManager : MonoBehaviour
{
    public enum eMenuScreen { Main, ChapterSel, SceneSel, Store, Spells, Settings, GameHelp, Loading };
    public enum eDialog { None, YouAreOffline, NoVideosAvailable, NotEnoughGems, ExitGame, UnlockWithGems };
    public enum eFontSize { VerySmall, Small, Normal, VeryBig };
    public enum eMiscTextures { Logo, Panel, Gem, Star };

    ///<summary>
    ///	sWindowsScroll: a carousel of num panels, sel the centred one; rect is the centred panel's (relative
    ///	centre and size), maxDistX the distance between panels, minRelSize the size at the screen border.
    ///</summary>
    public struct sWindowsScroll
    {
        public int num;
        public int sel;
        public Rect rect;
        public float maxDistX;
        public float minRelSize;
    }

    ///<summary>
    ///	sDialog: the open dialog, the real time it opened or closed, and the unlock it offers.
    ///</summary>
    public struct sDialog
    {
        public eDialog type;
        public float time;
        public int price;
        public int scene;
    }

    // public fields ///////////////////////////////////////////////////////

    // set by the scene
    public GUISkin gameGUISkin;
    public Texture[] textureMisc;

    // protected fields

    protected eMenuScreen currentScreen = eMenuScreen.Main;
    protected eMenuScreen nextScreen = eMenuScreen.Main;
    protected eMenuScreen previousScreen = eMenuScreen.Main;
    protected sDialog dialog;

    // carousels: scroll position, its target and its end, in relative screen widths
    protected float scrollX;
    protected float newScrollX;
    protected float maxScrollX;

    // the input was pressed on a GUI control
    protected bool bInputOnGUI;
    // a locked chapter is bought with money rather than gems
    protected bool payWithMoney;

    protected GUIStyle sTextsStyle;
    protected Vector2 normalButtonSize = new Vector2(0.09f, 0.16f);
    protected Vector2 bigButtonSize = new Vector2(0.15f, 0.2667f);
    protected Color textColorNormal = Color.white;
    protected Color textColorActive = new Color(1.0f, 0.8f, 0.2f, 1.0f);
    protected Color textColorGems = new Color(0.4f, 0.9f, 1.0f, 1.0f);

    // private fields

    // font sizes in eFontSize's order, as fractions of the screen height; a line is 1.2 times as high
    private static readonly float[] fontSizes = { 0.03f, 0.04f, 0.05f, 0.08f };
    private const float lineHeight = 1.2f;
    // the carousel's glide, in relative screen widths a second
    private const float scrollSpeed = 1.5f;
    // a release nearer than this (relative screen width) to its press is a tap
    private const float maxTapDistance = 0.02f;

    private Vector2 inputPosDown;
    private float scrollXDown;
    private bool bLoadingDrawn;

    // public methods ////////////////////////////////////////////////////////////

    public virtual void Start()
    {
        ///<summary>
        ///	Start: the sound source, the texts' style and the plug-ins' managers.
        ///</summary>
        SFXManager.cameraAS = gameObject.AddComponent<AudioSource>();
        sTextsStyle = gameGUISkin.GetStyle("Texts");

        // Billing first: a No Ads bought before turns AdMob off
        IABPluginManager.Init();
        HeyzapManager.Init();
        AdMobPluginManager.Init();
    }

    public virtual void InitCurrentScreen()
    {
        bLoadingDrawn = false;
    }

    public virtual void Update()
    {
        ///<summary>
        ///	Update: the Escape key, the change of screen and the carousels' scroll.
        ///</summary>
        GameManager.bInputEscapePressed = Input.GetKeyDown(KeyCode.Escape);

        if (nextScreen != currentScreen)
        {
            previousScreen = currentScreen;
            currentScreen = nextScreen;
            InitCurrentScreen();
        }

        if (Input.GetMouseButtonDown(0))
        {
            bInputOnGUI = false;
            inputPosDown = GetInputPos();
            scrollXDown = scrollX;
        }

        if (AnyInput() && !bInputOnGUI && !AnyActiveDialog())
        {
            // the panels follow the finger
            scrollX = Mathf.Clamp(scrollXDown + RelScreenX(inputPosDown.x - GetInputPos().x), 0.0f, maxScrollX);
            newScrollX = scrollX;
        }
        else
        {
            scrollX = Mathf.MoveTowards(scrollX, newScrollX, scrollSpeed * Time.deltaTime);
        }
    }

    public virtual void OnGUI()
    {
        ///<summary>
        ///	OnGUI: the screens that the derived class does not draw, then the open dialog over all.
        ///</summary>
        switch (currentScreen)
        {
            case eMenuScreen.Spells:
            case eMenuScreen.Settings:
                DrawText(new Vector2(0.5f, 0.9f), LanguageManager.GetString(currentScreen == eMenuScreen.Spells ? LanguageManager.eStrings.Spells : LanguageManager.eStrings.Settings),
                         null, GetFontSize(eFontSize.VeryBig), TextAnchor.MiddleCenter, textColorNormal);
                BackButton(eMenuScreen.Main);
                break;

            case eMenuScreen.GameHelp:
                // The help is a level of its own
                ChangeCurrentScreen(eMenuScreen.Loading);
                break;

            case eMenuScreen.Loading:
                MenuScreenLoading();
                break;
        }
        DrawDialog();
    }

    public virtual bool MenuScreenLoading()
    {
        ///<summary>
        ///	MenuScreenLoading: draws the Loading text; true from the frame after it was first drawn.
        ///</summary>
        DrawText(new Vector2(0.5f, 0.5f), LanguageManager.GetString(LanguageManager.eStrings.Loading), null,
                 GetFontSize(eFontSize.VeryBig), TextAnchor.MiddleCenter, textColorNormal);

        bool bReady = bLoadingDrawn;
        bLoadingDrawn = true;
        return bReady;
    }

    public void ChangeCurrentScreen(eMenuScreen screen)
    {
        // made current by the next Update
        nextScreen = screen;
    }

    public void BackButton(eMenuScreen screen)
    {
        ///<summary>
        ///	BackButton: goes to screen when pressed, or on Escape.
        ///</summary>
        if (GUIButton(new Rect(0.06f, 0.91f, normalButtonSize.x, normalButtonSize.y), GUI.skin.GetStyle("Button_Back"))
            || (!AnyActiveDialog() && GameManager.bInputEscapePressed))
        {
            GameManager.bInputEscapePressed = false;
            ChangeCurrentScreen(screen);
        }
    }

    public void LightBackground()
    {
        Camera.main.backgroundColor = new Color(0.85f, 0.85f, 0.85f, 1.0f);
    }

    public void DarkBackground()
    {
        Camera.main.backgroundColor = new Color(0.1f, 0.1f, 0.15f, 1.0f);
    }

    #region Dialogs
    public void SetCurrentDialog(eDialog type, int price = 0, int scene = 0)
    {
        dialog.type = type;
        dialog.price = price;
        dialog.scene = scene;
        dialog.time = Time.realtimeSinceStartup;
    }

    public bool AnyActiveDialog()
    {
        return dialog.type != eDialog.None;
    }

    void DrawDialog()
    {
        ///<summary>
        ///	DrawDialog: the open dialog's message and buttons, below the buttons that open dialogs.
        ///</summary>
        if (!AnyActiveDialog())
        {
            return;
        }

        GUI.DrawTexture(AbsScreenCoord(0.5f, 0.5f, 0.6f, 0.6f), textureMisc[(int)eMiscTextures.Panel]);

        string sText = string.Format(LanguageManager.GetString(LanguageManager.eStrings.YouAreOffline + (int)dialog.type - 1),
                                     dialog.price.ToString("N0", LanguageManager.GetCurrentCultureInfo()));
        DrawText(new Vector2(0.5f, 0.6f), sText, null, GetFontSize(eFontSize.Normal), TextAnchor.MiddleCenter, textColorNormal);

        const float posButtonsY = 0.28f;

        if (dialog.type != eDialog.ExitGame && dialog.type != eDialog.UnlockWithGems)
        {
            if (GUIButton(new Rect(0.5f, posButtonsY, normalButtonSize.x, normalButtonSize.y), GUI.skin.GetStyle("Button_OK"),
                          LanguageManager.GetString(LanguageManager.eStrings.OK), true))
            {
                SetCurrentDialog(eDialog.None);
            }
        }
        else if (GUIButton(new Rect(0.38f, posButtonsY, normalButtonSize.x, normalButtonSize.y), GUI.skin.GetStyle("Button_Yes"),
                           LanguageManager.GetString(LanguageManager.eStrings.Yes), true))
        {
            if (dialog.type == eDialog.ExitGame)
            {
                Application.Quit();
            }
            else
            {
                PlayerManager.GetStats().AddGems(-dialog.price);
                PlayerManager.GetStats().UnlockScene(dialog.scene);
            }
            SetCurrentDialog(eDialog.None);
        }
        else if (GUIButton(new Rect(0.62f, posButtonsY, normalButtonSize.x, normalButtonSize.y), GUI.skin.GetStyle("Button_No"),
                           LanguageManager.GetString(LanguageManager.eStrings.No), true))
        {
            SetCurrentDialog(eDialog.None);
        }
    }
    #endregion Dialogs

    #region Coordinates
    // Relative positions go from 0 to 1, x from the left and y from the bottom; a rect is given by its
    // centre and size.

    public Rect AbsScreenCoord(Rect rect)
    {
        return AbsScreenCoord(rect.x, rect.y, rect.width, rect.height);
    }

    public Rect AbsScreenCoord(float x, float y, float width, float height)
    {
        ///<summary>
        ///	AbsScreenCoord: a GUI rect, in pixels from the top left.
        ///</summary>
        return new Rect((x - width / 2) * Screen.width, (1 - y - height / 2) * Screen.height, width * Screen.width, height * Screen.height);
    }

    public Rect AbsInputCoord(Rect rect)
    {
        ///<summary>
        ///	AbsInputCoord: an input rect, in pixels from the bottom left.
        ///</summary>
        return new Rect((rect.x - rect.width / 2) * Screen.width, (rect.y - rect.height / 2) * Screen.height,
                        rect.width * Screen.width, rect.height * Screen.height);
    }

    public float RelScreenX(float x)
    {
        return x / Screen.width;
    }

    public float AbsScreenY(float y)
    {
        return y * Screen.height;
    }

    public float ScreenRatio()
    {
        return (float)Screen.width / Screen.height;
    }

    public float GetFontSize(eFontSize size, bool bLineHeight = false)
    {
        ///<summary>
        ///	GetFontSize: the font's size relative to the screen height; with bLineHeight, a line's height.
        ///</summary>
        return fontSizes[(int)size] * (bLineHeight ? lineHeight : 1.0f);
    }
    #endregion Coordinates

    #region Drawing
    public void DrawText(Vector2 pos, string text, Texture icon, float size, TextAnchor anchor, Color color)
    {
        ///<summary>
        ///	DrawText: a line of text at pos, aligned by anchor, with the icon (when given) just before it.
        ///</summary>
        sTextsStyle.fontSize = (int)AbsScreenY(size);
        sTextsStyle.alignment = anchor;
        sTextsStyle.normal.textColor = color;

        float width = (text == null) ? 0.0f : RelScreenX(sTextsStyle.CalcSize(new GUIContent(text)).x);
        float height = size * lineHeight;
        float left = pos.x - width * ((anchor == TextAnchor.MiddleLeft) ? 0.0f : (anchor == TextAnchor.MiddleRight) ? 1.0f : 0.5f);

        if (icon != null)
        {
            float iconWidth = height / ScreenRatio();
            GUI.DrawTexture(AbsScreenCoord(left - iconWidth / 2, pos.y, iconWidth, height), icon);
        }

        if (text != null)
        {
            GUI.Label(AbsScreenCoord(left + width / 2, pos.y, width, height), text, sTextsStyle);
        }
    }

    public void DrawStars(Vector2 pos, float size, int nStars)
    {
        ///<summary>
        ///	DrawStars: three star places centred on pos, the first nStars filled, the others dimmed.
        ///</summary>
        Color color = GUI.color;
        float width = size / ScreenRatio();

        for (int i = 0; i < 3; i++)
        {
            GUI.color = (i < nStars) ? color : new Color(0.3f, 0.3f, 0.3f, 0.5f);
            GUI.DrawTexture(AbsScreenCoord(pos.x + (i - 1) * width * 1.2f, pos.y, width, size), textureMisc[(int)eMiscTextures.Star]);
        }
        GUI.color = color;
    }

    public bool GUIButton(Rect rect, GUIStyle style, string text = null, bool bOnDialog = false)
    {
        ///<summary>
        ///	GUIButton: draws the button; true when released on it, while no dialog is open (or it is the dialog's).
        ///</summary>

        // A press that starts on a control is no drag nor tap of what lies under it
        if (Input.GetMouseButtonDown(0) && AnyInputInsideRect(AbsInputCoord(rect)))
        {
            bInputOnGUI = true;
        }

        if (GUI.Button(AbsScreenCoord(rect), text, style) && (bOnDialog || !AnyActiveDialog()))
        {
            SFXManager.PutSound(SFXManager.eSFX.UI_Button, SFXManager.cameraAS);
            return true;
        }
        return false;
    }
    #endregion Drawing

    #region Input
    public bool AnyInput()
    {
        return Input.GetMouseButton(0);
    }

    public bool AnyInputInsideRect(Rect rect)
    {
        return AnyInput() && rect.Contains(GetInputPos());
    }

    public bool CheckInputUpRect(Rect rect)
    {
        ///<summary>
        ///	CheckInputUpRect: released this frame inside rect, and not pressed on a GUI control.
        ///</summary>
        return Input.GetMouseButtonUp(0) && !bInputOnGUI && rect.Contains(GetInputPos());
    }

    public bool LatestInputNear()
    {
        ///<summary>
        ///	LatestInputNear: released near where it was pressed: a tap, not a drag.
        ///</summary>
        return RelScreenX(Vector2.Distance(inputPosDown, GetInputPos())) < maxTapDistance;
    }

    public Vector2 GetInputPos()
    {
        return Input.mousePosition;
    }

    public void SetNewScrollX(float x)
    {
        newScrollX = Mathf.Clamp(x, 0.0f, maxScrollX);
    }
    #endregion Input
}
