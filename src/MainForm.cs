/*
 * Keeps a live list of top-level windows as check boxes. The checked windows can be moved,
 * stacked, maximised, minimised, restored or closed through Win32 calls, from form buttons, digit
 * and function keys, a tray menu and a quick menu. Timer ticks re-enumerate windows every 500 ms
 * through RefreshWins and AddWindow, and rebuild the screen boxes and buttons every second through
 * setScreensIndex. Arrange handlers read the target screen from ScreenChoiceIdx, so a menu item
 * first swaps the screen selection in, calls the same handler and then restores it.
 * FirstTimeSinceStart holds back refreshes and option prompts until the constructor has loaded
 * settings, and closing only hides the form unless exitRequested is set.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;


/// <summary>
/// The form starts minimised and out of the taskbar, lives in the tray through notifyIcon1, and
/// sees key presses before its controls do because KeyPreview is set.
/// </summary>
public sealed class MainForm : System.Windows.Forms.Form {

    #region UsefulStruct ************************************************************************************
    /// <summary>
    /// Snapshot of one listed window box, its handle and whether it was checked, taken by
    /// SaveWindowStates; AddWindow uses these to tell listed windows from new ones and to carry the
    /// checked state over to a freshly made box.
    /// </summary>
    private struct SavedWindow {
        public IntPtr Handle;
        public bool WasChecked;
    }
    #endregion ********************************************************************************************

    #region privateVariables ********************************************************************************
    //designer variables
    private IContainer components = null;
    private GroupBox groupBox1;
    private CheckBox checkAll;
    private NotifyIcon notifyIcon1;
    private TabPage displayTab;
    private Label topLbl;
    private Label leftLbl;
    private Label screenLbl;
    private TabPage settingsTab;
    private GroupBox groupBox2;
    private CheckBox checkBox1;
    private Label label5;
    private TextBox CascadeNumTxt;
    private CheckBox checkBox2;
    private CheckBox checkBox3;
    private CheckBox cb_ShowSelf;
    private CheckBox checkBox5;
    private CheckBox checkBox6;
    private CheckBox checkBox7;
    private CheckBox checkBox8;
    private CheckBox checkBox9;
    private TabPage screensTab;
    private GroupBox groupBox3;
    private TabPage windowsTab;
    private GroupBox groupBox4;
    private Button rightBtn;
    private Button leftBtn;
    private Button middleBtn;
    private Button topBtn;
    private GroupBox groupBox6;
    private Button bRigOfCur;
    private Button bTopOfCur;
    private Button bLeftOfCur;
    private Button bBelowCur;
    private GroupBox groupBox7;
    private TabControl tabControl1;
    private Button exitBtn;
    private TabPage AboutTab;
    private Label infoLbl;
    private LinkLabel webpage;
    private Label version;
    private GroupBox groupBox10;
    private RadioButton radioButton4;
    private RadioButton radioButton3;
    private RadioButton radioButton2;
    private RadioButton radioButton1;
    private Label productLbl;
    private Button rightBtnB;
    /// <summary>
    /// Drives RefreshWins every 500 ms once the constructor enables it; timer2 drives
    /// setScreensIndex every 1000 ms.
    /// </summary>
    private System.Windows.Forms.Timer timer1;
    private System.Windows.Forms.Timer timer2;

    //normal variables
    private int numOfScreens;
    public bool IsReady;
    /// <summary>
    /// Form size captured right after InitializeComponent; MainForm_Move uses it to keep the saved
    /// position inside the working area.
    /// </summary>
    private int prevHeight, prevWidth;
    /// <summary>
    /// Shared localised lookup, created in the constructor before CreateTooltip; tooltips, screen
    /// labels, menus, AddWindow and the static RunTool all read it, so none of them may run before
    /// it exists.
    /// </summary>
    public static ResourceManager Strings;
    /// <summary>
    /// Checked state of every box in groupBox1 at the last SaveWindowStates; it stays null until
    /// the first RefreshWins(true), which the constructor makes before any other refresh can run.
    /// </summary>
    private SavedWindow[] winsState;
    /// <summary>
    /// Checked state of each screen box by position, carried across the rebuilds in
    /// setScreensIndex.
    /// </summary>
    private bool[] previouslyChecked;
    /// <summary>
    /// Handles listed in the latest enumeration, as many as numOfHandles; RemoveClosedWindows
    /// compares the current boxes against it before the next pass overwrites it.
    /// </summary>
    private IntPtr[] prevHandles;
    /// <summary>
    /// Ten colours picked by the position of a process name in appNames, wrapped modulo 10.
    /// </summary>
    private Color[] appColours;
    private int numOfAppNames;
    /// <summary>
    /// Distinct process names of the current pass in first-seen order; RefreshWins resizes it to
    /// zero at the start of each enumeration, which also turns the initial null into an empty array
    /// before AddAppName scans it.
    /// </summary>
    private string[] appNames;
    private int numOfHandles;
    /// <summary>
    /// Count of windows listed so far in the current pass; it gives each box its one-based Order,
    /// which the digit hotkeys match.
    /// </summary>
    private int numOfWins;
    /// <summary>
    /// Running counters that give screen boxes their Order and screen buttons their Index, both
    /// one-based and matched by the Shift and Ctrl digit keys.
    /// </summary>
    private int screenCheckOrder;
    private int screenButtonOrder;
    /// <summary>
    /// Set while WindowCheck_Click clears checkAll, so checkAll_CheckedChanged does not then
    /// uncheck every window.
    /// </summary>
    private bool syncingCheckAll;
    /// <summary>
    /// Bitmask of the checked screen boxes, bit n for the n-th box, saved before a menu action
    /// selects a screen of its own.
    /// </summary>
    private int savedScreenSelection;
    /// <summary>
    /// Set by pointOnScreenMenuItem_Click so that ArrangeWindowsGrid restores the saved screen
    /// selection when it finishes.
    /// </summary>
    private bool restoreScreensAfterArrange;
    /// <summary>
    /// Lets OnFormClosing really close; without it a close only hides the form to the tray.
    /// </summary>
    private bool exitRequested;
    /// <summary>
    /// Turned on in the constructor after the saved position is applied; OnFormClosing writes
    /// settings only while it is set.
    /// </summary>
    private bool saveLocationOnClose;
    /// <summary>
    /// True while the constructor loads settings, so the option handlers neither prompt nor refresh
    /// and RefreshWins does nothing.
    /// </summary>
    private bool FirstTimeSinceStart = true;
    /// <summary>
    /// Last clamped form position from MainForm_Move, written to settings on close.
    /// </summary>
    private int prevX = 10, prevY = 10;
    /// <summary>
    /// Y position for the next window box; each counted window moves it down 20 pixels.
    /// </summary>
    private int nextWindowTop = 20;
    /// <summary>
    /// Y positions for the next screen check box, in 20 pixel steps, and screen button, in 30 pixel
    /// steps; the box position divided by 20 also numbers the screens.
    /// </summary>
    private int screenCheckTop = 20;
    private int screenButtonTop = 20;
    #endregion ********************************************************************************************

    #region informed ********************************************************************************
    /// <summary>
    /// Text and link target of the webpage label, and what everHelp opens when the user answers
    /// Yes.
    /// </summary>
    public static string WebsiteUrl = ResourceStrings.DecodeString(1869733100);
    /// <summary>
    /// Folder read from the registry in the constructor, to which RunTool joins a file name; it
    /// stays empty when the key cannot be opened.
    /// </summary>
    public static string ToolPath = string.Empty;

    /// <summary>
    /// Target handed to Process.Start by OpenVersionPage; it ends in the running ProductVersion.
    /// </summary>
    private static string currentVersion = ResourceStrings.DecodeString(1869732875) + Application.ProductVersion;
    #endregion ********************************************************************************************

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="param">command line arguments</param>
    public MainForm(string[] param) {
        //just setting stuff up
        InitializeComponent();
        // Captured after InitializeComponent has applied the designed size; later moves clamp
        // against these values.
        prevHeight = this.Height;
        prevWidth = this.Width;
        this.Text = System.Windows.Forms.Application.ProductName;
        version.Text += ResourceStrings.DecodeString(1869730090) + Application.CompanyName;
        productLbl.Text = Application.ProductName + ResourceStrings.DecodeString(1869730082) + Application.ProductVersion;
        //Custom stuff
        if (Debugger.IsAttached) {
            // Under a debugger the title gets a prefix; AddWindow builds the same text to
            // recognise this form's own window, so the two must change together.
            this.Text = ResourceStrings.DecodeString(1869730100) + System.Windows.Forms.Application.ProductName + ResourceStrings.DecodeString(1869730082) + System.Windows.Forms.Application.ProductVersion;
            this.notifyIcon1.Icon = IconProvider.GetIcon();
        }

        this.Text += ResourceStrings.DecodeString(1869730113);
        productLbl.Text += ResourceStrings.DecodeString(1869730113);
        infoLbl.Text = ResourceStrings.DecodeString(1869730158) + System.Environment.NewLine + ResourceStrings.DecodeString(1869729935) + System.Environment.NewLine + ResourceStrings.DecodeString(1869729954) + System.Environment.NewLine + ResourceStrings.DecodeString(1869730003);

        bTopOfCur.Enabled = false;
        bLeftOfCur.Enabled = false;
        bBelowCur.Enabled = false;

        // Must be created before CreateTooltip and before anything that builds menu, label or
        // screen text, since all of those read Strings.
        Strings = new ResourceManager(ResourceStrings.DecodeString(1869729806), typeof(MainForm).Assembly);

        System.Globalization.CultureInfo hkCulture = new System.Globalization.CultureInfo(ResourceStrings.DecodeString(1869729825));
        System.Globalization.CultureInfo chCulture = new System.Globalization.CultureInfo(ResourceStrings.DecodeString(1869729845));
        System.Globalization.CultureInfo enCulture = new System.Globalization.CultureInfo(ResourceStrings.DecodeString(1869729865));

        CreateTooltip();

        webpage.Text = WebsiteUrl;

        webpage.Links.Add(0, WebsiteUrl.Length, WebsiteUrl);

        #region Default Colours for each process (black is the default colour) ********************************************************************************
        // Ten entries; GetAppColour wraps larger indexes with modulo 10.
        appColours = new Color[10];
        appColours[0] = Color.Blue;
        appColours[1] = Color.Green;
        appColours[2] = Color.Red;
        appColours[3] = Color.Magenta;
        appColours[4] = Color.Orange;
        appColours[5] = Color.Purple;
        appColours[6] = Color.Cyan;
        appColours[7] = Color.BlueViolet;
        appColours[8] = Color.Black;
        appColours[9] = Color.LimeGreen;
        #endregion ********************************************************************************************

        // Loaded while FirstTimeSinceStart is still true, so the CheckedChanged handlers fired by
        // setting the boxes neither show the prompt nor refresh the list.
        LoadSettings();
        // The tray menu made here is rebuilt by each RefreshWins and each tray mouse press, so it
        // follows later screen changes.
        CreateContextMenu();

        // From here on RefreshWins enumerates windows and the option handlers prompt.
        FirstTimeSinceStart = false;

        // The timers start only now, so no tick can refresh the list before the settings are in
        // place.
        timer1.Enabled = true;
        timer2.Enabled = true;
        // radioButton1 is the choice under which MoveCheckedToScreen leaves moved windows in
        // whatever state they had.
        radioButton1.Checked = true;

        prevX = Window_Organiser.Properties.Settings.Default.LocationX;
        prevY = Window_Organiser.Properties.Settings.Default.LocationY;
        // Setting Location raises Move, which recomputes prevX and prevY from this point with
        // clamping.
        Location = new System.Drawing.Point(prevX, prevY);

        saveLocationOnClose = true;
        // First real enumeration; rememberState true also creates winsState, which
        // WasWindowChecked and WasWindowListed read.
        RefreshWins(true);

        string registryPath = ResourceStrings.DecodeString(1869729885) + Application.CompanyName + ResourceStrings.DecodeString(1869729901) + Application.ProductName + ResourceStrings.DecodeString(1869729901);
        RegistryKey readKey = NativeMethods.OpenKey(registryPath);
        // ToolPath stays empty when the key cannot be opened.
        if (readKey != null) {
            ToolPath = NativeMethods.GetValue(readKey, ResourceStrings.DecodeString(1869729893));
        }

        RegistryKey writeKey = NativeMethods.CreateKey(registryPath);
        if (writeKey == null) {
            NativeMethods.SetValue(writeKey, ResourceStrings.DecodeString(1869729906), ResourceStrings.DecodeString(1869730926));
            OpenVersionPage();
            return;
        }

        // The stored value is compared with the current version text; when they differ, the new
        // one is stored and the version page opens, so it opens once for each new value.
        string shownVersion = NativeMethods.GetValue(writeKey, ResourceStrings.DecodeString(1869729906));
        if (shownVersion != ResourceStrings.DecodeString(1869730926)) {
            NativeMethods.SetValue(writeKey, ResourceStrings.DecodeString(1869729906), ResourceStrings.DecodeString(1869730926));
            OpenVersionPage();
        }
    }

    /// <summary>
    /// The version page cannot always be opened; the start goes on without it.
    /// </summary>
    private static void OpenVersionPage() {
        try {
            // Win32Exception is what Process.Start raises when no program can open the target;
            // other exceptions still propagate to the constructor.
            Process.Start(currentVersion);
        } catch (Win32Exception) {
        }
    }

    protected override void Dispose(bool disposing) {
        // components owns both timers, so disposing it also stops their ticks.
        if (disposing && components != null) {
            components.Dispose();
            // Mono's NotifyIcon does not join the container that it is given.
            notifyIcon1.Dispose();
        }
        base.Dispose(disposing);
    }

    #region InitializeComponent ********************************************************************************
    /// <summary>
    /// Designer-style setup: ApplyResources reads each control's layout and text from the form's
    /// resources under the control's name, and the event handlers are wired. The form is left
    /// minimised and out of the taskbar, with both timers disabled until the constructor enables
    /// them; MainForm_Shown later decides whether it appears.
    /// </summary>
    private void InitializeComponent() {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
        this.groupBox1 = new GroupBox();
        this.checkAll = new CheckBox();
        this.notifyIcon1 = new NotifyIcon(this.components);
        this.displayTab = new TabPage();
        this.topLbl = new Label();
        this.leftLbl = new Label();
        this.screenLbl = new Label();
        this.settingsTab = new TabPage();
        this.groupBox2 = new GroupBox();
        this.checkBox1 = new CheckBox();
        this.label5 = new Label();
        this.CascadeNumTxt = new TextBox();
        this.checkBox2 = new CheckBox();
        this.checkBox3 = new CheckBox();
        this.cb_ShowSelf = new CheckBox();
        this.checkBox5 = new CheckBox();
        this.checkBox6 = new CheckBox();
        this.checkBox7 = new CheckBox();
        this.checkBox8 = new CheckBox();
        this.checkBox9 = new CheckBox();
        this.screensTab = new TabPage();
        this.groupBox10 = new GroupBox();
        this.radioButton1 = new RadioButton();
        this.radioButton4 = new RadioButton();
        this.radioButton3 = new RadioButton();
        this.radioButton2 = new RadioButton();
        this.groupBox3 = new GroupBox();
        this.windowsTab = new TabPage();
        this.rightBtnB = new Button();
        this.exitBtn = new Button();
        this.groupBox4 = new GroupBox();
        this.rightBtn = new Button();
        this.leftBtn = new Button();
        this.middleBtn = new Button();
        this.topBtn = new Button();
        this.groupBox6 = new GroupBox();
        this.bRigOfCur = new Button();
        this.bTopOfCur = new Button();
        this.bLeftOfCur = new Button();
        this.bBelowCur = new Button();
        this.groupBox7 = new GroupBox();
        this.tabControl1 = new TabControl();
        this.AboutTab = new TabPage();
        this.productLbl = new Label();
        this.infoLbl = new Label();
        this.webpage = new LinkLabel();
        this.version = new Label();
        this.timer1 = new System.Windows.Forms.Timer(this.components);
        this.timer2 = new System.Windows.Forms.Timer(this.components);
        this.displayTab.SuspendLayout();
        this.settingsTab.SuspendLayout();
        this.groupBox2.SuspendLayout();
        this.screensTab.SuspendLayout();
        this.groupBox10.SuspendLayout();
        this.windowsTab.SuspendLayout();
        this.groupBox4.SuspendLayout();
        this.groupBox6.SuspendLayout();
        this.tabControl1.SuspendLayout();
        this.AboutTab.SuspendLayout();
        this.SuspendLayout();

        resources.ApplyResources(this.groupBox1, ResourceStrings.DecodeString(1869731065));
        this.groupBox1.BackColor = SystemColors.Control;
        this.groupBox1.Name = ResourceStrings.DecodeString(1869731065);
        this.groupBox1.TabStop = false;

        resources.ApplyResources(this.checkAll, ResourceStrings.DecodeString(1869730844));
        this.checkAll.Name = ResourceStrings.DecodeString(1869730844);
        this.checkAll.TabStop = false;
        this.checkAll.UseVisualStyleBackColor = true;
        this.checkAll.CheckedChanged += new EventHandler(this.checkAll_CheckedChanged);

        resources.ApplyResources(this.notifyIcon1, ResourceStrings.DecodeString(1869731807));
        this.notifyIcon1.MouseDown += new MouseEventHandler(this.notifyIcon1_MouseDown);
        this.notifyIcon1.MouseMove += new MouseEventHandler(this.notifyIcon1_MouseMove);

        resources.ApplyResources(this.displayTab, ResourceStrings.DecodeString(1869731817));
        this.displayTab.BackColor = SystemColors.Control;
        this.displayTab.Controls.Add(this.topLbl);
        this.displayTab.Controls.Add(this.leftLbl);
        this.displayTab.Controls.Add(this.screenLbl);
        this.displayTab.Name = ResourceStrings.DecodeString(1869731817);

        resources.ApplyResources(this.topLbl, ResourceStrings.DecodeString(1869731838));
        this.topLbl.Name = ResourceStrings.DecodeString(1869731838);

        resources.ApplyResources(this.leftLbl, ResourceStrings.DecodeString(1869731597));
        this.leftLbl.Name = ResourceStrings.DecodeString(1869731597);

        resources.ApplyResources(this.screenLbl, ResourceStrings.DecodeString(1869731230));
        this.screenLbl.Name = ResourceStrings.DecodeString(1869731230);

        resources.ApplyResources(this.settingsTab, ResourceStrings.DecodeString(1869731584));
        this.settingsTab.BackColor = SystemColors.Control;
        this.settingsTab.Controls.Add(this.groupBox2);
        this.settingsTab.Name = ResourceStrings.DecodeString(1869731584);

        this.groupBox2.BackColor = SystemColors.Control;
        this.groupBox2.Controls.Add(this.checkBox1);
        this.groupBox2.Controls.Add(this.label5);
        this.groupBox2.Controls.Add(this.CascadeNumTxt);
        this.groupBox2.Controls.Add(this.checkBox2);
        this.groupBox2.Controls.Add(this.checkBox3);
        this.groupBox2.Controls.Add(this.cb_ShowSelf);
        this.groupBox2.Controls.Add(this.checkBox5);
        this.groupBox2.Controls.Add(this.checkBox6);
        this.groupBox2.Controls.Add(this.checkBox7);
        this.groupBox2.Controls.Add(this.checkBox8);
        this.groupBox2.Controls.Add(this.checkBox9);
        resources.ApplyResources(this.groupBox2, ResourceStrings.DecodeString(1869731601));
        this.groupBox2.Name = ResourceStrings.DecodeString(1869731601);
        this.groupBox2.TabStop = false;

        resources.ApplyResources(this.checkBox1, ResourceStrings.DecodeString(1869731617));
        this.checkBox1.Name = ResourceStrings.DecodeString(1869731617);
        this.checkBox1.UseVisualStyleBackColor = true;
        this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);

        resources.ApplyResources(this.label5, ResourceStrings.DecodeString(1869731633));
        this.label5.Name = ResourceStrings.DecodeString(1869731633);

        resources.ApplyResources(this.CascadeNumTxt, ResourceStrings.DecodeString(1869731209));
        this.CascadeNumTxt.Name = ResourceStrings.DecodeString(1869731209);
        this.CascadeNumTxt.TextChanged += new EventHandler(this.CascadeNumTxt_TextChanged);

        resources.ApplyResources(this.checkBox2, ResourceStrings.DecodeString(1869731652));
        this.checkBox2.Name = ResourceStrings.DecodeString(1869731652);
        this.checkBox2.UseVisualStyleBackColor = true;
        this.checkBox2.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);

        resources.ApplyResources(this.checkBox3, ResourceStrings.DecodeString(1869731671));
        this.checkBox3.Name = ResourceStrings.DecodeString(1869731671);
        this.checkBox3.UseVisualStyleBackColor = true;
        this.checkBox3.CheckedChanged += new EventHandler(this.checkBox3_CheckedChanged);

        resources.ApplyResources(this.cb_ShowSelf, ResourceStrings.DecodeString(1869731686));
        this.cb_ShowSelf.Name = ResourceStrings.DecodeString(1869731686);
        this.cb_ShowSelf.UseVisualStyleBackColor = true;
        this.cb_ShowSelf.CheckedChanged += new EventHandler(this.cb_ShowSelf_CheckedChanged);

        resources.ApplyResources(this.checkBox5, ResourceStrings.DecodeString(1869731702));
        this.checkBox5.Name = ResourceStrings.DecodeString(1869731702);
        this.checkBox5.UseVisualStyleBackColor = true;
        this.checkBox5.CheckedChanged += new EventHandler(this.checkBox5_CheckedChanged);

        resources.ApplyResources(this.checkBox6, ResourceStrings.DecodeString(1869731462));
        this.checkBox6.Name = ResourceStrings.DecodeString(1869731462);
        this.checkBox6.UseVisualStyleBackColor = true;
        this.checkBox6.CheckedChanged += new EventHandler(this.checkBox6_CheckedChanged);

        resources.ApplyResources(this.checkBox7, ResourceStrings.DecodeString(1869731478));
        this.checkBox7.Name = ResourceStrings.DecodeString(1869731478);
        this.checkBox7.UseVisualStyleBackColor = true;
        this.checkBox7.CheckedChanged += new EventHandler(this.checkBox7_CheckedChanged);

        resources.ApplyResources(this.checkBox8, ResourceStrings.DecodeString(1869731494));
        this.checkBox8.Name = ResourceStrings.DecodeString(1869731494);
        this.checkBox8.UseVisualStyleBackColor = true;
        this.checkBox8.CheckedChanged += new EventHandler(this.checkBox8_CheckedChanged);

        resources.ApplyResources(this.checkBox9, ResourceStrings.DecodeString(1869731510));
        this.checkBox9.Name = ResourceStrings.DecodeString(1869731510);
        this.checkBox9.UseVisualStyleBackColor = true;
        this.checkBox9.CheckedChanged += new EventHandler(this.checkBox9_CheckedChanged);

        resources.ApplyResources(this.screensTab, ResourceStrings.DecodeString(1869731526));
        this.screensTab.BackColor = SystemColors.Control;
        this.screensTab.Controls.Add(this.groupBox10);
        this.screensTab.Controls.Add(this.groupBox3);
        this.screensTab.Name = ResourceStrings.DecodeString(1869731526);

        this.groupBox10.Controls.Add(this.radioButton1);
        this.groupBox10.Controls.Add(this.radioButton4);
        this.groupBox10.Controls.Add(this.radioButton3);
        this.groupBox10.Controls.Add(this.radioButton2);
        resources.ApplyResources(this.groupBox10, ResourceStrings.DecodeString(1869731543));
        this.groupBox10.Name = ResourceStrings.DecodeString(1869731543);
        this.groupBox10.TabStop = false;

        resources.ApplyResources(this.radioButton1, ResourceStrings.DecodeString(1869731559));
        this.radioButton1.Name = ResourceStrings.DecodeString(1869731559);
        this.radioButton1.TabStop = true;
        this.radioButton1.UseVisualStyleBackColor = true;

        resources.ApplyResources(this.radioButton4, ResourceStrings.DecodeString(1869731568));
        this.radioButton4.Name = ResourceStrings.DecodeString(1869731568);
        this.radioButton4.TabStop = true;
        this.radioButton4.UseVisualStyleBackColor = true;

        resources.ApplyResources(this.radioButton3, ResourceStrings.DecodeString(1869731357));
        this.radioButton3.Name = ResourceStrings.DecodeString(1869731357);
        this.radioButton3.TabStop = true;
        this.radioButton3.UseVisualStyleBackColor = true;

        resources.ApplyResources(this.radioButton2, ResourceStrings.DecodeString(1869731374));
        this.radioButton2.Name = ResourceStrings.DecodeString(1869731374);
        this.radioButton2.TabStop = true;
        this.radioButton2.UseVisualStyleBackColor = true;

        resources.ApplyResources(this.groupBox3, ResourceStrings.DecodeString(1869731387));
        this.groupBox3.Name = ResourceStrings.DecodeString(1869731387);
        this.groupBox3.TabStop = false;

        resources.ApplyResources(this.windowsTab, ResourceStrings.DecodeString(1869731403));
        this.windowsTab.BackColor = SystemColors.Control;
        this.windowsTab.Controls.Add(this.rightBtnB);
        this.windowsTab.Controls.Add(this.exitBtn);
        this.windowsTab.Controls.Add(this.groupBox4);
        this.windowsTab.Controls.Add(this.groupBox6);
        this.windowsTab.Controls.Add(this.groupBox7);
        this.windowsTab.Name = ResourceStrings.DecodeString(1869731403);

        resources.ApplyResources(this.rightBtnB, ResourceStrings.DecodeString(1869731416));
        this.rightBtnB.Name = ResourceStrings.DecodeString(1869731416);
        this.rightBtnB.UseVisualStyleBackColor = true;
        this.rightBtnB.Click += new EventHandler(this.rightBtnB_Click);

        resources.ApplyResources(this.exitBtn, ResourceStrings.DecodeString(1869731249));
        this.exitBtn.Name = ResourceStrings.DecodeString(1869731249);
        this.exitBtn.UseVisualStyleBackColor = true;
        this.exitBtn.Click += new EventHandler(this.exitBtn_Click);

        this.groupBox4.Controls.Add(this.rightBtn);
        this.groupBox4.Controls.Add(this.leftBtn);
        this.groupBox4.Controls.Add(this.middleBtn);
        this.groupBox4.Controls.Add(this.topBtn);
        resources.ApplyResources(this.groupBox4, ResourceStrings.DecodeString(1869731433));
        this.groupBox4.Name = ResourceStrings.DecodeString(1869731433);
        this.groupBox4.TabStop = false;

        resources.ApplyResources(this.rightBtn, ResourceStrings.DecodeString(1869731449));
        this.rightBtn.Name = ResourceStrings.DecodeString(1869731449);
        this.rightBtn.UseVisualStyleBackColor = true;
        this.rightBtn.Click += new EventHandler(this.rightBtn_Click);

        resources.ApplyResources(this.leftBtn, ResourceStrings.DecodeString(1869730191));
        this.leftBtn.Name = ResourceStrings.DecodeString(1869730191);
        this.leftBtn.UseVisualStyleBackColor = true;
        this.leftBtn.Click += new EventHandler(this.leftBtn_Click);

        resources.ApplyResources(this.middleBtn, ResourceStrings.DecodeString(1869730205));
        this.middleBtn.Name = ResourceStrings.DecodeString(1869730205);
        this.middleBtn.UseVisualStyleBackColor = true;
        this.middleBtn.Click += new EventHandler(this.middleBtn_Click);

        resources.ApplyResources(this.topBtn, ResourceStrings.DecodeString(1869730195));
        this.topBtn.Name = ResourceStrings.DecodeString(1869730195);
        this.topBtn.UseVisualStyleBackColor = true;
        this.topBtn.Click += new EventHandler(this.topBtn_Click);

        this.groupBox6.Controls.Add(this.bRigOfCur);
        this.groupBox6.Controls.Add(this.bTopOfCur);
        this.groupBox6.Controls.Add(this.bLeftOfCur);
        this.groupBox6.Controls.Add(this.bBelowCur);
        resources.ApplyResources(this.groupBox6, ResourceStrings.DecodeString(1869730209));
        this.groupBox6.Name = ResourceStrings.DecodeString(1869730209);
        this.groupBox6.TabStop = false;

        resources.ApplyResources(this.bRigOfCur, ResourceStrings.DecodeString(1869731271));
        this.bRigOfCur.Name = ResourceStrings.DecodeString(1869731271);
        this.bRigOfCur.UseVisualStyleBackColor = true;
        this.bRigOfCur.Click += new EventHandler(this.bRigOfCur_Click);

        resources.ApplyResources(this.bTopOfCur, ResourceStrings.DecodeString(1869731285));
        this.bTopOfCur.Name = ResourceStrings.DecodeString(1869731285);
        this.bTopOfCur.UseVisualStyleBackColor = true;
        this.bTopOfCur.Click += new EventHandler(this.bTopOfCur_Click);

        resources.ApplyResources(this.bLeftOfCur, ResourceStrings.DecodeString(1869731307));
        this.bLeftOfCur.Name = ResourceStrings.DecodeString(1869731307);
        this.bLeftOfCur.UseVisualStyleBackColor = true;
        this.bLeftOfCur.Click += new EventHandler(this.bLeftOfCur_Click);

        resources.ApplyResources(this.bBelowCur, ResourceStrings.DecodeString(1869731321));
        this.bBelowCur.Name = ResourceStrings.DecodeString(1869731321);
        this.bBelowCur.UseVisualStyleBackColor = true;
        this.bBelowCur.Click += new EventHandler(this.bBelowCur_Click);

        resources.ApplyResources(this.groupBox7, ResourceStrings.DecodeString(1869730225));
        this.groupBox7.Name = ResourceStrings.DecodeString(1869730225);
        this.groupBox7.TabStop = false;

        this.tabControl1.Controls.Add(this.windowsTab);
        this.tabControl1.Controls.Add(this.screensTab);
        this.tabControl1.Controls.Add(this.settingsTab);
        this.tabControl1.Controls.Add(this.displayTab);
        this.tabControl1.Controls.Add(this.AboutTab);
        resources.ApplyResources(this.tabControl1, ResourceStrings.DecodeString(1869730241));
        this.tabControl1.Name = ResourceStrings.DecodeString(1869730241);
        this.tabControl1.SelectedIndex = 0;

        this.AboutTab.BackColor = SystemColors.Control;
        this.AboutTab.Controls.Add(this.productLbl);
        this.AboutTab.Controls.Add(this.infoLbl);
        this.AboutTab.Controls.Add(this.webpage);
        this.AboutTab.Controls.Add(this.version);
        resources.ApplyResources(this.AboutTab, ResourceStrings.DecodeString(1869730259));
        this.AboutTab.Name = ResourceStrings.DecodeString(1869730259);

        resources.ApplyResources(this.productLbl, ResourceStrings.DecodeString(1869730272));
        this.productLbl.Name = ResourceStrings.DecodeString(1869730272);

        resources.ApplyResources(this.infoLbl, ResourceStrings.DecodeString(1869730295));
        this.infoLbl.Name = ResourceStrings.DecodeString(1869730295);

        resources.ApplyResources(this.webpage, ResourceStrings.DecodeString(1869730058));
        this.webpage.Name = ResourceStrings.DecodeString(1869730058);
        this.webpage.TabStop = true;
        this.webpage.LinkClicked += new LinkLabelLinkClickedEventHandler(this.webpage_LinkClicked);

        resources.ApplyResources(this.version, ResourceStrings.DecodeString(1869731234));
        this.version.Name = ResourceStrings.DecodeString(1869731234);

        this.timer1.Interval = 500;
        this.timer1.Tick += new EventHandler(this.timer1_Tick);

        this.timer2.Interval = 1000;
        this.timer2.Tick += new EventHandler(this.timer2_Tick);

        resources.ApplyResources(this, ResourceStrings.DecodeString(1869731087));
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = SystemColors.Control;
        this.Controls.Add(this.checkAll);
        this.Controls.Add(this.tabControl1);
        this.Controls.Add(this.groupBox1);
        this.KeyPreview = true;
        this.MaximizeBox = false;
        this.Name = ResourceStrings.DecodeString(1869730069);
        this.ShowInTaskbar = false;
        this.WindowState = FormWindowState.Minimized;
        this.Shown += new EventHandler(this.MainForm_Shown);
        this.KeyDown += new KeyEventHandler(this.MainForm_KeyDown);
        this.Move += new EventHandler(this.MainForm_Move);
        this.displayTab.ResumeLayout(false);
        this.displayTab.PerformLayout();
        this.settingsTab.ResumeLayout(false);
        this.groupBox2.ResumeLayout(false);
        this.groupBox2.PerformLayout();
        this.screensTab.ResumeLayout(false);
        this.screensTab.PerformLayout();
        this.groupBox10.ResumeLayout(false);
        this.groupBox10.PerformLayout();
        this.windowsTab.ResumeLayout(false);
        this.windowsTab.PerformLayout();
        this.groupBox4.ResumeLayout(false);
        this.groupBox6.ResumeLayout(false);
        this.tabControl1.ResumeLayout(false);
        this.AboutTab.ResumeLayout(false);
        this.AboutTab.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion ********************************************************************************************

    #region list of tooltip
    /// <summary>
    /// Gives each option, button and group its own ToolTip with localised text from Strings, which
    /// must already exist; the ToolTip objects are not kept in fields.
    /// </summary>
    private void CreateTooltip() {
        ToolTip ToolTip1 = new System.Windows.Forms.ToolTip();
        ToolTip1.SetToolTip(this.cb_ShowSelf, Strings.GetString(ResourceStrings.DecodeString(1869730691)));
        ToolTip ToolTip2 = new System.Windows.Forms.ToolTip();
        ToolTip2.SetToolTip(this.checkBox5, Strings.GetString(ResourceStrings.DecodeString(1869730709)));
        ToolTip ToolTip3 = new System.Windows.Forms.ToolTip();
        ToolTip3.SetToolTip(this.checkBox8, Strings.GetString(ResourceStrings.DecodeString(1869730735)));
        ToolTip ToolTip4 = new System.Windows.Forms.ToolTip();
        ToolTip4.SetToolTip(this.checkBox6, Strings.GetString(ResourceStrings.DecodeString(1869730721)));
        ToolTip ToolTip5 = new System.Windows.Forms.ToolTip();
        ToolTip5.SetToolTip(this.checkBox9, Strings.GetString(ResourceStrings.DecodeString(1869730747)));
        ToolTip ToolTip6 = new System.Windows.Forms.ToolTip();
        ToolTip6.SetToolTip(this.checkBox2, Strings.GetString(ResourceStrings.DecodeString(1869730765)));
        ToolTip ToolTip7 = new System.Windows.Forms.ToolTip();
        ToolTip7.SetToolTip(this.checkBox7, Strings.GetString(ResourceStrings.DecodeString(1869730759)));
        ToolTip ToolTip8 = new System.Windows.Forms.ToolTip();
        ToolTip8.SetToolTip(this.checkAll, Strings.GetString(ResourceStrings.DecodeString(1869730777)));
        ToolTip ToolTip9 = new System.Windows.Forms.ToolTip();
        ToolTip9.SetToolTip(this.label5, Strings.GetString(ResourceStrings.DecodeString(1869730771)));
        ToolTip ToolTip10 = new System.Windows.Forms.ToolTip();
        ToolTip10.SetToolTip(this.checkBox3, Strings.GetString(ResourceStrings.DecodeString(1869730788)));
        ToolTip ToolTip11 = new System.Windows.Forms.ToolTip();
        ToolTip11.SetToolTip(this.checkBox1, Strings.GetString(ResourceStrings.DecodeString(1869730809)));
        ToolTip ToolTip12 = new System.Windows.Forms.ToolTip();
        ToolTip12.SetToolTip(this.bRigOfCur, Strings.GetString(ResourceStrings.DecodeString(1869730802)));
        ToolTip ToolTip13 = new System.Windows.Forms.ToolTip();
        ToolTip13.SetToolTip(this.bTopOfCur, Strings.GetString(ResourceStrings.DecodeString(1869730567)));
        ToolTip ToolTip14 = new System.Windows.Forms.ToolTip();
        ToolTip14.SetToolTip(this.bLeftOfCur, Strings.GetString(ResourceStrings.DecodeString(1869730584)));
        ToolTip ToolTip15 = new System.Windows.Forms.ToolTip();
        ToolTip15.SetToolTip(this.bBelowCur, Strings.GetString(ResourceStrings.DecodeString(1869730605)));
        ToolTip ToolTip16 = new System.Windows.Forms.ToolTip();
        ToolTip16.SetToolTip(this.groupBox1, Strings.GetString(ResourceStrings.DecodeString(1869730598)));
        ToolTip ToolTip17 = new System.Windows.Forms.ToolTip();
        ToolTip17.SetToolTip(this.topBtn, Strings.GetString(ResourceStrings.DecodeString(1869730619)));
        ToolTip ToolTip18 = new System.Windows.Forms.ToolTip();
        ToolTip18.SetToolTip(this.middleBtn, Strings.GetString(ResourceStrings.DecodeString(1869730636)));
        ToolTip ToolTip19 = new System.Windows.Forms.ToolTip();
        ToolTip19.SetToolTip(this.leftBtn, Strings.GetString(ResourceStrings.DecodeString(1869730625)));
        ToolTip ToolTip20 = new System.Windows.Forms.ToolTip();
        ToolTip20.SetToolTip(this.rightBtn, Strings.GetString(ResourceStrings.DecodeString(1869730650)));
        ToolTip ToolTip21 = new System.Windows.Forms.ToolTip();
        ToolTip21.SetToolTip(this.exitBtn, Strings.GetString(ResourceStrings.DecodeString(1869730671)));
    }
    #endregion

    #region refresh the list of windows
    /// <summary>
    /// Rebuilds the window list from a fresh EnumWindows pass. With rememberState, box states are
    /// saved and boxes whose handles were missing from the previous pass are removed first; this
    /// must happen before the counters are reset, because RemoveClosedWindows reads numOfHandles
    /// and prevHandles from that pass. Without rememberState nothing is removed, and listed boxes
    /// are only updated by AddWindow.
    /// </summary>
    private void RefreshWins(bool rememberState) {
        if (!FirstTimeSinceStart) {
            if (rememberState) {
                SaveWindowStates();
                RemoveClosedWindows();
            }
            numOfWins = 0;
            numOfHandles = 0;
            numOfAppNames = 0;
            // Empties appNames so colours are handed out by first-seen order in this pass, and
            // turns the initial null into an array that AddAppName can scan.
            Array.Resize(ref appNames, numOfAppNames);
            nextWindowTop = 20;
            WindowEventHub hub = new WindowEventHub();
            hub.AddHandler(new WindowEventHub.WindowEventHandler(AddWindow));
            // The callback delegate is kept in a field so it stays reachable while native
            // EnumWindows calls it; each enumerated window reaches AddWindow through the hub.
            WindowEventHub.WindowProc = new WindowEnumCallback(hub.OnWindowEnumerated);
            NativeMethods.EnumWindows(WindowEventHub.WindowProc, 0);
            // Rebuilt so the tray menu follows the latest screen buttons.
            BuildContextMenu();
        }
    }

    /// <summary>
    /// Copies the handle and checked state of every box in groupBox1, in control order, into a new
    /// winsState. Every control in that group is cast to WindowCheckBox, so nothing else may be
    /// added to it.
    /// </summary>
    private void SaveWindowStates() {
        int count = 0;
        winsState = new SavedWindow[0];
        foreach (Control c in groupBox1.Controls) {
            WindowCheckBox box = (WindowCheckBox)c;
            count++;
            Array.Resize(ref winsState, count);
            winsState[count - 1].Handle = box.Handle;
            winsState[count - 1].WasChecked = box.Checked;
        }
    }

    /// <summary>
    /// Removes boxes whose handle was not seen in the previous enumeration (prevHandles). Removal
    /// is done after the loop because the collection cannot change while it is being enumerated.
    /// </summary>
    private void RemoveClosedWindows() {
        Control[] closed = new Control[0];
        int closedCount = 0;
        foreach (Control c in groupBox1.Controls) {
            bool found = false;
            // A box survives when its handle equals any of the first numOfHandles entries; with
            // numOfHandles at 0 every box is removed.
            for (int idx = 0; idx < numOfHandles; idx++) {
                WindowCheckBox box = (WindowCheckBox)c;
                if (prevHandles[idx] == box.Handle) {
                    found = true;
                }
            }
            if (!found) {
                closedCount++;
                Array.Resize(ref closed, closedCount);
                closed[closedCount - 1] = c;
            }
        }
        for (int idx = 0; idx < closed.Length; idx++) {
            groupBox1.Controls.Remove(closed[idx]);
            // Removed boxes are disposed so their native handles are released.
            closed[idx].Dispose();
        }
    }

    /// <summary>
    /// True when any saved entry has this handle and was checked, found by a linear scan over
    /// winsState.
    /// </summary>
    public bool WasWindowChecked(IntPtr handle) {
        bool wasChecked = false;
        for (int idx = 0; idx < winsState.Length; idx++) {
            if (winsState[idx].Handle == handle && winsState[idx].WasChecked) {
                wasChecked = true;
            }
        }
        return wasChecked;
    }

    /// <summary>
    /// True when the handle was in groupBox1 at the last save; AddWindow uses this to choose
    /// between making a new box and updating the listed one.
    /// </summary>
    public bool WasWindowListed(IntPtr handle) {
        bool listed = false;
        for (int idx = 0; idx < winsState.Length; idx++) {
            if (winsState[idx].Handle == handle) {
                listed = true;
            }
        }
        return listed;
    }
    #endregion

    #region helper functions
    /// <summary>
    /// Returns the part of allStr before the first occurrence of a fixed separator, or allStr whole
    /// when the separator is absent; it trims screen device names for display.
    /// </summary>
    private string CutOffMid(string allStr) {
        string strToReturn = ResourceStrings.DecodeString(1869730656);
        int Found = allStr.IndexOf(ResourceStrings.DecodeString(1869730447));
        if (Found != -1) {
            strToReturn = allStr.Substring(0, Found);
        } else {
            strToReturn = allStr;
        }
        return strToReturn;
    }

    /// <summary>
    /// Titles longer than 60 characters are cut to 60 and given a suffix, so a 75-character title
    /// becomes its first 60 characters plus the suffix.
    /// </summary>
    private string ShortenTitle(string title) {
        if (title.Length > 60) {
            title = title.Substring(0, 60) + ResourceStrings.DecodeString(1869730383);
        }
        return title;
    }

    /// <summary>
    /// Turns the first regex match in a device name into a zero-based screen index, so a match of 2
    /// gives 1. With no match the matched text is empty, TryParse fails and the result is 0.
    /// </summary>
    private int ScreenIndexFromName(string deviceName) {
        int index = 0;
        Regex number = new Regex(ResourceStrings.DecodeString(1869733198));
        int parsed = 0;
        if (!int.TryParse(number.Match(deviceName).ToString(), out parsed)) {
            index = 0;
        } else {
            index = parsed - 1;
        }
        return index;
    }
    #endregion

    #region rebuild the screen controls and the screen information
    /// <summary>
    /// Rebuilds the screen buttons and screen-picker boxes from Screen.AllScreens and refreshes the
    /// display-information label. It runs on every timer2 tick, every form move and each tray mouse
    /// press, so the checked states are copied by position first and put back after the rebuild.
    /// Screen n, one-based in AllScreens order, gets a box with ScreenIndex n-1 and Order n, and a
    /// button with Tag n and Index n.
    /// </summary>
    private void setScreensIndex() {
        Screen[] allScreens = Screen.AllScreens;
        numOfScreens = Screen.AllScreens.Length;
        screenCheckTop = 20;
        screenButtonTop = 20;
        int count = 0;
        foreach (Control c in groupBox7.Controls) {
            WindowCheckBox screenCheck = (WindowCheckBox)c;
            count++;
            // previouslyChecked ends with one entry for each old box.
            Array.Resize(ref previouslyChecked, count);
            previouslyChecked[count - 1] = screenCheck.Checked;
        }
        Control[] oldControls = new Control[groupBox3.Controls.Count + groupBox7.Controls.Count];
        groupBox3.Controls.CopyTo(oldControls, 0);
        groupBox7.Controls.CopyTo(oldControls, groupBox3.Controls.Count);
        groupBox3.Controls.Clear();
        groupBox7.Controls.Clear();
        // The old boxes and buttons are disposed, or their window handles would pile up with
        // every rebuild.
        foreach (Control old in oldControls) {
            old.Dispose();
        }
        screenCheckOrder = 0;
        screenButtonOrder = 0;

        foreach (Screen screen in allScreens) {
            WindowCheckBox check = new WindowCheckBox();
            // The number shown is the box's Y position divided by 20: 20 gives 1, 40 gives 2.
            check.Text = Strings.GetString(ResourceStrings.DecodeString(1869730439)) + ResourceStrings.DecodeString(1869730090) + (screenCheckTop / 20);
            // ScreenIndex is zero-based, which is the number used by ScreenChoiceIdx
            // and SelectScreenFromMenuItem.
            check.ScreenIndex = screenCheckTop / 20 - 1;
            check.Location = new System.Drawing.Point(10, screenCheckTop);
            check.Click += new System.EventHandler(ScreenCheck_Click);
            check.TabStop = false;
            screenCheckOrder++;
            check.Order = screenCheckOrder;
            groupBox7.Controls.Add(check);

            TaggedButton button = new TaggedButton();
            button.Text = Strings.GetString(ResourceStrings.DecodeString(1869730439)) + ResourceStrings.DecodeString(1869730090) + (screenCheckTop / 20);
            button.Location = new System.Drawing.Point(10, screenButtonTop);
            button.Click += new System.EventHandler(ScreenButton_Click);
            // Tag stays one-based; ScreenButton_Click and the menu handlers subtract one from it.
            button.Tag = screenCheckTop / 20;
            screenButtonOrder++;
            button.Index = screenButtonOrder;
            button.TabStop = false;
            groupBox3.Controls.Add(button);

            screenCheckTop += 20;
            screenButtonTop += 30;
        }

        //if previously selected then automatically selected as well
        if (count > 0) {
            // When there are now more screens than before, the extra boxes stay unchecked because
            // previouslyChecked is shorter than the new list.
            count = 0;
            foreach (Control c in groupBox7.Controls) {
                count++;
                if (previouslyChecked.Length >= count) {
                    WindowCheckBox screenCheck = (WindowCheckBox)c;
                    screenCheck.Checked = previouslyChecked[count - 1];
                }
            }
        }

        System.Windows.Forms.Screen thisScreen = System.Windows.Forms.Screen.FromControl(this);
        // The label lists the screen count and the screen under this form, then for each screen
        // its trimmed name, marked when primary, its working area and its bounds.
        string stringToCopy = Strings.GetString(ResourceStrings.DecodeString(1869730453)) + ResourceStrings.DecodeString(1869730466) + numOfScreens.ToString() + System.Environment.NewLine;
        stringToCopy += Strings.GetString(ResourceStrings.DecodeString(1869730485)) + ResourceStrings.DecodeString(1869730466) + CutOffMid(thisScreen.DeviceName.ToString()) + System.Environment.NewLine + System.Environment.NewLine;

        foreach (System.Windows.Forms.Screen currentScreen in System.Windows.Forms.Screen.AllScreens) {
            if (currentScreen.Primary) {
                stringToCopy += CutOffMid(currentScreen.DeviceName.ToString()) + ResourceStrings.DecodeString(1869730500) + Strings.GetString(ResourceStrings.DecodeString(1869730527)) + ResourceStrings.DecodeString(1869730538) + System.Environment.NewLine;
            } else {
                stringToCopy += CutOffMid(currentScreen.DeviceName.ToString()) + System.Environment.NewLine;
            }
            stringToCopy += Strings.GetString(ResourceStrings.DecodeString(1869730530)) + ResourceStrings.DecodeString(1869730466) + currentScreen.WorkingArea.ToString() + System.Environment.NewLine;
            stringToCopy += Strings.GetString(ResourceStrings.DecodeString(1869730316)) + ResourceStrings.DecodeString(1869730466) + currentScreen.Bounds.ToString() + System.Environment.NewLine;
            stringToCopy += System.Environment.NewLine;
        }

        // Compared first so that an unchanged text is not reassigned every second.
        if (screenLbl.Text != stringToCopy) {
            screenLbl.Text = stringToCopy;
        }
    }

    /// <summary>
    /// Makes the screen boxes act as a single choice: the clicked box keeps whatever state the
    /// click gave it and every other box is cleared, so at most one is checked after a click.
    /// </summary>
    private void ScreenCheck_Click(object sender, EventArgs e) {
        foreach (Control c in groupBox7.Controls) {
            WindowCheckBox screenCheck = (WindowCheckBox)c;
            if (screenCheck != sender) {
                screenCheck.Checked = false;
            }
        }
    }

    /// <summary>
    /// The button's Tag is the one-based screen number, so Tag 2 moves the checked windows to
    /// Screen.AllScreens[1].
    /// </summary>
    private void ScreenButton_Click(object sender, EventArgs e) {
        Button button = (Button)sender;
        MoveCheckedToScreen((int)button.Tag - 1);
    }
    #endregion

    #region application names and colours
    /// <summary>
    /// Appends a process name only when it is not already present, so each name keeps the index of
    /// its first appearance in this pass.
    /// </summary>
    private void AddAppName(string appName) {
        bool found = false;
        foreach (string name in appNames) {
            if (appName == name) {
                found = true;
            }
        }
        if (!found) {
            numOfAppNames++;
            Array.Resize(ref appNames, numOfAppNames);
            appNames[numOfAppNames - 1] = appName;
        }
    }

    /// <summary>
    /// The colour for a process is appColours at its position in appNames modulo 10, so the twelfth
    /// name (index 11) gets appColours[1], Green. A name not in the list gets Black.
    /// </summary>
    private Color GetAppColour(string appName) {
        Color colour = Color.Black;
        int count = 0;
        int index = 0;
        bool found = false;
        foreach (string name in appNames) {
            if (appName == name) {
                found = true;
                index = count;
            }
            count++;
        }
        if (found) {
            if (index > 9) {
                index %= 10;
            }
            colour = appColours[index];
        }
        return colour;
    }
    #endregion

    #region add a window to the list
    /// <summary>
    /// Called for each window found by EnumWindows through the hub. A window is counted only when
    /// it has a sizing frame, is not minimised unless checkBox5 is on, and is not this form unless
    /// cb_ShowSelf is on. A new handle gets a new box, while a handle already listed updates the
    /// existing box's text, screen, colour and position and leaves the new box unused. Every
    /// counted window records its handle in prevHandles and moves nextWindowTop down 20 pixels, so
    /// the boxes stay in enumeration order.
    /// </summary>
    public void AddWindow(string title, IntPtr handle, Screen screen, bool isActive, string processName) {
        NativeMethods.WindowInfo info = new NativeMethods.WindowInfo();
        // GetWindowInfo requires cbSize to hold the structure size before the call.
        info.cbSize = (uint)Marshal.SizeOf(info);
        NativeMethods.GetWindowInfo(handle, ref info);
        title = ShortenTitle(title);
        uint sizeFrame = info.dwStyle & 0x40000u;
        bool minimised = NativeMethods.IsIconic(handle);

        //only windows with a sizing frame are listed
        if (sizeFrame == 0x40000u) {
            if (!minimised || checkBox5.Checked) {
                // The own-title text is built the same way as the form title in the constructor,
                // including the debugger prefix.
                string ownTitle = string.Empty;
                if (Debugger.IsAttached) {
                    ownTitle = ResourceStrings.DecodeString(1869730100) + Application.ProductName + ResourceStrings.DecodeString(1869730082) + Application.ProductVersion;
                } else {
                    ownTitle = Application.ProductName;
                }

                // A window is skipped only when both its title and its process match this form and
                // cb_ShowSelf is off.
                if (title != ownTitle || processName != NativeMethods.GetProcessName(this.Handle) || cb_ShowSelf.Checked) {
                    numOfWins++;
                    AddAppName(processName);
                    WindowCheckBox box = new WindowCheckBox();
                    box.Click += new EventHandler(WindowCheck_Click);
                    box.Handle = handle;
                    // prevHandles is rebuilt in step with numOfHandles, so after the pass it holds
                    // exactly this pass's handles for the next RemoveClosedWindows.
                    numOfHandles++;
                    Array.Resize(ref prevHandles, numOfHandles);
                    prevHandles[numOfHandles - 1] = handle;
                    // Restores a check saved before the refresh; the box only matters when it is
                    // added below.
                    if (WasWindowChecked(handle)) {
                        box.Checked = true;
                    }

                    if (!WasWindowListed(handle)) {
                        // A minimised window's position says nothing about its screen, so it is
                        // put on the first screen.
                        if (minimised) {
                            box.ScreenIndex = 0;
                            Screen[] allScreens = Screen.AllScreens;
                            box.ScreenName = allScreens[0].DeviceName;
                        } else {
                            box.ScreenName = screen.DeviceName;
                            box.ScreenIndex = ScreenIndexFromName(screen.DeviceName);
                        }
                        box.AutoSize = true;
                        // Inactive windows get a prefix in their label and a note in their
                        // tooltip; IsActive keeps them out of the stack, grid and maximise
                        // actions.
                        if (!isActive) {
                            title = ResourceStrings.DecodeString(1869730329) + title;
                        }
                        if (checkBox2.Checked) {
                            // With checkBox2 on, the label starts with the trimmed screen name.
                            box.Text = ResourceStrings.DecodeString(1869730321) + CutOffMid(box.ScreenName) + ResourceStrings.DecodeString(1869730345) + title;
                        } else {
                            box.Text = title;
                        }
                        if (checkBox7.Checked) {
                            box.ForeColor = GetAppColour(processName);
                        } else {
                            box.ForeColor = Color.FromArgb(SystemColors.ControlText.ToArgb());
                        }
                        box.IsActive = isActive;
                        ToolTip tip = new ToolTip();
                        string tipText = string.Empty;
                        if (!isActive) {
                            tipText = processName + ResourceStrings.DecodeString(1869730500) + Strings.GetString(ResourceStrings.DecodeString(1869730338)) + ResourceStrings.DecodeString(1869730538);
                        } else {
                            tipText = processName;
                        }
                        tip.SetToolTip(box, tipText);
                        // Tag keeps the tooltip text so that quickMenuItem_Click can copy it to
                        // the quick menu boxes.
                        box.Tag = tipText;
                        box.TabStop = false;
                        box.Order = numOfWins;
                        // An exception while adding the box is swallowed, so it does not end the
                        // enumeration pass.
                        try {
                            groupBox1.Controls.Add(box);
                            box.Location = new Point(10, nextWindowTop);
                        } catch {
                        }
                    } else {
                        // The listed box with the same handle is updated in place, and its checked
                        // state is left as the user set it.
                        foreach (Control c in groupBox1.Controls) {
                            WindowCheckBox listed = (WindowCheckBox)c;
                            if (box.Handle == listed.Handle) {
                                if (!isActive) {
                                    title = ResourceStrings.DecodeString(1869730329) + title;
                                }
                                if (checkBox2.Checked) {
                                    listed.Text = ResourceStrings.DecodeString(1869730321) + CutOffMid(screen.DeviceName.ToString()) + ResourceStrings.DecodeString(1869730345) + title;
                                } else {
                                    listed.Text = title;
                                }
                                // A minimised window keeps its last known ScreenIndex.
                                if (!minimised) {
                                    listed.ScreenIndex = ScreenIndexFromName(screen.DeviceName);
                                }
                                if (checkBox7.Checked) {
                                    listed.ForeColor = GetAppColour(processName);
                                } else {
                                    listed.ForeColor = Color.FromArgb(SystemColors.ControlText.ToArgb());
                                }
                                // Moved to the current slot so the list follows the latest
                                // enumeration order, with Order following for the digit hotkeys.
                                listed.Location = box.Location = new Point(10, nextWindowTop);
                                listed.Order = numOfWins;
                            }
                        }
                    }
                    nextWindowTop += 20;
                }
            }
        }
    }

    /// <summary>
    /// Unchecking one window box also clears checkAll; syncingCheckAll stops
    /// checkAll_CheckedChanged from then clearing all the other boxes.
    /// </summary>
    private void WindowCheck_Click(object sender, EventArgs e) {
        syncingCheckAll = true;
        CheckBox box = (CheckBox)sender;
        if (!box.Checked) {
            checkAll.Checked = false;
        }
        syncingCheckAll = false;
    }
    #endregion

    #region Coordinates and screen computation help
    /// <summary>
    /// handles how many will receive the execution proccess
    /// </summary>
    private int HowManyShouldReceive(bool includeInactive) {
        // Counts checked boxes, counting inactive ones only when includeInactive is set; both
        // callers pass false.
        int HowManyShouldMax = 0;
        foreach (Control c in groupBox1.Controls) {
            WindowCheckBox t = (WindowCheckBox)c;
            if (t.Checked) {
                if (t.IsActive || includeInactive) {
                    HowManyShouldMax++;
                }
            }
        }
        return HowManyShouldMax;
    }

    /// <summary>
    /// Picks the target screen. The last checked screen box wins, and an index past the screen
    /// count falls back to 0. With no screen box checked, the screen of the first checked window is
    /// used, or 0 if no window is checked; for example, with no screen picked and the first checked
    /// window on screen 2, the result is 1.
    /// </summary>
    private int ScreenChoiceIdx() {
        bool screenChosen = false;
        int ScreensIndex = 0;
        if (numOfScreens > 0) {
            foreach (Control c in groupBox7.Controls) {
                WindowCheckBox b = (WindowCheckBox)c;
                if (b.Checked) {
                    ScreensIndex = b.ScreenIndex;
                    screenChosen = true;
                }
            }
        }
        if (ScreensIndex > Screen.AllScreens.Length - 1) {
            screenChosen = true;
            ScreensIndex = 0;
        }
        if (!screenChosen) {
            foreach (Control c in groupBox1.Controls) {
                WindowCheckBox Cb = (WindowCheckBox)c;
                if (Cb.Checked) {
                    ScreensIndex = Cb.ScreenIndex;
                    break;
                }
            }
        }
        return ScreensIndex;
    }

    /// <summary>
    /// Moves a window to another screen, keeping its offset from the top-left of its current
    /// screen's working area, then clamps it. For example, a window at X 1930 on a screen whose
    /// area starts at 1920 has offsetX -10, so on a target area starting at 0 it lands at X 10. The
    /// current screen's index comes from its device name through ScreenIndexFromName, so that
    /// number has to match the screen's position in Screen.AllScreens.
    /// </summary>
    private void MoveWindowToScreen(IntPtr handle, int screenIndex) {
        Screen[] allScreens = Screen.AllScreens;
        int top = allScreens[screenIndex].WorkingArea.Top;
        int left = allScreens[screenIndex].WorkingArea.Left;
        int width = allScreens[screenIndex].WorkingArea.Width;
        int height = allScreens[screenIndex].WorkingArea.Height;
        NativeMethods.PlacementInfo rect;
        NativeMethods.GetWindowRect(handle, out rect);
        Screen current = Screen.FromPoint(new Point(rect.Left, rect.Top));

        int offsetX = allScreens[ScreenIndexFromName(current.DeviceName)].WorkingArea.Left - rect.Left;
        int newX = left - offsetX;
        // A position past the right edge becomes left+10, and one left of the area becomes left;
        // the same rules apply to Y below.
        if (newX > left + width) {
            newX = left + 10;
        }
        if (newX < left) {
            newX = left;
        }

        int offsetY = allScreens[ScreenIndexFromName(current.DeviceName)].WorkingArea.Top - rect.Top;
        int newY = top - offsetY;
        if (newY > top + height) {
            newY = top + 10;
        }
        if (newY < top) {
            newY = top;
        }

        // Width and height are cut down to the target working area, so a window never ends up
        // larger than the screen it is moved to.
        int newWidth = rect.Right - rect.Left;
        if (newWidth > width) {
            newWidth = width;
        }
        int newHeight = rect.Bottom - rect.Top;
        if (newHeight > height) {
            newHeight = height;
        }
        NativeMethods.SetWindowPos(handle, NativeMethods.HWND_TOP, newX, newY, newWidth, newHeight, NativeMethods.SetWindowPosFlags.FrameChanged);
    }

    /// <summary>
    /// Optional steps before each arrange: checkBox8 brings the window to the front, and
    /// checkBox6 restores it from minimised.
    /// </summary>
    private void UnMinAndMaxIfNeed(IntPtr dHandle) {
        if (checkBox8.Checked) {
            NativeMethods.SetForegroundWindow(dHandle);
        }
        if (checkBox6.Checked) {
            NativeMethods.ShowWindow(dHandle, NativeMethods.ShowWindowCommand.Restore);
        }
    }

    /// <summary>
    /// After an arrange, the form is either minimised to the tray (checkBox9) or brought to the
    /// front.
    /// </summary>
    private void FinishArrange() {
        if (checkBox9.Checked) {
            WindowState = FormWindowState.Minimized;
            // Minimising hides the form (OnResize); it is hidden here too where the host cannot
            // minimise it.
            Hide();
        } else {
            NativeMethods.SetForegroundWindow(this.Handle);
        }
    }
    #endregion

    #region arranging buttons
    /// <summary>
    /// Stacks the checked active windows in equal full-width strips down the chosen screen. For
    /// example, a working area 1040 high with three windows gives strips 346 high at Top, Top+346
    /// and Top+692. A single window with checkBox3 on is moved and maximised instead, and
    /// FinishArrange runs even when nothing is checked.
    /// </summary>
    private void bRigOfCur_Click(object sender, EventArgs e) {
        int HowManyShouldMax = HowManyShouldReceive(false);
        if (HowManyShouldMax > 0) {
            Screen[] allScreens = Screen.AllScreens;
            int ScreensIndex = ScreenChoiceIdx();
            int Top = allScreens[ScreensIndex].WorkingArea.Top;
            int Left = allScreens[ScreensIndex].WorkingArea.Left;
            // Integer division, so any leftover pixels stay unused at the bottom of the area.
            int Height = allScreens[ScreensIndex].WorkingArea.Height / HowManyShouldMax;
            int Width = allScreens[ScreensIndex].WorkingArea.Width;
            int count = 0;

            foreach (Control c in groupBox1.Controls) {
                WindowCheckBox box = (WindowCheckBox)c;
                if (box.Checked && box.IsActive) {
                    int y = Top + count * Height;
                    UnMinAndMaxIfNeed(box.Handle);
                    if (HowManyShouldMax == 1 && checkBox3.Checked) {
                        MoveWindowToScreen(box.Handle, ScreensIndex);
                        NativeMethods.ShowWindow(box.Handle, NativeMethods.ShowWindowCommand.ShowMaximized);
                    } else {
                        NativeMethods.SetWindowPos(box.Handle, NativeMethods.HWND_TOP, Left, y, Width, Height, NativeMethods.SetWindowPosFlags.FrameChanged);
                    }
                    count++;
                }
            }
        }
        FinishArrange();
    }

    private void bTopOfCur_Click(object sender, EventArgs e) {
    }

    private void bLeftOfCur_Click(object sender, EventArgs e) {
    }

    private void bBelowCur_Click(object sender, EventArgs e) {
    }

    /// <summary>
    /// arrange the selected windows in a grid on the chosen screen
    /// </summary>
    public void ArrangeWindowsGrid(int columns, int rows) {
        int HowManyShouldMax = HowManyShouldReceive(false);
        if (HowManyShouldMax > 0) {
            Screen[] allScreens = Screen.AllScreens;
            int ScreensIndex = ScreenChoiceIdx();
            int top = allScreens[ScreensIndex].WorkingArea.Top;
            int left = allScreens[ScreensIndex].WorkingArea.Left;
            // columns and rows are divisors here, so both must be positive.
            int cellHeight = allScreens[ScreensIndex].WorkingArea.Height / rows;
            int cellWidth = allScreens[ScreensIndex].WorkingArea.Width / columns;
            int placed = 0;
            int row = 0;
            int x = 0;
            int y = top;

            foreach (Control c in groupBox1.Controls) {
                WindowCheckBox w = (WindowCheckBox)c;
                if (w.Checked && w.IsActive) {
                    UnMinAndMaxIfNeed(w.Handle);
                    // Fills cells row by row: with 2 columns and 2 rows, windows 0 to 3 take
                    // top-left, top-right, bottom-left and bottom-right, and a fifth starts over
                    // at the top-left cell because the row wraps modulo rows.
                    x = left + placed % columns * cellWidth;
                    if (placed % columns == 0 && placed > 0) {
                        row++;
                        y = top + row % rows * cellHeight;
                        if (row % rows == 0 && row > 0) {
                            y = allScreens[ScreensIndex].WorkingArea.Top;
                        }
                    }
                    placed++;
                    NativeMethods.SetWindowPos(w.Handle, NativeMethods.HWND_TOP, x, y, cellWidth, cellHeight, NativeMethods.SetWindowPosFlags.FrameChanged);
                }
            }
        }
        FinishArrange();
        // Set by pointOnScreenMenuItem_Click, which leaves the restore of the screen selection to
        // this method.
        if (restoreScreensAfterArrange) {
            RestoreScreenSelection();
            restoreScreensAfterArrange = false;
        }
    }

    private void ArrangeAtPoint(int x, int y, bool fromMenu) {
    }

    /// <summary>
    /// Moves every checked window, inactive ones too, to the zero-based screenIndex, then applies
    /// the state chosen on the screens tab. radioButton2 maximises, radioButton3 refreshes the list
    /// and minimises, radioButton4 restores, and radioButton1 leaves the window as moved.
    /// </summary>
    private void MoveCheckedToScreen(int screenIndex) {
        foreach (Control c in groupBox1.Controls) {
            WindowCheckBox box = (WindowCheckBox)c;
            if (box.Checked) {
                UnMinAndMaxIfNeed(box.Handle);
                MoveWindowToScreen(box.Handle, screenIndex);
                if (radioButton2.Checked) {
                    NativeMethods.ShowWindow(box.Handle, NativeMethods.ShowWindowCommand.ShowMaximized);
                }
                if (radioButton3.Checked) {
                    RefreshWins(false);
                    NativeMethods.ShowWindow(box.Handle, NativeMethods.ShowWindowCommand.Minimize);
                }
                if (radioButton4.Checked) {
                    NativeMethods.ShowWindow(box.Handle, NativeMethods.ShowWindowCommand.Restore);
                }
            }
        }
        FinishArrange();
    }

    //maximise
    private void topBtn_Click(object sender, EventArgs e) {
        // Maximise acts only on checked active windows; each is moved to the target first so that
        // it maximises on that screen.
        int screenIndex = ScreenChoiceIdx();
        foreach (Control c in groupBox1.Controls) {
            WindowCheckBox box = (WindowCheckBox)c;
            if (box.Checked && box.IsActive) {
                UnMinAndMaxIfNeed(box.Handle);
                MoveWindowToScreen(box.Handle, screenIndex);
                NativeMethods.ShowWindow(box.Handle, NativeMethods.ShowWindowCommand.ShowMaximized);
            }
        }
        FinishArrange();
    }

    //minimise
    private void middleBtn_Click(object sender, EventArgs e) {
        // Minimise acts on every checked box, inactive ones too, moving each window to the target
        // screen first.
        int screenIndex = ScreenChoiceIdx();
        foreach (Control c in groupBox1.Controls) {
            WindowCheckBox box = (WindowCheckBox)c;
            if (box.Checked) {
                UnMinAndMaxIfNeed(box.Handle);
                MoveWindowToScreen(box.Handle, screenIndex);
                RefreshWins(false);
                NativeMethods.ShowWindow(box.Handle, NativeMethods.ShowWindowCommand.Minimize);
            }
        }
        FinishArrange();
    }

    //restore
    private void leftBtn_Click(object sender, EventArgs e) {
        // Restore acts on every checked box, inactive ones too, moving each to the target screen
        // before restoring it.
        int screenIndex = ScreenChoiceIdx();
        foreach (Control c in groupBox1.Controls) {
            WindowCheckBox box = (WindowCheckBox)c;
            if (box.Checked) {
                UnMinAndMaxIfNeed(box.Handle);
                MoveWindowToScreen(box.Handle, screenIndex);
                NativeMethods.ShowWindow(box.Handle, NativeMethods.ShowWindowCommand.Restore);
            }
        }
        FinishArrange();
    }

    //close
    private void rightBtn_Click(object sender, EventArgs e) {
        // Posts WM_CLOSE without waiting, so a window may still ask the user or stay open. Its box
        // is dropped by a later refresh once the handle is no longer enumerated, and FinishArrange
        // is not called here.
        foreach (Control c in groupBox1.Controls) {
            WindowCheckBox box = (WindowCheckBox)c;
            if (box.Checked) {
                //ask the window to close (WM_CLOSE)
                NativeMethods.PostMessage(box.Handle, 16u, IntPtr.Zero, IntPtr.Zero);
            }
        }
    }
    #endregion

    #region checkAll Clicked
    /// <summary>
    /// Sets every window box to checkAll's state unless syncingCheckAll is set; setting Checked in
    /// code does not raise Click, so WindowCheck_Click does not run for these boxes.
    /// </summary>
    private void checkAll_CheckedChanged(object sender, System.EventArgs e) {
        if (!syncingCheckAll) {
            CheckBox box;
            if (checkAll.Checked) {
                foreach (Control c in groupBox1.Controls) {
                    box = (CheckBox)c;
                    box.Checked = true;
                }
            } else {
                foreach (Control c in groupBox1.Controls) {
                    box = (CheckBox)c;
                    box.Checked = false;
                }
            }
        }
    }
    #endregion

    #region settings
    /// <summary>
    /// Copies the saved options into the boxes. checkBox6 is usable only while checkBox5 is
    /// checked, the same rule checkBox5_CheckedChanged keeps later.
    /// </summary>
    private void LoadSettings() {
        checkBox9.Checked = Window_Organiser.Properties.Settings.Default.MiniAfter;
        checkBox8.Checked = Window_Organiser.Properties.Settings.Default.BringToFront;
        checkBox7.Checked = Window_Organiser.Properties.Settings.Default.ColourByApp;
        checkBox6.Checked = Window_Organiser.Properties.Settings.Default.RestIfMini;
        checkBox5.Checked = Window_Organiser.Properties.Settings.Default.ListIfMini;
        cb_ShowSelf.Checked = Window_Organiser.Properties.Settings.Default.IncludeSelf;
        checkBox3.Checked = Window_Organiser.Properties.Settings.Default.MaximiseOnIf1Win;
        checkBox2.Checked = Window_Organiser.Properties.Settings.Default.ShowDisplay;
        checkBox1.Checked = Window_Organiser.Properties.Settings.Default.StartMini;

        if (checkBox5.Checked) {
            checkBox6.Enabled = true;
        } else {
            checkBox6.Enabled = false;
        }

        CascadeNumTxt.Text = Window_Organiser.Properties.Settings.Default.CascadeNum;
    }

    /// <summary>
    /// better error and info function with option to move to webpage
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="ShouldExit"></param>
    private void everHelp(string msg, bool ShouldExit) {
        // A Yes answer opens WebsiteUrl; ShouldExit then calls Close, which only hides the form
        // unless exitRequested is set.
        DialogResult result1 = MessageBox.Show(msg,
           ResourceStrings.DecodeString(1869730369),
           MessageBoxButtons.YesNo);

        if (result1 == DialogResult.Yes) {
            System.Diagnostics.Process.Start(WebsiteUrl);
        }

        if (ShouldExit) {
            Close();
        }
    }

    private void checkBox3_CheckedChanged(object sender, EventArgs e) {
        if (!FirstTimeSinceStart) {
            MethodInvoker del = delegate {
                everHelp(ResourceStrings.DecodeString(1869732996) + System.Environment.NewLine + ResourceStrings.DecodeString(1869733045), false);
            };
            // BeginInvoke queues the message box to run after this handler returns, so the check
            // change finishes before the modal dialog appears.
            BeginInvoke(del);
        }
    }

    private void checkBox7_CheckedChanged(object sender, EventArgs e) {
        if (!FirstTimeSinceStart) {
            MethodInvoker del = delegate {
                everHelp(ResourceStrings.DecodeString(1869732996) + System.Environment.NewLine + ResourceStrings.DecodeString(1869733045), false);
            };
            BeginInvoke(del);
        }
        // Emptying prevHandles and refreshing without remembering re-runs AddWindow, whose branch
        // for listed windows recolours the existing boxes in place.
        Array.Resize(ref prevHandles, 0);
        RefreshWins(false);
    }

    private void checkBox5_CheckedChanged(object sender, EventArgs e) {
        if (!FirstTimeSinceStart) {
            MethodInvoker del = delegate {
                everHelp(ResourceStrings.DecodeString(1869732996) + System.Environment.NewLine + ResourceStrings.DecodeString(1869733045), false);
            };
            BeginInvoke(del);
        }
        Array.Resize(ref prevHandles, 0);
        // Windows that now qualify are added; boxes that no longer qualify stay until a
        // remembering refresh finds their handles missing from prevHandles.
        RefreshWins(false);
        if (checkBox5.Checked) {
            checkBox6.Enabled = true;
        } else {
            checkBox6.Enabled = false;
        }
    }

    private void checkBox8_CheckedChanged(object sender, EventArgs e) {
        if (!FirstTimeSinceStart) {
            MethodInvoker del = delegate {
                everHelp(ResourceStrings.DecodeString(1869732996) + System.Environment.NewLine + ResourceStrings.DecodeString(1869733045), false);
            };
            BeginInvoke(del);
        }
    }

    private void checkBox6_CheckedChanged(object sender, EventArgs e) {
        if (!FirstTimeSinceStart) {
            MethodInvoker del = delegate {
                everHelp(ResourceStrings.DecodeString(1869732996) + System.Environment.NewLine + ResourceStrings.DecodeString(1869733045), false);
            };
            BeginInvoke(del);
        }
    }

    private void cb_ShowSelf_CheckedChanged(object sender, EventArgs e) {
        if (!FirstTimeSinceStart) {
            MethodInvoker del = delegate {
                everHelp(ResourceStrings.DecodeString(1869732996) + System.Environment.NewLine + ResourceStrings.DecodeString(1869733045), false);
            };
            BeginInvoke(del);
        }
        // Refreshing lets this form's own window be added as soon as cb_ShowSelf is turned on.
        RefreshWins(false);
    }

    private void checkBox9_CheckedChanged(object sender, EventArgs e) {
        if (!FirstTimeSinceStart) {
            MethodInvoker del = delegate {
                everHelp(ResourceStrings.DecodeString(1869732996) + System.Environment.NewLine + ResourceStrings.DecodeString(1869733045), false);
            };
            BeginInvoke(del);
        }
    }

    private void checkBox2_CheckedChanged(object sender, EventArgs e) {
        if (!FirstTimeSinceStart) {
            MethodInvoker del = delegate {
                everHelp(ResourceStrings.DecodeString(1869732996) + System.Environment.NewLine + ResourceStrings.DecodeString(1869733045), false);
            };
            BeginInvoke(del);
        }
        Array.Resize(ref prevHandles, 0);
        // Re-labels the listed boxes with or without the screen name.
        RefreshWins(false);
    }

    private void checkBox1_CheckedChanged(object sender, EventArgs e) {
        if (!FirstTimeSinceStart) {
            MethodInvoker del = delegate {
                everHelp(ResourceStrings.DecodeString(1869732996) + System.Environment.NewLine + ResourceStrings.DecodeString(1869733045), false);
            };
            BeginInvoke(del);
        }
    }

    private void CascadeNumTxt_TextChanged(object sender, EventArgs e) {
        int newVal;
        // The prompt appears only for text that parses as an integer.
        if (int.TryParse(CascadeNumTxt.Text, out newVal) && !FirstTimeSinceStart) {
            MethodInvoker del = delegate {
                everHelp(ResourceStrings.DecodeString(1869732996) + System.Environment.NewLine + ResourceStrings.DecodeString(1869733045), false);
            };
            BeginInvoke(del);
        }
    }
    #endregion

    #region Menu Context
    /// <summary>
    /// Builds the tray menu and hooks the tray double-click that shows or hides the form.
    /// </summary>
    private void CreateContextMenu() {
        BuildContextMenu();
        notifyIcon1.Text = Application.ProductName;
        notifyIcon1.DoubleClick += new EventHandler(notifyIcon1_DoubleClick);
    }

    /// <summary>
    /// Builds a fresh ContextMenu on each call and assigns it to the tray icon. Per-screen submenus
    /// are added only when groupBox3 holds more than one screen button, and each submenu item
    /// copies that button's one-based Tag and text. With a single screen, the move-to-screen entry
    /// and its separator are left out.
    /// </summary>
    private void BuildContextMenu() {
        MenuItem sep1 = new MenuItem();
        MenuItem sep2 = new MenuItem();
        MenuItem sep3 = new MenuItem();
        MenuItem sep4 = new MenuItem();
        MenuItem sep5 = new MenuItem();
        MenuItem sep6 = new MenuItem();
        sep1.Text = ResourceStrings.DecodeString(1869730413);
        sep2.Text = ResourceStrings.DecodeString(1869730413);
        sep3.Text = ResourceStrings.DecodeString(1869730413);
        sep4.Text = ResourceStrings.DecodeString(1869730413);
        sep5.Text = ResourceStrings.DecodeString(1869730413);
        sep6.Text = ResourceStrings.DecodeString(1869730413);

        MenuItem stackItem = new MenuItem();
        stackItem.Click += new EventHandler(stackMenuItem_Click);
        MenuItem topItem = new MenuItem();
        topItem.Click += new EventHandler(topMenuItem_Click);
        MenuItem leftItem = new MenuItem();
        leftItem.Click += new EventHandler(leftMenuItem_Click);
        MenuItem pointItem = new MenuItem();
        pointItem.Click += new EventHandler(pointMenuItem_Click);
        MenuItem maximiseItem = new MenuItem();
        maximiseItem.Click += new EventHandler(maximiseMenuItem_Click);
        MenuItem minimiseItem = new MenuItem();
        minimiseItem.Click += new EventHandler(minimiseMenuItem_Click);
        MenuItem restoreItem = new MenuItem();
        restoreItem.Click += new EventHandler(restoreMenuItem_Click);
        MenuItem closeItem = new MenuItem();
        closeItem.Click += new EventHandler(closeMenuItem_Click);
        MenuItem moveToScreenItem = new MenuItem();

        foreach (Control c in groupBox3.Controls) {
            if (groupBox3.Controls.Count > 1) {
                Button screenButton = (Button)c;

                MenuItem moveSub = new MenuItem();
                moveSub.Click += new EventHandler(moveToScreenMenuItem_Click);
                moveSub.Tag = screenButton.Tag;
                moveSub.Text = screenButton.Text;
                moveToScreenItem.MenuItems.Add(moveSub);

                MenuItem stackSub = new MenuItem();
                stackSub.Click += new EventHandler(stackOnScreenMenuItem_Click);
                stackSub.Tag = screenButton.Tag;
                stackSub.Text = screenButton.Text;
                stackItem.MenuItems.Add(stackSub);

                MenuItem topSub = new MenuItem();
                topSub.Click += new EventHandler(topOnScreenMenuItem_Click);
                topSub.Tag = screenButton.Tag;
                topSub.Text = screenButton.Text;
                topItem.MenuItems.Add(topSub);

                MenuItem leftSub = new MenuItem();
                leftSub.Click += new EventHandler(leftOnScreenMenuItem_Click);
                leftSub.Tag = screenButton.Tag;
                leftSub.Text = screenButton.Text;
                leftItem.MenuItems.Add(leftSub);

                MenuItem pointSub = new MenuItem();
                pointSub.Click += new EventHandler(pointOnScreenMenuItem_Click);
                pointSub.Tag = screenButton.Tag;
                pointSub.Text = screenButton.Text;
                pointItem.MenuItems.Add(pointSub);

                MenuItem maximiseSub = new MenuItem();
                maximiseSub.Click += new EventHandler(maximiseOnScreenMenuItem_Click);
                maximiseSub.Tag = screenButton.Tag;
                maximiseSub.Text = screenButton.Text;
                maximiseItem.MenuItems.Add(maximiseSub);

                MenuItem minimiseSub = new MenuItem();
                minimiseSub.Click += new EventHandler(minimiseOnScreenMenuItem_Click);
                minimiseSub.Tag = screenButton.Tag;
                minimiseSub.Text = screenButton.Text;
                minimiseItem.MenuItems.Add(minimiseSub);

                MenuItem restoreSub = new MenuItem();
                restoreSub.Click += new EventHandler(restoreOnScreenMenuItem_Click);
                restoreSub.Tag = screenButton.Tag;
                restoreSub.Text = screenButton.Text;
                restoreItem.MenuItems.Add(restoreSub);
            }
        }

        MenuItem quickMenuItem = new MenuItem();
        quickMenuItem.Click += new EventHandler(quickMenuItem_Click);
        MenuItem windowsTabItem = new MenuItem();
        windowsTabItem.Click += new EventHandler(windowsTabMenuItem_Click);
        MenuItem settingsTabItem = new MenuItem();
        settingsTabItem.Click += new EventHandler(settingsTabMenuItem_Click);
        MenuItem exitItem = new MenuItem();
        exitItem.Click += new EventHandler(exitMenuItem_Click);

        ContextMenu contextMenu = new ContextMenu();
        if (groupBox3.Controls.Count > 1) {
            contextMenu.MenuItems.AddRange(new MenuItem[] {
                windowsTabItem, sep1, settingsTabItem, sep2, pointItem, maximiseItem, minimiseItem, restoreItem, closeItem, sep3,
                stackItem, topItem, pointItem, leftItem, sep4, moveToScreenItem, sep5, quickMenuItem, sep6, exitItem });
        } else {
            contextMenu.MenuItems.AddRange(new MenuItem[] {
                windowsTabItem, sep1, settingsTabItem, sep2, pointItem, maximiseItem, minimiseItem, restoreItem, closeItem, sep3,
                stackItem, topItem, pointItem, leftItem, sep4, quickMenuItem, sep6, exitItem });
        }

        stackItem.Text = Strings.GetString(ResourceStrings.DecodeString(1869730405));
        topItem.Text = Strings.GetString(ResourceStrings.DecodeString(1869730418));
        leftItem.Text = Strings.GetString(ResourceStrings.DecodeString(1869733273));
        pointItem.Text = Strings.GetString(ResourceStrings.DecodeString(1869733295));
        maximiseItem.Text = Strings.GetString(ResourceStrings.DecodeString(1869733280));
        minimiseItem.Text = Strings.GetString(ResourceStrings.DecodeString(1869733297));
        restoreItem.Text = Strings.GetString(ResourceStrings.DecodeString(1869733318));
        closeItem.Text = Strings.GetString(ResourceStrings.DecodeString(1869733332));
        moveToScreenItem.Text = Strings.GetString(ResourceStrings.DecodeString(1869733352));
        quickMenuItem.Text = Strings.GetString(ResourceStrings.DecodeString(1869733364));
        windowsTabItem.Text = Strings.GetString(ResourceStrings.DecodeString(1869733120));
        settingsTabItem.Text = Strings.GetString(ResourceStrings.DecodeString(1869733141));
        exitItem.Text = Strings.GetString(ResourceStrings.DecodeString(1869733163));
        notifyIcon1.ContextMenu = contextMenu;
        // These three entries are placed in the menu but disabled.
        topItem.Enabled = false;
        leftItem.Enabled = false;
        pointItem.Enabled = false;
    }

    /// <summary>
    /// Opens a QuickMenuForm holding copies of the window boxes. Its callbacks pass changes back
    /// through SetWindowChecked and SetCheckAll, since the copies are separate controls from the
    /// originals.
    /// </summary>
    private void quickMenuItem_Click(object sender, EventArgs e) {
        QuickMenuForm quickMenu = new QuickMenuForm();
        quickMenu.SetClosedAction(new QuickMenuForm.ClosedAction(QuickMenuClosed));
        quickMenu.SetWindowCheckAction(new QuickMenuForm.WindowCheckAction(SetWindowChecked));
        quickMenu.SetSelectAllAction(new QuickMenuForm.SelectAllAction(SetCheckAll));
        quickMenu.SetAllSelected(checkAll.Checked);

        foreach (WindowCheckBox listed in groupBox1.Controls) {
            WindowCheckBox copy = new WindowCheckBox();
            copy.AutoSize = true;
            copy.Text = listed.Text;
            copy.Handle = listed.Handle;
            copy.Checked = listed.Checked;
            copy.ForeColor = listed.ForeColor;
            copy.Location = listed.Location;
            copy.Order = listed.Order;
            ToolTip tip = new ToolTip();
            tip.SetToolTip(copy, (string)listed.Tag);
            copy.Tag = listed.Tag;
            quickMenu.AddWindowBox(copy);
        }
        quickMenu.Show();
        // Placed with its bottom-right corner at the cursor, then clamped; with the cursor at
        // (100, 50) and a 200 by 300 menu it starts at (-100, -250) and is moved to the working
        // area's left and top.
        quickMenu.Location = new Point(Control.MousePosition.X - quickMenu.Width, Control.MousePosition.Y - quickMenu.Height);

        //keep the quick menu inside the working area
        Screen menuScreen = Screen.FromControl(quickMenu);
        int x = quickMenu.Location.X;
        int y = quickMenu.Location.Y;
        if (quickMenu.Location.X < menuScreen.WorkingArea.Left) {
            x = menuScreen.WorkingArea.Left;
        }
        if (quickMenu.Location.X > menuScreen.WorkingArea.Right - quickMenu.Width) {
            x = menuScreen.WorkingArea.Right - quickMenu.Width;
        }
        if (quickMenu.Location.Y < menuScreen.WorkingArea.Top) {
            y = menuScreen.WorkingArea.Top;
        }
        if (quickMenu.Location.Y > menuScreen.WorkingArea.Bottom - quickMenu.Height) {
            y = menuScreen.WorkingArea.Bottom - quickMenu.Height;
        }
        quickMenu.Location = new Point(x, y);
    }

    /// <summary>
    /// Setting CheckState raises CheckedChanged, so checkAll_CheckedChanged then applies the state
    /// to every window box.
    /// </summary>
    private void SetCheckAll(bool isChecked) {
        if (isChecked) {
            checkAll.CheckState = CheckState.Checked;
        } else {
            checkAll.CheckState = CheckState.Unchecked;
        }
    }

    /// <summary>
    /// A box is matched on both text and handle, so a box whose label changed since the copy was
    /// made is not updated.
    /// </summary>
    private void SetWindowChecked(string text, bool isChecked, IntPtr handle) {
        foreach (WindowCheckBox box in groupBox1.Controls) {
            if (box.Text == text && box.Handle == handle) {
                box.Checked = isChecked;
            }
        }
    }

    private void QuickMenuClosed() {
    }

    /// <summary>
    /// Saves the screen selection, selects the menu item's screen, runs the same handler as the
    /// restore button, then puts the selection back; the other per-screen menu handlers follow this
    /// pattern.
    /// </summary>
    private void restoreOnScreenMenuItem_Click(object sender, EventArgs e) {
        SaveScreenSelection();
        SelectScreenFromMenuItem(sender);
        leftBtn_Click(this, new EventArgs());
        RestoreScreenSelection();
    }

    private void minimiseOnScreenMenuItem_Click(object sender, EventArgs e) {
        SaveScreenSelection();
        SelectScreenFromMenuItem(sender);
        middleBtn_Click(this, new EventArgs());
        RestoreScreenSelection();
    }

    private void maximiseOnScreenMenuItem_Click(object sender, EventArgs e) {
        SaveScreenSelection();
        SelectScreenFromMenuItem(sender);
        topBtn_Click(this, new EventArgs());
        RestoreScreenSelection();
    }

    private void closeMenuItem_Click(object sender, EventArgs e) {
        rightBtn_Click(this, new EventArgs());
    }

    private void restoreMenuItem_Click(object sender, EventArgs e) {
        leftBtn_Click(this, new EventArgs());
    }

    private void minimiseMenuItem_Click(object sender, EventArgs e) {
        middleBtn_Click(this, new EventArgs());
    }

    private void maximiseMenuItem_Click(object sender, EventArgs e) {
        topBtn_Click(this, new EventArgs());
    }

    /// <summary>
    /// Boxes are read in control order, the same order RestoreScreenSelection uses; for example,
    /// with the first and third boxes checked the mask is 1 + 4 = 5.
    /// </summary>
    private void SaveScreenSelection() {
        int index = 0;
        savedScreenSelection = 0;
        foreach (Control c in groupBox7.Controls) {
            WindowCheckBox screenCheck = (WindowCheckBox)c;
            if (screenCheck.Checked) {
                savedScreenSelection += (int)Math.Pow(2, index);
            }
            index++;
        }
    }

    /// <summary>
    /// Reads the mask back by position, so it relies on the boxes being in the same order as when
    /// saved; a rebuild by setScreensIndex keeps that order.
    /// </summary>
    private void RestoreScreenSelection() {
        int bit = 1;
        foreach (Control c in groupBox7.Controls) {
            WindowCheckBox screenCheck = (WindowCheckBox)c;
            if ((savedScreenSelection & bit) > 0) {
                screenCheck.Checked = true;
            } else {
                screenCheck.Checked = false;
            }
            bit *= 2;
        }
    }

    /// <summary>
    /// Tag is the one-based screen number from the menu. It is compared with the zero-based
    /// ScreenIndex, so Tag 2 selects the box with ScreenIndex 1.
    /// </summary>
    private void SelectScreenFromMenuItem(object sender) {
        MenuItem item = (MenuItem)sender;
        int screenIndex = (int)item.Tag - 1;
        foreach (Control c in groupBox7.Controls) {
            WindowCheckBox screenCheck = (WindowCheckBox)c;
            if (screenCheck.ScreenIndex == screenIndex) {
                screenCheck.Checked = true;
            } else {
                screenCheck.Checked = false;
            }
        }
    }

    private void pointOnScreenMenuItem_Click(object sender, EventArgs e) {
        SaveScreenSelection();
        SelectScreenFromMenuItem(sender);
        // The restore is left to ArrangeWindowsGrid through the flag instead of being done here.
        ArrangeAtPoint(Control.MousePosition.X, Control.MousePosition.Y, true);
        restoreScreensAfterArrange = true;
    }

    private void leftOnScreenMenuItem_Click(object sender, EventArgs e) {
        SaveScreenSelection();
        SelectScreenFromMenuItem(sender);
        bLeftOfCur_Click(this, new EventArgs());
        RestoreScreenSelection();
    }

    private void topOnScreenMenuItem_Click(object sender, EventArgs e) {
        SaveScreenSelection();
        SelectScreenFromMenuItem(sender);
        bTopOfCur_Click(this, new EventArgs());
        RestoreScreenSelection();
    }

    private void stackOnScreenMenuItem_Click(object sender, EventArgs e) {
        SaveScreenSelection();
        SelectScreenFromMenuItem(sender);
        bRigOfCur_Click(this, new EventArgs());
        RestoreScreenSelection();
    }

    private void moveToScreenMenuItem_Click(object sender, EventArgs e) {
        MenuItem item = (MenuItem)sender;
        // Tag is one-based, while MoveCheckedToScreen takes a zero-based index.
        MoveCheckedToScreen((int)item.Tag - 1);
    }

    private void stackMenuItem_Click(object sender, EventArgs e) {
        bRigOfCur_Click(this, new EventArgs());
    }

    private void topMenuItem_Click(object sender, EventArgs e) {
        bTopOfCur_Click(this, new EventArgs());
    }

    private void leftMenuItem_Click(object sender, EventArgs e) {
        bLeftOfCur_Click(this, new EventArgs());
    }

    private void pointMenuItem_Click(object sender, EventArgs e) {
        ArrangeAtPoint(Control.MousePosition.X, Control.MousePosition.Y, true);
    }

    private void windowsTabMenuItem_Click(object sender, EventArgs e) {
        // A hidden form is shown through the tray toggle before the tab is selected.
        if (!Visible) {
            notifyIcon1_DoubleClick(this, new EventArgs());
        }
        tabControl1.SelectedTab = windowsTab;
    }

    private void settingsTabMenuItem_Click(object sender, EventArgs e) {
        if (!Visible) {
            notifyIcon1_DoubleClick(this, new EventArgs());
        }
        tabControl1.SelectedTab = settingsTab;
    }

    private void exitMenuItem_Click(object sender, EventArgs e) {
        // exitRequested lets OnFormClosing close the form instead of hiding it.
        exitRequested = true;
        Close();
    }
    #endregion

    #region notify icon
    /// <summary>
    /// Toggles between visible and hidden in the tray. ShowInTaskbar is cleared when hiding, so the
    /// form never appears in the taskbar. Visibility decides, since a hidden form is a minimised one
    /// and some hosts do not report the minimised state.
    /// </summary>
    private void notifyIcon1_DoubleClick(object sender, EventArgs e) {
        if (Visible) {
            ShowInTaskbar = false;
            this.Hide();
            WindowState = FormWindowState.Minimized;
        } else {
            // Restored before it is shown: a form shown while minimised hides itself again.
            if (WindowState == FormWindowState.Minimized) {
                WindowState = FormWindowState.Normal;
            }
            this.Show();
            this.Activate();
        }
    }

    private void notifyIcon1_MouseDown(object sender, MouseEventArgs e) {
        // Refreshes windows and screens before the tray menu opens, then rebuilds the menu so that
        // its screen submenus match the new buttons.
        RefreshWins(true);
        RefreshWins(true);
        setScreensIndex();
        BuildContextMenu();
    }

    /// <summary>
    /// The tray tooltip shows how many boxes are checked, inactive ones included, with one text for
    /// exactly one and another for any other count, zero included.
    /// </summary>
    private void notifyIcon1_MouseMove(object sender, MouseEventArgs e) {
        int num = 0;

        foreach (Control c in groupBox1.Controls) {
            WindowCheckBox t = (WindowCheckBox)c;
            if (t.Checked) {
                num++;
            }
        }

        if (num == 1) {
            notifyIcon1.Text = System.Windows.Forms.Application.ProductName + ResourceStrings.DecodeString(1869730082) + num + ResourceStrings.DecodeString(1869730090) + Strings.GetString(ResourceStrings.DecodeString(1869733186));
        } else {
            notifyIcon1.Text = System.Windows.Forms.Application.ProductName + ResourceStrings.DecodeString(1869730082) + num + ResourceStrings.DecodeString(1869730090) + Strings.GetString(ResourceStrings.DecodeString(1869733225));
        }
    }
    #endregion

    #region message controller
    private void timer1_Tick(Object myObject, EventArgs myEventArgs) {
        // Every 500 ms the list is refreshed with states remembered, and checkAll is kept 210
        // pixels beyond groupBox1's width.
        RefreshWins(true);
        checkAll.Left = groupBox1.Width + 210;
    }

    private void timer2_Tick(Object myObject, EventArgs myEventArgs) {
        // Every second the screen controls are rebuilt, so added or removed monitors appear
        // without any user action.
        setScreensIndex();
    }
    #endregion

    #region form - Handlers
    private void MainForm_Shown(object sender, EventArgs e) {
        // The form is created minimised; here it is either brought up in the normal state or
        // hidden, depending on checkBox1.
        if (!checkBox1.Checked) {
            WindowState = FormWindowState.Normal;
            // Minimising hid the form while it was being shown; it is shown again, now normal.
            this.Show();
        } else {
            this.Hide();
        }

        // FirstTimeSinceStart is already false once the constructor has run, so this builds the
        // screen controls on first show.
        if (!FirstTimeSinceStart) {
            setScreensIndex();
        }
    }

    private void webpage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
        // Opens the link data, which the constructor set to WebsiteUrl.
        System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
    }

    /// <summary>
    /// Rebuilds the screens on each move, since the form may now be on another screen, and in the
    /// normal state stores a clamped position for saving. For example, with a working area whose
    /// right edge is 1920 and a form 400 wide, X 1700 is stored as 1520. A position at or left of
    /// the area's left edge is stored as 0, and the same rules apply to Y.
    /// </summary>
    private void MainForm_Move(object sender, EventArgs e) {
        setScreensIndex();

        leftLbl.Text = ResourceStrings.DecodeString(1869733180) + this.Left;
        topLbl.Text = ResourceStrings.DecodeString(1869733175) + this.Top;

        if (WindowState == FormWindowState.Normal) {

            Screen screen = Screen.FromControl(this);

            if (Location.X > screen.WorkingArea.Left) {
                prevX = Location.X;
            } else {
                prevX = 0;
            }
            if (Location.X >= (screen.WorkingArea.Right) - prevWidth) {
                prevX = (screen.WorkingArea.Right) - prevWidth;
            }
            if (Location.Y > screen.WorkingArea.Top) {
                prevY = Location.Y;
            } else {
                prevY = 0;
            }

            if (Location.Y >= (screen.WorkingArea.Bottom) - prevHeight) {
                prevY = (screen.WorkingArea.Bottom) - prevHeight;
            }
        }
    }

    #region form closing (aka minimising or quitting)
    /// <summary>
    /// A close only hides the form to the tray unless exitRequested is set. The position and the
    /// options are saved on every non-shutdown close. A Windows shutdown returns early, without cancelling or
    /// saving.
    /// </summary>
    protected override void OnFormClosing(FormClosingEventArgs e) {
        if (e.CloseReason == CloseReason.WindowsShutDown) {
            return;
        }

        if (!exitRequested) {
            e.Cancel = true;
            // The form is minimised and taken out of the taskbar as well as hidden, so OnResize
            // and notifyIcon1_DoubleClick see the tray state.
            this.WindowState = FormWindowState.Minimized;
            this.ShowInTaskbar = false;
            Hide();
        }

        // The settings are written whether the form hides or exits, so hiding to the tray also
        // persists them.
        if (saveLocationOnClose) {
            Window_Organiser.Properties.Settings.Default.LocationX = prevX;
            Window_Organiser.Properties.Settings.Default.LocationY = prevY;
            Window_Organiser.Properties.Settings.Default.MiniAfter = checkBox9.Checked;
            Window_Organiser.Properties.Settings.Default.BringToFront = checkBox8.Checked;
            Window_Organiser.Properties.Settings.Default.ColourByApp = checkBox7.Checked;
            Window_Organiser.Properties.Settings.Default.RestIfMini = checkBox6.Checked;
            Window_Organiser.Properties.Settings.Default.ListIfMini = checkBox5.Checked;
            Window_Organiser.Properties.Settings.Default.IncludeSelf = cb_ShowSelf.Checked;
            Window_Organiser.Properties.Settings.Default.MaximiseOnIf1Win = checkBox3.Checked;
            Window_Organiser.Properties.Settings.Default.ShowDisplay = checkBox2.Checked;
            Window_Organiser.Properties.Settings.Default.StartMini = checkBox1.Checked;
            Window_Organiser.Properties.Settings.Default.CascadeNum = CascadeNumTxt.Text;
            Window_Organiser.Properties.Settings.Default.Save();
        }
    }
    #endregion

    #region change state on resize
    /// <summary>
    /// Minimising by any means, title bar included, hides the form and leaves only the tray icon.
    /// </summary>
    protected override void OnResize(System.EventArgs e) {
        if (WindowState == FormWindowState.Minimized) {
            Hide();
        }

        base.OnResize(e);
    }
    #endregion

    #region quit not just minimise
    private void exitBtn_Click(object sender, EventArgs e) {
        exitRequested = true;
        Close();
    }
    #endregion
    #endregion

    #region available hotkeys
    /// <summary>
    /// Key codes 48 to 59 are handled as digits: the digit gives a one-based number, with 0
    /// standing for 10. Shift toggles the screen box with that Order and clears the rest, Ctrl
    /// presses the screen button with that Index, and no modifier toggles the window box with that
    /// Order, so only the first ten listed windows have keys. Digits are left alone while
    /// CascadeNumTxt has focus, so numbers can still be typed there.
    /// </summary>
    private void MainForm_KeyDown(object sender, KeyEventArgs e) {
        // The key code without the modifier bits, which Mono also puts in KeyValue.
        if ((int)e.KeyCode > 47 && (int)e.KeyCode < 60) {

            if (!CascadeNumTxt.Focused) {
                if (e.Shift) {
                    //select a screen
                    int i = e.KeyCode - Keys.D0;
                    if (i == 0) {
                        i = 10;
                    }

                    foreach (Control c in groupBox7.Controls) {
                        WindowCheckBox b = (WindowCheckBox)c;
                        if (i == b.Order) {
                            b.Checked = !b.Checked;
                        } else {
                            b.Checked = false;
                        }
                    }
                } else if (e.Control) {
                    //move to a screen
                    int i = e.KeyCode - Keys.D0;
                    if (i == 0) {
                        i = 10;
                    }
                    foreach (Control c in groupBox3.Controls) {
                        TaggedButton button = (TaggedButton)c;
                        if (i == button.Index) {
                            ScreenButton_Click(button, new EventArgs());
                        }
                    }
                } else {
                    //toggle a window
                    int i = e.KeyCode - Keys.D0;
                    if (i == 0) {
                        i = 10;
                    }
                    foreach (Control c in groupBox1.Controls) {
                        WindowCheckBox Cb = (WindowCheckBox)c;
                        if (i == Cb.Order) {
                            Cb.Checked = !Cb.Checked;
                        }
                    }
                }
                e.Handled = true;
            }
        } else {
            switch (e.KeyCode) {
                case Keys.F1: //run the tool
                    e.Handled = true;
                    RunTool();
                    break;
                case Keys.F2: //Minimise Self
                    e.Handled = true;
                    // F2 only hides the form, because exitRequested is not set.
                    Close();
                    break;
                case Keys.F3: //Exit
                    e.Handled = true;
                    exitRequested = true;
                    Close();
                    break;
                case Keys.F4: //toggle all windows
                    // F4 flips checkAll, which checks or clears every window box; Handled is not
                    // set, so the key also reaches the focused control.
                    checkAll.Checked = !checkAll.Checked;
                    break;
                case Keys.F5: //go to windows Tab
                    if (!Visible) {
                        notifyIcon1_DoubleClick(this, new EventArgs());
                    }
                    tabControl1.SelectedTab = windowsTab;
                    e.Handled = true;
                    break;
                case Keys.F6: //go to screens Tab
                    if (!Visible) {
                        notifyIcon1_DoubleClick(this, new EventArgs());
                    }
                    tabControl1.SelectedTab = screensTab;
                    e.Handled = true;
                    break;
                case Keys.F7: //go to settings Tab
                    if (!Visible) {
                        notifyIcon1_DoubleClick(this, new EventArgs());
                    }
                    tabControl1.SelectedTab = settingsTab;
                    e.Handled = true;
                    break;
                case Keys.F8: //go to display information Tab
                    if (!Visible) {
                        notifyIcon1_DoubleClick(this, new EventArgs());
                    }
                    tabControl1.SelectedTab = displayTab;
                    e.Handled = true;
                    break;
                case Keys.F9: //select AboutTab
                    if (!Visible) {
                        notifyIcon1_DoubleClick(this, new EventArgs());
                    }
                    tabControl1.SelectedTab = AboutTab;
                    e.Handled = true;
                    break;
                case Keys.F10: //select next tab (and select first tab if last tab)
                    // Wraps around: with 5 tabs and the last one selected, F10 goes to index 0,
                    // and Shift+F10 from index 0 goes to index 4.
                    int NextTab = tabControl1.SelectedIndex;
                    if (!e.Shift) {
                        NextTab = NextTab + 1;
                        if (NextTab >= tabControl1.TabCount) {
                            NextTab = 0;
                        }
                    } else {
                        NextTab = NextTab - 1;
                        if (NextTab < 0) {
                            NextTab = tabControl1.TabCount - 1;
                        }
                    }

                    tabControl1.SelectedIndex = NextTab;
                    e.Handled = true;
                    break;
            }
        }
    }
    #endregion

    #region run the tool
    private void rightBtnB_Click(object sender, EventArgs e) {
        RunTool();
    }

    /// <summary>
    /// Starts the program at ToolPath joined with a localised file name; any exception is
    /// swallowed, so a missing tool does nothing visible.
    /// </summary>
    public static void RunTool() {
        try {
            NativeMethods.StartProgram(ToolPath + ResourceStrings.DecodeString(1869729901) + Strings.GetString(ResourceStrings.DecodeString(1869733239)));
        } catch { }
    }
    #endregion
}
