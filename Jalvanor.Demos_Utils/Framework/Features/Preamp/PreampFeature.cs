using System;
using System.Windows.Forms;
using System.Xml;
using Jalvanor.Demos_Utils.Framework.ToolBox;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using Jalvanor.Demos_Utils.Framework.Shell;

using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;


namespace Jalvanor.Demos_Utils.Framework.Features.Preamp
{
	/// <summary>
	/// Feature for the preamp state. A read and a write each take a single command, and the
	/// device's own answer decides whether the feature counts as available.
	/// </summary>
	public class PreampFeature : IDemoFeature
	{
		#region Features - Declarations
		#region Event-Declarations and shortcuts
    public event DemoFeatureEventHandler ReadConfigurationCompleted;
    public event DemoFeatureEventHandler SendConfigurationCompleted;

    public event SendCmdEventHandler SendCmd;
    public event SendCmdEventHandler CommandError;
    public event PreampStateEventHandler PreampStateChanged;

		#endregion // Event-Declarations and shortcuts

		#region Config Data
		private PreampData m_ConfigData = new PreampData();
		#endregion
		#region common declarations
    private bool m_IsAvailable = true;
    private bool m_IsVisible = true;
    private bool m_IsLoop = false;
		#endregion // common declarations

		#region Widget declarations
		#region tsPreampTool
    //Seperator
    private ToolStripSeparator tssPreamp = new ToolStripSeparator();

	  //Button: preamp settings
    private ToolStripButton tsbPreamp = new ToolStripButton();
		
		#endregion //tsPreampTool

		#region tbpPreamp
    private TabPage tbpPreamp = new TabPage();
    private TableLayoutPanel tlpPreamp = new TableLayoutPanel();
    private Display dspPreamp01 = new Display();
		#endregion //tbpPreamp
		#endregion // Widget declarations

		#region Menu and Display items
		private bool m_UseMenuItems = false;
		private bool m_UseDisplayItems = false;
    private ToolStripItem[] m_MenuItems;
    private TabPage[] m_ConfigTabPages;
		#endregion # Menu and Display items

		#endregion // Declarations

		#region Construction and Initializing
		public PreampFeature()
		{
			InitializeMenuComponents();
			InitializeDisplayComponents();
		}

    /// <summary>
    /// Initializes the Menu items
    /// </summary>
		protected void InitializeMenuComponents()
		{
			//
			// tssPreamp
			//
			this.tssPreamp.Name = "tssPreamp";
			this.tssPreamp.Size = new System.Drawing.Size(6, 25);
			//
			// tsbPreamp
			//
			this.tsbPreamp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbPreamp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbPreamp.Name = "tsbPreamp";
			this.tsbPreamp.Size = new System.Drawing.Size(42, 22);
			this.tsbPreamp.Text = "Preamp...";
			this.tsbPreamp.Click += new System.EventHandler(tsbPreamp_Click);
			//
			// Menu items
			//
			m_MenuItems = new ToolStripItem[]{
        this.tssPreamp, 
        this.tsbPreamp};
		}

		private void tsbPreamp_Click(object sender, EventArgs e)
		{
			ShowDialog();
		}

    /// <summary>
    /// Initializes the Display items
    /// </summary>
		protected void InitializeDisplayComponents()
		{
			//
			// tbpPreamp
			//
			this.tbpPreamp.BackColor = System.Drawing.Color.Gainsboro;
			this.tbpPreamp.Controls.Add(this.tlpPreamp);
			this.tbpPreamp.Location = new System.Drawing.Point(4, 22);
			this.tbpPreamp.Margin = new System.Windows.Forms.Padding(0);
			this.tbpPreamp.Name = "tbpPreamp";
			this.tbpPreamp.Size = new System.Drawing.Size(1032, 84);
			this.tbpPreamp.TabIndex = 1;
			this.tbpPreamp.Text = "Preamp";
			//
			// tlpPreamp
			//
			this.tlpPreamp.ColumnCount = 4;
			// Four equal columns of 25%. At the page width of 1032 each is 258 wide, matching
			// dspPreamp01 in column 0.
			this.tlpPreamp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpPreamp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpPreamp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpPreamp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpPreamp.Controls.Add(this.dspPreamp01, 0, 0);
			this.tlpPreamp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpPreamp.Location = new System.Drawing.Point(0, 0);
			this.tlpPreamp.Margin = new System.Windows.Forms.Padding(0);
			this.tlpPreamp.Name = "tlpPreamp";
			this.tlpPreamp.RowCount = 1;
			this.tlpPreamp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpPreamp.Size = new System.Drawing.Size(1032, 84);
			this.tlpPreamp.TabIndex = 1;
			//
			// dspPreamp01
			//
			this.dspPreamp01.BackColor = System.Drawing.Color.Silver;
			this.dspPreamp01.BackColorValues = System.Drawing.Color.White;
			this.dspPreamp01.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dspPreamp01.ForeColorValues = System.Drawing.SystemColors.ControlText;
			this.dspPreamp01.Location = new System.Drawing.Point(0, 0);
			this.dspPreamp01.Margin = new System.Windows.Forms.Padding(0);
			this.dspPreamp01.Name = "dspPreamp01";
			this.dspPreamp01.Size = new System.Drawing.Size(258, 84);
			this.dspPreamp01.TabIndex = 0;
			this.dspPreamp01.Value01Designator = "State:";
			this.dspPreamp01.Value01Text = "";
			this.dspPreamp01.Value01Visible = true;
			// Only the state is shown, so value fields 2 to 4 are hidden and have no label.
			this.dspPreamp01.Value02Designator = "";
			this.dspPreamp01.Value02Text = "";
			this.dspPreamp01.Value02Visible = false;
			this.dspPreamp01.Value03Designator = "";
			this.dspPreamp01.Value03Text = "";
			this.dspPreamp01.Value03Visible = false;
			this.dspPreamp01.Value04Designator = "";
			this.dspPreamp01.Value04Text = "";
			this.dspPreamp01.Value04Visible = false;
			//
			// Display Items
			//
			m_ConfigTabPages = new TabPage[]{this.tbpPreamp};
		}
		#endregion // Construction and Initializing

		#region Methods and Event-Handling
		#region Common Methods
    /// <summary>
    /// Resets the displays of the feature.
    /// </summary>
    public void ResetDisplayControls()
    {
      if(this.dspPreamp01 == null){return;}

      this.dspPreamp01.Clear();
    }

    /// <summary>
    /// Sets the value of the <see cref="IsAvailable"/> to true.
    /// </summary>
    public void ResetIsAvailable()
    {
      m_IsAvailable = true;
    }

		/// <summary>
		/// Method to update all display controls.
		/// </summary>
		private void UpdateDisplayControls()
		{
			if(this.dspPreamp01 == null || m_ConfigData == null){return;}

			this.dspPreamp01.Value01Text 
				= this.m_ConfigData.TextState;
    }
    #endregion

		#region IDemoFeature Members
    /// <summary>
    /// Gets the information if the preamp feature is available.
    /// </summary>
    public bool IsAvailable
    {
      get{return m_IsAvailable;}
    }

    /// <summary>
    /// Gets or sets whether the preamp feature is visible.
    /// </summary>
    public bool IsVisible
    {
      get{return m_IsVisible;}
      set{m_IsVisible = value;}
    }
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IDemoFeature"/>-instance
		/// is to connect with the menustrip.
		/// </summary>
		public bool UseMenuItems
		{
			get{return m_UseMenuItems;}
			set{m_UseMenuItems = value;}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IDemoFeature"/>-instance
		/// is to connect with the displaygroup.
		/// </summary>
		public bool UseDisplayItems
		{
			get{return m_UseDisplayItems;}
			set{m_UseDisplayItems = value;}
		}

    /// <summary>
    /// Gets the information if the feature wants to initiate its user-dialog
    /// independently from the application dialogs or if it rpefers to push its
    /// widgets to the ShowDialog method from the demoshell.
    /// </summary>
    public bool IsIndependent
    {
      get{return true;}
    }

		/// <summary>
		/// Gets the name of the feature-class.
		/// </summary>
		public string FeatureName
		{
			get{ return "PreampFeature";}
		}

		/// <summary>
		/// Gets the collection of type <see cref="ToolStripItem"/> which represent
		/// the MenuStrip-Items for this feature.
		/// </summary>
    public ToolStripItem[] MenuItems
    {
      get{return m_MenuItems;}
    }
    /// <summary>
    /// Gets the collection of type <see cref="TabPage"/> which represent
    /// the Display-Items for this feature.
    /// </summary>
    public TabPage[] ConfigTabPages
    {
      get{return m_ConfigTabPages;}
    }

    /// <summary>
    /// Gets or sets the Configuration data.
    /// </summary>
    /// <returns><see cref="PreampData"/>.</returns>
    public PreampData ConfigData
    {
      get{return m_ConfigData;}
      set{m_ConfigData = value;}
    }

    /// <summary>
    /// Opens a window (which contains the widget of this feature as UserControl) 
    /// to get the User-Input.
    /// </summary>
    /// <returns>True if the User has clicked the OK-Button.</returns>
    /// <remarks>
    /// This method is called notably from the Menubar but could also be connected
    /// with a Displaytab.
    /// </remarks>
    public bool ShowDialog()
    {
			bool Result = false;

      // The dialog receives the feature itself rather than a copy of its data.
      uiSetPreamp ui = new uiSetPreamp(this);
      DialogResult Action = InputContainer.Show(ui);
      if (Action == DialogResult.OK)
      {
				this.m_ConfigData.State = ui.State;
				// This write goes through SendConfiguration, so nothing is sent when the feature
				// is unavailable or hidden; only SendConfigurationCompleted fires. Passing false
				// marks it as a single operation, not part of a loop.
				this.SendConfiguration(false);
				// True on OK whether or not the later write succeeds.
				Result = true;
      }
      ui.Dispose(); ui = null;
			return Result;
		}

    /// <summary>
    /// Reads the configuration of the device.
    /// </summary>
    public void ReadConfiguration(bool IsLoop)
    {
			// The flag is kept so the completion event raised later by PreampGet_Handler carries
			// it back.
			m_IsLoop = IsLoop;
			// When the feature is unavailable or hidden, no command is sent and
			// ReadConfigurationCompleted fires at once, so a loop over features continues.
			if(this.m_IsAvailable && this.m_IsVisible)
			{
    	  PreampGetCommand ModState = new PreampGetCommand();
    	  ModState.ResponseHandler 
    	    = new AbstractCommand.ResponseHandlerDelegate<PreampGetCommand>(PreampGet_Handler);
	      OnSendCmd(ModState);
	    }
	    else
	    {
	    	if(ReadConfigurationCompleted != null)
	    	{
	    		ReadConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
	  		}
			}
    }

    /// <summary>
    /// Writes the configuration of this feature to the device.
    /// </summary>
    public void SendConfiguration(bool IsLoop)
    {
    	m_IsLoop = IsLoop;
			if(this.m_IsAvailable && this.m_IsVisible)
			{
				SetPreampProperties();
			}
			else
			{
				if(this.SendConfigurationCompleted != null)
				{
					this.SendConfigurationCompleted
						(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
				}
			}
    }

    /// <summary>
    /// Reads the XMLNode of the user.config to get the last settings used with this feature.
    /// </summary>
    /// <remarks>
    /// The root node of the user.config contains the name <i>appSettings</i>. The child
    /// node <i>add</i> exists for each key (which must be unique) and contains the attribute
    /// <i>key</i> and the attribute <i>value</i>.<br/>
    /// The <paramref name="xmlNode"/> contains all nodes which corresponds to a specific section.
    /// The section node of this feature is named after <see cref="FeatureName"/>.
    /// </remarks>
    /// <param name="xmlNode">The xmlNode in the user.config.</param>
    /// <param name="Error">Reference to an Exception.</param>
    /// <returns>True if successful otherwise false.</returns>
    public bool TryReadXmlUserConfig(XmlNode xmlNode, ref Exception Error)
    {
      bool Result = false;
      XmlNode SectionNode = null;

      try
      {
        // Obtain section-node
        SectionNode = xmlNode.SelectSingleNode(this.FeatureName);

        if (SectionNode != null)
        {
          // Read last settings of feature
          Result = Base.TryParseXmlNodeToObject<PreampData>
            (SectionNode, out m_ConfigData, ref Error);
        }
      }
      catch (Exception ex) { Error = ex; }

      return Result;
    }

    /// <summary>
    /// Writes the XML-Data of the feature to the user.config.
    /// </summary>
    /// <param name="xmlTextWriter">The XmlTextWriter.</param>
    /// <param name="Error">Reference to an Exception.</param>
    /// <returns>True if Successful otherwise false</returns>
    public bool TryWriteXmlUserConfig(XmlTextWriter xmlTextWriter, ref Exception Error)
    {
      bool Result = false;

      try
      {
        xmlTextWriter.WriteStartElement(this.FeatureName);

        Result = Base.TryWriteObjectToXmlTxtWriter(xmlTextWriter, this.m_ConfigData, ref Error);

        xmlTextWriter.WriteEndElement();
      }
      catch (Exception ex) { Error = ex; }

      return Result;
    }
    #endregion // IDemoFeature Members

		/// <summary>
		/// Raises the SendCmd-Event.
		/// </summary>
		/// <param name="Cmd">The command to be sent</param>
    private void OnSendCmd(AbstractCommand Cmd)
    {
      if (SendCmd != null) { SendCmd(this, new SendCmdEventArgs(Cmd)); }
    }

    /// <summary>
    /// Checks the command if an error occured while it was performed.
    /// </summary>
    /// <param name="Cmd">The Command containing the error</param>
    /// <returns>True if information is o.k. otherwise false;</returns>
    /// <remarks>An error is represents by the property <see cref="AbstractCommand.Error"/></remarks>
    private bool ValidateCommand(AbstractCommand Cmd)
    {
      bool Result = false;

      // NoError and Warning count as success. Any other category, a null command or a null Error
      // raises CommandError and returns false.
      if (Cmd != null && Cmd.Error != null)
      {
        switch (Cmd.Error.Category)
        {
          case ErrorCategory.NoError:    // No error found
            Result = true;
            break;
          case ErrorCategory.Warning: // No error which cause trouble but should be handled
            Result = true;
            break;
          default:                    // Error occured
            if(this.CommandError != null){this.CommandError (this, new SendCmdEventArgs(Cmd));}
            break;
        }
      }
      else
      {
        if(this.CommandError != null){this.CommandError (this, new SendCmdEventArgs(Cmd));}
      }

      return Result;
    }

    /// <summary>
    /// Eventhandler for the PreampGetCommand.
    /// </summary>
    /// <param name="Command">PreampGetCommand.</param>
    private void PreampGet_Handler(PreampGetCommand Command)
    {
			// Cleared on every answer, so a NOT_SUPPORTED device leaves the display empty.
			ResetDisplayControls();

      // Only the reported state decides the outcome here. Command.Error is not checked and
      // ValidateCommand is not called, so a read never raises CommandError. NOT_SUPPORTED keeps
      // the feature unavailable until ResetIsAvailable.
      if (Command.PreampState == PreampGetCommand.Preamp_States.NOT_SUPPORTED)
			{
				this.m_IsAvailable = false;
				if(ReadConfigurationCompleted != null)
				{
					this.ReadConfigurationCompleted
						(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
				}
      }
      else
      {
        // PreampStateChanged fires only when the state differs from the stored one, so repeated
        // reads of the same state raise nothing. The first read compares against the PreampData
        // default or the value loaded from the user config.
        if (this.m_ConfigData.State != Command.PreampState)
        {
          this.m_ConfigData.State = Command.PreampState;
				
          if (PreampStateChanged != null)
          { PreampStateChanged(this, new PreampStateEventArgs (this.m_ConfigData.State)); }
        }
        
        UpdateDisplayControls();
				
        if (ReadConfigurationCompleted != null)
        { 
					this.ReadConfigurationCompleted
						(this, new DemoFeatureEventArgs(this, this.m_IsLoop)); 
				}
      }
		}
		/// <summary>
		/// Sends the preamp settings to the device.
		/// </summary>
		private void SetPreampProperties()
		{
			PreampSetCommand ModState = new PreampSetCommand();
			// Only the ON state switches the preamp on. Every other state sends false.
			ModState.PreampOn = (m_ConfigData.State == PreampGetCommand.Preamp_States.ON);
			ModState.ResponseHandler 
				= new AbstractCommand.ResponseHandlerDelegate<PreampSetCommand>(PreampSet_Handler);
			OnSendCmd(ModState);
		}
		/// <summary>
		/// EventHandler for the PreampSetCommand.
		/// </summary>
    /// <param name="Command">PreampSetCommand</param>
		private void PreampSet_Handler(PreampSetCommand Command)
		{
      // Completion fires first and whatever the outcome, so a loop moves on even after a failed
      // write. ValidateCommand is not used, so CommandError is not raised for a write.
      if(this.SendConfigurationCompleted != null)
      {
        this.SendConfigurationCompleted
          (this, new DemoFeatureEventArgs(this, this.m_IsLoop));
      }
      // Only error number 429 is shown to the user. MessageBox.Show is modal and blocks until
      // closed, and by then the completion handlers have already run.
      if(Command.Error != null && Command.Error.ErrorNo == 429)
      {
      	MessageBox.Show("\r\n" + Command.ToString() + ":\r\n" 
      	               + Command.Error.Message, "Communication" , 
                       MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
		}
    #endregion // Methods and Event-Handling
	}
}
