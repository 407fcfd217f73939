/*
 * A modal dialog that lists self-test detail records, one row per item, with a pass/fail symbol in
 * the State column. It returns Ignore or Cancel to the caller and can copy rows to the clipboard.
 * The constructors are private, so the static Show overloads are the only entry point: they build
 * the form, skip it if construction disposed it, show it modally and dispose it afterwards. The
 * title-bar close command is disabled, so the buttons decide the result. DetailsItem turns each
 * record into a row, and DetailsSubItem carries the image index that the owner-draw handler
 * paints.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;

namespace Jalvanor.Demos_Utils.Framework.Communication.Widgets
{
    public partial class SelftestMsgBox : Form
    {
        /// <summary>
        /// The Win32 CS_NOCLOSE class style, which disables the window's Close command and
        /// title-bar close button.
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 0x200;

        Pen SelectedItemPen = new Pen(Color.Red, 2);
        Communication.Commands.SelftestDetailGetCommand m_Data = null;

        // -------------------------------------------------------
        private SelftestMsgBox()
        {
            InitializeComponent();

            if (!this.DesignMode)
            {
                this.btnIgnore.Enabled = false;
                this.btnCancel.Enabled = false;

                MessageBox.Show(this, "No data to show!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }

        // -----------------------------------------------------------------------------------
        private SelftestMsgBox(Communication.Commands.SelftestDetailGetCommand Data)
        {
            InitializeComponent();
            if (!this.DesignMode)
            {
                if (Data == null)
                {
                    this.btnIgnore.Enabled = false;
                    this.btnCancel.Enabled = false;

                    MessageBox.Show(this, "No data to show!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                    return;
                }

                m_Data = Data;
                // Runs only outside the designer, after m_Data is set, because it builds rows from
                // that data.
                Initialize();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Added to the class style on every window creation, so the close button stays
                // disabled.
                cp.ClassStyle |= CP_NOCLOSE_BUTTON;
                return cp;
            }
        }

        // -----------------------------------------------------------------------------------
        public static DialogResult Show(Communication.Commands.SelftestDetailGetCommand Data)
        {
            DialogResult Result = DialogResult.Cancel;

            // If the constructor closed and disposed the form, Show returns Cancel without
            // displaying anything.
            SelftestMsgBox FrmDetails = new SelftestMsgBox(Data);
            if (FrmDetails.IsDisposed)
                return Result;
            FormCollection fc = Application.OpenForms;
            // Uses the first open form as owner so that the dialog centres on it (StartPosition is
            // CenterParent); with no open forms it is shown without an owner.
            if (fc.Count > 0)
                Result = FrmDetails.ShowDialog(fc[0]);
            else
                Result = FrmDetails.ShowDialog();

            // A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
            // disposed here explicitly.
            FrmDetails.Dispose();

            return Result;
        }

        // -----------------------------------------------------------------------------------
        public static DialogResult Show(IWin32Window owner, Communication.Commands.SelftestDetailGetCommand Data)
        {
            DialogResult Result = DialogResult.Cancel;

            SelftestMsgBox FrmDetails = new SelftestMsgBox(Data);
            if (FrmDetails.IsDisposed)
                return Result;
            Result = FrmDetails.ShowDialog(owner);

            FrmDetails.Dispose();

            return Result;
        }

        // -----------------------------------------------------------------------------------
        private void Initialize()
        {
            // Clears both items and columns, then rebuilds the columns in the order DetailsItem
            // adds its sub-items.
            this.lsvDetails.Clear();
            this.lsvDetails.GridLines = true;
            this.lsvDetails.View = View.Details;
            this.lsvDetails.LabelEdit = false;
            this.lsvDetails.Scrollable = true;
            this.lsvDetails.OwnerDraw = true;

            // Width -2 sizes a column to its header text; State keeps a fixed 58 pixels to hold
            // the symbol.
            this.lsvDetails.Columns.Add("Selftest", -2, System.Windows.Forms.HorizontalAlignment.Left);
            this.lsvDetails.Columns.Add("Name", -2, System.Windows.Forms.HorizontalAlignment.Left);
            this.lsvDetails.Columns.Add("Step", -2, System.Windows.Forms.HorizontalAlignment.Center);
            this.lsvDetails.Columns.Add("State", 58, System.Windows.Forms.HorizontalAlignment.Center);
            this.lsvDetails.Columns.Add("Comment", -2, System.Windows.Forms.HorizontalAlignment.Left);
            this.lsvDetails.Columns.Add("ErrorNo", -2, System.Windows.Forms.HorizontalAlignment.Center);

            if (m_Data != null)
            {
                for (int i = 0; i < m_Data.Count; i++)
                {
                    this.lsvDetails.Items.Add(new DetailsItem(m_Data[i]));
                }
            }
            this.lsvDetails.Invalidate();

            // Enables the buttons only once data is loaded, reversing the null-data path in the
            // constructor.
            this.btnCancel.Enabled = true;
            this.btnIgnore.Enabled = true;
        }


        // -----------------------------------------------------------------------------------
        private void lsvDetails_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // Headers are drawn by the system; only sub-items are custom-drawn.
            e.DrawDefault = true;
        }

        // -----------------------------------------------------------------------------------
        private void lsvDetails_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Only a DetailsSubItem with an index that exists in imlSymbols is painted here; every
            // other cell falls back to default drawing.
            if (e.SubItem is DetailsSubItem Symbol
                && Symbol.ImageIndex > -1 && Symbol.ImageIndex  < this.imlSymbols.Images.Count)
            {
                // Background.
                e.DrawBackground();
                // Selected rows get the highlight colour while the list has focus and a muted
                // colour otherwise, so the symbol cell matches the rest of the row.
                if (e.Item.Selected)
                {
                    if ((e.ItemState & ListViewItemStates.Focused) > 0)
                    {
                        e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
                    }
                    else
                    {
                        e.Graphics.FillRectangle(SystemBrushes.InactiveBorder, e.Bounds);
                    }
                }

                // Draw symbol.
                int i = e.Bounds.X + (e.Bounds.Width  - this.imlSymbols.ImageSize.Width ) / 2;
                // Centres the image in the cell; for example, a 58-pixel-wide cell with a 16-pixel
                // image starts the image 21 pixels from the cell's left edge.
                int j = e.Bounds.Y + (e.Bounds.Height - this.imlSymbols.ImageSize.Width ) / 2;

                Point Pt = new Point(i, j);
                this.imlSymbols.Draw(e.Graphics, Pt, Symbol.ImageIndex);
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        // -------------------------------------------------------
        public class DetailsSubItem : ListViewItem.ListViewSubItem
        {
            /// <summary>
            /// -1 means no image, which the draw handler treats as a plain cell.
            /// </summary>
            int m_ImageIndex = -1;

            /// <summary>
            /// Used for text-only cells; the image index stays -1.
            /// </summary>
            public DetailsSubItem(ListViewItem owner, string Text) : base(owner, Text)
            {
            }

            public DetailsSubItem(ListViewItem owner, string Text, int ImageIndex) : base(owner, Text)
            {
                m_ImageIndex = ImageIndex;
            }

            public int ImageIndex
            {
                get
                {
                    return m_ImageIndex;
                }
            }
        }

        // -------------------------------------------------------
        public class DetailsItem : ListViewItem
        {
            private Communication.Commands.SelftestDetailGetCommand.SelftestDetailItem m_Data;

            public DetailsItem(Communication.Commands.SelftestDetailGetCommand.SelftestDetailItem Data) : base()
            {
                m_Data = Data;
                // The order of the Text and SubItems calls must match the column order set up in
                // Initialize.
                this.Text = Data.Number.ToString();                // Column-Index 0
                this.SubItems.Add(Data.Name);                      // Column-Index 1
                this.SubItems.Add(Data.Step);                      // Column-Index 2
                // A passed state maps to image 1 and a failed state to image 0, matching the order
                // of the images in imlSymbols; the cell text is left empty.
                this.SubItems.Add(new DetailsSubItem(this, "", ((Data.State) ? 1 : 0))); // Column-Index 3
                this.SubItems.Add(Data.Comment);                   // Column-Index 4
                this.SubItems.Add(Data.ErrorNo.ToString());        // Column-Index 5
            }

            /// <summary>
            /// Keeps the source record so that Copy can format selected rows from the data rather
            /// than from the displayed text.
            /// </summary>
            public Communication.Commands.SelftestDetailGetCommand.SelftestDetailItem Data
            {
                get
                {
                    return m_Data;
                }
            }
        }

        // -------------------------------------------------------
        private void lsvDetails_MouseMove(object sender, MouseEventArgs e)
        {
            ListViewItem Item = lsvDetails.GetItemAt(e.X, e.Y);
            // Tag marks an item already handled, so each item is redrawn only the first time the
            // pointer passes over it.
            if(Item != null && Item.Tag == null)
            {
                lsvDetails.Invalidate(Item.Bounds);
                Item.Tag = "tagged";
            }
        }

        // -------------------------------------------------------
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Sets the result explicitly and closes, which ends ShowDialog with Cancel.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        // -------------------------------------------------------
        private void btnIgnore_Click(object sender, EventArgs e)
        {
            // Ends ShowDialog with Ignore, the result the caller reads as "continue".
            this.DialogResult = DialogResult.Ignore;
            this.Close();
        }

        // -------------------------------------------------------
        private void btnCopy_Click(object sender, EventArgs e)
        {
            StringBuilder UserItems = new StringBuilder();

            // With no data, nothing is appended and the clipboard is left unchanged.
            if (m_Data != null)
            {
                UserItems.AppendLine(Communication.Commands.SelftestDetailGetCommand.SelftestDetailItem.GetHeadline());

                // Copies only the selected rows when any are selected, and otherwise every record,
                // always under one headline line.
                if (this.lsvDetails.SelectedItems.Count > 0)
                {
                    for (int i = 0; i < this.lsvDetails.SelectedItems.Count; i++)
                    {
                        if (this.lsvDetails.SelectedItems[i] is DetailsItem Item)
                        {
                            UserItems.AppendLine(Item.Data.ToString());
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < m_Data.Count; i++)
                    {
                        UserItems.AppendLine(m_Data[i].ToString());
                    }
                }
            }
            if (UserItems.Length > 0)
            {
                // Passing true keeps the text on the clipboard after the application exits.
                Clipboard.SetDataObject(UserItems.ToString(), true);
            }
        }
    }
}
