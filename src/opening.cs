/*
 * Runs the title screen. The title texture and a press-any-key prompt show until a key is pressed;
 * after that, a row of buttons starts a new game or loads one of four save slots. A Credit button
 * at the top right opens a scrolling credits box. Awake finds the system component so that OnGUI
 * can read save names from it and tell it which slot to load.
 */
using System;

[System.Serializable]
public class opening : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture[] openingGraphics;
    public UnityScript.Lang.Array og;
    public bool showOpening;
    public int graphicID;
    public float nextTime;
    public float changeSecond;
    public UnityEngine.GUISkin menuSkin;
    public UnityEngine.Texture[] firstOPG;
    public bool showFirstOPG;
    public float firstOPGTime;
    public UnityEngine.Texture blackOut;
    public UnityEngine.Texture titleTex;
    public bool showLoad;
    public UnityEngine.GameObject openingMovie;
    public UnityEngine.Texture movieCover;
    public bool showButtons;
    public UnityEngine.Texture pressAnyKeyTex;
    public object system;
    public bool showCredit;
    public UnityEngine.Vector2 creditScroll;
    public opening()
    {
        // Serialized values set in the scene can override these constructor defaults.
        this.og = new UnityScript.Lang.Array();
        this.showOpening = true;
        this.changeSecond = 5;
    }
    public virtual void Awake()
    {
        // Awake runs before the first OnGUI, so system is set before the save buttons read
        // saveDataName.
        this.system = UnityEngine.GameObject.Find("system").GetComponent("system");
    }
    public virtual void Start()
    {
        // showLoad becomes true only when PlayerPrefs already holds a gamePlayed key.
        if (UnityEngine.PlayerPrefs.HasKey("gamePlayed"))
            this.showLoad = true;
    }
    public virtual void Update()
    {
        // Once set, showButtons stays true, so the prompt never returns after the first key press.
        if (UnityEngine.Input.anyKeyDown)
            this.showButtons = true;
        // The Fire2 input closes the credits, as the Close button does.
        if (this.showCredit && UnityEngine.Input.GetButtonDown("Fire2"))
            this.showCredit = false;
    }
    public virtual void OnGUI()
    {
        // The skin is assigned on every call because GUI.skin applies only to the current OnGUI
        // pass.
        UnityEngine.GUI.skin = this.menuSkin;
        if (this.showOpening)
        {
            if (this.showButtons)
            {
                // The group sits 50 pixels above the bottom edge; buttons inside it are placed at
                // x = 165 * i with a width of 160, which leaves a 5-pixel gap between them.
                UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(20, UnityEngine.Screen.height - 50, 900, 80));
                int i;
                int j;
                // Alpha is forced to 1 so the buttons draw fully opaque, whatever colour earlier
                // GUI code left behind.
                UnityEngine.Color guiColor = UnityEngine.GUI.color;
                guiColor.a = 1;
                UnityEngine.GUI.color = guiColor;
                i = 0;
                // New Game hides the title screen before asking system to load the openingCG
                // level.
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(165 * i, 0, 160, 35), "NEW GAME"))
                {
                    this.showOpening = false;
                    UnityScript.Lang.UnityRuntimeServices.Invoke(UnityEngine.GameObject.Find("system").GetComponent("system"), "loadLevel", new object[]{
                                            "openingCG"
                                        }, typeof(UnityEngine.MonoBehaviour));
                }
                // i counts the buttons drawn so far, so empty slots leave no gap: with only slots
                // 0 and 2 filled, they take positions 1 and 2.
                i = i + 1;
                // Four slots are checked; slots 0 to 2 are labelled Data 1 to Data 3 and slot 3 is
                // labelled Auto, and any slot named EMPTY gets no button.
                for (j = 0; j < 4; j = j + 1)
                    if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(this.system, "saveDataName", new object[]{
                                        j
                                    }), "EMPTY"))
                        if (j == 3)
                        {
                            if (UnityEngine.GUI.Button(new UnityEngine.Rect(165 * i, 0, 160, 35), "Auto " + ": " + Boo.Lang.Runtime.RuntimeServices.GetSlice(this.system, "saveDataName", new object[]{
                                                                            j
                                                                        })))
                            {
                                // load takes no arguments, so the chosen slot reaches it through
                                // currentSave, which must be set first.
                                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.system, "currentSave", j);
                                UnityScript.Lang.UnityRuntimeServices.Invoke(UnityEngine.GameObject.Find("system").GetComponent("system"), "load", new object[0], typeof(UnityEngine.MonoBehaviour));
                            }
                            i = i + 1;
                        }
                        else
                        {
                            if (UnityEngine.GUI.Button(new UnityEngine.Rect(165 * i, 0, 160, 35), "Data " + (j + 1) + ": " + Boo.Lang.Runtime.RuntimeServices.GetSlice(this.system, "saveDataName", new object[]{
                                                                            j
                                                                        })))
                            {
                                Boo.Lang.Runtime.RuntimeServices.SetProperty(this.system, "currentSave", j);
                                UnityScript.Lang.UnityRuntimeServices.Invoke(UnityEngine.GameObject.Find("system").GetComponent("system"), "load", new object[0], typeof(UnityEngine.MonoBehaviour));
                            }
                            i = i + 1;
                        }
                UnityEngine.GUI.EndGroup();
            }
            else
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(20, UnityEngine.Screen.height - 70, 300, 50), this.pressAnyKeyTex);
            // The title texture is drawn in both states, after the buttons or the prompt.
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(20, 20, 400, 150), this.titleTex);
        }
        // The credits are drawn after the title screen in the same pass, so they appear on top of
        // it.
        if (this.showCredit)
        {
            // Both the box and the group are centred on the screen: the 520 by 340 box starts 260
            // left of and 180 above the centre, and the 500 by 280 scroll area sits 10 pixels in
            // from its left edge and 50 down from its top.
            UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width * 0.5f - 260, UnityEngine.Screen.height * 0.5f - 180, 520, 340), "CREDIT\n * The buttons don't work with a popup blocker turned on");
            UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(UnityEngine.Screen.width * 0.5f - 250, UnityEngine.Screen.height * 0.5f - 130, 500, 280));
            // creditScroll is passed back in on every call so the scroll position is kept between
            // OnGUI passes.
            this.creditScroll = UnityEngine.GUILayout.BeginScrollView(this.creditScroll, new UnityEngine.GUILayoutOption[]{
                                UnityEngine.GUILayout.Width(500),
                                UnityEngine.GUILayout.Height(280)
                            });
            UnityEngine.GUILayout.Label("Alex Morgan\n3D-modelling, texturing, programming, sound effects and directing", UnityEngine.GUI.skin.FindStyle("windowLabel"), new UnityEngine.GUILayoutOption[0]);
            // Each link button opens its page through a JavaScript window.open call in the web
            // player and through Application.OpenURL everywhere else.
            if (UnityEngine.GUILayout.Button("Folio: www.folio-alpha.example", new UnityEngine.GUILayoutOption[]{
                                UnityEngine.GUILayout.Width(350),
                                UnityEngine.GUILayout.Height(25)
                            }))
                if (UnityEngine.Application.isWebPlayer)
                    UnityEngine.Application.ExternalEval("window.open('http://www.folio-alpha.example/','Link')");
                else
                    UnityEngine.Application.OpenURL("http://www.folio-alpha.example/");
            // Empty labels add a blank row between credit entries.
            UnityEngine.GUILayout.Label(string.Empty, new UnityEngine.GUILayoutOption[0]);
            UnityEngine.GUILayout.Label("Riley Chen\n2D Art, designing/texturing items, icons, houses and the character", UnityEngine.GUI.skin.FindStyle("windowLabel"), new UnityEngine.GUILayoutOption[0]);
            if (UnityEngine.GUILayout.Button("Folio: www.folio-beta.example", new UnityEngine.GUILayoutOption[]{
                                UnityEngine.GUILayout.Width(350),
                                UnityEngine.GUILayout.Height(25)
                            }))
                if (UnityEngine.Application.isWebPlayer)
                    UnityEngine.Application.ExternalEval("window.open('http://www.folio-beta.example ','Link')");
                else
                    UnityEngine.Application.OpenURL("http://www.folio-beta.example ");
            UnityEngine.GUILayout.Label(string.Empty, new UnityEngine.GUILayoutOption[0]);
            UnityEngine.GUILayout.Label("Jordan Park\nWriting missions, item properties and setting up the website", UnityEngine.GUI.skin.FindStyle("windowLabel"), new UnityEngine.GUILayoutOption[0]);
            if (UnityEngine.GUILayout.Button("Folio: folio-gamma.example", new UnityEngine.GUILayoutOption[]{
                                UnityEngine.GUILayout.Width(350),
                                UnityEngine.GUILayout.Height(25)
                            }))
                if (UnityEngine.Application.isWebPlayer)
                    UnityEngine.Application.ExternalEval("window.open('http://folio-gamma.example/','Link')");
                else
                    UnityEngine.Application.OpenURL("http://folio-gamma.example/");
            UnityEngine.GUILayout.Label(string.Empty, new UnityEngine.GUILayoutOption[0]);
            UnityEngine.GUILayout.Label("DOVA SYNDROME\nBackground Music  (Japanese)", UnityEngine.GUI.skin.FindStyle("windowLabel"), new UnityEngine.GUILayoutOption[0]);
            if (UnityEngine.GUILayout.Button("Website: dova-s.jp", new UnityEngine.GUILayoutOption[]{
                                UnityEngine.GUILayout.Width(350),
                                UnityEngine.GUILayout.Height(25)
                            }))
                if (UnityEngine.Application.isWebPlayer)
                    UnityEngine.Application.ExternalEval("window.open('http://dova-s.jp/','Link')");
                else
                    UnityEngine.Application.OpenURL("http://dova-s.jp/");
            UnityEngine.GUILayout.Label(string.Empty, new UnityEngine.GUILayoutOption[0]);
            UnityEngine.GUILayout.EndScrollView();
            UnityEngine.GUI.EndGroup();
            // Close takes the same top-right spot as the Credit button, and only one of the two is
            // drawn in a pass.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 120, 5, 110, 30), "Close"))
                this.showCredit = false;
        }
        else if (this.showButtons)
        {
            // The Credit button appears only after a key press has revealed the other buttons.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 120, 5, 110, 30), "Credit"))
                this.showCredit = true;
        }
    }
    public virtual void Main()
    {
    }
}
