using System;
using System.Windows.Forms;

using IxroVio;
using CyneRa;
using ABDesktopControls;
using IxroVio.Patterns;
using Seldalia.Controls;

namespace Seldalia
{
    /// <summary>
    /// Okno z narzędziami.
    /// </summary>
    internal partial class ToolForm : Form
    {
        #region Zmienne prywatne
        /// <summary>
        /// Wskazuje, czy w chwili obecnej wywoływane jest zdarzenie na skutek lawiny zdarzeń na historii obiektu.
        /// </summary>
        private Boolean OnHistoryChangeEnabled = true;

        /// <summary>
        /// Wskazuje, czy w chwili obecnej wywoływane jest zdarzenie na skutek lawiny zdarzeń zmiany zakładki.
        /// </summary>
        private Boolean OnTabChangeEnabled = true;

        /// <summary>
        /// Wskazuje, czy w chwili obecnej wywoływane jest zdarzenie na skutek lawiny zdarzeń warstw obiektu.
        /// </summary>
        private Boolean OnLayersChangeEnabled = true;

        /// <summary>
        /// Wskazuje, czy w chwili obecnej wywoływane jest zdarzenie na skutek lawiny zdarzeń palety obiektu.
        /// </summary>
        private Boolean OnPaletteChangeEnabled = true;

        /// <summary>
        /// Obecnie wyświetlany element.
        /// </summary>
        private CurrentItem fCurrentItem;

        /// <summary>
        /// Menedżer konfiguracji.
        /// </summary>
        private ConfigManager cmgr;

        /// <summary>
        /// Menedżer lokalizacji.
        /// </summary>
        private LocalizationManager lmgr;
        #endregion

        #region Konstruktor
        /// <summary>
        /// Konstruktor klasy.
        /// </summary>
        public ToolForm()
        {
            InitializeComponent();

            // The designer adds all six pages. Only the placeholder page is kept until an item is
            // assigned.
            this.tabNarzedzia.TabPages.Clear();
            this.tabNarzedzia.TabPages.Add(this.tpBrak);

            cmgr = ConfigManager.Instance;
            // ConfigManager is a singleton, so this subscription holds the form until
            // ToolForm_FormClosing removes it.
            cmgr.ApplicationLanguageChange += new ConfigEventHandler(OnLanguageChange);

            lmgr = LocalizationManager.Instance;

            // No item is set yet, so RefreshHistory here only clears the history list.
            LoadLanguage();
        }
        #endregion

        #region Zmiana języka
        /// <summary>
        /// Ładowanie języka.
        /// </summary>
        private void LoadLanguage()
        {
            this.Text = lmgr.GetValue("MainLabels", "ToolsAndPropertiesLabel", "Narzędzia i właściwości");
            this.tpPaleta.Text = lmgr.GetValue("MainLabels", "PaletteLabel", "Paleta");
            this.tpHistoria.Text = lmgr.GetValue("MainLabels", "HistoryLabel", "Historia");
            this.tpPodglad.Text = lmgr.GetValue("MainLabels", "PreviewLabel", "Podgląd");
            this.tpWarstwy.Text = lmgr.GetValue("MainLabels", "LayersLabel", "Warstwy");
            this.tpInformacje.Text = lmgr.GetValue("MainLabels", "InfoLabel", "Informacje");
            this.tpBrak.Text = lmgr.GetValue("Common", "Empty", "Brak");

            this.lblNiedostepne.Text = lmgr.GetValue("MainLabels", "NoToolsAvailableLabel", "W tej chwili nie są dostępne żadne narzędzia lub właściwości");

            // The history list is rebuilt so that the entry names read through HistoryName are
            // fetched again after a language change.
            RefreshHistory();
        }

        /// <summary>
        /// Metoda wywoływana w przypadku zmiany języka aplikacji.
        /// </summary>
        private void OnLanguageChange()
        {
            LoadLanguage();
        }
        #endregion

        #region Właściwości publiczne
        /// <summary>
        /// Obecnie wyświetlany element.
        /// </summary>
        public CurrentItem CurrentItem
        {
            get
            {
                return this.fCurrentItem;
            }
            set
            {
                // Tab changes raised while the pages are cleared and re-added must not overwrite
                // CurrentPatternItem.LastToolTab, so the tab-change handler is switched off until
                // the rebuild ends.
                OnTabChangeEnabled = false;

                // The control is hidden while its pages are swapped and shown again once the new
                // set is complete.
                tabNarzedzia.Visible = false;
                tabNarzedzia.TabPages.Clear();

                // The previous item is unhooked first: its handlers read the current item, and
                // they would pile up each time the item is assigned again.
                if (fCurrentItem != null)
                {
                    fCurrentItem.HistoryChange -= new HistoryChangeEventHandler(OnHistoryChange);

                    if (fCurrentItem is CurrentPatternItem)
                    {
                        ((CurrentPatternItem)fCurrentItem).PaletteChange -= new CurrentPatternItemChangeEventHandler(OnPaletteChange);
                        ((CurrentPatternItem)fCurrentItem).LayersChange -= new CurrentPatternItemChangeEventHandler(OnLayersChange);
                        ((CurrentPatternItem)fCurrentItem).PreviewChange -= new CurrentPatternItemChangeEventHandler(OnPreviewChange);
                        ((CurrentPatternItem)fCurrentItem).InfoChange -= new CurrentPatternItemChangeEventHandler(OnInfoChange);
                    }
                }

                // The field is set before RefreshHistory so that the list reflects the new item. A
                // null item leaves the list empty.
                fCurrentItem = value;

                RefreshHistory();

                if (fCurrentItem != null)
                {
                    fCurrentItem.HistoryChange += new HistoryChangeEventHandler(OnHistoryChange);

                    // Only pattern items are subscribed to palette, layer, preview and info
                    // changes. The Refresh* methods that cast to CurrentPatternItem are reached
                    // only through this branch and those events.
                    if (fCurrentItem is CurrentPatternItem)
                    {
                        ((CurrentPatternItem)fCurrentItem).PaletteChange += new CurrentPatternItemChangeEventHandler(OnPaletteChange);
                        ((CurrentPatternItem)fCurrentItem).LayersChange += new CurrentPatternItemChangeEventHandler(OnLayersChange);
                        ((CurrentPatternItem)fCurrentItem).PreviewChange += new CurrentPatternItemChangeEventHandler(OnPreviewChange);
                        ((CurrentPatternItem)fCurrentItem).InfoChange += new CurrentPatternItemChangeEventHandler(OnInfoChange);

                        tabNarzedzia.TabPages.Add(tpPaleta);
                        tabNarzedzia.TabPages.Add(tpWarstwy);
                        tabNarzedzia.TabPages.Add(tpHistoria);
                        tabNarzedzia.TabPages.Add(tpPodglad);
                        tabNarzedzia.TabPages.Add(tpInformacje);

                        // LastToolTab is an index into the five pages in the order added above: 0
                        // palette, 1 layers, 2 history, 3 preview, 4 info. It must lie within 0–4.
                        // Reordering the Add calls changes which tab a stored index restores.
                        tabNarzedzia.SelectedTab = tabNarzedzia.TabPages[CurrentPatternItem.LastToolTab];

                        RefreshPalette();
                        RefreshLayers();
                        RefreshPreview();
                        RefreshInfo();
                    }
                    else if (fCurrentItem is CurrentImageItem)
                    {
                        tabNarzedzia.TabPages.Add(tpHistoria);

                        // The views are cleared so they do not go on showing the pattern of the
                        // previously displayed item.
                        threadPaletteView.Pattern = null;
                        patternLayersView.Pattern = null;
                        patternPreview.Pattern = null;
                    }
                    else if (fCurrentItem is CurrentPaletteItem)
                    {
                        tabNarzedzia.TabPages.Add(tpHistoria);

                        threadPaletteView.Pattern = null;
                        patternLayersView.Pattern = null;
                        patternPreview.Pattern = null;
                    }
                    else
                    {
                        threadPaletteView.Pattern = null;
                        patternLayersView.Pattern = null;
                        patternPreview.Pattern = null;
                    }
                }
                else
                {
                    threadPaletteView.Pattern = null;
                    patternLayersView.Pattern = null;
                    patternPreview.Pattern = null;
                }

                // A null item, or a type matched by no branch, adds no pages. The placeholder page
                // then keeps the control from being empty.
                if (tabNarzedzia.TabCount == 0)
                {
                    tabNarzedzia.TabPages.Add(tpBrak);
                }

                tabNarzedzia.Visible = true;

                OnTabChangeEnabled = true;
            }
        }
        #endregion

        #region Odświeżenie widoków
        /// <summary>
        /// Odświeżenie widoku palety.
        /// </summary>
        private void RefreshPalette()
        {
            // The cast requires the current item to be a CurrentPatternItem.
            this.threadPaletteView.Pattern = ((CurrentPatternItem)fCurrentItem).Pattern;
            this.threadPaletteView.RenderMode = ((CurrentPatternItem)fCurrentItem).RenderMode;
        }

        /// <summary>
        /// Odświeżenie widoku warstw.
        /// </summary>
        private void RefreshLayers()
        {
            this.patternLayersView.Pattern = ((CurrentPatternItem)fCurrentItem).Pattern;
        }

        /// <summary>
        /// Odświeżenie widoku historii.
        /// </summary>
        private void RefreshHistory()
        {
            // The list is always cleared first, so a null item leaves it empty.
            this.historyView.Clear();

            if (fCurrentItem != null)
            {
                // Items are added between StartUpdate and StopUpdate. HistoryIndex is set before
                // the entries are added.
                this.historyView.StartUpdate();

                this.historyView.HistoryIndex = fCurrentItem.HistoryIndex;

                for (Int32 i = 0; i < fCurrentItem.HistoryCount; i++)
                {
                    this.historyView.Add(fCurrentItem.HistoryName(i));
                }

                this.historyView.StopUpdate();
            }
        }

        /// <summary>
        /// Odświeżenie widoku podglądu.
        /// </summary>
        private void RefreshPreview()
        {
            this.patternPreview.Pattern = ((CurrentPatternItem)fCurrentItem).Pattern;
        }

        /// <summary>
        /// Odświeżenie widoku opisu.
        /// </summary>
        private void RefreshInfo()
        {
            this.patternInfoView.Pattern = ((CurrentPatternItem)fCurrentItem).Pattern;
        }
        #endregion

        #region Obsługa zdarzeń CurrentItem
        /// <summary>
        /// Obsługa zdarzenia "Zmiana historii obiektu".
        /// </summary>
        private void OnHistoryChange()
        {
            if (OnHistoryChangeEnabled)
            {
                RefreshHistory();
            }
        }

        /// <summary>
        /// Obsługa zdarzenia "Zmiana palety wzoru".
        /// </summary>
        private void OnPaletteChange()
        {
            if (OnPaletteChangeEnabled)
            {
                RefreshPalette();
            }
        }

        /// <summary>
        /// Obsługa zdarzenia "Zmiana warstw wzoru".
        /// </summary>
        private void OnLayersChange()
        {
            if (OnLayersChangeEnabled)
            {
                RefreshLayers();
            }
        }

        /// <summary>
        /// Obsługa zdarzenia "Zmiana podglądu wzoru".
        /// </summary>
        private void OnPreviewChange()
        {
            RefreshPreview();
        }

        /// <summary>
        /// Obsługa zdarzenia "Zmiana opisu wzoru".
        /// </summary>
        private void OnInfoChange()
        {
            RefreshInfo();
        }
        #endregion

        #region Zdarzenia formularza
        /// <summary>
        /// Zamykanie formularza.
        /// </summary>
        /// <param name="sender">Obiekt wywołujący zdarzenie.</param>
        /// <param name="e">Argumenty zdarzenia.</param>
        private void ToolForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close only hides the form and cancels the close, so the window and its
            // current item survive and Show* can bring it back. Any other close reason lets the
            // form close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Hide();
                e.Cancel = true;
            }
            else
            {
                // The subscription to the ConfigManager singleton is dropped only when the form
                // really closes. A freshly created delegate removes the earlier one because
                // delegates compare by target and method.
                cmgr.ApplicationLanguageChange -= new ConfigEventHandler(OnLanguageChange);
            }
        }
        #endregion

        #region Metody publiczne
        /// <summary>
        /// Wyświetla informacje o palecie.
        /// </summary>
        public void ShowPalette()
        {
            // base.Show runs only when the form is hidden. The palette, layers, preview and info
            // pages are in the tab set only while a pattern item is shown.
            if (!Visible)
            {
                base.Show();
            }

            tabNarzedzia.SelectedTab = tpPaleta;
        }

        /// <summary>
        /// Wyświetla informacje o warstwach.
        /// </summary>
        public void ShowLayers()
        {
            if (!Visible)
            {
                base.Show();
            }
           
            tabNarzedzia.SelectedTab = tpWarstwy;
        }

        /// <summary>
        /// Wyświetla informacje o historii.
        /// </summary>
        public void ShowHistory()
        {
            if (!Visible)
            {
                base.Show();
            }

            tabNarzedzia.SelectedTab = tpHistoria;
        }

        /// <summary>
        /// Wyświetla informacje o podglądzie.
        /// </summary>
        public void ShowPreview()
        {
            if (!Visible)
            {
                base.Show();
            }

            tabNarzedzia.SelectedTab = tpPodglad;
        }

        /// <summary>
        /// Wyświetla informacje o opisie.
        /// </summary>
        public void ShowInfo()
        {
            if (!Visible)
            {
                base.Show();
            }

            tabNarzedzia.SelectedTab = tpInformacje;
        }
        #endregion

        #region Zdarzenia historyView
        /// <summary>
        /// Zdarzenie "Odwiedź stan historii".
        /// </summary>
        /// <param name="sender">Obiekt wywołujący zdarzenie.</param>
        /// <param name="HistoryIndex">Indeks zapisu w historii, do którego należy przejść.</param>
        private void historyView_HistoryGoTo(object sender, Int32 HistoryIndex)
        {
            // A history jump can raise HistoryChange while historyView is still inside its own
            // HistoryGoTo handler. Those changes are ignored here so the list that started the
            // jump is not cleared and rebuilt underneath it.
            OnHistoryChangeEnabled = false;
            fCurrentItem.HistoryGoTo(HistoryIndex);
            OnHistoryChangeEnabled = true;
        }
        #endregion

        #region Zdarzenia przełączenia zakładki
        /// <summary>
        /// Zdarzenie "Zmiana zakładki".
        /// </summary>
        /// <param name="sender">Obiekt wywołujący zdarzenie.</param>
        /// <param name="e">Argumenty zdarzenia.</param>
        private void tabNarzedzia_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when the control has no pages. Only pattern items record the
            // tab, because other items show a different page set.
            if ((tabNarzedzia.SelectedIndex >= 0) && (fCurrentItem is CurrentPatternItem) && OnTabChangeEnabled)
            {
                // LastToolTab is read and written through the type, so the remembered tab is
                // shared by every pattern item, not kept per pattern. The stored value is the
                // position among the five pattern tabs, matching the Add order in the CurrentItem
                // setter.
                CurrentPatternItem.LastToolTab = tabNarzedzia.SelectedIndex;
            }
        }
        #endregion

        #region Zdarzenia patternLayersView
        /// <summary>
        /// Zdarzenie "Zmiana kolejności warstw".
        /// </summary>
        /// <param name="Sender">Obiekt wywołujący zdarzenie.</param>
        private void patternLayersView_LayerMove(object Sender)
        {
            // The item's refresh calls below raise LayersChange, which reloads the layers view, so
            // each row gets its own layer's thumbnail again after the move.
            // The history entry is saved before the item refreshes its views. HistorySave runs for
            // any item type, but only a pattern item gets the refresh calls. A move does not call
            // RefreshDisplay, unlike the other layer operations.
            fCurrentItem.HistorySave("DesktopControls", "ChangeLayersOrder", "Zmień kolejność warstw");
            if (fCurrentItem is CurrentPatternItem)
            {
                ((CurrentPatternItem)fCurrentItem).RefreshPalette();
                ((CurrentPatternItem)fCurrentItem).RefreshLayers();
                ((CurrentPatternItem)fCurrentItem).RefreshPreview();
            }
        }

        /// <summary>
        /// Zdarzenie "Aktywacja warstwy".
        /// </summary>
        /// <param name="Sender">Obiekt wywołujący zdarzenie.</param>
        private void patternLayersView_LayerActivate(object Sender)
        {
            // Activation also calls RefreshDisplay, unlike a layer move. LayersChange raised
            // during these calls is ignored while this flag is off.
            OnLayersChangeEnabled = false;

            fCurrentItem.HistorySave("DesktopControls", "ActivateLayer", "Aktywuj warstwę");
            if (fCurrentItem is CurrentPatternItem)
            {
                ((CurrentPatternItem)fCurrentItem).RefreshPalette();
                ((CurrentPatternItem)fCurrentItem).RefreshLayers();
                ((CurrentPatternItem)fCurrentItem).RefreshPreview();
                ((CurrentPatternItem)fCurrentItem).RefreshDisplay();
            }

            OnLayersChangeEnabled = true;
        }

        /// <summary>
        /// Zdarzenie "Dezaktywacja warstwy".
        /// </summary>
        /// <param name="Sender">Obiekt wywołujący zdarzenie.</param>
        private void patternLayersView_LayerDeactivate(object Sender)
        {
            OnLayersChangeEnabled = false;

            fCurrentItem.HistorySave("DesktopControls", "DeactivateLayer", "Dezaktywuj warstwę");
            if (fCurrentItem is CurrentPatternItem)
            {
                ((CurrentPatternItem)fCurrentItem).RefreshPalette();
                ((CurrentPatternItem)fCurrentItem).RefreshLayers();
                ((CurrentPatternItem)fCurrentItem).RefreshPreview();
                ((CurrentPatternItem)fCurrentItem).RefreshDisplay();
            }

            OnLayersChangeEnabled = true;
        }

        /// <summary>
        /// Zdarzenie "Usunięcie warstwy".
        /// </summary>
        /// <param name="Sender">Obiekt wywołujący zdarzenie.</param>
        private void patternLayersView_LayerRemove(object Sender)
        {
            OnLayersChangeEnabled = false;

            fCurrentItem.HistorySave("DesktopControls", "DeleteLayer", "Usuń warstwę");
            if (fCurrentItem is CurrentPatternItem)
            {
                ((CurrentPatternItem)fCurrentItem).RefreshPalette();
                ((CurrentPatternItem)fCurrentItem).RefreshLayers();
                ((CurrentPatternItem)fCurrentItem).RefreshPreview();
                ((CurrentPatternItem)fCurrentItem).RefreshDisplay();
            }

            OnLayersChangeEnabled = true;
        }

        /// <summary>
        /// Zdarzenie "Połączenie warstw".
        /// </summary>
        /// <param name="Sender">Obiekt wywołujący zdarzenie.</param>
        private void patternLayersView_LayersMerge(object Sender)
        {
            OnLayersChangeEnabled = false;

            fCurrentItem.HistorySave("DesktopControls", "MergeLayers", "Połącz warstwy");
            if (fCurrentItem is CurrentPatternItem)
            {
                ((CurrentPatternItem)fCurrentItem).RefreshPalette();
                ((CurrentPatternItem)fCurrentItem).RefreshLayers();
                ((CurrentPatternItem)fCurrentItem).RefreshPreview();
                ((CurrentPatternItem)fCurrentItem).RefreshDisplay();
            }

            OnLayersChangeEnabled = true;
        }

        /// <summary>
        /// Zdarzenie "Rasteryzacja warstwy".
        /// </summary>
        /// <param name="Sender">Obiekt wywołujący zdarzenie.</param>
        private void patternLayersView_LayerRasterize(object Sender)
        {
            OnLayersChangeEnabled = false;

            fCurrentItem.HistorySave("DesktopControls", "RasterizeLayer", "Rasteryzuj warstwę");
            if (fCurrentItem is CurrentPatternItem)
            {
                ((CurrentPatternItem)fCurrentItem).RefreshPalette();
                ((CurrentPatternItem)fCurrentItem).RefreshLayers();
                ((CurrentPatternItem)fCurrentItem).RefreshPreview();
                ((CurrentPatternItem)fCurrentItem).RefreshDisplay();
            }

            OnLayersChangeEnabled = true;
        }
        #endregion

        #region Zdarzenia threadPaletteView
        /// <summary>
        /// Zdarzenie "Zmiana palety wzoru - Dodanie kolorów".
        /// </summary>
        /// <param name="Sender">Obiekt wywołujący zdarzenie.</param>
        private void threadPaletteView_ColorsAdd(object Sender)
        {
            fCurrentItem.HistorySave("Common", "AddColors", "Dodaj kolory");
            if (fCurrentItem is CurrentPatternItem)
            {
                // Only the palette echo is suppressed. Adding colours can change the item's
                // RenderMode, and OnPaletteChange would normally push it to the view. With that
                // handler off, the mode is compared before and after and copied only when it
                // differs.
                OnPaletteChangeEnabled = false;

                ABPatternRenderMode OldRenderMode = ((CurrentPatternItem)fCurrentItem).RenderMode;

                ((CurrentPatternItem)fCurrentItem).RefreshPalette();

                ABPatternRenderMode NewRenderMode = ((CurrentPatternItem)fCurrentItem).RenderMode;

                if (NewRenderMode != OldRenderMode)
                {
                    threadPaletteView.RenderMode = ((CurrentPatternItem)fCurrentItem).RenderMode;
                }

                OnPaletteChangeEnabled = true;
            }
        }

        /// <summary>
        /// Zdarzenie "Zmiana palety wzoru - Usunięcie kolorów".
        /// </summary>
        /// <param name="Sender">Obiekt wywołujący zdarzenie.</param>
        private void threadPaletteView_ColorsRemove(object Sender)
        {
            fCurrentItem.HistorySave("Common", "DeleteColors", "Usuń kolory");
            if (fCurrentItem is CurrentPatternItem)
            {
                // This flag only stops the palette echo. The RefreshLayers call below can still
                // update the layers view through OnLayersChange, because OnLayersChangeEnabled
                // stays true.
                OnPaletteChangeEnabled = false;

                ((CurrentPatternItem)fCurrentItem).RefreshPalette();
                ((CurrentPatternItem)fCurrentItem).RefreshLayers();
                ((CurrentPatternItem)fCurrentItem).RefreshPreview();
                ((CurrentPatternItem)fCurrentItem).RefreshDisplay();

                OnPaletteChangeEnabled = true;
            }
        }

        /// <summary>
        /// Zdarzenie "Zmiana palety wzoru - Zmiana kolorów".
        /// </summary>
        /// <param name="Sender">Obiekt wywołujący zdarzenie.</param>
        private void threadPaletteView_ColorsChange(object Sender)
        {
            fCurrentItem.HistorySave("Common", "ModifyColors", "Zmień kolory");
            if (fCurrentItem is CurrentPatternItem)
            {
                OnPaletteChangeEnabled = false;

                ((CurrentPatternItem)fCurrentItem).RefreshPalette();
                ((CurrentPatternItem)fCurrentItem).RefreshLayers();
                ((CurrentPatternItem)fCurrentItem).RefreshPreview();
                ((CurrentPatternItem)fCurrentItem).RefreshDisplay();

                OnPaletteChangeEnabled = true;
            }

        }
        #endregion

        /// <summary>
        /// The cast requires a pattern item. The layers page holding this view is added only for
        /// pattern items.
        /// </summary>
        private void patternLayersView_LayerShowProperties(object Sender, PatternLayer Layer)
        {
            LayerPropertiesDisplay.ShowLayerProperties(Layer, (CurrentPatternItem)fCurrentItem);
        }

    }
}
