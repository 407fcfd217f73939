/*
 * A user control for one thumbnail view. It places a ThumbnailGraph inside a bordered panel, with
 * a header that holds an enable checkbox and a title, and binds both to a ThumbnailData object.
 * That data object holds the view's state. Its PropertyChanged event drives the graph's X range
 * and the selection border, and bindings keep the checkbox and title in step with it. Clicks
 * select the view and raise Selected, double-clicks on the header open a title dialog, and the
 * graph's ChangeFrequencyRange event opens an Fmin/Fmax dialog. New spectrum values reach the
 * graph only while the view is enabled.
 */
using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.Shell;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using System.Resources;
using System.Xml.Serialization;
using System.ComponentModel;
using System;

using System.Windows.Forms;
using System.Drawing;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;

namespace Jalvanor.Demos.SpectrumMultiView
{
    public partial class ThumbnailGraphItem : UserControl
    {
        #region  events

        /// <summary>
        /// Raised by OnSelected, after the data has been marked selected, with event arguments
        /// built from this control.
        /// </summary>
        public event ThumbnailEventHandler Selected;
        /// <summary>
        /// Relays the graph's YAxisDoubleClick, with the graph as sender.
        /// </summary>
        public event EventHandler YAxisDoubleClick;       
        #endregion

        #region  class variables
        /// <summary>
        /// The bound state. The second constructor stores the caller's object itself, not a copy,
        /// so title, selection, enable and range edits made here change that object.
        /// </summary>
        private ThumbnailData m_Data;
        #endregion

        #region Constructor..
        /// <summary>
        /// m_Data must be assigned before SetupDataBindings runs, and InitializeComponent must run
        /// first because the bindings use the designer-created controls and binding source.
        /// </summary>
        public ThumbnailGraphItem()
        {
            m_Data = new ThumbnailData();
            InitializeComponent();
            // Setup data bindings. Call this after Initialize properties/data load
            SetupDataBindings();
        }

        /// <summary>
        /// A null ItemData makes SetupDataBindings return early, so nothing is bound; Title then
        /// returns an empty string, IsSelected returns false and ItemIndex returns 0.
        /// </summary>
        public ThumbnailGraphItem(ThumbnailData ItemData)
        {
            m_Data = ItemData;
            InitializeComponent();
            // Setup data bindings. Call this after Initialize properties/data load
            SetupDataBindings();
        }
        #endregion
        #region  public members

        public ThumbnailData Data
        {
            get { return m_Data; }
        }

        /// <summary>
        /// Reads and writes the checkbox directly. Because Checked is bound to the data's
        /// IsActivated with OnPropertyChanged, setting this property also updates the data and
        /// toggles the graph's visibility through CheckedChanged.
        /// </summary>
        public bool IsActivated
        {
            get 
            { 
                return cbxEnableThumbnail.Checked;
            }

            set 
            {
                cbxEnableThumbnail.Checked = value;
            }
        }

        /// <summary>
        /// Writes go to the data only. The border changes only when m_Data_PropertyChanged receives
        /// an IsSelected or empty property name.
        /// </summary>
        public bool IsSelected
        {
            get 
            {
                if (m_Data == null) { return false; }
                return m_Data.IsSelected;
            }
            set
            {
                if (m_Data == null) { return; }
                m_Data.IsSelected = value;                
            }
        }

        public string Title
        {
            get { 
                if (m_Data==null) { return string.Empty; }
                return m_Data.Title; 
            }
            set
            {
                if (m_Data == null) { return; }
                m_Data.Title = value;
            } 
        }

        public int ItemIndex 
        {
            get
            {
                if (m_Data == null) { return 0; }
                return m_Data.ItemIndex;
            }
        }

        /// <summary>
        /// XMin and XMax read the graph's current scale, not the data's Fmin and Fmax.
        /// </summary>
        public double XMin
        {
            get { return thumbnailGraph1.XScaleMin; }
        }

        public double XMax
        {
            get { return thumbnailGraph1.XScaleMax; }
        }

        #endregion

        #region public members - methods
        /// <summary>
        /// Passed straight to the graph; the Y range is not stored in the data.
        /// </summary>
        public void SetYAxisRange(double YMin, double YMax)
        {
            thumbnailGraph1.SetYAxisRange(YMin, YMax);
        }

        /// <summary>
        /// Sets both bounds while the data's notifications are suspended, then resumes them. The
        /// graph is never updated here directly, only through m_Data_PropertyChanged.
        /// </summary>
        public void SetXAxisRange(double XMin, double XMax)
        {
            m_Data.SuspendPropertyChanged();
            m_Data.Fmin = XMin;
            m_Data.Fmax = XMax;
            m_Data.ResumePropertyChanged(true);
        }

        /// <summary>
        /// A disabled view skips drawing, because the command, unit, change flag and reference
        /// level reach the graph only while the checkbox is checked.
        /// </summary>
        public void OnNewValues(SpectrumBaseGetCommand Command, string actUnit, double Fmax, bool ParametersChanged, double ReferenceLevel)
        {
            if (cbxEnableThumbnail.Checked)
            {
                thumbnailGraph1.OnNewValues(Command, actUnit, ParametersChanged, ReferenceLevel);
            }
        }

        #endregion

        #region  private methods..

        /// <summary>
        /// Only a DialogResult.OK result writes the title. Any exception leaves the title
        /// unchanged, and the dialog is disposed in the finally block in both cases.
        /// </summary>
        private void SetTitle()
        {
            uiSetTitle Dialog = null;
            try
            {
                Dialog = new uiSetTitle(Data.Title);
                if (InputContainer.Show(this, Dialog) == DialogResult.OK)
                {
                    Data.Title = Dialog.ThumbnailTitle;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (Dialog != null)
                {
                    Dialog.Dispose();
                    Dialog = null;
                }
            }
        }


        /// <summary>
        /// On OK this applies the new range and then selects this view, which raises Selected if a
        /// handler is attached.
        /// </summary>
        private void SetFrequencyRange()
        {
            uiSetFminFmax Dialog = null;
            try
            {
                Dialog = new uiSetFminFmax(Data.Fmin, Data.Fmax);
                if (InputContainer.Show(this, Dialog) == DialogResult.OK)
                {
                    SetXAxisRange(Dialog.Fmin, Dialog.Fmax);
                    OnSelected();
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                if (Dialog != null)
                {
                    Dialog.Dispose();
                    Dialog = null;
                }
            }
        }

        /// <summary>
        /// With no data this returns before any binding or tooltip is set up. The handler is
        /// attached before ResumePropertyChanged(true), so any notification that the call raises
        /// already reaches m_Data_PropertyChanged.
        /// </summary>
        private void SetupDataBindings()
        {
            if (m_Data == null) { return; }

            m_DataBindingSource.DataSource = m_Data;
            m_Data.PropertyChanged += new PropertyChangedEventHandler(m_Data_PropertyChanged);

            cbxEnableThumbnail.DataBindings.Add(new Binding("Checked", m_DataBindingSource, "IsActivated", true, DataSourceUpdateMode.OnPropertyChanged));
            lblTitle.DataBindings.Add(new Binding("Text", m_DataBindingSource, "Title", true, DataSourceUpdateMode.OnPropertyChanged));

            m_DataBindingSource.ResetBindings(true);
            m_Data.ResumePropertyChanged(true);

            ttToolTip.SetToolTip(lblTitle, "Use 'DoubleClick' to set the name of the view");
            ttToolTip.SetToolTip(pnlHeader, "Use 'DoubleClick' to set the name of the view");
        }

        /// <summary>
        /// An empty property name counts as a change to every property and updates both the axis
        /// and the border. "Fmin" updates only the axis, and a name such as "Title" only refreshes
        /// the bindings.
        /// </summary>
        private void m_Data_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (m_Data == null) { return; }
            m_DataBindingSource.ResetBindings(false);  // Mono's bindings don't follow the item's PropertyChanged

            if (e.PropertyName.Equals(string.Empty) || e.PropertyName.Equals("Fmin") || e.PropertyName.Equals("Fmax"))
            {
                thumbnailGraph1.SetXAxisRange(m_Data.Fmin, m_Data.Fmax);
            }

            if (e.PropertyName.Equals(string.Empty) || e.PropertyName.Equals("IsSelected"))
            {
                SetSelectionBorder(m_Data.IsSelected);
            }
        }

        /// <summary>
        /// The unselected values of Silver and 1.5 match the border settings from the designer.
        /// </summary>
        private void SetSelectionBorder(bool IsSelected)
        {
            if (IsSelected)
            {
                rrpBorder.BorderColor = Color.Red;
                rrpBorder.BorderWidth = 2.0f;
            }
            else
            {
                rrpBorder.BorderColor = Color.Silver;
                rrpBorder.BorderWidth = 1.5f;
            }
        }

        private void thumbnailGraph1_ChangeFrequencyRange(object sender, EventArgs e)
        {
            SetFrequencyRange();
        }

        /// <summary>
        /// Unchecking hides the graph, and Invalidate repaints the control without it.
        /// </summary>
        private void cbxEnableThumbnail_CheckedChanged(object sender, EventArgs e)
        {
            thumbnailGraph1.Visible = cbxEnableThumbnail.Checked;
            this.Invalidate();
        }

        /// <summary>
        /// Without a Selected handler nothing happens at all, and the data is not marked as
        /// selected either.
        /// </summary>
        private void OnSelected()
        {
            if (Selected != null)
            {
                if (m_Data != null)
                {
                    m_Data.IsSelected = true;
                }
                Selected(this, new ThumbnailEventArgs(this));
            }
        }

        private void thumbnailGraph1_Click(object sender, EventArgs e)
        {
            OnSelected();
        }

        /// <summary>
        /// Acts only on a disabled view: the click enables it and then selects it. A click on the
        /// border of an enabled view does nothing.
        /// </summary>
        private void rrpBorder_Click(object sender, EventArgs e)
        {
            if (IsActivated == true) { return; }
            IsActivated = true;
            OnSelected();
        }
       
        /// <summary>
        /// Double-clicking the title label or the header panel opens the same title dialog.
        /// </summary>
        private void lblTitle_DoubleClick(object sender, EventArgs e)
        {
            SetTitle();
        }

        private void pnlHeader_DoubleClick(object sender, EventArgs e)
        {
            SetTitle();   
        }

        private void thumbnailGraph1_YAxisDoubleClick(object sender, EventArgs e)
        {
            if (YAxisDoubleClick != null)
            {
                YAxisDoubleClick(sender, e);
            }
        }
        #endregion
    }
}
