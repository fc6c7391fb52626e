/*
 * Edits one ruleset through a WPF panel. A table pairs each widget with a setting name. Values are
 * read from the ruleset into the widgets when the ruleset is assigned, and written back on every
 * change once loading has finished. A snapshot string of all values, taken after each read or
 * save, lets the panel spot unsaved edits when asked to close and roll them back by writing the
 * snapshot into the ruleset and rereading it. The unzip password is kept outside the ruleset in an
 * app service reached through COM; it is read once the application name, workflow name and setup
 * node are known, and written on save only when it differs from its restore point. Events fired on
 * the ruleset tell the host about saves, updates, lock toggles and update requests, and the
 * 'Updated' event is sent once until a save or rollback rearms it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Image_Convert.Rul.Properties;
using System.Runtime.InteropServices;
using System.Windows.Input;
using System.IO;

namespace Image_Convert.Rul
{
	/// <summary>
	/// Interaction logic for wpfRSUI.xaml
	/// </summary>
	public partial class wpfRSUI : UserControl
	{
        /// <summary>
        /// Joins the per-control values in the snapshot strings. Each piece is followed by this
        /// marker, so Split returns one piece per binding plus an empty tail after the last
        /// separator.
        /// </summary>
        private const string SettingsSeparator = ";<|>";
        // App Service keys
        private const string ASKeyUnzipPassword = "*/values/adv/UnzipPassword";

		/// <summary>
		/// Ruleset being edited. Reading, saving and restoring all return early while it is null.
		/// </summary>
		private Ruleset RS;
		/// <summary>
		/// Ordered bindings. The order fixes the position of each value in the snapshot strings, so
		/// Restore maps a split piece back to its binding purely by index.
		/// </summary>
		private WpfSettingsControl[] SettingsControls;
        /// <summary>
        /// False while ReadSettings pushes values into the controls, so the change events those
        /// pushes raise neither write back to the ruleset nor fire Updated.
        /// </summary>
        private bool RSUILoaded;
        /// <summary>
        /// Must be non-null before ReadAppServiceValues will contact the app service.
        /// </summary>
        private TDCOLib.IDCOSetupNode oDCOSetupNode;
        private TDCOLib.IDCOSetup oDCOSetup;
        private TDCOLib.IDCO oDCO;
        private TDCOLib.IDCO oCurrentDCO;
        /// <summary>
        /// Lock state as last set by the host through SetDCOLocked; the checkbox handler reads it
        /// but never changes it.
        /// </summary>
        private bool bDCOLocked;
        /// <summary>
        /// Set once the password has been read from the app service. It blocks repeat reads and
        /// gates writes in WriteAppServiceValues; ReadSettings clears it to force a fresh read.
        /// </summary>
        private bool bAppSvcRead = false;

        private int[] TaskStatuses = new int[] { 0, 1, 2, 4, 8 };

		/// <summary>
		/// Assigning a ruleset immediately reloads every control from it, so the bindings must
		/// already exist; both constructors bind before they assign.
		/// </summary>
		internal Ruleset Ruleset
		{
            get { return RS; }
			set 
			{ 
				RS = value; 
				ReadSettings();            
			}
		}

        /// <summary>
        /// Builds the binding table used by every read, write and snapshot. Entries are stored as
        /// positional pieces of PreviousSettings, so a snapshot can only be restored with the same
        /// table, in the same order, that produced it.
        /// </summary>
        private void BindSettingsToControls()
        {
            this.SettingsControls = new WpfSettingsControl[]{
                // ruleset properties
                new WpfSettingsControl(sRuleName,  "RuleName"),
                new WpfSettingsControl(sDCOOpen, "RuleOpen"),
		new WpfSettingsControl(sDCOClose, "RuleClose"),

                new WpfSettingsControl(chkBitmapEnabled, "bBitMap"),
                // images to be processed
                new WpfSettingsControl(chkAll, "chkAll"),
                new WpfSettingsControl(chkBMP, "chkBMP"),
                new WpfSettingsControl(chkGIF, "chkGIF"),
                new WpfSettingsControl(chkJPEG, "chkJPEG"),
                new WpfSettingsControl(chkPNG, "chkPNG"),
                new WpfSettingsControl(chkTIFF, "chkTIFF"),

                new WpfSettingsControl(rb96, "rb96"),
                new WpfSettingsControl(rb100, "rb100"),
                new WpfSettingsControl(rb150, "rb150"),
                new WpfSettingsControl(rb200, "rb200"),
                new WpfSettingsControl(rb300, "rb300"),

                new WpfSettingsControl(cmbMonotype, "cmbMonotype"),

                // conversion methods
                new WpfSettingsControl(chkExcelConvertEnabled, "bExcel"),
                new WpfSettingsControl(chkHTMLConvertEnabled, "bHTML"),
                new WpfSettingsControl(chkOutlookConvertEnabled, "bOutlook"),
                new WpfSettingsControl(chkPDFConvertEnabled, "bPDF"),
                new WpfSettingsControl(chkRTFConvertEnabled, "bRTF"),
                new WpfSettingsControl(chkTiffSplitEnabled, "bSplitTiff"),
                new WpfSettingsControl(chkTXTConvertEnabled, "bTXT"),
                new WpfSettingsControl(chkWordConvertEnabled, "bWord"),
                new WpfSettingsControl(chkZipConvertEnabled, "bZip"),

                // status settings
                new WpfSettingsControl(chkStatusScanOk, "bScanOk"),
                new WpfSettingsControl(rbStatusDeleted, "rbStatusDelete"),
                new WpfSettingsControl(rbDeleteChild, "rbDeleteChild"),
                new WpfSettingsControl(rbStaticSource, "rbStaticSource"),

                // new parameters for changes to output name generation
		new WpfSettingsControl(rdoAlphadecimal, "bHierarchical"),
		new WpfSettingsControl(rdoSequential, "bSequential"),

                new WpfSettingsControl(cmbMonotype, "cmbMonotype"),
                new WpfSettingsControl(sldThreshold, "thresholdvalue"),


                // TIF SPLIT

                new WpfSettingsControl(rbCCITT3_BW, "rbCCITT3_BW"),
                new WpfSettingsControl(rbCCITT4_BW, "rbCCITT4_BW"),
                new WpfSettingsControl(rbLZW_C, "rbLZW_C"),
                new WpfSettingsControl(rbRLE_BW, "rbRLE_BW"),
                new WpfSettingsControl(rbSource_BW, "rbSource_BW"),
                new WpfSettingsControl(rbSource_C, "rbSource_C"),
                new WpfSettingsControl(rbUncompressed_C, "rbUncompressed_C"),
                new WpfSettingsControl(rbUncompressed_BW, "rbUncompressed_BW"),

                //UnZIP
                new WpfSettingsControl(chkZipOverwrite, "zipOverwrite"),
                new WpfSettingsControl(chkUnzipPassword, "chkUnzipPassword"),

                //PDF

                new WpfSettingsControl(rbpdfBW, "rbpdfBW"),
                new WpfSettingsControl(rbpdf256, "rbpdf256"),
                new WpfSettingsControl(rbpdftrue, "rbpdftrue"),
                new WpfSettingsControl(rbpdfC_none, "rbpdfC_none"),
                new WpfSettingsControl(rbpdfC_RLE, "rbpdfC_RLE"),
                new WpfSettingsControl(rbpdfC_CCITT3, "rbpdfC_CCITT3"),
                new WpfSettingsControl(rbpdfC_CCITT4, "rbpdfC_CCITT4"),
                new WpfSettingsControl(rbpdfC_LZW, "rbpdfC_LZW"),
                new WpfSettingsControl(rbpdfC_JPEG, "rbpdfC_JPEG"),
                new WpfSettingsControl(rbpdfC_MacRLE, "rbpdfC_MacRLE"),
                new WpfSettingsControl(rbpdfCon_Fast, "rbpdfCon_Fast"),
                new WpfSettingsControl(rbpdfCon_Qual, "rbpdfCon_Qual"),
                new WpfSettingsControl(chkpdfGrayscale, "chkpdfGrayscale"),
                new WpfSettingsControl(sldpdfquality, "pdfquality"),
                new WpfSettingsControl(chkpdfhres, "chkpdfhres"),
                new WpfSettingsControl(chkpdfvres, "chkpdfvres"),
                new WpfSettingsControl(slipdfhres, "slipdfhres"),
                new WpfSettingsControl(slipdfvres, "slipdfvres"),
                new WpfSettingsControl(txtpdfhres, "txtpdfhres"),
                new WpfSettingsControl(txtpdfvres, "txtpdfvres"),

                // WORD

                new WpfSettingsControl(chkwrdres, "chkwrdres"),
                new WpfSettingsControl(sliwrdres, "sliwrdres"),
                new WpfSettingsControl(txtwrdres, "txtwrdres"),
                new WpfSettingsControl(rbwrd_none, "rbwrd_none"),
                new WpfSettingsControl(rbwrd_CCITT4, "rbwrd_CCITT4"),
                new WpfSettingsControl(rbwrd_LZW, "rbwrd_LZW"),

                 //Outlook

                new WpfSettingsControl(chkoutmsg, "chkoutmsg"),
                new WpfSettingsControl(chkoutres, "chkoutres"),
                new WpfSettingsControl(slioutres, "slioutres"),
                new WpfSettingsControl(txtoutres, "txtoutres"),
                new WpfSettingsControl(rbout_none, "rbout_none"),
                new WpfSettingsControl(rbout_LZW, "rbout_LZW"),
                new WpfSettingsControl(rbout_CCITT4, "rbout_CCITT4"),
 
                // HTML

                new WpfSettingsControl(chkhtmlres, "chkhtmlres"),
                new WpfSettingsControl(slihtmlres, "slihtmlres"),
                new WpfSettingsControl(txthtmlres, "txthtmlres"),
                new WpfSettingsControl(rbhtml_none, "rbhtml_none"),
                new WpfSettingsControl(rbhtml_LZW, "rbhtml_LZW"),
                new WpfSettingsControl(rbhtml_CCITT4, "rbhtml_CCITT4"),
 
                 // RTF

                new WpfSettingsControl(chkrtfres, "chkrtfres"),
                new WpfSettingsControl(slirtfres, "slirtfres"),
                new WpfSettingsControl(txtrtfres, "txtrtfres"),
                new WpfSettingsControl(rbrtf_none, "rbrtf_none"),
                new WpfSettingsControl(rbrtf_LZW, "rbrtf_LZW"),
                new WpfSettingsControl(rbrtf_CCITT4, "rbrtf_CCITT4"),
 

                //TXT

                new WpfSettingsControl(chktxtfont, "chktxtfont"),
                new WpfSettingsControl(edtxtfont, "edtxtfont"),
                new WpfSettingsControl(chktxtsize, "chktxtsize"),
                new WpfSettingsControl(slitxtsize, "slitxtsize"),
                new WpfSettingsControl(txttxtsize, "txttxtsize"),
                new WpfSettingsControl(chktxtres, "chktxtres"),
                new WpfSettingsControl(slitxtres, "slitxtres"),
                new WpfSettingsControl(txttxtres, "txttxtres"),
                new WpfSettingsControl(rbtxt_none, "rbtxt_none"),
                new WpfSettingsControl(rbtxt_LZW, "rbtxt_LZW"),
                new WpfSettingsControl(rbtxt_CCITT4, "rbtxt_CCITT4"),

                //Excel

                new WpfSettingsControl(chkxlscolumns, "chkxlscolumns"),
                new WpfSettingsControl(chkxlsrows, "chkxlsrows"),
                new WpfSettingsControl(rbxlslandscape, "rbxlslandscape"),
                new WpfSettingsControl(rbxlsportrait, "rbxlsportrait"),
                new WpfSettingsControl(rbxlsworkbook, "rbxlsworkbook"),
                new WpfSettingsControl(chkxlsblank, "chkxlsblank"),
                new WpfSettingsControl(chkxlsgridlines, "chkxlsgridlines"),
                new WpfSettingsControl(chkxlsscale, "chkxlsscale"),
                new WpfSettingsControl(slixlsscale, "slixlsscale"),
                new WpfSettingsControl(txtxlsscale, "txtxlsscale"),
                new WpfSettingsControl(chkxlsres, "chkxlsres"),
                new WpfSettingsControl(slixlsres, "slixlsres"),
                new WpfSettingsControl(txtxlsres, "txtxlsres"),
                new WpfSettingsControl(rbxls_none, "rbxls_none"),
                new WpfSettingsControl(rbxls_LZW, "rbxls_LZW"),
                new WpfSettingsControl(rbxls_CCITT4, "rbxls_CCITT4")

                
            };
        }

        /// <summary>
        /// Snapshot of all bound values, one piece per binding, taken after each read and save.
        /// Restore writes it back and OnCanCloseRS compares against it; it stays empty until the
        /// first ReadSettings.
        /// </summary>
        string PreviousSettings = "";
        string sApplicationName = "";
        string sWorkflowName = "";
        /// <summary>
        /// Grandparent folder of the setup DCO path, set by SetSetupDCO.
        /// </summary>
        string sLastFolder = "";
        string sRuleName = "";
        string sDCOOpen = "";
        string sDCOClose = "";
        #region app service vars
        /// <summary>
        /// Restore point for the password box. Saves write to the app service only when the box
        /// differs from it, and OnCanCloseRS counts a difference as an unsaved change.
        /// </summary>
        public string originalUnzipPassword { get; set; }
        #endregion



		/// <summary>
		/// Builds the controls and bindings without a ruleset. bChangeSentToFastDoc keeps its
		/// initial true, so no Updated event fires until a save or rollback clears it.
		/// </summary>
		public wpfRSUI()
		{
			this.InitializeComponent();
            BindSettingsToControls();
		}

		/// <summary>
		/// Holds bChangeSentToFastDoc true while the ruleset loads, so events raised during loading
		/// cannot fire Updated, then clears it so the first real edit does.
		/// </summary>
		public wpfRSUI(Ruleset ruleset)
		{
            bChangeSentToFastDoc = true;
			InitializeComponent();
            BindSettingsToControls();
			this.Ruleset = ruleset;
            bChangeSentToFastDoc = false;
		}

	    ~wpfRSUI()
	    {
		RS = null;
		SettingsControls = null;
		oDCOSetupNode = null;
		oDCOSetup = null;
		oDCO = null;
		oCurrentDCO = null;
	    }

        protected override void OnRender(DrawingContext drawingContext)
        {
          base.OnRender(drawingContext);
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Pulls every bound value from the ruleset into its control, then rereads the password and
        /// resets both restore points. If the app service read returns early because a name or the
        /// setup node is missing, the restore point just copies whatever the password box holds.
        /// </summary>
        private void ReadSettings()
        {
            if (RS == null || this.SettingsControls == null) return;
            // Turned off so the handlers raised by con.Read neither write back nor notify the
            // host; turned on again only after the snapshot is taken.
            RSUILoaded = false;
            foreach (WpfSettingsControl con in SettingsControls)
                con.Read(RS);
            bAppSvcRead = false;
            ReadAppServiceValues();
            CreateAppServiceRestorePoint();
            PreviousSettings = SettingsToString();
            RSUILoaded = true;
        }

        /// <summary>
        /// Writes every control into the ruleset. Returns false without writing when no ruleset or
        /// bindings exist.
        /// </summary>
        private bool savedata()
        {
            if (RS == null || this.SettingsControls == null)
                return false;
            foreach (WpfSettingsControl con in SettingsControls)
                con.Write(RS);
            return true;
        }

        /// <summary>
        /// Commits the panel: writes the controls to the ruleset, pushes a changed password to the
        /// app service, resets both restore points and reports OK to the host through Result and
        /// the Save event. Does nothing if savedata finds no ruleset or bindings.
        /// </summary>
        private void Save()
        {
            if (savedata() == false) return;
            // The password reaches the app service only here, when it was read and has changed.
            WriteAppServiceValues();
            // Must follow the app service write. Refreshing the restore point first would make the
            // box equal to it, and the password would not be written.
            CreateAppServiceRestorePoint();
            PreviousSettings = SettingsToString();
            RS.Result = System.Windows.Forms.DialogResult.OK;
            RS.FireEvent("Save", System.Windows.Forms.DialogResult.OK);
        }

        /// <summary>
        /// Rolls back to the last snapshot by writing each stored piece into the ruleset and
        /// rereading the controls from it, then reports Cancel and rearms the Updated event.
        /// </summary>
        private void Restore()
        {
            if (RS == null || this.SettingsControls == null) return;
            // undo all changes in the controls
            string[] split = PreviousSettings.Split(new string[] { SettingsSeparator }, StringSplitOptions.None);
            int index;
            for (index = 0; index < split.Length && index < SettingsControls.Length; index++)
                SettingsControls[index].WriteStringValue(RS, split[index]);
            // Rereading refreshes the controls, the snapshot and the password restore point from
            // the rolled-back ruleset. The password box is reloaded from the app service only if
            // both names and the setup node are already known.
            ReadSettings();
            RS.Result = System.Windows.Forms.DialogResult.Cancel;
            bChangeSentToFastDoc = false;
        }

        /// <summary>
        /// Serialises each binding through ReadToString(RS) in binding order, each piece followed
        /// by the separator; Restore splits this format.
        /// </summary>
        private string SettingsToString()
        {
            string returnString = "";
            foreach (WpfSettingsControl con in SettingsControls)
                returnString += con.ReadToString(RS) + SettingsSeparator;
            return returnString;
        }

        /// <summary>
        /// Builds the same layout through WriteToString(RS); OnCanCloseRS compares it as one whole
        /// string against PreviousSettings.
        /// </summary>
        private string ControlsToString()
        {
            string returnString = "";
            foreach (WpfSettingsControl con in SettingsControls)
                returnString += con.WriteToString(RS) + SettingsSeparator;
            return returnString;
        }

        #region AppService processing
        /// <summary>
        /// Each setter retries the app service read. The read proceeds only on the call that
        /// completes the set of application name, workflow name and setup node, and only once per
        /// ReadSettings.
        /// </summary>
        internal void SetApplicationName(string strAppName)
        {
            sApplicationName = strAppName;
            ReadAppServiceValues();
        }

        internal void SetWorkflowName(String strWorkflowName)
        {
            sWorkflowName = strWorkflowName;
            ReadAppServiceValues();
        }

        /// <summary>
        /// Reads one key from the named application through a COM app list created by CLSID.
        /// Failing to create the list or open the application shows a message box and returns an
        /// empty string, and a missing key also yields an empty string.
        /// </summary>
        string ReadFromAppService(string sAppName, string appKey)
        {
            DCAppleLib.EStorageMode eMode = DCAppleLib.EStorageMode.storeDefault;
            string sNot = "";
            string value = sNot;
            DCAppleLib.IDCAppInfo oAppInfo = null;

            // Open app service instance for the application selected
            DCAppleLib.DirectAppList applist = null;

            try { applist = (DCAppleLib.DirectAppList)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("F32F8BBA-35E8-42D3-8317-699B3CB58940"))); }
            catch (Exception er)
            {
                MessageBox.Show(string.Format(Properties.Resources.msgErrASOpening, er.Message), Properties.Resources.titleASError, MessageBoxButton.OK);
                return "";
            }

            if (applist == null)
            {
 			    MessageBox.Show(string.Format(Properties.Resources.msgErrASOpening, ""), Properties.Resources.titleASError, MessageBoxButton.OK);
                return "";
            }
            try
            {
                if (applist.OpenApplication(sAppName, out oAppInfo) == false)
                {
  			        MessageBox.Show(string.Format(Properties.Resources.msgErrASCouldNotOpenApp, sAppName), Properties.Resources.titleASError, MessageBoxButton.OK);
                    return "";
                }
                // GetKeyValue returns false for a key it cannot read, and the out value is then
                // replaced with the empty default.
                if (oAppInfo.GetKeyValue(appKey, eMode, false, out value) == false)
                    value = sNot;
            }
            catch (Exception er2)
            {
                // The exception is reported, not rethrown; the method falls through and returns
                // value.
                MessageBox.Show(string.Format(Properties.Resources.msgErrASOpening, er2.Message), Properties.Resources.titleASError, MessageBoxButton.OK);
            }
            finally
            {
                // Runs on each exit from the try, including the early return when the application
                // cannot be opened, so both COM objects are released.
                if (oAppInfo != null)
                {
                    Marshal.ReleaseComObject(oAppInfo);
                    oAppInfo = null;
                }
                if (applist != null)
                {
                    Marshal.ReleaseComObject(applist);
                    applist = null;
                }
            }
            return value;
        }

        /// <summary>
        /// Writes one key and publishes it in strict order: open the application, lock it at its
        /// current version, set the key, save, publish. Each step must succeed before the next
        /// runs; the first failure shows the app service's last error and stops, leaving later
        /// steps undone. A null key or value returns before any COM work.
        /// </summary>
        void WriteToAppService(string sAppName, string appKey, string keyValue)
        {
            if (appKey == null || keyValue == null) return;
            string sNewVersion;
            DCAppleLib.IDCAppInfo oAppInfo = null;

            // Open app service instance for the application selected
            DCAppleLib.DirectAppList applist = null;

            try { applist = (DCAppleLib.DirectAppList)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("F32F8BBA-35E8-42D3-8317-699B3CB58940"))); }
            catch (Exception er)
            {
                MessageBox.Show(string.Format(Properties.Resources.msgErrASOpening, er.Message), Properties.Resources.titleASError, MessageBoxButton.OK);
                return;
            }
            if (applist == null)
            {
 			    MessageBox.Show(string.Format(Properties.Resources.msgErrASOpening, ""), Properties.Resources.titleASError, MessageBoxButton.OK);
                return;
            }

            try
            {
                if (applist.OpenApplication(sAppName, out oAppInfo) == false)
                {
  			        MessageBox.Show(string.Format(Properties.Resources.msgErrASCouldNotOpenApp, sAppName), Properties.Resources.titleASError, MessageBoxButton.OK);
                    return;
                }

                // Lock the application for edit.
                if (!oAppInfo.LockForEdit(oAppInfo.Version, out sNewVersion))
                {
  			        MessageBox.Show(string.Format(Properties.Resources.msgErrASOpening, oAppInfo.GetLastError()), Properties.Resources.titleASError, MessageBoxButton.OK);
                    return;
                }

                // Modify the application
                if (!oAppInfo.SetKeyValueKXP(appKey, keyValue))
                {
  			        MessageBox.Show(string.Format(Properties.Resources.msgErrASCouldNotWrite, appKey, oAppInfo.GetLastError()), Properties.Resources.titleASError, MessageBoxButton.OK);
                    return;
                }

                // Save the application
                if (!oAppInfo.Save())
                {
  			        MessageBox.Show(string.Format(Properties.Resources.msgErrASCouldNotWrite, appKey, oAppInfo.GetLastError()), Properties.Resources.titleASError, MessageBoxButton.OK);
                    return;
                }

                // Publish the application
                if (!oAppInfo.Publish())
                {
  			        MessageBox.Show(string.Format(Properties.Resources.msgErrASCouldNotPublish, appKey, oAppInfo.GetLastError()), Properties.Resources.titleASError, MessageBoxButton.OK);
                    return;
                }
            }
            catch (Exception er2)
            {
                MessageBox.Show(string.Format(Properties.Resources.msgErrASCouldNotWrite, appKey, er2.Message), Properties.Resources.titleASError, MessageBoxButton.OK);
            }
            finally
            {
                // Runs after every early return inside the try as well, so the locked application
                // object and the list are always released once created.
                if (oAppInfo != null)
                {
                    Marshal.ReleaseComObject(oAppInfo);
                    oAppInfo = null;
                }
                if (applist != null)
                {
                    Marshal.ReleaseComObject(applist);
                    applist = null;
                }
            }
        }

        private string BuildAppKey(string sKey)
        {
            string returnKey = "";

            if (sWorkflowName.Length == 0)
            {
                returnKey = "*/dco_" + sApplicationName + "/" + sKey;
            }
            else
            {
                returnKey = "*/dco_" + sWorkflowName + "/" + sKey;
            }
            return returnKey;
        }

        /// <summary>
        /// Loads the password into its box once the application name, workflow name and current
        /// setup node are all present; the application name selects the app service target.
        /// bAppSvcRead is still false at the check below, so the restore point is refreshed after
        /// each read, and a freshly loaded password never counts as an unsaved change.
        /// </summary>
        private void ReadAppServiceValues()
        {
            if (sApplicationName.Length == 0 || sWorkflowName.Length == 0 || bAppSvcRead)
                return;

            if (oDCOSetupNode == null) return;

            // Setting Text raises edUnzipPassword_TextChanged, which can fire Updated unless the
            // caller has set bChangeSentToFastDoc, as SetCurrentSetupDCO does.
            edUnzipPassword.Text = ReadFromAppService(sApplicationName, ASKeyUnzipPassword);
            if (!bAppSvcRead)
                CreateAppServiceRestorePoint();
            bAppSvcRead = true;
        }

        /// <summary>
        /// Writes the password only after it has been read, and only when the box differs from the
        /// restore point, so an unread or untouched password never overwrites the stored value.
        /// </summary>
        private void WriteAppServiceValues()
        {
            if (sApplicationName.Length == 0 || !bAppSvcRead) return;

            // only write app service values that have changed from the original Workflow values

            if (edUnzipPassword.Text != this.originalUnzipPassword)
                WriteToAppService(sApplicationName, ASKeyUnzipPassword, edUnzipPassword.Text);
        }

        private void CreateAppServiceRestorePoint()
        {
            originalUnzipPassword = edUnzipPassword.Text;
        }

        private void RestorePreviousAppService()
        {
            edUnzipPassword.Text = originalUnzipPassword;
            WriteAppServiceValues();
        }

        /// <summary>
        /// Needed by OnCanCloseRS next to the snapshot comparison, because the password box is not
        /// one of the bindings.
        /// </summary>
        private bool AppSvcSettingsHaveChanged()
        {
            if (edUnzipPassword.Text != this.originalUnzipPassword)
                return true;
            return false;
        }
        #endregion
        #region TDCOLib.IDCOSetupNode methods
        /// <summary>
        /// Example: a path C:\a\b\setup gives parent C:\a\b and grandparent C:\a, which becomes
        /// sLastFolder. The path needs at least two directory levels: at a root,
        /// Directory.GetParent returns null and .FullName throws.
        /// </summary>
        internal void SetSetupDCO(TDCOLib.IDCOSetup oDCO)
        {
            this.oDCOSetup = oDCO;
            string sFolder = System.IO.Directory.GetParent(oDCO.Path).FullName;
            sLastFolder = System.IO.Directory.GetParent(sFolder).FullName;
        }

        internal void SetCurrentSetupDCO(TDCOLib.IDCOSetupNode oSetupDCO)
        {
            // need to suppress FastDoc Update until all controls are loaded
            // stored in ReadAppServiceValues()...
            bool OldChangeSentToFastDoc = bChangeSentToFastDoc;
            // While true, SendChangedEventToFastDoc does nothing, so the password text change from
            // the read cannot fire Updated. The old value is put back afterwards rather than
            // cleared, so the rearm state the host had is kept.
            bChangeSentToFastDoc = true;
            oDCOSetupNode = oSetupDCO;
            ReadAppServiceValues();
            bChangeSentToFastDoc = OldChangeSentToFastDoc;
        }
        #endregion
        #region TDCOLib.IDCO methods
        internal void SetDCO(TDCOLib.IDCO oDCOparam)
        {
            oDCO = oDCOparam;
        }

        internal void SetCurrentDCO(TDCOLib.IDCO oDCO)
        {
            this.oCurrentDCO = oDCO;
        }
        #endregion

        /// <summary>
        /// Host entry point for rollback; it has the same effect as choosing No at the close
        /// prompt.
        /// </summary>
        internal void DiscardChanges()
        {
            this.Restore();
        }

        /// <summary>
        /// Decides whether the panel may close, and a detached panel closes at once. Otherwise, any
        /// difference in bound values or password raises a Yes/No/Cancel prompt: Yes saves and No
        /// rolls back, both allowing close, while Cancel keeps the panel open. An exception during
        /// the check or the chosen action is reported, and closing is still allowed.
        /// </summary>
        internal bool OnCanCloseRS()
        {
            // if not a child of common properties - should close
            if (this.Parent == null)
                return true;
            bool bCanClose = true;
            try
            {
                // Both strings have the same layout and length because they are built from the
                // same control list; the password box is compared with its restore point.
                if (this.PreviousSettings != this.ControlsToString() || AppSvcSettingsHaveChanged())
                {
                    MessageBoxResult saveChanges = MessageBox.Show(Properties.Resources.msgSaveChanges, Properties.Resources.titleUnsavedChanges, MessageBoxButton.YesNoCancel);
                    if (saveChanges == MessageBoxResult.Yes)
                        Save();
                    else if (saveChanges == MessageBoxResult.No)
                        Restore();
                    bCanClose = saveChanges != MessageBoxResult.Cancel;
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(string.Format(Properties.Resources.msgGeneralException, er.Message), Properties.Resources.titleASError, MessageBoxButton.OK);
                bCanClose = true;
            }
            return bCanClose;
        }

        internal bool CanCloseRS()
        {
            return OnCanCloseRS();
        }

        /// <summary>
        /// Clears the flag after saving so the next edit fires Updated again; Save alone does not
        /// rearm it.
        /// </summary>
        internal void OnSaveRS()
        {
            Save();
            bChangeSentToFastDoc = false;
        }

        /// <summary>
        /// Sets the checkbox from the host with bFireLockBack off, so the checkbox handler does not
        /// echo the change back as a lock event.
        /// </summary>
        internal void SetDCOLocked(Boolean bLocked)
        {
            bFireLockBack = false;
            bDCOLocked = bLocked;
            chkDCOLocked.IsChecked = bLocked;
            bFireLockBack = true;
        }

        /// <summary>
        /// Fires the event opposite to the stored state: with bDCOLocked false a user toggle
        /// reports DCOLocked, and with it true DCOUnlocked. The stored state changes only when the
        /// host calls SetDCOLocked.
        /// </summary>
        private void chkDCOLocked_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.bFireLockBack)
                RS.FireEvent(bDCOLocked == false ? "DCOLocked" : "DCOUnlocked", null);
        }

        /// <summary>
        /// Update requests are dropped while the DCO is locked.
        /// </summary>
        private void btnDCOUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (bDCOLocked == false)
                RS.FireEvent("DCOChanged", null);
        }

        /// <summary>
        /// Only notifies the host; unlike OnChange, it does not write the controls into the
        /// ruleset.
        /// </summary>
        private void a_CheckChanged(object sender, RoutedEventArgs e)
        {
            SendChangedEventToFastDoc();
        }

        private void a_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SendChangedEventToFastDoc();
        }

        /// <summary>
        /// For cmbMonotype, copies the selected item's tooltip onto the combo and enables the
        /// threshold label and slider only when index 4 is selected; any other index disables them.
        /// Every combo then goes through OnChange.
        /// </summary>
        private void cmb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox)
            {
                ComboBox cmb = sender as ComboBox;
                if (cmb.Name == "cmbMonotype")
                {
                    ComboBoxItem cbi = (ComboBoxItem)cmb.SelectedItem;
                    cmb.ToolTip = cbi.ToolTip;

                    if (cmb.SelectedIndex == 4)
                    {
                        lblThreshold.IsEnabled = true;
                        sldThreshold.IsEnabled = true;
                    }
                    else
                    {
                        lblThreshold.IsEnabled = false;
                        sldThreshold.IsEnabled = false;
                    }
  		}
            }

            OnChange();
        }
    
        
        /// <summary>
        /// After loading, writes every control into the ruleset and notifies the host. It is
        /// ignored during ReadSettings, so values being loaded are not written straight back.
        /// </summary>
        private void OnChange()
        {
            if ( ! RSUILoaded)
                return;
            savedata();    
            SendChangedEventToFastDoc();
        }

        /// <summary>
        /// True once Updated has been fired. Further edits stay silent until Restore, OnSaveRS or
        /// the ruleset constructor clears it, so the host gets one notice per batch of edits.
        /// </summary>
        private bool bChangeSentToFastDoc = true;
        private bool bFireLockBack = true;

        /// <summary>
        /// Fires Updated at most once per batch: it needs a finished load, a ruleset and a cleared
        /// flag, then sets the flag.
        /// </summary>
        private void SendChangedEventToFastDoc()
        {
            if (!RSUILoaded) return;
            if (RS != null && !bChangeSentToFastDoc)
            {
                RS.FireEvent("Updated", null);
                bChangeSentToFastDoc = true;
            }
        }

        private void a_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
        }

        private void chkFieldEnabled_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void chkFieldEnabled_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Mirrors the slider value into its text box. The text box field can still be null if a
        /// slider raises ValueChanged while InitializeComponent is building the tree, hence the
        /// check; the slider handlers below follow the same pattern.
        /// </summary>
        private void sldThreshold_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (txtThresholdValue != null)
            {
                Slider slider = (Slider)sender;
                txtThresholdValue.Text = slider.Value.ToString();
            }
        }

        /// <summary>
        /// Same mirroring for the PDF quality slider and its text box.
        /// </summary>
        private void sldpdfquality_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (txtpdfquality != null)
            {
                Slider slider = (Slider)sender;
                txtpdfquality.Text = slider.Value.ToString();
            }
        }

        private void sldpdfhres_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (txtpdfhres != null)
            {
                Slider slider = (Slider)sender;
                txtpdfhres.Text = slider.Value.ToString();
            }
        }

        private void sldpdfvres_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (txtpdfvres != null)
            {
                Slider slider = (Slider)sender;
                txtpdfvres.Text = slider.Value.ToString();
            }
        }

        private void sliwrdres_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (txtwrdres != null)
            {
                Slider slider = (Slider)sender;
                txtwrdres.Text = slider.Value.ToString();
            }
        }

        private void slioutres_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (txtoutres != null)
            {
                Slider slider = (Slider)sender;
                txtoutres.Text = slider.Value.ToString();
            }
        }

        private void slihtmlres_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (txthtmlres != null)
            {
                Slider slider = (Slider)sender;
                txthtmlres.Text = slider.Value.ToString();
            }
        }

        private void slirtfres_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (txtrtfres != null)
            {
                Slider slider = (Slider)sender;
                txtrtfres.Text = slider.Value.ToString();
            }
        }

        private void slitxtsize_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (txttxtsize != null)
            {
                Slider slider = (Slider)sender;
                txttxtsize.Text = slider.Value.ToString();
            }
        }

        private void slitxtres_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (txttxtres != null)
            {
                Slider slider = (Slider)sender;
                txttxtres.Text = slider.Value.ToString();
            }
        }

        private void slixlsscale_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (txtxlsscale != null)
            {
                Slider slider = (Slider)sender;
                txtxlsscale.Text = slider.Value.ToString();
            }
        }

        /// <summary>
        /// Last of the mirrored pairs; none of these handlers writes to the ruleset or notifies the
        /// host.
        /// </summary>
        private void slixlsres_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (txtxlsres != null)
            {
                Slider slider = (Slider)sender;
                txtxlsres.Text = slider.Value.ToString();
            }
        }
        /// <summary>
        /// Password edits only notify the host; the value reaches the app service on Save, when it
        /// differs from the restore point.
        /// </summary>
        private void edUnzipPassword_TextChanged(object sender, TextChangedEventArgs e)
        {
            SendChangedEventToFastDoc();
        }
    }
}
