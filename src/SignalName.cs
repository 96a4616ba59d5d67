/*
 * Modal picker that lists signal lines from one section of the device control's signal file and
 * writes the chosen line's address back into that control. The constructor saves the control's
 * current strAddress for Cancel, then ControlInitialize loads the bit or word section, chosen by
 * BitFlag, and preselects the line that matches the address. Each selection change sets
 * deviceControl.strAddress and forces the control to repaint, which copies it into the control's
 * edit box while SignalFlag is set. Select and Cancel clear that flag and close the form. A search
 * box finds lines by text, ignoring case and wrapping around, and resizing keeps the buttons at
 * the bottom edge.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using ComSystem.Drivers.RALDETRO_MODS;
using System.Reflection;
namespace ComSystem.Drivers.RALDETRO_MODS
{
    /// <summary>
    /// Modal list of signal lines read from the model's signal file. Picking one writes its address
    /// into deviceControl.strAddress.
    /// </summary>
    public class SignalName : System.Windows.Forms.Form
    {
        #region Private Fields
        /// <summary>
        /// Address at opening, restored by Cancel.
        /// </summary>
        string oldstrAddress;

        /// <summary>
        /// Replaced by the control passed to the constructor.
        /// </summary>
        RALDETRO_MODS_DeviceControl deviceControl = new RALDETRO_MODS_DeviceControl();
        private System.Resources.ResourceManager m_resxString;
        /// <summary>
        /// Set once the list is loaded, so the first paint scrolls the selection to the top.
        /// </summary>
        private bool bPaint;
        private System.Windows.Forms.ListBox lbSignalName;
        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.Button btSearch;
        private System.Windows.Forms.Button btSelect;
        private System.Windows.Forms.Button btCancle;

        /// <summary>
        /// Form size at the last layout; the resize handler moves controls by the difference from
        /// it.
        /// </summary>
        private int iWindowWidth;
        private int iWindowHeight;
        /// <summary>
        /// Vertical gap between the list bottom and the Select button in the initial layout;
        /// resizing never lets the list come closer than this.
        /// </summary>
        private int iFixedDistance;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion

        #region Constructor and Destructor
        public SignalName(RALDETRO_MODS_DeviceControl deviceControl)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // deviceControl must be set before ControlInitialize, which reads its path, BitFlag
            // and strAddress. oldstrAddress is taken before any selection can overwrite
            // strAddress.
            this.deviceControl = deviceControl;
            this.oldstrAddress = deviceControl.strAddress;
            // Same string resource the device control uses.
            string strResource = string.Format("{0}{1}", this.GetType().Namespace, ".RALDETRO_MODS_String");
            this.m_resxString = new System.Resources.ResourceManager(strResource, System.Reflection.Assembly.GetExecutingAssembly());
            ControlInitialize();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SignalName));
            this.lbSignalName = new System.Windows.Forms.ListBox();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.btSearch = new System.Windows.Forms.Button();
            this.btSelect = new System.Windows.Forms.Button();
            this.btCancle = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbSignalName
            // 
            this.lbSignalName.AccessibleDescription = resources.GetString("lbSignalName.AccessibleDescription");
            this.lbSignalName.AccessibleName = resources.GetString("lbSignalName.AccessibleName");
            this.lbSignalName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbSignalName.Anchor")));
            this.lbSignalName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lbSignalName.BackgroundImage")));
            this.lbSignalName.ColumnWidth = ((int)(resources.GetObject("lbSignalName.ColumnWidth")));
            this.lbSignalName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbSignalName.Dock")));
            this.lbSignalName.Enabled = ((bool)(resources.GetObject("lbSignalName.Enabled")));
            this.lbSignalName.Font = ((System.Drawing.Font)(resources.GetObject("lbSignalName.Font")));
            this.lbSignalName.HorizontalExtent = ((int)(resources.GetObject("lbSignalName.HorizontalExtent")));
            this.lbSignalName.HorizontalScrollbar = ((bool)(resources.GetObject("lbSignalName.HorizontalScrollbar")));
            this.lbSignalName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbSignalName.ImeMode")));
            this.lbSignalName.IntegralHeight = ((bool)(resources.GetObject("lbSignalName.IntegralHeight")));
            this.lbSignalName.ItemHeight = ((int)(resources.GetObject("lbSignalName.ItemHeight")));
            this.lbSignalName.Location = ((System.Drawing.Point)(resources.GetObject("lbSignalName.Location")));
            this.lbSignalName.Name = "lbSignalName";
            this.lbSignalName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbSignalName.RightToLeft")));
            this.lbSignalName.ScrollAlwaysVisible = ((bool)(resources.GetObject("lbSignalName.ScrollAlwaysVisible")));
            this.lbSignalName.Size = ((System.Drawing.Size)(resources.GetObject("lbSignalName.Size")));
            this.lbSignalName.TabIndex = ((int)(resources.GetObject("lbSignalName.TabIndex")));
            this.lbSignalName.Visible = ((bool)(resources.GetObject("lbSignalName.Visible")));
            this.lbSignalName.DoubleClick += new System.EventHandler(this.lb_DoubleClick);
            this.lbSignalName.SelectedIndexChanged += new System.EventHandler(this.lb_SelectedIndexChange);
            // 
            // tbSearch
            // 
            this.tbSearch.AccessibleDescription = resources.GetString("tbSearch.AccessibleDescription");
            this.tbSearch.AccessibleName = resources.GetString("tbSearch.AccessibleName");
            this.tbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tbSearch.Anchor")));
            this.tbSearch.AutoSize = ((bool)(resources.GetObject("tbSearch.AutoSize")));
            this.tbSearch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tbSearch.BackgroundImage")));
            this.tbSearch.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tbSearch.Dock")));
            this.tbSearch.Enabled = ((bool)(resources.GetObject("tbSearch.Enabled")));
            this.tbSearch.Font = ((System.Drawing.Font)(resources.GetObject("tbSearch.Font")));
            this.tbSearch.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tbSearch.ImeMode")));
            this.tbSearch.Location = ((System.Drawing.Point)(resources.GetObject("tbSearch.Location")));
            this.tbSearch.MaxLength = ((int)(resources.GetObject("tbSearch.MaxLength")));
            this.tbSearch.Multiline = ((bool)(resources.GetObject("tbSearch.Multiline")));
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.PasswordChar = ((char)(resources.GetObject("tbSearch.PasswordChar")));
            this.tbSearch.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tbSearch.RightToLeft")));
            this.tbSearch.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("tbSearch.ScrollBars")));
            this.tbSearch.Size = ((System.Drawing.Size)(resources.GetObject("tbSearch.Size")));
            this.tbSearch.TabIndex = ((int)(resources.GetObject("tbSearch.TabIndex")));
            this.tbSearch.Text = resources.GetString("tbSearch.Text");
            this.tbSearch.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("tbSearch.TextAlign")));
            this.tbSearch.Visible = ((bool)(resources.GetObject("tbSearch.Visible")));
            this.tbSearch.WordWrap = ((bool)(resources.GetObject("tbSearch.WordWrap")));
            this.tbSearch.Leave += new System.EventHandler(this.tbSearch_Leave);
            this.tbSearch.Enter += new System.EventHandler(this.tbSearch_Enter);
            // 
            // btSearch
            // 
            this.btSearch.AccessibleDescription = resources.GetString("btSearch.AccessibleDescription");
            this.btSearch.AccessibleName = resources.GetString("btSearch.AccessibleName");
            this.btSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btSearch.Anchor")));
            this.btSearch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btSearch.BackgroundImage")));
            this.btSearch.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btSearch.Dock")));
            this.btSearch.Enabled = ((bool)(resources.GetObject("btSearch.Enabled")));
            this.btSearch.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btSearch.FlatStyle")));
            this.btSearch.Font = ((System.Drawing.Font)(resources.GetObject("btSearch.Font")));
            this.btSearch.Image = ((System.Drawing.Image)(resources.GetObject("btSearch.Image")));
            this.btSearch.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSearch.ImageAlign")));
            this.btSearch.ImageIndex = ((int)(resources.GetObject("btSearch.ImageIndex")));
            this.btSearch.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btSearch.ImeMode")));
            this.btSearch.Location = ((System.Drawing.Point)(resources.GetObject("btSearch.Location")));
            this.btSearch.Name = "btSearch";
            this.btSearch.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btSearch.RightToLeft")));
            this.btSearch.Size = ((System.Drawing.Size)(resources.GetObject("btSearch.Size")));
            this.btSearch.TabIndex = ((int)(resources.GetObject("btSearch.TabIndex")));
            this.btSearch.Text = resources.GetString("btSearch.Text");
            this.btSearch.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSearch.TextAlign")));
            this.btSearch.Visible = ((bool)(resources.GetObject("btSearch.Visible")));
            this.btSearch.Click += new System.EventHandler(this.btSearch_Click);
            // 
            // btSelect
            // 
            this.btSelect.AccessibleDescription = resources.GetString("btSelect.AccessibleDescription");
            this.btSelect.AccessibleName = resources.GetString("btSelect.AccessibleName");
            this.btSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btSelect.Anchor")));
            this.btSelect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btSelect.BackgroundImage")));
            this.btSelect.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btSelect.Dock")));
            this.btSelect.Enabled = ((bool)(resources.GetObject("btSelect.Enabled")));
            this.btSelect.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btSelect.FlatStyle")));
            this.btSelect.Font = ((System.Drawing.Font)(resources.GetObject("btSelect.Font")));
            this.btSelect.Image = ((System.Drawing.Image)(resources.GetObject("btSelect.Image")));
            this.btSelect.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSelect.ImageAlign")));
            this.btSelect.ImageIndex = ((int)(resources.GetObject("btSelect.ImageIndex")));
            this.btSelect.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btSelect.ImeMode")));
            this.btSelect.Location = ((System.Drawing.Point)(resources.GetObject("btSelect.Location")));
            this.btSelect.Name = "btSelect";
            this.btSelect.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btSelect.RightToLeft")));
            this.btSelect.Size = ((System.Drawing.Size)(resources.GetObject("btSelect.Size")));
            this.btSelect.TabIndex = ((int)(resources.GetObject("btSelect.TabIndex")));
            this.btSelect.Text = resources.GetString("btSelect.Text");
            this.btSelect.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btSelect.TextAlign")));
            this.btSelect.Visible = ((bool)(resources.GetObject("btSelect.Visible")));
            this.btSelect.Click += new System.EventHandler(this.btSelect_Click);
            // 
            // btCancle
            // 
            this.btCancle.AccessibleDescription = resources.GetString("btCancle.AccessibleDescription");
            this.btCancle.AccessibleName = resources.GetString("btCancle.AccessibleName");
            this.btCancle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btCancle.Anchor")));
            this.btCancle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btCancle.BackgroundImage")));
            this.btCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btCancle.Dock")));
            this.btCancle.Enabled = ((bool)(resources.GetObject("btCancle.Enabled")));
            this.btCancle.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btCancle.FlatStyle")));
            this.btCancle.Font = ((System.Drawing.Font)(resources.GetObject("btCancle.Font")));
            this.btCancle.Image = ((System.Drawing.Image)(resources.GetObject("btCancle.Image")));
            this.btCancle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btCancle.ImageAlign")));
            this.btCancle.ImageIndex = ((int)(resources.GetObject("btCancle.ImageIndex")));
            this.btCancle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btCancle.ImeMode")));
            this.btCancle.Location = ((System.Drawing.Point)(resources.GetObject("btCancle.Location")));
            this.btCancle.Name = "btCancle";
            this.btCancle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btCancle.RightToLeft")));
            this.btCancle.Size = ((System.Drawing.Size)(resources.GetObject("btCancle.Size")));
            this.btCancle.TabIndex = ((int)(resources.GetObject("btCancle.TabIndex")));
            this.btCancle.Text = resources.GetString("btCancle.Text");
            this.btCancle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btCancle.TextAlign")));
            this.btCancle.Visible = ((bool)(resources.GetObject("btCancle.Visible")));
            this.btCancle.Click += new System.EventHandler(this.btCancle_Click);
            // 
            // SignalName
            // 
            this.AcceptButton = this.btSelect;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScale = false;
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.btCancle;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.btCancle);
            this.Controls.Add(this.btSelect);
            this.Controls.Add(this.btSearch);
            this.Controls.Add(this.tbSearch);
            this.Controls.Add(this.lbSignalName);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "SignalName";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.SizeChanged += new System.EventHandler(this.ReferenceSizeChange);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.lbSignalName_Paint);
            this.ResumeLayout(false);

        }
        #endregion

        #region Private Methods
        public void ControlInitialize()
        {
            // Initial size, the baseline for the first resize.
            iWindowWidth = this.Width;
            iWindowHeight = this.Height;

            Point pointRef = lbSignalName.Location;
            Point pointTemp = btSelect.Location;
            // For example, a list at Y 10 that is 200 high and Select at Y 220 give a gap of 10.
            iFixedDistance = pointTemp.Y - pointRef.Y - lbSignalName.Height;

            try
            {
                // Any exception here, such as a missing file or an empty list when index 0 is
                // selected, is swallowed; the lines read so far stay and bPaint stays unset.
                System.IO.StreamReader oFile = System.IO.File.OpenText(deviceControl.path);
                
                string strLine;
                string strStartName = null;
                string strEndName = null;
                // Bit devices have their own section, whose tags end in "-B".
                if (deviceControl.BitFlag)
                {
                    strStartName = "[SigData]-B";
                    strEndName = "[SigDataEnd]-B";
                }
                else
                {
                    strStartName = "[SigData]";
                    strEndName = "[SigDataEnd]";
                }
                // Lines are skipped until one equals the start marker exactly; without a marker
                // the whole file is consumed and the list stays empty.
                string strHead;
                while ((strHead = oFile.ReadLine()) != null && strHead != strStartName) ;
                // Lines are read up to the exact end marker, or to the end of a file that lacks it.
                while ((strLine = oFile.ReadLine()) != null && strLine != strEndName)
                {
                    // Whitespace-only lines are dropped.
                    if (strLine.Trim().Length == 0)
                    { 
                        continue; 
                    }
                    
                    int i;
                    // For each tab, with tabpos one past the previous tab (0 at first), 9 - (i -
                    // tabpos) % 9 pairs of spaces are appended to the end of the line, and the tab
                    // itself stays. For example, "AB" then a tab then "C" has its tab at 2, so 7
                    // pairs (14 spaces) are added; the next search starts at 3 and finds no tab.
                    for (int tabpos = -1; (i = strLine.IndexOf("\t", ++tabpos)) >= 0; tabpos = i)
                    {
                        for (int j = 9 - (i - tabpos) % 9; j > 0; j--)
                        {
                            strLine += "  ";
                        }
                    }
                    
                    lbSignalName.Items.Add(strLine);
                }
                oFile.Close();

                // Preselects the first line that contains the current address. For bits it retries
                // with only the part before the comma, so "00120,03" becomes "00120", and
                // otherwise falls back to the first line. Each selection made here fires
                // lb_SelectedIndexChange, so strAddress is rewritten from the chosen line.
                string strTmp = deviceControl.strAddress;
                if (!SearchIdentifer(strTmp, true))
                {
                    if (deviceControl.BitFlag)
                    {
                        int position = strTmp.IndexOf(",");
                        if (position != -1)
                        {
                            strTmp = strTmp.Substring(0, position);
                            if (!SearchIdentifer(strTmp, true))
                            {
                                lbSignalName.SelectedIndex = 0;
                            }
                        }
                        else
                        {
                            lbSignalName.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        lbSignalName.SelectedIndex = 0;
                    }               
                }
                this.bPaint = true;
            }
            catch
            { }

        }

        /// <summary>
        /// The first 5 characters of a line are the address. For bits, a comma at index 5 means the
        /// line holds "NNNNN,BB", so 8 characters are taken; otherwise ",00" is appended. Example:
        /// "01234 Start" gives "01234,00". With nothing selected the address stays as it is.
        /// </summary>
        private void lb_SelectedIndexChange(object sender, System.EventArgs e)
        {
            if (lbSignalName.SelectedItem == null)
            {
                return;
            }
            string longstr = lbSignalName.SelectedItem.ToString();
            string str = longstr.Substring(0, 5);
            if (deviceControl.BitFlag)
            {
                if (longstr.Substring(5, 1)==",")
                {
                    str = longstr.Substring(0, 8);
                }
                else
                {
                    str = str + ",00";
                }
            }
            // Invalidate followed by Update repaints the control at once, so its Paint handler
            // puts the new address into the box while the dialog is still open.
            deviceControl.strAddress = str;
            deviceControl.Invalidate();
            deviceControl.Update();
        }

        private void btSelect_Click(object sender, System.EventArgs e)
        {
            // Applies the selected line once more and repaints before SignalFlag is cleared, so
            // the box ends with that address.
            this.lb_SelectedIndexChange(sender, e);
            RALDETRO_MODS_DeviceControl.SignalFlag = false;

            this.Close();
        }

        private void btSearch_Click(object sender, System.EventArgs e)
        {
            // An empty search text only gives a warning; otherwise the search starts after the
            // current selection and reports when no line matches.
            if (tbSearch.Text.Length != 0)
            {
                if (!SearchIdentifer(tbSearch.Text, false))
                {
                    MessageBox.Show(this,
                        m_resxString.GetString("SearchNone"),
                        m_resxString.GetString("TitleInfo"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
            }
            else
            {
                MessageBox.Show(this,
                    m_resxString.GetString("WarnInput"),
                    m_resxString.GetString("TitleWarn"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
        }

        private void btCancle_Click(object sender, System.EventArgs e)
        {
            // The old address is restored and repainted while SignalFlag is still set, so the box
            // shows it; clearing the flag first would leave the last selection in the box. As
            // CancelButton, this also runs on Escape.
            deviceControl.strAddress = oldstrAddress;
            deviceControl.Invalidate();
            deviceControl.Update();
            RALDETRO_MODS_DeviceControl.SignalFlag = false;
            this.Close();
        }

        private void tbSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btSearch_Click(sender, e);
            }
        }

        private void lb_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {

                // Only a double-click on an item acts as Select; one on empty list space gives -1
                // and is ignored.
                Point pt = lbSignalName.PointToClient(Control.MousePosition);
                if (lbSignalName.IndexFromPoint(pt) != -1)
                    btSelect_Click(sender, e);
            }
            catch
            { }
        }

        private bool SearchIdentifer(String strKeyWord, bool bInit)
        {
            String strTmpTx;
            int iSearchCount = 0;
            int iSearchPos;

            if (bInit)
            {
                iSearchPos = -1;
            }
            else
            {
                iSearchPos = lbSignalName.SelectedIndex;
            }

            do
            {
                for (; ; )
                {
                    iSearchPos++;
                    if (iSearchPos == lbSignalName.Items.Count)
                    {
                        break;
                    }
                    iSearchCount++;
                    strTmpTx = lbSignalName.Items[iSearchPos].ToString();
                    strTmpTx = strTmpTx.ToUpper();
                    strKeyWord = strKeyWord.ToUpper();

                    if (strTmpTx.IndexOf(strKeyWord) != -1)
                    {
                        lbSignalName.SetSelected(iSearchPos, true);
                        lbSignalName.SelectedIndex = iSearchPos;
                        return true;
                    }
                }
                iSearchPos = -1;
            }
            while (iSearchCount < lbSignalName.Items.Count);
            return false;
        }

        private void lbSignalName_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (bPaint)
            {
                // Runs once after loading, so the preselected line is at the top of the list;
                // later paints leave scrolling to the user.
                lbSignalName.TopIndex = lbSignalName.SelectedIndex;
                bPaint = false;
            }
        }

        /// <summary>
        /// Moves the search box and the Select button down, and Search and Cancel down and right,
        /// by how much the form grew since the last call; pointRef.X + pointTemp.X - pointRef.X is
        /// just the control's own X. The list grows by the same amounts. For example, a height
        /// change from 300 to 340 moves those controls down 40 and makes the list 40 taller.
        /// </summary>
        private void ReferenceSizeChange(object sender, System.EventArgs e)
        {
            Point pointRef = this.Location;
            Point pointTemp = tbSearch.Location;
            Point pointStart = new Point(pointRef.X + pointTemp.X - pointRef.X,
                                      pointRef.Y + pointTemp.Y - pointRef.Y + this.Height - iWindowHeight);
            tbSearch.Location = pointStart;

            pointTemp = btSelect.Location;
            pointStart = new Point(pointRef.X + pointTemp.X - pointRef.X,
                pointRef.Y + pointTemp.Y - pointRef.Y + this.Height - iWindowHeight);
            btSelect.Location = pointStart;

            pointTemp = btSearch.Location;
            pointStart = new Point(pointRef.X + pointTemp.X - pointRef.X + this.Width - iWindowWidth,
                pointRef.Y + pointTemp.Y - pointRef.Y + this.Height - iWindowHeight);
            btSearch.Location = pointStart;

            pointTemp = btCancle.Location;
            pointStart = new Point(pointRef.X + pointTemp.X - pointRef.X + this.Width - iWindowWidth,
                pointRef.Y + pointTemp.Y - pointRef.Y + this.Height - iWindowHeight);
            btCancle.Location = pointStart;

            lbSignalName.Width = lbSignalName.Width + this.Width - iWindowWidth;
            lbSignalName.Height = lbSignalName.Height + this.Height - iWindowHeight;

            pointTemp = lbSignalName.Location;
            pointRef = btSelect.Location;
            int iNowDistance = pointRef.Y - pointTemp.Y - lbSignalName.Height;
            // If the list bottom would come within iFixedDistance of Select, its height is cut to
            // keep that gap.
            if (iNowDistance < iFixedDistance)
            {
                lbSignalName.Height = pointRef.Y - pointTemp.Y - iFixedDistance;
            }
            // Stored so the next resize moves controls by the new change only.
            iWindowWidth = this.Width;
            iWindowHeight = this.Height;
            this.Invalidate();
        }

        /// <summary>
        /// While the search box has focus, the Enter key runs Search; on leaving it, Enter runs
        /// Select again.
        /// </summary>
        private void tbSearch_Enter(object sender, System.EventArgs e)
        {
            this.AcceptButton = btSearch;
        }

        private void tbSearch_Leave(object sender, System.EventArgs e)
        {
            this.AcceptButton = btSelect;
        }
        #endregion
    }
}
