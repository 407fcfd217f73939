/*
 * Shows a multi-channel power reply as a read-only grid with three descriptive columns (service,
 * frequency range, RBW) followed by one value column per used trace. OnNewValues rebuilds the
 * whole grid only when parameters changed or the grid's shape no longer matches the reply, and
 * otherwise rewrites just the value cells. Row and value data come from the first trace's service
 * items and from ViewGraph's Channels, ChannelName and ChannelValue helpers. HzText formats
 * frequencies from a three-decimal copy of the shared number format.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.ToolBox;

namespace Jalvanor.Demos.MultiChannelPower
{
    /// <summary>
    /// Table of the multi-channel power: one row per service (name, frequency range, RBW) and one value column per trace.
    /// </summary>
    public class ViewTable : UserControl
    {
        #region Private Variables
        private Label lblInfo;
        private DataGridView dgvTable;

        /// <summary>
        /// A new NumberFormatInfo is culture-independent, so values use '.' as the decimal
        /// separator until NFI is set.
        /// </summary>
        private NumberFormatInfo m_NFI = new NumberFormatInfo();

        //columns before the value columns: service, frequency range, RBW
        private const int m_FirstValueColumn = 3;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the table.
        /// </summary>
        public ViewTable()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.dgvTable = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTable)).BeginInit();
            this.SuspendLayout();

            this.lblInfo.Dock = DockStyle.Top;
            this.lblInfo.Height = 18;
            this.lblInfo.TextAlign = ContentAlignment.MiddleCenter;

            this.dgvTable.AllowUserToAddRows = false;
            this.dgvTable.AllowUserToDeleteRows = false;
            this.dgvTable.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTable.BackgroundColor = Color.WhiteSmoke;
            this.dgvTable.Dock = DockStyle.Fill;
            this.dgvTable.ReadOnly = true;
            this.dgvTable.RowHeadersVisible = false;
            this.dgvTable.Name = "dgvTable";

            this.Controls.Add(this.dgvTable);
            this.Controls.Add(this.lblInfo);
            this.Name = "ViewTable";
            this.Size = new Size(860, 488);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTable)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the globalization number format info.
        /// </summary>
        public NumberFormatInfo NFI
        {
            get { return m_NFI; }
            set { m_NFI = value; }
        }

        /// <summary>
        /// Gets or sets the text of the info label above the table (e.g. "[Chart update paused]").
        /// </summary>
        public string InfoLabelText
        {
            get { return lblInfo.Text; }
            set { lblInfo.Text = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Removes all rows and columns.
        /// </summary>
        public void ResetDisplayControls()
        {
            dgvTable.Rows.Clear();
            dgvTable.Columns.Clear();
        }

        /// <summary>
        /// Shows the values of a new MCP? reply: rebuilds rows and columns when the parameters changed, else updates the values.
        /// </summary>
        public void OnNewValues(MCPGetCommand Command, string Unit, bool ParametersChanged)
        {
            // Command[0] is read below, so a reply with no used traces leaves the grid unchanged.
            if (Command == null || Command.NoOfUsedTraces < 1)
            {
                return;
            }
            int services = Command[0].NoOfValues;
            int channels = ViewGraph.Channels(Command);

            // The shape check forces a rebuild even without ParametersChanged; with 2 traces the
            // grid needs 3 + 2 = 5 columns and one row per channel.
            if (ParametersChanged || dgvTable.Columns.Count != m_FirstValueColumn + Command.NoOfUsedTraces || dgvTable.Rows.Count != channels)
            {
                ResetDisplayControls();
                dgvTable.Columns.Add("Service", "Service");
                dgvTable.Columns.Add("Range", "Frequency range");
                dgvTable.Columns.Add("RBW", "RBW");
                for (int t = 0; t < Command.NoOfUsedTraces; t++)
                {
                    dgvTable.Columns.Add(Command[t].Name, Command[t].Name + " / " + Unit);
                }
                // Services come from the first trace only; the channels after them get a name row
                // whose range and RBW cells stay empty.
                for (int s = 0; s < services; s++)
                {
                    MCPGetCommand.ServiceItem service = Command[0][s];
                    dgvTable.Rows.Add(service.TabServiceName, HzText(service.TabFMin) + " - " + HzText(service.TabFMax), HzText(service.TabRBW));
                }
                for (int s = services; s < channels; s++)
                {
                    dgvTable.Rows.Add(ViewGraph.ChannelName(Command[0], s));
                }
            }

            for (int t = 0; t < Command.NoOfUsedTraces; t++)
            {
                for (int s = 0; s < channels; s++)
                {
                    double value = ViewGraph.ChannelValue(Command[t], s);
                    // Cell column is offset by the three descriptive columns; a value of -12.3456
                    // shows as "-12.35", and anything at or below MinusInfinity shows "---".
                    dgvTable[m_FirstValueColumn + t, s].Value = (value > AbstractCommand.MinusInfinity) ? value.ToString("F2", m_NFI) : "---";
                }
            }
        }
        #endregion

        #region Private Methods
        private string HzText(double Value)
        {
            string text;
            // Cloning keeps the three-decimal setting from changing m_NFI, which the value cells
            // still format with two decimals.
            NumberFormatInfo nfi = (NumberFormatInfo)m_NFI.Clone();
            nfi.NumberDecimalDigits = 3;
            Base.TryParseDoubleToHz(Value, nfi, true, out text);
            return text;
        }
        #endregion
    }
}
