/*
 * Adds LNB settings to the demo shell as a feature: a toolbar button opens an edit dialog, a tab
 * page shows the four values, and the settings are loaded from and saved to XML. Reading and
 * writing the device state are asynchronous chains. Each command is raised through SendCmd with a
 * response handler, and each handler sends the next command only when the previous one validated.
 * Both chains run power, polarization, band, then voltage correction, and both stop after power
 * when power is off. m_ConfigData is the shared state that the dialog, the read handlers, the XML
 * load and the set chain all use.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using Jalvanor.Demos_Utils.Framework.ToolBox;
using Jalvanor.Demos_Utils.Framework.Shell;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;


namespace Jalvanor.Demos_Utils.Framework.Features.Lnb
{
	public class LnbFeature: IDemoFeature
	{
	#region "Private fields"
		/// <summary>
		/// Updated in place by the dialog and the read handlers, but replaced wholesale by the
		/// ConfigData setter and by XML load.
		/// </summary>
		private LnbData         m_ConfigData = new LnbData(); 

		/// <summary>
		/// Set false when the power read returns a Command-category error. While false, reads and
		/// sends skip the device and report completion at once, until ResetIsAvailable is called.
		/// </summary>
		private bool m_IsAvailable = true;
		private bool m_IsVisible = true;
		/// <summary>
		/// Passed back in every completion event so the receiver can tell a pass over all features
		/// from a single operation.
		/// </summary>
		private bool m_IsLoop = false;

		private bool m_UseMenuItems = false;
		private bool m_UseDisplayItems = false;

	#endregion

	#region "Private controls"
		/// <summary>
		/// Holds the separator first, then the button; MenuItems returns this array.
		/// </summary>
		private ToolStripItem[] m_MenuItems;

		private ToolStripSeparator tssLnb = new ToolStripSeparator();
		private ToolStripButton tsbLnb = new ToolStripButton();

		private TabPage[] m_ConfigTabPages;
		private TabPage tbpLnb = new TabPage();
		private TableLayoutPanel tlpLnb = new TableLayoutPanel();
		private Display dspLnb01 = new Display();

	#endregion

	#region "C'tor"

		/// <summary>
		/// Builds the controls eagerly, so MenuItems and ConfigTabPages are non-null as soon as
		/// construction finishes.
		/// </summary>
		public LnbFeature()
		{
			InitializeMenuComponents();
			InitializeDisplayComponents();
		}

#endregion

	#region "Protected methods"
		protected void InitializeMenuComponents()
		{
			tssLnb.Name = "tssLnb";
			tssLnb.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbLnb
			// 
			tsbLnb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			tsbLnb.ImageTransparentColor = System.Drawing.Color.Magenta;
			tsbLnb.Name = "tsbLnb";
			tsbLnb.Size = new System.Drawing.Size(42, 22);
			tsbLnb.Text = "LNB...";
			// A click opens the dialog, and choosing OK there pushes the settings to the device.
			tsbLnb.Click += new EventHandler(this.tsbLnb_Click);

			//Compose temporaril toolstrip array
			m_MenuItems = new ToolStripItem[] {tssLnb, tsbLnb};
		}

		private void tsbLnb_Click(object sender, EventArgs e)
		{
			ShowDialog();
		}

		protected void InitializeDisplayComponents()
		{
			// 
			// tbpLnb
			// 
			tbpLnb.BackColor = Color.Gainsboro;
			tbpLnb.Controls.Add(tlpLnb);
			tbpLnb.Location = new System.Drawing.Point(4, 22);
			tbpLnb.Margin = new System.Windows.Forms.Padding(0);
			tbpLnb.Name = "tbpLnb";
			tbpLnb.Size = new System.Drawing.Size(1032, 84);
			tbpLnb.TabIndex = 1;
			tbpLnb.Text = "LNB";
			// 
			// tlpLnb
			// 
			this.tlpLnb.ColumnCount = 4;
			this.tlpLnb.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.0F));
			this.tlpLnb.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.0F));
			this.tlpLnb.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.0F));
			this.tlpLnb.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.0F));
			this.tlpLnb.Controls.Add(this.dspLnb01, 0, 0);
			this.tlpLnb.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpLnb.Location = new System.Drawing.Point(0, 0);
			this.tlpLnb.Margin = new System.Windows.Forms.Padding(0);
			this.tlpLnb.Name = "tlpLnb";
			this.tlpLnb.RowCount = 1;
			this.tlpLnb.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100.0F));
			this.tlpLnb.Size = new System.Drawing.Size(1032, 84);
			this.tlpLnb.TabIndex = 1;
			// 
			// dspLnb01
			// 
			dspLnb01.BackColor = System.Drawing.Color.Silver;
			dspLnb01.BackColorValues = System.Drawing.Color.White;
			dspLnb01.Dock = System.Windows.Forms.DockStyle.Fill;
			dspLnb01.ForeColorValues = System.Drawing.SystemColors.ControlText;
			dspLnb01.Location = new System.Drawing.Point(0, 0);
			dspLnb01.Margin = new System.Windows.Forms.Padding(0);
			dspLnb01.Name = "dspLnb01";
			dspLnb01.Size = new System.Drawing.Size(258, 84);
			dspLnb01.TabIndex = 0;
			// Slots 1 to 4 are power, polarization, band and voltage correction;
			// UpdateDisplayControls fills their texts in the same order.
			dspLnb01.Value01Designator = "Power:";
			dspLnb01.Value01Text = "";
			dspLnb01.Value01Visible = true;
			dspLnb01.Value02Designator = "Polarization:";
			dspLnb01.Value02Text = "";
			dspLnb01.Value02Visible = true;
			dspLnb01.Value03Designator = "Band:";
			dspLnb01.Value03Text = "";
			dspLnb01.Value03Visible = true;
			dspLnb01.Value04Designator = "Volt. correction:";
			dspLnb01.Value04Text = "";
			dspLnb01.Value04Visible = true;

			//Compose temporaril tab page array
			m_ConfigTabPages = new TabPage[] { tbpLnb };
		}
		public void ResetDisplayControls()
		{
			if (dspLnb01 == null)
			{
				return;
			}

			dspLnb01.Clear();
		}
		/// <summary>
		/// This is the only path that makes the feature available again after a failed power read.
		/// </summary>
		public void ResetIsAvailable()
		{
			m_IsAvailable = true;
		}
		/// <summary>
		/// Called only when a read chain ends successfully, either after a power-off read or after
		/// the voltage-correction read.
		/// </summary>
		private void UpdateDisplayControls()
		{
			if (dspLnb01 == null || m_ConfigData == null)
			{
				return;
			}

			dspLnb01.Value01Text = m_ConfigData.TextPower;
			dspLnb01.Value02Text = m_ConfigData.TextPolarization;
			dspLnb01.Value03Text = m_ConfigData.TextBand;
			dspLnb01.Value04Text = m_ConfigData.TextVoltCorr;
		}
	#endregion


	#region "Public properties"
		public bool IsAvailable
		{
			get { return m_IsAvailable; }
		}

		public bool IsVisible
		{
			get { return m_IsVisible; }
			set { m_IsVisible = value; }
		}

		public bool UseMenuItems
		{
			get { return m_UseMenuItems; }
			set { m_UseMenuItems = value; }
		}

		public bool UseDisplayItems
		{
			get { return m_UseDisplayItems; }
			set { m_UseDisplayItems = value; }
		}

		public bool IsIndependent
		{
			get { return true; }
		}

		public string FeatureName
		{
			get { return "LnbFeature";}
		}

		public ToolStripItem[] MenuItems
		{
			get	{ return m_MenuItems;}
		}

	
		public TabPage[] ConfigTabPages
		{
			get	{ return m_ConfigTabPages;}
		}

		public LnbData ConfigData
		{
			get { return m_ConfigData;}
			set { m_ConfigData = value;}
		}
	#endregion

	#region "Public events"
		/// <summary>
		/// Raised when a chain ends, or immediately when the feature is unavailable or hidden; a
		/// chain stopped by a failed command raises neither of these.
		/// </summary>
		public event DemoFeatureEventHandler ReadConfigurationCompleted;
		public event DemoFeatureEventHandler SendConfigurationCompleted;

		/// <summary>
		/// Subscribers receive every command this class issues; the ResponseHandler set on each
		/// command drives the next step of the chain.
		/// </summary>
		public event SendCmdEventHandler SendCmd;
		public event SendCmdEventHandler CommandError;

	#endregion

	#region "Public methods"
		/// <summary>
		/// The dialog starts from the current settings. On OK the four values are copied into
		/// m_ConfigData and the set chain starts. It returns true only for OK, which means the
		/// commands were raised, not that the device accepted them. The dialog is disposed whether
		/// or not OK was chosen.
		/// </summary>
		public bool ShowDialog()
		{
			bool bres = false;

			uiSetLnb ui = new uiSetLnb(m_ConfigData);


			if (InputContainer.Show(ui) == DialogResult.OK)
			{
				m_ConfigData.IsPowerOn = ui.IsPowerOn;
				m_ConfigData.IsHPolarization = ui.IsHPolarization;
				m_ConfigData.IsHighBand = ui.IsHighBand;
				m_ConfigData.IsVoltCorrOn = ui.IsVoltCorrOn;

				// a single operation, not a loop over all features
				m_IsLoop = false;
				SetLnbProperties();
				bres = true;
			}

			// Release...
			ui.Dispose();
			ui = null;

			return bres;
		}
		/// <summary>
		/// When the feature is available and visible, this starts the read chain with the power
		/// query. Otherwise it reports completion at once so a loop over features keeps moving.
		/// </summary>
		public void ReadConfiguration(bool IsLoop)
		{
			m_IsLoop = IsLoop;

			if (m_IsAvailable && m_IsVisible)
			{
				LnbCtrlGetCommand Cmd = new LnbCtrlGetCommand();

				Cmd.ResponseHandler = LnbCtrlGet_Handler;
				OnSendCmd(Cmd);
			}
			else
			{
				if (ReadConfigurationCompleted != null)
				{
					ReadConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
				}
			}

		}

		/// <summary>
		/// Same gating as ReadConfiguration; the set chain writes whatever m_ConfigData currently
		/// holds.
		/// </summary>
		public void SendConfiguration(bool IsLoop)
		{
			m_IsLoop = IsLoop;

			if (m_IsAvailable && m_IsVisible)
			{
				SetLnbProperties();
			}
			else
			{
				if (SendConfigurationCompleted != null)
				{
					SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
				}
			}

		}

		/// <summary>
		/// Returns false and leaves m_ConfigData untouched when there is no LnbFeature child.
		/// Because m_ConfigData is passed as out, it is replaced by whatever the parser assigns
		/// whenever the parser returns normally. Any exception, for example from a null xmlNode, is
		/// stored in Error and gives false.
		/// </summary>
		public bool TryReadXmlUserConfig(XmlNode xmlNode, ref Exception Error)
		{
			bool bRes = false;
			XmlNode xmlChildNode = null;

			try
			{
				// Parse all attributes that have been saved to config file
				xmlChildNode = xmlNode.SelectSingleNode("LnbFeature");
				if (xmlChildNode != null)
				{
					bRes = Base.TryParseXmlNodeToObject<LnbData>(xmlChildNode, out m_ConfigData, ref Error);
				}
			}
			catch(Exception Ex)
			{
				Error = Ex;
			}

			return bRes;
		}

		/// <summary>
		/// The stored values are wrapped in an LnbFeature element, matching what
		/// TryReadXmlUserConfig looks for. The result is the helper's result, or false when an
		/// exception is stored in Error.
		/// </summary>
		public bool TryWriteXmlUserConfig(XmlTextWriter xmlTextWriter, ref Exception Error)
		{
			bool bRes = false;

			try
			{
				xmlTextWriter.WriteStartElement("LnbFeature");
				bRes = Base.TryWriteObjectToXmlTxtWriter(xmlTextWriter, m_ConfigData, ref Error);
				xmlTextWriter.WriteEndElement();
			}
			catch (Exception Ex)
			{
				Error = Ex;
			}

			return bRes;
		}
	#endregion
	
	#region "Private methods"
		/// <summary>
		/// With no SendCmd subscriber the command goes nowhere, so its handler never runs and the
		/// chain never completes.
		/// </summary>
		private void OnSendCmd(AbstractCommand Cmd)
		{
			if (SendCmd != null)
			{
				SendCmd(this, new SendCmdEventArgs(Cmd));
			}
		}

		/// <summary>
		/// Returns true for NoError or Warning, so a Warning still lets a chain continue. Any other
		/// category, a null command, or a null Error raises CommandError and returns false.
		/// </summary>
		private bool ValidateCommand(AbstractCommand Cmd)
		{
			bool bRes = false;

			if (Cmd != null && Cmd.Error != null)
			{
				switch (Cmd.Error.Category)
				{
					case ErrorCategory.NoError:
					case ErrorCategory.Warning:
						bRes = true;
						break;

					default:
						if (CommandError != null)
						{
							CommandError(this, new SendCmdEventArgs(Cmd));
						}
						break;
				}
			}
			else if (CommandError != null)
			{
				CommandError(this, new SendCmdEventArgs(Cmd));
			}

			return bRes;
		}
	#endregion

	#region "Command handlers"
		/// <summary>
		/// Clears the display before anything else, so a failed chain leaves it empty.
		/// </summary>
		private void LnbCtrlGet_Handler(LnbCtrlGetCommand Command)
		{
			ResetDisplayControls();

			// Handle notification on commnd execution fail
			if (Command.Error != null && Command.Error.Category == ErrorCategory.Command)
			{
				m_IsAvailable = false;
				if (ReadConfigurationCompleted != null)
				{
					ReadConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
				}
			}
			else if (ValidateCommand(Command))
			{
				m_ConfigData.IsPowerOn = Command.IsPowerOn;

				// When power is off, polarization, band and voltage correction are not queried,
				// and the display shows their previously held values.
				if (Command.IsPowerOn)
				{
					//Next read parameters sequentalliy
					LnbCtrlPolGetCommand currentCmd = new LnbCtrlPolGetCommand();
					currentCmd.ResponseHandler = LnbCtrlPolGet_Handler;
					OnSendCmd(currentCmd);
				}
				else
				{
					UpdateDisplayControls();
					if (ReadConfigurationCompleted != null)
					{
						ReadConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
					}
				}

			}

		}
		/// <summary>
		/// Stores polarization and then queries the band.
		/// </summary>
		private void LnbCtrlPolGet_Handler(LnbCtrlPolGetCommand Command)
		{
			if (ValidateCommand(Command))
			{
				m_ConfigData.IsHPolarization = Command.IsHorizontal;

				LnbCtrlBandGetCommand currentCmd = new LnbCtrlBandGetCommand();
				currentCmd.ResponseHandler = LnbCtrlBandGet_Handler;
				OnSendCmd(currentCmd);
			}
		}
		/// <summary>
		/// Stores the band and then queries voltage correction.
		/// </summary>
		private void LnbCtrlBandGet_Handler(LnbCtrlBandGetCommand Command)
		{
			if (ValidateCommand(Command))
			{
				m_ConfigData.IsHighBand = Command.IsHighband;

				LnbCtrlVoltageCorrectionGetCommand currentCmd = new LnbCtrlVoltageCorrectionGetCommand();
				currentCmd.ResponseHandler = LnbCtrlVoltageCorrectionGet_Handler;
				OnSendCmd(currentCmd);
			}
		}
		/// <summary>
		/// Last read step: refreshes the display and reports completion.
		/// </summary>
		private void LnbCtrlVoltageCorrectionGet_Handler(LnbCtrlVoltageCorrectionGetCommand Command)
		{
			if (ValidateCommand(Command))
			{
				m_ConfigData.IsVoltCorrOn = Command.IsOn;

				UpdateDisplayControls();
				if (ReadConfigurationCompleted != null)
				{
					ReadConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
				}
			}
		
		}


		/// <summary>
		/// Only power is sent here; the other three settings follow from the handlers, in order,
		/// after each response validates.
		/// </summary>
		private void SetLnbProperties()
		{
			LnbCtrlSetCommand cmd = new LnbCtrlSetCommand();
			cmd.PowerOn = m_ConfigData.IsPowerOn;

			cmd.ResponseHandler = LnbCtrlSet_Handler;
			OnSendCmd(cmd);
		}

		private void LnbCtrlSet_Handler(LnbCtrlBaseSetCommand Command)
		{
			if (ValidateCommand(Command))
			{
				// With power off, the remaining three settings are not sent and completion is
				// reported immediately.
				if (m_ConfigData.IsPowerOn)
				{
					LnbCtrlPolSetCommand polCmd = new LnbCtrlPolSetCommand();
					polCmd.Horizontal = m_ConfigData.IsHPolarization;
					polCmd.ResponseHandler = LnbCtrlPolSet_Handler;
					OnSendCmd(polCmd);
				}
				else if (SendConfigurationCompleted != null)
				{
					SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
				}

			}

		}
		/// <summary>
		/// Polarization accepted, so the band is sent next.
		/// </summary>
		private void LnbCtrlPolSet_Handler(LnbCtrlBaseSetCommand Command)
		{
			if (ValidateCommand(Command))
			{
				LnbCtrlBandSetCommand cmd = new LnbCtrlBandSetCommand();
				cmd.HighBand = m_ConfigData.IsHighBand;
				cmd.ResponseHandler = LnbCtrlBandSet_Handler;
				OnSendCmd(cmd);
			}
		}
		/// <summary>
		/// Band accepted, so voltage correction is sent next.
		/// </summary>
		private void LnbCtrlBandSet_Handler(LnbCtrlBaseSetCommand Command)
		{
			if (ValidateCommand(Command))
			{
				LnbCtrlVoltageCorrectionSetCommand cmd = new LnbCtrlVoltageCorrectionSetCommand();
				cmd.On = m_ConfigData.IsVoltCorrOn;
				cmd.ResponseHandler = LnbCtrlVoltageCorrectionSet_Handler;
				OnSendCmd(cmd);
			}
		}
		/// <summary>
		/// Last set step: completion is raised only if voltage correction validated.
		/// </summary>
		private void LnbCtrlVoltageCorrectionSet_Handler(LnbCtrlBaseSetCommand Command)
		{
			if (ValidateCommand(Command))
			{
				if (SendConfigurationCompleted != null)
				{
					SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
				}
			}
		}
	#endregion

	}
}
