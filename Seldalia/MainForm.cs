/*
 * Hosts the application's MDI window: its menu opens, imports or creates patterns, thread palettes
 * and images, and shows each one in its own child window through the Add*Form methods. It owns a
 * single tool window that receives the current item, plus one copy-paste manager exposed to
 * callers. Menu texts come from the localization manager and are reapplied whenever the configured
 * language changes. On Load it positions the tool window, asks for activation unless the user ID
 * is DEMO, opens the file passed to the constructor and shows the splash once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using CyneRa;
using IxroVio.Threads;
using IxroVio.Patterns;
using ABPatternFiles;
using ABThreadPalettes;
using ABImportExport;

namespace Seldalia
{
	/// <summary>
	/// Main MDI container; child pattern, image and palette windows are created only through
	/// AddPatternForm, AddImageForm and AddPaletteForm, which keep the maximized state consistent
	/// between children.
	/// </summary>
	internal class MainForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem plikToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem zakonczToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pomocToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem oProgramieToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem opcjeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem otworzPlikToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem importujToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem zPlikuToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem nowyWzorToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem narzedziaIWlasciwosciToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem ustawieniaToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem tematyPomocyToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem wInternecieToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem nowyZestawToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aktywacjaToolStripMenuItem;
    /// <summary>
    /// Path passed to the file constructor; Load opens it once and then resets it to "", so a later
    /// Load does not reopen it.
    /// </summary>
    private string fFile = "";
    /// <summary>
    /// Load shows the splash only while this is true and then clears it, so the splash appears at
    /// most once per form instance.
    /// </summary>
    private bool showsplash = true;
    /// <summary>
    /// Single tool window created in the constructor; CurrentItem's setter forwards every new value
    /// to it, and the Show* methods delegate to it.
    /// </summary>
    private ToolForm fToolForm;
		private CurrentItem fCurrentItem;

		/// <summary>
		/// One instance created in the constructor and exposed read-only through the
		/// CopyPasteManager property.
		/// </summary>
		private CopyPasteManager fCopyPasteManager;
    /// <summary>
    /// Singleton configuration; its ApplicationLanguageChange event drives OnLanguageChange, and
    /// its user ID and key are written by ValidateKey.
    /// </summary>
    private CyneRa.ConfigManager cmgr;
		private CyneRa.LocalizationManager lmgr;
		
		
    #region Windows Form Designer generated code

    /// <summary>
    /// Standard designer pattern: the components container is disposed only on an explicit dispose,
    /// never from the finalizer path.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The texts assigned here are overwritten by LoadLanguage right after this runs. MergeIndex 0,
    /// 100 and 101 on the top-level menus fix their positions when child window menus are merged
    /// into this strip.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.plikToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.importujToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.zPlikuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.nowyWzorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.nowyZestawToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.otworzPlikToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.zakonczToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.opcjeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.narzedziaIWlasciwosciToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.ustawieniaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.pomocToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.tematyPomocyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
      this.aktywacjaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.wInternecieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.oProgramieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.menuStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.plikToolStripMenuItem,
        this.opcjeToolStripMenuItem,
        this.pomocToolStripMenuItem});
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.Size = new System.Drawing.Size(675, 24);
      this.menuStrip1.TabIndex = 1;
      this.menuStrip1.Text = "menuStrip1";
      // 
      // plikToolStripMenuItem
      // 
      this.plikToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.importujToolStripMenuItem,
        this.toolStripSeparator2,
        this.nowyWzorToolStripMenuItem,
        this.nowyZestawToolStripMenuItem,
        this.otworzPlikToolStripMenuItem,
        this.toolStripSeparator1,
        this.zakonczToolStripMenuItem});
      this.plikToolStripMenuItem.MergeIndex = 0;
      this.plikToolStripMenuItem.Name = "plikToolStripMenuItem";
      this.plikToolStripMenuItem.Size = new System.Drawing.Size(34, 20);
      this.plikToolStripMenuItem.Text = "Plik";
      // 
      // importujToolStripMenuItem
      // 
      this.importujToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.zPlikuToolStripMenuItem});
      this.importujToolStripMenuItem.Name = "importujToolStripMenuItem";
      this.importujToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
      this.importujToolStripMenuItem.Text = "Importuj";
      // 
      // zPlikuToolStripMenuItem
      // 
      this.zPlikuToolStripMenuItem.Image = global::Seldalia.Properties.Resources.menu_import_fromfile;
      this.zPlikuToolStripMenuItem.Name = "zPlikuToolStripMenuItem";
      this.zPlikuToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
      this.zPlikuToolStripMenuItem.Text = "Z pliku graficznego";
      this.zPlikuToolStripMenuItem.Click += new System.EventHandler(this.zPlikuToolStripMenuItem_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(186, 6);
      // 
      // nowyWzorToolStripMenuItem
      // 
      this.nowyWzorToolStripMenuItem.Image = global::Seldalia.Properties.Resources.menu_new_design;
      this.nowyWzorToolStripMenuItem.Name = "nowyWzorToolStripMenuItem";
      this.nowyWzorToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
      this.nowyWzorToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
      this.nowyWzorToolStripMenuItem.Text = "Nowy wzór";
      this.nowyWzorToolStripMenuItem.Click += new System.EventHandler(this.nowyWzorToolStripMenuItem_Click);
      // 
      // nowyZestawToolStripMenuItem
      // 
      this.nowyZestawToolStripMenuItem.Name = "nowyZestawToolStripMenuItem";
      this.nowyZestawToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
      this.nowyZestawToolStripMenuItem.Text = "Nowy zestaw kolorów";
      this.nowyZestawToolStripMenuItem.Click += new System.EventHandler(this.nowyZestawToolStripMenuItem_Click);
      // 
      // otworzPlikToolStripMenuItem
      // 
      this.otworzPlikToolStripMenuItem.Image = global::Seldalia.Properties.Resources.menu_open;
      this.otworzPlikToolStripMenuItem.Name = "otworzPlikToolStripMenuItem";
      this.otworzPlikToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
      this.otworzPlikToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
      this.otworzPlikToolStripMenuItem.Text = "Otwórz plik";
      this.otworzPlikToolStripMenuItem.Click += new System.EventHandler(this.otwórzPlikToolStripMenuItem_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(186, 6);
      // 
      // zakonczToolStripMenuItem
      // 
      this.zakonczToolStripMenuItem.Image = global::Seldalia.Properties.Resources.menu_exit;
      this.zakonczToolStripMenuItem.Name = "zakonczToolStripMenuItem";
      this.zakonczToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
      this.zakonczToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
      this.zakonczToolStripMenuItem.Text = "Zakończ";
      this.zakonczToolStripMenuItem.Click += new System.EventHandler(this.zakończToolStripMenuItem_Click);
      // 
      // opcjeToolStripMenuItem
      // 
      this.opcjeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.narzedziaIWlasciwosciToolStripMenuItem,
        this.toolStripSeparator3,
        this.ustawieniaToolStripMenuItem});
      this.opcjeToolStripMenuItem.MergeIndex = 100;
      this.opcjeToolStripMenuItem.Name = "opcjeToolStripMenuItem";
      this.opcjeToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
      this.opcjeToolStripMenuItem.Text = "Opcje";
      // 
      // narzedziaIWlasciwosciToolStripMenuItem
      // 
      this.narzedziaIWlasciwosciToolStripMenuItem.Image = global::Seldalia.Properties.Resources.designbar_design_properties;
      this.narzedziaIWlasciwosciToolStripMenuItem.Name = "narzedziaIWlasciwosciToolStripMenuItem";
      this.narzedziaIWlasciwosciToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
      this.narzedziaIWlasciwosciToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
      this.narzedziaIWlasciwosciToolStripMenuItem.Text = "Narzędzia i właściwości";
      this.narzedziaIWlasciwosciToolStripMenuItem.Click += new System.EventHandler(this.narzędziaIWłaściwościToolStripMenuItem_Click);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(230, 6);
      // 
      // ustawieniaToolStripMenuItem
      // 
      this.ustawieniaToolStripMenuItem.Image = global::Seldalia.Properties.Resources.menu_properties;
      this.ustawieniaToolStripMenuItem.Name = "ustawieniaToolStripMenuItem";
      this.ustawieniaToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
      this.ustawieniaToolStripMenuItem.Text = "Ustawienia";
      this.ustawieniaToolStripMenuItem.Click += new System.EventHandler(this.ustawieniaToolStripMenuItem_Click);
      // 
      // pomocToolStripMenuItem
      // 
      this.pomocToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.tematyPomocyToolStripMenuItem,
        this.toolStripSeparator4,
        this.aktywacjaToolStripMenuItem,
        this.wInternecieToolStripMenuItem,
        this.oProgramieToolStripMenuItem});
      this.pomocToolStripMenuItem.MergeIndex = 101;
      this.pomocToolStripMenuItem.Name = "pomocToolStripMenuItem";
      this.pomocToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
      this.pomocToolStripMenuItem.Text = "Pomoc";
      this.pomocToolStripMenuItem.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
      // 
      // tematyPomocyToolStripMenuItem
      // 
      this.tematyPomocyToolStripMenuItem.Name = "tematyPomocyToolStripMenuItem";
      this.tematyPomocyToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
      this.tematyPomocyToolStripMenuItem.Text = "Tematy pomocy";
      this.tematyPomocyToolStripMenuItem.Click += new System.EventHandler(this.tematyPomocyToolStripMenuItem_Click);
      // 
      // toolStripSeparator4
      // 
      this.toolStripSeparator4.Name = "toolStripSeparator4";
      this.toolStripSeparator4.Size = new System.Drawing.Size(181, 6);
      // 
      // aktywacjaToolStripMenuItem
      // 
      this.aktywacjaToolStripMenuItem.Name = "aktywacjaToolStripMenuItem";
      this.aktywacjaToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
      this.aktywacjaToolStripMenuItem.Text = "Aktywacja programu";
      this.aktywacjaToolStripMenuItem.Click += new System.EventHandler(this.aktywacjaToolStripMenuItem_Click);
      // 
      // wInternecieToolStripMenuItem
      // 
      this.wInternecieToolStripMenuItem.Name = "wInternecieToolStripMenuItem";
      this.wInternecieToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
      this.wInternecieToolStripMenuItem.Text = "Seldalia w Internecie";
      this.wInternecieToolStripMenuItem.Click += new System.EventHandler(this.wInternecieToolStripMenuItem_Click);
      // 
      // oProgramieToolStripMenuItem
      // 
      this.oProgramieToolStripMenuItem.Image = global::Seldalia.Properties.Resources.menu_seldalia_about;
      this.oProgramieToolStripMenuItem.Name = "oProgramieToolStripMenuItem";
      this.oProgramieToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
      this.oProgramieToolStripMenuItem.Text = "O programie";
      this.oProgramieToolStripMenuItem.Click += new System.EventHandler(this.oProgramieToolStripMenuItem_Click);
      // 
      // MainForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
      this.ClientSize = new System.Drawing.Size(675, 465);
      this.Controls.Add(this.menuStrip1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.IsMdiContainer = true;
      this.MainMenuStrip = this.menuStrip1;
      this.MinimumSize = new System.Drawing.Size(450, 250);
      this.Name = "MainForm";
      this.Text = "Seldalia 5.0";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.Load += new System.EventHandler(this.MainForm_Load);
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Order matters: InitializeComponent must create the menu items before LoadLanguage writes
    /// their Text, and lmgr must be assigned before LoadLanguage reads from it.
    /// </summary>
    public MainForm()
		{
			InitializeComponent();

      cmgr = CyneRa.ConfigManager.Instance;
      cmgr.ApplicationLanguageChange += new ConfigEventHandler(OnLanguageChange);
			
			fCopyPasteManager = new CopyPasteManager();
			
			fToolForm = new ToolForm();
			// Making this form the owner keeps the tool window above it and ties it to this form's
			// lifetime.
			fToolForm.Owner = this;

			lmgr = CyneRa.LocalizationManager.Instance;
			LoadLanguage();
		}

    /// <summary>
    /// The chained this() call completes all initialization first; the file itself is opened later,
    /// in MainForm_Load.
    /// </summary>
    public MainForm(string File) : this()
    {
      fFile = File;
    }

    #endregion

    #region Language methods

		/// <summary>
		/// Each item's text is looked up in the MainMenu section by key; the third argument repeats
		/// the Polish text given in InitializeComponent.
		/// </summary>
		private void LoadLanguage()
		{
      //menu

      plikToolStripMenuItem.Text = lmgr.GetValue("MainMenu", "FileMenu", "Plik");

      zakonczToolStripMenuItem.Text = lmgr.GetValue("MainMenu", "ExitMenu", "Zakończ");
      
      opcjeToolStripMenuItem.Text = lmgr.GetValue("MainMenu", "OptionsMenu", "Opcje");
      
      narzedziaIWlasciwosciToolStripMenuItem.Text = lmgr.GetValue("MainMenu", "ToolsAndPropertiesMenu", "Narzędzia i właściwości");
      
      ustawieniaToolStripMenuItem.Text = lmgr.GetValue("MainMenu", "SettingsMenu", "Ustawienia");
      
      pomocToolStripMenuItem.Text = lmgr.GetValue("MainMenu", "HelpMenu", "Pomoc");
      
      tematyPomocyToolStripMenuItem.Text = lmgr.GetValue("MainMenu", "HelpContentsMenu", "Tematy pomocy");
      
      oProgramieToolStripMenuItem.Text = lmgr.GetValue("MainMenu", "AboutMenu", "O programie");

      importujToolStripMenuItem.Text = lmgr.GetValue("MainMenu", "ImportMenu", "Importuj");
      
      zPlikuToolStripMenuItem.Text = lmgr.GetValue("MainMenu", "ImportImageFileMenu", "Z pliku graficznego");
      
      nowyWzorToolStripMenuItem.Text = lmgr.GetValue("MainMenu", "NewPatternMenu", "Nowy wzór");
      
      otworzPlikToolStripMenuItem.Text = lmgr.GetValue("MainMenu", "OpenFileMenu", "Otwórz plik");
      
      nowyZestawToolStripMenuItem.Text = lmgr.GetValue("MainMenu", "NewThreadPaletteMenu", "Nowy zestaw kolorów");
      
      wInternecieToolStripMenuItem.Text = lmgr.GetValue("MainMenu", "SeldaliaInInternetMenu", "Seldalia w Internecie");
      
      aktywacjaToolStripMenuItem.Text = lmgr.GetValue("MainMenu", "ActivationMenu", "Aktywacja programu");
    }

    /// <summary>
    /// Called on every language change, so the menu follows the new language without restarting.
    /// </summary>
    private void OnLanguageChange()
    {
      LoadLanguage();
    }

    #endregion

		#region Validate key method

		/// <summary>
		/// Returns true when the program is already activated or becomes activated here. Otherwise
		/// it shows the activation dialog repeatedly: each OK stores UserID and Key in
		/// ConfigManager and re-queries KeyValidator, showing an error and looping on failure;
		/// Cancel ends the loop. Both callers in this file ignore the result.
		/// </summary>
		private bool ValidateKey()
		{
			bool Result = false;
			
			bool objExit = false;
			bool keyvalidated = KeyValidator.IsKeyValidated;

			if (keyvalidated)
			{
				MessageBox.Show(lmgr.GetValue("CommonMessages", "AlreadyActivatedInfo", "Program już został aktywowany"), 
					"Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Information);
				Result = true;
			}
			else
			{
				// One dialog instance is reused for every attempt, so it keeps what the user typed
				// last.
				ActivateForm lActivateForm = new ActivateForm();
				
				while (keyvalidated == false && objExit == false)
				{
					if (lActivateForm.ShowDialog() == DialogResult.OK)
					{
						// The ID and key are written before IsKeyValidated is read again, so each
						// retry is checked against the newly entered values.
						CyneRa.ConfigManager.Instance.ApplicationUserID = lActivateForm.UserID;
						CyneRa.ConfigManager.Instance.ApplicationKey = lActivateForm.Key;

						keyvalidated = KeyValidator.IsKeyValidated;
						if (keyvalidated == false)
						{
							MessageBox.Show(lmgr.GetValue("CommonMessages", "BadIdOrKeyInfo", "Podany ID użytkownika lub klucz aktywacyjny jest nieprawidłowy"), 
								"Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					else
					{
						objExit = true;
					}
				}
		
				// A fresh read rather than the loop variable decides the final message, so
				// cancelling after a failed attempt gives the demo-mode notice.
				if (KeyValidator.IsKeyValidated == false)
				{
					MessageBox.Show(lmgr.GetValue("CommonMessages", "NotActivatedInfo", "Program nie został prawidłowo aktywowany i zostanie uruchomiony w wersji demonstracyjnej"), 
						"Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Information);
					Result = false;
				}
				else
				{
					MessageBox.Show(lmgr.GetValue("CommonMessages", "SuccessfullyActivatedInfo", "Program został prawidłowo aktywowany"), "Seldalia", 
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					Result = true;
				}
			}
			
			return Result;
		}

		#endregion

    #region Properties

    public CopyPasteManager CopyPasteManager
		{
			get
			{
				return fCopyPasteManager;
			}
		}

		/// <summary>
		/// Setting through this property rather than the field keeps the tool window in step with
		/// the current item.
		/// </summary>
		public CurrentItem CurrentItem
		{
			get
			{
				return fCurrentItem;
			}
			set
			{
				fCurrentItem = value;
				fToolForm.CurrentItem = fCurrentItem;
			}
		}

    #endregion

    #region ToolForm methods

    /// <summary>
    /// This and the following Show* methods only forward to the single tool window.
    /// </summary>
    public void ShowToolsAndProperties()
		{
			fToolForm.Show();
		}
		
		public void ShowPalette()
		{
			fToolForm.ShowPalette();
		}
		
		public void ShowLayers()
		{
			fToolForm.ShowLayers();
		}
		
		public void ShowHistory()
		{
			fToolForm.ShowHistory();
		}

		public void ShowPreview()
		{
			fToolForm.ShowPreview();
		}
		
		public void ShowInfo()
		{
			fToolForm.ShowInfo();
		}
		
		#endregion

		#region Form management methods

		/// <summary>
		/// If the active child is maximized it is restored first, and the new form is maximized
		/// after Show, so the new window opens the way the previous one was. The three Operation
		/// strings are a localization section, key and default text handed to the child; Modified
		/// marks the pattern as unsaved.
		/// </summary>
		public PatternForm AddPatternForm(Pattern Pattern, string OperationPackage, string OperationKey, string OperationDefault, bool Modified)
		{
			bool lMaximized = this.ActiveMdiChild != null && this.ActiveMdiChild.WindowState == FormWindowState.Maximized;
			if (lMaximized)
				this.ActiveMdiChild.WindowState = FormWindowState.Normal;

			PatternForm lPatternForm = new PatternForm();
			lPatternForm.MdiParent = this;
			
			lPatternForm.OperationPackage = OperationPackage;
			lPatternForm.OperationKey = OperationKey;
			lPatternForm.OperationDefault = OperationDefault;
			lPatternForm.Modified = Modified;
			
			lPatternForm.Pattern = Pattern;
			lPatternForm.Show();
			
			if (lMaximized)
				lPatternForm.WindowState = FormWindowState.Maximized;
			
			return lPatternForm;
		}
		
		/// <summary>
		/// Same flow as AddPatternForm, but an image window has no Modified flag.
		/// </summary>
		public ImageForm AddImageForm(Bitmap Bitmap, string OperationPackage, string OperationKey, string OperationDefault)
		{
			bool lMaximized = this.ActiveMdiChild != null && this.ActiveMdiChild.WindowState == FormWindowState.Maximized;
			if (lMaximized)
				this.ActiveMdiChild.WindowState = FormWindowState.Normal;

			ImageForm lImageForm = new ImageForm();
			lImageForm.MdiParent = this;
			
			lImageForm.OperationPackage = OperationPackage;
			lImageForm.OperationKey = OperationKey;
			lImageForm.OperationDefault = OperationDefault;
			
			lImageForm.Bitmap = Bitmap;
			lImageForm.Show();
			
			if (lMaximized)
				lImageForm.WindowState = FormWindowState.Maximized;
			
			return lImageForm;
		}
		
		/// <summary>
		/// Same flow as AddPatternForm, but for a thread palette.
		/// </summary>
		public PaletteForm AddPaletteForm(ThreadPalette ThreadPalette, string OperationPackage, string OperationKey, string OperationDefault, bool Modified)
		{
			bool lMaximized = this.ActiveMdiChild != null && this.ActiveMdiChild.WindowState == FormWindowState.Maximized;
			if (lMaximized)
				this.ActiveMdiChild.WindowState = FormWindowState.Normal;
			
			PaletteForm lPaletteForm = new PaletteForm();
			lPaletteForm.MdiParent = this;

			lPaletteForm.OperationPackage = OperationPackage;
			lPaletteForm.OperationKey = OperationKey;
			lPaletteForm.OperationDefault = OperationDefault;
			lPaletteForm.Modified = Modified;

			lPaletteForm.ThreadPalette = ThreadPalette;
			lPaletteForm.Show();
			
			if (lMaximized)
				lPaletteForm.WindowState = FormWindowState.Maximized;
			
			return lPaletteForm;
		}

    /// <summary>
    /// Builds the dialog filter from the import manager's extensions as "description
    /// (patterns)|patterns" pairs. For example, entries "A" with .bmp and "B" with .jpg and .jpeg
    /// give "A (*.bmp)|*.bmp|B (*.jpg;*.jpeg)|*.jpg;*.jpeg". Only "*" is prepended, so extension
    /// names must carry their leading dot.
    /// </summary>
    private void ImportImageFromFile()
    {
      ImportExportManager lImportExportManager = new ABImportExport.ImportExportManager();

      OpenFileDialog lOpenFileDialog = new OpenFileDialog();
      lOpenFileDialog.Multiselect = false;
      string dialogFilter;
      dialogFilter = "";

      // With no import extensions the filter stays empty.
      for (int i = 0; i < lImportExportManager.ImportFileExtensions.Count; i++)
      {
        IxroVio.FileExtensions.FileExtension fileExtensions = lImportExportManager.ImportFileExtensions[i];

        if (i == 0)
          dialogFilter = dialogFilter + fileExtensions.ExtensionDescription;
        else
          dialogFilter = dialogFilter + "|" + fileExtensions.ExtensionDescription;

        string extensionFilter = "";
        for (int j = 0; j < fileExtensions.ExtensionNames.Length; j++)
        {
          if (j == 0)
            extensionFilter = extensionFilter + "*" + fileExtensions.ExtensionNames[j];
          else
            extensionFilter = extensionFilter + ";*" + fileExtensions.ExtensionNames[j];
        }
        dialogFilter = dialogFilter + " (" + extensionFilter + ")|" + extensionFilter;
      }

      lOpenFileDialog.Filter = dialogFilter;
      if (lOpenFileDialog.ShowDialog() == DialogResult.OK)
      {
        // A null bitmap is treated as an unrecognized format and reported, and no window is
        // opened.
        Bitmap lBitmap = lImportExportManager.ImportImage(lOpenFileDialog.FileName);
        if (lBitmap != null)
          AddImageForm(lBitmap, "MainMenu", "ImportMenu", "Importuj");
        else
        {
          MessageBox.Show(lmgr.GetValue("CommonMessages", "UnknownFileFormatInfo", "Nieznany format pliku"),
            "Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    /// <summary>
    /// Tries both loaders, choosing the order by extension: .HKP (any letter case) is tried as a
    /// pattern first and then as palettes; any other extension is tried as palettes first and then
    /// as a pattern. The first non-null result is opened and the method returns; the error message
    /// appears only when both return null.
    /// </summary>
    private void OpenFile(string FileName)
    {
      //Odczytaj wzór lub paletę kolorów z pliku
      Pattern pattern = null;
      ThreadPaletteCollection paletteCollection = null;

      if (Path.GetExtension(FileName).ToUpper() == ".HKP")
      {
        //Otwórz plik HKP
        pattern = ABPatternFileManager.LoadPattern(FileName);
        if (pattern != null)
        {
          AddPatternForm(pattern, "MainMenu", "OpenFileMenu", "Otwórz plik", false);
          return;
        }
        paletteCollection = ThreadPaletteFileManager.LoadThreadPalettes(FileName);
        if (paletteCollection != null)
        {
          // Each palette in the file gets its own window; a non-null but empty collection opens
          // nothing and shows no message.
          for (int i = 0; i < paletteCollection.Count; i++)
            AddPaletteForm(paletteCollection[i], "MainMenu", "OpenFileMenu", "Otwórz plik", false);

          return;
        }

        MessageBox.Show(lmgr.GetValue("CommonMessages", "UnknownFileFormatInfo", "Nieznany format pliku"),
          "Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      else
      {   //Otwórz plik NCI, KRD, COL lub MASTER
        // Same palette-then-pattern fallback as above, in the reverse order.
        paletteCollection = ThreadPaletteFileManager.LoadThreadPalettes(FileName);
        if (paletteCollection != null)
        {
          for (int i = 0; i < paletteCollection.Count; i++)
            AddPaletteForm(paletteCollection[i], "MainMenu", "OpenFileMenu", "Otwórz plik", false);

          return;
        }

        pattern = ABPatternFileManager.LoadPattern(FileName);
        if (pattern != null)
        {
          AddPatternForm(pattern, "MainMenu", "OpenFileMenu", "Otwórz plik", false);
          return;
        }

        MessageBox.Show(lmgr.GetValue("CommonMessages", "UnknownFileFormatInfo", "Nieznany format pliku"),
          "Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// The first filter entry lists all five extensions; .col, .master and .krd are reachable only
    /// through it, since the other two entries cover only .hkp and .nci.
    /// </summary>
    private void OpenPatternFromFile()
    {   //Otwórz plik z dysku
      OpenFileDialog lOpenFileDialog = new OpenFileDialog();
      lOpenFileDialog.Multiselect = false;
      lOpenFileDialog.Filter = lmgr.GetValue("MainLabels", "AllFormats", "Wszystkie obsługiwane formaty") +
        "|*.hkp;*.nci;*.col;*.master;*.krd" +
        "|" + lmgr.GetValue("MainLabels", "SeldaliaPatternFilesLabel", "Wzory programu Seldalia") +
        " (*.hkp)|*.hkp" +
        "|" + lmgr.GetValue("MainLabels", "SeldaliaThreadPaletteFilesLabel", "Pliki palet kolorów programu Seldalia") +
        " (*.nci)|*.nci";

      if (lOpenFileDialog.ShowDialog() == DialogResult.OK)
        OpenFile(lOpenFileDialog.FileName);
    }

    /// <summary>
    /// Creates a pattern of the chosen size, density and unit; if requested, adds a raster layer
    /// named "Auto" at 0,0 covering the whole pattern. It opens as modified so it counts as
    /// unsaved, and the dialog is disposed whether or not OK was pressed.
    /// </summary>
    private void CreateNewPattern()
    {	//Utwórz nowy wzór i wyświetl w oknie MDI
      NewPatternForm lNewPatternForm = new NewPatternForm();
      if (lNewPatternForm.ShowDialog() == DialogResult.OK)
      {
        Pattern lPattern = new Pattern(lNewPatternForm.PatternWidth, lNewPatternForm.PatternHeight);
        lPattern.FabricDensity = lNewPatternForm.FabricDensity;
        lPattern.PatternSizeUnit = lNewPatternForm.PatternSizeUnit;
        if (lNewPatternForm.CreateRaster == true)
        {
          RasterPatternLayer lRasterPatternLayer = new RasterPatternLayer("Auto", 0, 0, lNewPatternForm.PatternWidth, lNewPatternForm.PatternHeight);
          lPattern.Layers.Add(lRasterPatternLayer);
        }
        AddPatternForm(lPattern, "MainMenu", "NewPatternMenu", "Nowy wzór", true);
      }
      lNewPatternForm.Dispose();
    }

    /// <summary>
    /// An empty palette is opened marked as modified, like a new pattern.
    /// </summary>
    private void CreateNewThreadPalette()
    {	//Utwórz nowy zestaw kolorów nici i wyświetl w oknie MDI
      ThreadPalette lThreadPalette = new ThreadPalette();
      AddPaletteForm(lThreadPalette, "MainMenu", "NewThreadPaletteMenu", "Nowy zestaw kolorów", true);
    }
    #endregion

    #region Events handling methods

    /// <summary>
    /// 
    /// Otwórz plik menu
    /// </summary>
    private void otwórzPlikToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      OpenPatternFromFile();
    }

    /// <summary>
    /// 
    /// Z pliku graficznego menu
    /// </summary>
    private void zPlikuToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      ImportImageFromFile();
    }

    /// <summary>
    /// 
    /// Narzędzia i właściwości menu
    /// </summary>
    private void narzędziaIWłaściwościToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      ShowToolsAndProperties();
    }

    /// <summary>
    /// 
    /// Zakończ menu
    /// </summary>
    private void zakończToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// 
    /// Nowy wzór menu
    /// </summary>
    private void nowyWzorToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      CreateNewPattern();
    }

    /// <summary>
    /// 
    /// Load form event
    /// </summary>
    private void MainForm_Load(object sender, System.EventArgs e)
    {
      // Places the tool window 40 pixels in from the main form's right edge, 80 pixels from the
      // top.
      fToolForm.Left = this.Left + this.Width - fToolForm.Width - 40;
      fToolForm.Top = 80;

      // The user ID is compared after trimming and upper-casing, so " demo " also skips
      // activation. Otherwise the dialog appears only if the key is not yet validated, and startup
      // continues whatever ValidateKey returns.
      if (CyneRa.ConfigManager.Instance.ApplicationUserID.Trim().ToUpper() != "DEMO")
      {   //Jeżeli program nie jest zarejestrowany, to weryfikuj klucz aktywacyjny
        if (KeyValidator.IsKeyValidated == false)
          ValidateKey();
      }

      // Runs after the activation check, so any activation dialog comes before the opened file.
      if (fFile != "")
      {
        OpenFile(fFile);
        fFile = "";
      }

      // The splash is started after the initial file has been opened.
      if (showsplash == true)
      {
        SplashForm lSplashForm = new SplashForm();
        lSplashForm.StartSplash();
      }
      showsplash = false;
    }

    /// <summary>
    /// 
    /// Ustawienia menu
    /// </summary>
    private void ustawieniaToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      // Only a non-blank language and a positive stitches count are written back; other values
      // leave the current settings unchanged.
      PreferencesForm lPreferencesForm = new PreferencesForm();
      if (lPreferencesForm.ShowDialog() == DialogResult.OK)
      {
        if (lPreferencesForm.ApplicationLanguage.Trim() != "")
        {
          cmgr.ApplicationLanguage = lPreferencesForm.ApplicationLanguage;
        }
        if (lPreferencesForm.StitchesPerThread > 0)
        {
          cmgr.StitchesPerThread = lPreferencesForm.StitchesPerThread;
        }
      }
      lPreferencesForm.Dispose();
    }

    /// <summary>
    /// 
    /// O programie menu
    /// </summary>
    private void oProgramieToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      // Shown modally and disposed right after it closes.
      AboutForm lAboutForm = new AboutForm();
      lAboutForm.ShowDialog();
      lAboutForm.Dispose();
    }

    /// <summary>
    /// 
    /// Seldalia w Internecie menu
    /// </summary>
    private void wInternecieToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      // A failure to start the browser is ignored, as for Help topics.
      try
      {
        System.Diagnostics.Process.Start("http://www.stitch-designer.example");
      }
      catch
      {
      }
    }

    /// <summary>
    /// 
    /// Nowy zestaw kolorów menu
    /// </summary>
    private void nowyZestawToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      CreateNewThreadPalette();
    }

    /// <summary>
    /// 
    /// Aktywacja programu menu
    /// </summary>
    private void aktywacjaToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      // Already-activated programs just get the information message; the result is ignored.
      ValidateKey();
    }

    /// <summary>
    /// 
    /// Tematy pomocy menu
    /// </summary>
    private void tematyPomocyToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      try
      {
				// Opens Help\Seldalia5HelpPl.chm under the install path. Any failure to build the
				// path or start the viewer is ignored.
				string filename = System.IO.Path.Combine(System.IO.Path.Combine(CyneRa.ConfigManager.Instance.ApplicationInstallPath, "Help"), "Seldalia5HelpPl.chm");
				// GetFullPath turns a relative install path into an absolute one, resolved against
				// the current working directory.
				filename = System.IO.Path.GetFullPath(filename);
        System.Diagnostics.Process.Start(filename);
			}
      catch
      {
      }
    }
		
		#endregion
    
	}
}
