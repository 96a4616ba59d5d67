/*
 * Edits one device address for a driver whose model decides the address syntax, and offers a
 * picker of named signals read from a per-model signal file. DoDataExchange moves the address
 * between the edit box and the m_api property "dev,address", and checks it by converting the
 * string to a device item and back. The details button resolves the signal file path, fills
 * strAddress and opens SignalName modally. While the static SignalFlag is set, this control's
 * Paint handler copies strAddress into the edit box, so each selection in the dialog shows at
 * once. SignalName reads path, BitFlag and strAddress from this control and writes strAddress
 * back.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using ComSystem.BaseClasses.EditDriver;
using ComSystem.Drivers;
using ComSystem.Drivers.RALDETRO_MODS;
using System.Resources;
using System.Reflection;
using System.IO;
namespace ComSystem.Drivers.RALDETRO_MODS
{
    public class RALDETRO_MODS_DeviceControl : DeviceControl
    {
        

        #region Private Fields

        /// <summary>
        /// Looks up user-facing strings such as warning texts, and the folder part of the
        /// signal-file path under the key "SDFDir".
        /// </summary>
        System.Resources.ResourceManager m_resxString; //Resources

        /// <summary>
        /// Taken from the base class by name in the constructor, not created in
        /// InitializeComponent.
        /// </summary>
        private System.Windows.Forms.TextBox EditAddress;
        private System.ComponentModel.IContainer components;		// Required designer variable.
        private System.Windows.Forms.Button bnDetails;

        /// <summary>
        /// Rebuilt on each call of DoesSignalFileExist, and again by bnDetails_Click just before it
        /// is shown.
        /// </summary>
        private System.Windows.Forms.Form SignalNameForm;
        /// <summary>
        /// Signal file name chosen from the model's series bits in DoesSignalFileExist.
        /// </summary>
        private string FileName;
        #endregion

        #region Public Members

        /// <summary>
        /// Address shared with SignalName: it is set from the edit box before the dialog opens,
        /// overwritten by each list selection, and copied into the box by EditAddress_Paint while
        /// SignalFlag is set.
        /// </summary>
        public string strAddress;
        /// <summary>
        /// Full path of the signal file, set by DoesSignalFileExist and opened by
        /// SignalName.ControlInitialize.
        /// </summary>
        public string path;
        /// <summary>
        /// Static, so one flag is shared by every instance; it is set when the dialog opens and
        /// cleared by Select or Cancel, and only while it is set does EditAddress_Paint overwrite
        /// the box.
        /// </summary>
        public static bool SignalFlag = false;
        /// <summary>
        /// Set true by DoDataExchange for the "guibitdevice" group; it selects the bit form
        /// "NNNNN,BB" for placeholders here and for SignalName's section markers and address
        /// parsing.
        /// </summary>
        public bool BitFlag = false;

        /// <summary>
        /// Raw model value; bits 4 to 6 pick the signal file.
        /// </summary>
        public ushort usModelSeries;
        
        #endregion

        #region Constructor and Destructor
        public RALDETRO_MODS_DeviceControl()
            : base()
        {
            // This call is required by the Windows Form Designer.
            EditAddress = (TextBox)ControlGet("EditAddress");
            InitializeComponent();
            // DoesSignalFileExist and bnDetails_Click read m_resxString, so it must exist before
            // ControlInitialize is called.
            m_resxString = new System.Resources.ResourceManager("ComSystem.Drivers.RALDETRO_MODS.RALDETRO_MODS_String", System.Reflection.Assembly.GetExecutingAssembly());
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contention of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RALDETRO_MODS_DeviceControl));
            this.bnDetails = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.bnDetails.AccessibleDescription = resources.GetString("bnDetails.AccessibleDescription");
            this.bnDetails.AccessibleName = resources.GetString("bnDetails.AccessibleName");
            this.bnDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bnDetails.Anchor")));
            this.bnDetails.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bnDetails.BackgroundImage")));
            this.bnDetails.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bnDetails.Dock")));
            this.bnDetails.Enabled = ((bool)(resources.GetObject("bnDetails.Enabled")));
            this.bnDetails.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bnDetails.FlatStyle")));
            this.bnDetails.Font = ((System.Drawing.Font)(resources.GetObject("bnDetails.Font")));
            this.bnDetails.Image = ((System.Drawing.Image)(resources.GetObject("bnDetails.Image")));
            this.bnDetails.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDetails.ImageAlign")));
            this.bnDetails.ImageIndex = ((int)(resources.GetObject("bnDetails.ImageIndex")));
            this.bnDetails.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bnDetails.ImeMode")));
            this.bnDetails.Location = ((System.Drawing.Point)(resources.GetObject("bnDetails.Location")));
            this.bnDetails.Name = "bnDetails";
            this.bnDetails.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bnDetails.RightToLeft")));
            this.bnDetails.Size = ((System.Drawing.Size)(resources.GetObject("bnDetails.Size")));
            this.bnDetails.TabIndex = ((int)(resources.GetObject("bnDetails.TabIndex")));
            this.bnDetails.Text = resources.GetString("bnDetails.Text");
            this.bnDetails.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDetails.TextAlign")));
            this.bnDetails.Visible = ((bool)(resources.GetObject("bnDetails.Visible")));
            this.bnDetails.Click += new System.EventHandler(this.bnDetails_Click);
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.bnDetails);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "RALDETRO_MODS_DeviceControl";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.EditAddress_Paint);
            this.Controls.SetChildIndex(this.bnDetails, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Enables the details button only when the model's signal file exists, and hides BtnA to
        /// BtnF and the device-type combo. For the bit group it also sets "," as separator,
        /// matching the "NNNNN,BB" bit address.
        /// </summary>
        public override void ControlInitialize(string strGroup, ushort usModel, string strAddress)
        {
            ComboBox comboDeviceType = (ComboBox)ControlGet("ComboDeviceType");

            this.usModelSeries = usModel;

            // DoesSignalFileExist also sets FileName and path and builds a SignalName as side
            // effects.
            bnDetails.Enabled = DoesSignalFileExist(usModelSeries);
            ControlShow("BtnA", false);
            ControlShow("BtnB", false);
            ControlShow("BtnC", false);
            ControlShow("BtnD", false);
            ControlShow("BtnE", false);
            ControlShow("BtnF", false);
            comboDeviceType.Visible = false;

            switch (strGroup)
            {
                case "guidsystemdevice":
                    break;
                case "guibitdevice":
                    SetSeparator(",");
                    break;
                case "guiworddevice":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same setup as the override but without a group, so no separator is set.
        /// </summary>
        public void ControlInitialize(ushort usModel)
        {
            this.usModelSeries = usModel;

            bnDetails.Enabled = DoesSignalFileExist(usModelSeries);
            ControlShow("BtnA", false);
            ControlShow("BtnB", false);
            ControlShow("BtnC", false);
            ControlShow("BtnD", false);
            ControlShow("BtnE", false);
            ControlShow("BtnF", false);
            ComboBox comboDeviceType = (ComboBox)ControlGet("ComboDeviceType");
            comboDeviceType.Visible = false;
            
        }

        /// <summary>
        /// Returns 0 on success, and uint.MaxValue on any failure, including a missing group or an
        /// exception.
        /// </summary>
        public override uint DoDataExchange(bool bSave)
        {
           
            if(this.Group == null)
            {
                return uint.MaxValue;
            }

            try
            {
                // This local reads the model from "dev,model" and hides the field of the same name
                // for the rest of the method.
                ushort usModelSeries = Convert.ToUInt16(this.m_api["dev,model"]);

                TextBox edit = (TextBox)ControlGet("EditAddress");

                if (bSave)
                {
                    if (edit.Text.Length <= 0)
                    {
                        return uint.MaxValue;
                    }

                    string strAddress = edit.Text;
                    bool isbit = false;
                    if (this.Group == "guibitdevice")
                    {
                        isbit = true;
                        BitFlag = true;
                    }
                    byte[] item = null;
                    // An address is accepted only if it has at most 32 characters and converts to
                    // a device item and back. The conversion back replaces strAddress with the
                    // normalized text that gets stored, and in the system group the item must also
                    // be a system device. On failure the text is selected and focused so the user
                    // can correct it.
                    if (strAddress.Length >32 || 0 != this.m_api.StringToDeviceItem(usModelSeries, strAddress, ref item, isbit) || 0 != this.m_api.DeviceItemToString(usModelSeries, item, ref strAddress, isbit))
                    {
                        edit.SelectAll();
                        edit.Focus();
                        return uint.MaxValue;
                    }
                    else if (this.Group == "guidsystemdevice" && !this.m_api.IsSystemDeviceItem(item))
                    {
                        edit.SelectAll();
                        edit.Focus();
                        return uint.MaxValue;
                    }
 
                    this.m_api["dev,address"] = strAddress;

                    return 0;
                }

                {  
                    // Load path: the stored address is shown if it parses and, in the system
                    // group, is a system device; the box gets the normalized form.
                    string strAddress = (string)m_api["dev,address"];
                    bool isbit = false;
                    if (this.Group == "guibitdevice")
                    {
                        isbit = true;
                        BitFlag = true;
                    }
                    byte[] item = null;
                    if (strAddress != null && 0 == this.m_api.StringToDeviceItem(usModelSeries, strAddress, ref item, isbit))
                    {
                        if (this.Group != "guidsystemdevice" || this.m_api.IsSystemDeviceItem(item))
                        {
                            this.m_api.DeviceItemToString(usModelSeries, item, ref strAddress, isbit);
                            edit.Text = strAddress;
                            return 0;
                        }
                    }

                    // Otherwise a default address is fetched by group (type 0 for system, 1 for
                    // bit, 2 for any other group), stored, and the load runs again so it is shown
                    // through the path above. If the default cannot be fetched or formatted, the
                    // method fails.
                    byte defaddrtype;
                    if (this.Group == "guidsystemdevice")
                    {
                        defaddrtype = 0;
                    }
                    else if (this.Group == "guibitdevice")
                    {
                        defaddrtype = 1;
                    }
                    else
                    {
                        defaddrtype = 2;
                    }

                    if (0 == this.m_api.GetDefaultAddress(usModelSeries, defaddrtype, ref item) && 0 == this.m_api.DeviceItemToString(usModelSeries, item, ref strAddress, isbit))
                    {
                        this.m_api["dev,address"] = strAddress;
                        return this.DoDataExchange(bSave);
                    }
                }
            }
            catch
            {

                return uint.MaxValue;
            }
            return uint.MaxValue;
        }
        #endregion

        #region Private Methods

        private void bnDetails_Click(object sender, System.EventArgs e)
        {
            this.UpdateData(true);
            // FileName and path are resolved anew here, before the dialog reads path.
            if (!DoesSignalFileExist(usModelSeries))
            {
                MessageBox.Show(this,
                m_resxString.GetString("NotExists"),
                m_resxString.GetString("TitleWarn"),
                MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation);
                return;
            }

            // A nonzero result counts as an invalid entry, and the box gets an all-zero
            // placeholder in bit or word form; otherwise it gets the stored "dev,address" value.
            if (this.UpdateData(true) != 0x00000000)
            {
                if (BitFlag)
                {
                    EditAddress.Text = "00000,00";
                }
                else
                {
                    EditAddress.Text = "00000";
                }
            }
            else
            {
                EditAddress.Text = (string)this.m_api["dev,address"];
            }
            // Set before the dialog opens, because its selection changes repaint this control and
            // only update the box while this flag is set.
            SignalFlag = true;
            this.strAddress = EditAddress.Text;
            // Built again now that strAddress holds the box, so it preselects and Cancel restores it.
            SignalNameForm = new SignalName(this);

            // ShowDialog blocks until Select or Cancel closes the form; both clear SignalFlag.
            SignalNameForm.ShowDialog();
            SignalNameForm.Dispose();
           
        }
       
        /// <summary>
        /// Handles this control's Paint, not the box's: while SignalFlag is set, every repaint
        /// copies strAddress into the edit box, or a zero placeholder when it is null.
        /// </summary>
        private void EditAddress_Paint(object sender, PaintEventArgs e)
        {

            if (SignalFlag)
            {
                if (this.strAddress == null)
                {
                    if (this.BitFlag)
                    {
                        EditAddress.Text = "00000,00"; 
                    }
                    else
                    {
                        EditAddress.Text = "00000";
                    }
                    return;
                }
                EditAddress.Text = this.strAddress;
            }
          
        }

        bool DoesSignalFileExist(ushort usModel)
        {
            // Bits 4 to 6 of the model give a value from 0 to 7. For example, 0x25 >> 4 is 2, and
            // & 7 keeps 2, giving "C1M.sdf"; an index of 3 gives "SER_003.sdf".
            ushort usSeriesIndex = (ushort)((usModel >> 4) & 0x0007);
            switch (usSeriesIndex)
            {
                case 1:
                    FileName = "KG.sdf";
                    SignalNameForm = new SignalName(this);
                    break;
                case 2:
                    FileName = "C1M.sdf";
                    SignalNameForm = new SignalName(this);
                    break;
                default:
                    FileName = String.Format("SER_{0:d3}.sdf", usSeriesIndex);
                    SignalNameForm = new SignalName(this);
                    break;

            }

            // The file is looked for beside this type's assembly: its directory, a separator, the
            // "SDFDir" resource text, then FileName.
            Assembly execAssembly = Assembly.GetAssembly(this.GetType());
            path = string.Format("{0}{1}", Path.GetDirectoryName(execAssembly.Location), Path.DirectorySeparatorChar);
            path =  path + this.m_resxString.GetString("SDFDir") + FileName;
            if (!System.IO.File.Exists(path))
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
