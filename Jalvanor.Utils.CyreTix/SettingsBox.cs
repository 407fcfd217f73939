using System;
using System.Windows.Forms;

namespace Jalvanor.Utils.CyreTix {
    // Summary:
    //      Dialog for editing the application settings.
    public partial class SettingsBox : Form {
        /// <summary>
        /// This is the caller's object, not a copy. OK writes straight into it.
        /// </summary>
        AppSettings m_SettingsData;

        /// <summary>
        /// Constructor without data; reports an error and closes the window.
        /// </summary>
        SettingsBox() {
            this.InitializeComponent();
            // Starts as Cancel, so closing by the title bar or btnCancel reports Cancel.
            this.DialogResult = DialogResult.Cancel;
            if (!this.DesignMode) {
                MessageBox.Show(this, "No data to show!", "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }

        /// <summary>
        /// Constructor that shows the given settings.
        /// </summary>
        /// <param name="SettingsData">Dataclass from main window</param>
        SettingsBox(AppSettings SettingsData) {
            this.InitializeComponent();
            this.DialogResult = DialogResult.Cancel;
            if (!this.DesignMode) {
                if (SettingsData == null) {
                    MessageBox.Show(this, "No data to show!", "Error",
                           MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                    return;
                }
                m_SettingsData = SettingsData;
                this.Initialize();
            }
        }
        /// <summary>
        /// Shows window and returns user respond
        /// </summary>
        public static new DialogResult Show(IWin32Window owner, AppSettings SettingsData) {
            return Show(owner, SettingsData, null);
        }
        /// <summary>
        /// Shows window with tab selection and returns user respond
        /// </summary>
        public static new DialogResult Show(IWin32Window owner, AppSettings SettingsData, string StartTabName) {
            SettingsBox n_View = new SettingsBox(SettingsData);

            // Falls back to the first tab when the name is empty or unknown.
            if (!String.IsNullOrEmpty(StartTabName) && n_View.tbcSettings.TabPages.ContainsKey(StartTabName))
                n_View.tbcSettings.SelectTab(StartTabName);
            else if (n_View.tbcSettings.TabCount > 0)
                n_View.tbcSettings.SelectTab(0);
            n_View.ShowDialog(owner);
            DialogResult returnvalue = n_View.DialogResult;
            // A form shown with ShowDialog is not disposed on close. The result is read first,
            // then the form is released here.
            n_View.Dispose();
            return returnvalue;
        }
        /// <summary>
        /// Copies current AppSettings data to user interface
        /// </summary>
        void Initialize() {
            if (m_SettingsData == null)
                return;
            // NumericUpDown.Value throws ArgumentOutOfRangeException when the stored time is
            // outside the control's Minimum/Maximum.
            nudMinimumSearchTime.Value = Convert.ToDecimal(m_SettingsData.MinimumSearchTime);
            ipbSearchMask.Value = m_SettingsData.SearchMask;
        }

        void btnCancel_Click(object sender, EventArgs e) {
            this.Close();
        }

        void btnOK_Click(object sender, EventArgs e) {
            try {
                // Convert.ToInt32 rounds half to even, so 2.5 becomes 2. If the next line throws,
                // this value stays written and the result is Abort.
                m_SettingsData.MinimumSearchTime = Convert.ToInt32(nudMinimumSearchTime.Value);
                m_SettingsData.SearchMask = ipbSearchMask.Value;
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception) {
                this.DialogResult = DialogResult.Abort;
            }
            this.Close();
        }
    }
}
