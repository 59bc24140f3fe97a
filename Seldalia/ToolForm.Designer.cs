namespace Seldalia
{
    partial class ToolForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolForm));
            this.tabNarzedzia = new System.Windows.Forms.TabControl();
            this.tpPaleta = new System.Windows.Forms.TabPage();
            this.threadPaletteView = new ABDesktopControls.PatternPaletteView();
            this.tpHistoria = new System.Windows.Forms.TabPage();
            this.historyView = new ABDesktopControls.HistoryView();
            this.tpWarstwy = new System.Windows.Forms.TabPage();
            this.patternLayersView = new ABDesktopControls.PatternLayersView();
            this.tpPodglad = new System.Windows.Forms.TabPage();
            this.patternPreview = new ABDesktopControls.PatternPreview();
            this.tpInformacje = new System.Windows.Forms.TabPage();
            this.patternInfoView = new Seldalia.Controls.PatternInfoView();
            this.tpBrak = new System.Windows.Forms.TabPage();
            this.lblNiedostepne = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabNarzedzia.SuspendLayout();
            this.tpPaleta.SuspendLayout();
            this.tpHistoria.SuspendLayout();
            this.tpWarstwy.SuspendLayout();
            this.tpPodglad.SuspendLayout();
            this.tpInformacje.SuspendLayout();
            this.tpBrak.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabNarzedzia
            // 
            this.tabNarzedzia.Controls.Add(this.tpPaleta);
            this.tabNarzedzia.Controls.Add(this.tpHistoria);
            this.tabNarzedzia.Controls.Add(this.tpWarstwy);
            this.tabNarzedzia.Controls.Add(this.tpPodglad);
            this.tabNarzedzia.Controls.Add(this.tpInformacje);
            this.tabNarzedzia.Controls.Add(this.tpBrak);
            this.tabNarzedzia.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabNarzedzia.ImageList = this.imageList1;
            this.tabNarzedzia.Location = new System.Drawing.Point(0, 0);
            this.tabNarzedzia.Name = "tabNarzedzia";
            this.tabNarzedzia.SelectedIndex = 0;
            this.tabNarzedzia.Size = new System.Drawing.Size(356, 374);
            this.tabNarzedzia.TabIndex = 1;
            this.tabNarzedzia.SelectedIndexChanged += new System.EventHandler(this.tabNarzedzia_SelectedIndexChanged);
            // 
            // tpPaleta
            // 
            this.tpPaleta.Controls.Add(this.threadPaletteView);
            this.tpPaleta.ImageIndex = 0;
            this.tpPaleta.Location = new System.Drawing.Point(4, 23);
            this.tpPaleta.Name = "tpPaleta";
            this.tpPaleta.Padding = new System.Windows.Forms.Padding(3);
            this.tpPaleta.Size = new System.Drawing.Size(348, 347);
            this.tpPaleta.TabIndex = 0;
            this.tpPaleta.Text = "Paleta";
            this.tpPaleta.UseVisualStyleBackColor = true;
            // 
            // threadPaletteView
            // 
            this.threadPaletteView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.threadPaletteView.Location = new System.Drawing.Point(8, 8);
            this.threadPaletteView.Name = "threadPaletteView";
            this.threadPaletteView.Pattern = null;
            this.threadPaletteView.RenderMode = IxroVio.ABPatternRenderMode.ColorsAndSymbols;
            this.threadPaletteView.ShowCounts = true;
            this.threadPaletteView.Size = new System.Drawing.Size(332, 331);
            this.threadPaletteView.TabIndex = 2;
            this.threadPaletteView.ColorsAdd += new ABDesktopControls.PaletteEventHandler(this.threadPaletteView_ColorsAdd);
            this.threadPaletteView.ColorsChange += new ABDesktopControls.PaletteEventHandler(this.threadPaletteView_ColorsChange);
            this.threadPaletteView.ColorsRemove += new ABDesktopControls.PaletteEventHandler(this.threadPaletteView_ColorsRemove);
            // 
            // tpHistoria
            // 
            this.tpHistoria.Controls.Add(this.historyView);
            this.tpHistoria.ImageIndex = 2;
            this.tpHistoria.Location = new System.Drawing.Point(4, 23);
            this.tpHistoria.Name = "tpHistoria";
            this.tpHistoria.Size = new System.Drawing.Size(348, 347);
            this.tpHistoria.TabIndex = 3;
            this.tpHistoria.Text = "Historia";
            this.tpHistoria.UseVisualStyleBackColor = true;
            // 
            // historyView
            // 
            this.historyView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.historyView.HistoryIndex = 0;
            this.historyView.Location = new System.Drawing.Point(8, 8);
            this.historyView.Name = "historyView";
            this.historyView.Size = new System.Drawing.Size(332, 331);
            this.historyView.TabIndex = 0;
            this.historyView.HistoryGoTo += new ABDesktopControls.HistoryGoToEventHandler(this.historyView_HistoryGoTo);
            // 
            // tpWarstwy
            // 
            this.tpWarstwy.Controls.Add(this.patternLayersView);
            this.tpWarstwy.ImageIndex = 1;
            this.tpWarstwy.Location = new System.Drawing.Point(4, 23);
            this.tpWarstwy.Name = "tpWarstwy";
            this.tpWarstwy.Size = new System.Drawing.Size(348, 347);
            this.tpWarstwy.TabIndex = 2;
            this.tpWarstwy.Text = "Warstwy";
            this.tpWarstwy.UseVisualStyleBackColor = true;
            // 
            // patternLayersView
            // 
            this.patternLayersView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.patternLayersView.AutoScroll = true;
            this.patternLayersView.Location = new System.Drawing.Point(8, 8);
            this.patternLayersView.Name = "patternLayersView";
            this.patternLayersView.Pattern = null;
            this.patternLayersView.Size = new System.Drawing.Size(332, 331);
            this.patternLayersView.TabIndex = 1;
            this.patternLayersView.LayerMove += new ABDesktopControls.LayerEventHandler(this.patternLayersView_LayerMove);
            this.patternLayersView.LayerActivate += new ABDesktopControls.LayerEventHandler(this.patternLayersView_LayerActivate);
            this.patternLayersView.LayerDeactivate += new ABDesktopControls.LayerEventHandler(this.patternLayersView_LayerDeactivate);
            this.patternLayersView.LayerRemove += new ABDesktopControls.LayerEventHandler(this.patternLayersView_LayerRemove);
            this.patternLayersView.LayersMerge += new ABDesktopControls.LayerEventHandler(this.patternLayersView_LayersMerge);
            this.patternLayersView.LayerRasterize += new ABDesktopControls.LayerEventHandler(this.patternLayersView_LayerRasterize);
            this.patternLayersView.LayerShowProperties += new ABDesktopControls.LayerPropertiesEventHandler(this.patternLayersView_LayerShowProperties);
            // 
            // tpPodglad
            // 
            this.tpPodglad.Controls.Add(this.patternPreview);
            this.tpPodglad.ImageIndex = 3;
            this.tpPodglad.Location = new System.Drawing.Point(4, 23);
            this.tpPodglad.Name = "tpPodglad";
            this.tpPodglad.Size = new System.Drawing.Size(348, 347);
            this.tpPodglad.TabIndex = 4;
            this.tpPodglad.Text = "Podgląd";
            this.tpPodglad.UseVisualStyleBackColor = true;
            // 
            // patternPreview
            // 
            this.patternPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.patternPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.patternPreview.Location = new System.Drawing.Point(8, 8);
            this.patternPreview.Name = "patternPreview";
            this.patternPreview.Pattern = null;
            this.patternPreview.Size = new System.Drawing.Size(332, 331);
            this.patternPreview.TabIndex = 0;
            // 
            // tpInformacje
            // 
            this.tpInformacje.Controls.Add(this.patternInfoView);
            this.tpInformacje.ImageIndex = 4;
            this.tpInformacje.Location = new System.Drawing.Point(4, 23);
            this.tpInformacje.Name = "tpInformacje";
            this.tpInformacje.Size = new System.Drawing.Size(348, 347);
            this.tpInformacje.TabIndex = 6;
            this.tpInformacje.Text = "Informacje";
            this.tpInformacje.UseVisualStyleBackColor = true;
            // 
            // patternInfoView
            // 
            this.patternInfoView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.patternInfoView.Location = new System.Drawing.Point(0, 0);
            this.patternInfoView.Name = "patternInfoView";
            this.patternInfoView.Size = new System.Drawing.Size(348, 347);
            this.patternInfoView.TabIndex = 0;
            // 
            // tpBrak
            // 
            this.tpBrak.Controls.Add(this.lblNiedostepne);
            this.tpBrak.ImageIndex = 5;
            this.tpBrak.Location = new System.Drawing.Point(4, 23);
            this.tpBrak.Name = "tpBrak";
            this.tpBrak.Size = new System.Drawing.Size(348, 347);
            this.tpBrak.TabIndex = 5;
            this.tpBrak.Text = "Brak";
            this.tpBrak.UseVisualStyleBackColor = true;
            // 
            // lblNiedostepne
            // 
            this.lblNiedostepne.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNiedostepne.Location = new System.Drawing.Point(0, 0);
            this.lblNiedostepne.Name = "lblNiedostepne";
            this.lblNiedostepne.Size = new System.Drawing.Size(348, 347);
            this.lblNiedostepne.TabIndex = 0;
            this.lblNiedostepne.Text = "W tej chwili nie są dostępne żadne narzędzia lub właściwości";
            this.lblNiedostepne.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "menu_pallette.png");
            this.imageList1.Images.SetKeyName(1, "menu_layers.png");
            this.imageList1.Images.SetKeyName(2, "menu_historia.png");
            this.imageList1.Images.SetKeyName(3, "menu_preview.png");
            this.imageList1.Images.SetKeyName(4, "menu_info.png");
            this.imageList1.Images.SetKeyName(5, "menu_empty.png");
            // 
            // ToolForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.ClientSize = new System.Drawing.Size(356, 374);
            this.Controls.Add(this.tabNarzedzia);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(200, 400);
            this.Name = "ToolForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Narzędzia i właściwości";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ToolForm_FormClosing);
            this.tabNarzedzia.ResumeLayout(false);
            this.tpPaleta.ResumeLayout(false);
            this.tpHistoria.ResumeLayout(false);
            this.tpWarstwy.ResumeLayout(false);
            this.tpPodglad.ResumeLayout(false);
            this.tpInformacje.ResumeLayout(false);
            this.tpBrak.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabNarzedzia;
        private System.Windows.Forms.TabPage tpPaleta;
        private ABDesktopControls.PatternPaletteView threadPaletteView;
        private System.Windows.Forms.TabPage tpWarstwy;
        private System.Windows.Forms.TabPage tpHistoria;
        private System.Windows.Forms.TabPage tpPodglad;
        private System.Windows.Forms.TabPage tpBrak;
        private System.Windows.Forms.Label lblNiedostepne;
        private ABDesktopControls.HistoryView historyView;
        private ABDesktopControls.PatternLayersView patternLayersView;
        private ABDesktopControls.PatternPreview patternPreview;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TabPage tpInformacje;
        private Seldalia.Controls.PatternInfoView patternInfoView;
    }
}
