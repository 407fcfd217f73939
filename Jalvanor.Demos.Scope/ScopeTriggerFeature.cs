using System;
using System.Xml;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Jalvanor.Demos_Utils.Framework.Shell;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;

namespace Jalvanor.Demos.Scope
{
	[ComVisible( false )]
	public class ScopeTriggerFeature : IDemoFeature
	{
		bool m_AvgAvailable = true;
		/// <summary>
		/// TryReadXmlUserConfig replaces this object rather than updating it, so references taken
		/// earlier through ConfigData then point to the old object.
		/// </summary>
		ScopeTriggerConfigData m_ConfigData = new ScopeTriggerConfigData();
		/// <summary>Availability of this feature.</summary>
		private bool m_IsAvailable = true;
		/// <summary>Display flags for the graphical representation of this demo feature.</summary>
		private bool m_IsVisible = true;

		public ScopeTriggerFeature()
		{
		}

		/// <summary>Availability of this feature after loading a device driver.</summary>
		public bool IsAvailable
		{
			get { return m_IsAvailable; }
		}
		/// <summary>Availability of the AVG trace (primary trace) of this feature after loading a device driver.</summary>
		public bool AvgAvailable
		{
			get { return m_AvgAvailable; }
		}


        /// <summary>Display visibility of this feature.</summary>
        public bool IsVisible
        {
            get { return m_IsVisible; }
            set { m_IsVisible = value; }
        }

        /// <summary>
        /// Unlike ScopeFeature, this feature reports itself as independent, so the shell may
        /// navigate to it at any time.
        /// </summary>
        public bool IsIndependent
        {
            get { return true; }
        }

        private bool m_UseMenuItems = false;
		public bool UseMenuItems
		{
			get { return m_UseMenuItems; }
            set { m_UseMenuItems = value; }
		}

        private bool m_UseDisplayItems = false;
        public bool UseDisplayItems
        {
            get { return m_UseDisplayItems; }
            set { m_UseDisplayItems = value; }
        }

		/// <summary>
		/// Read demo feature name.
		/// </summary>
		/// <value>
		/// Demo feature name.
		/// </value>
		public string FeatureName
		{
			get
			{
				return "ScopeTriggerFeature";
			}
		}

		/// <summary>
		/// Read MenuItem array of the IDemoFeature (persistent = valid as long as instance is alive).
		/// </summary>
		/// <value>
		/// ToolStripItem array.
		/// </value>
		public ToolStripItem[ ] MenuItems
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Read TabPage array of the IDemoFeature (persistent = valid as long as instance is alive).
		/// </summary>
		/// <value>
		/// TabPage array.
		/// </value>
		public TabPage[ ] ConfigTabPages
		{
			get
			{
				return null;
			}
		}
 
		/// <summary>
		/// Get reference to the trigger configuration data.
		/// </summary>
		public ScopeTriggerConfigData ConfigData
		{
			get { return m_ConfigData; }
		}


		public void ResetDisplayControls()
		{
		}

		/// <summary>Set availability value to true in order to force verification at next device detecting action.</summary>
		/// <remarks>This is useful when a defect feature instance caused availability values to be negative.</remarks>
		public void ResetIsAvailable()
		{
			m_IsAvailable = true;
		}

		/// <summary>
		/// Loop flag passed back in completion events. The setters and Arm/Break clear it, so an
		/// overlapping request changes what a pending response reports.
		/// </summary>
		private bool m_IsLoop;
		public event DemoFeatureEventHandler ReadConfigurationCompleted;

		/// <summary>
		/// Read configuration from hardware.
		/// </summary>
		/// <param name="IsLoop">Flag signalling if this call is part of a command loop</param>
		public void ReadConfiguration( bool IsLoop )
		{
			// The read chain runs trigger level list, delay list, then the current trigger
			// settings. Each step runs only after the previous response validates, and a failure
			// ends the chain without ReadConfigurationCompleted.
			m_IsLoop = IsLoop;

			ScopeTrigerLevelListGetCommand TriggerLevelListGetCommand = new ScopeTrigerLevelListGetCommand();
			TriggerLevelListGetCommand.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate< ScopeTrigerLevelListGetCommand >( TriggerLevelListGet_Handler );

			OnSendCmd( TriggerLevelListGetCommand );
		}

		public event DemoFeatureEventHandler SendConfigurationCompleted;

		/// <summary>Send the trigger configuration to the hardware.</summary>
		public void SendConfiguration( bool IsLoop )
		{
			m_IsLoop = IsLoop;
			SendScopeTriggerConfigCommand();
		}

		/// <summary>
		/// Restore the trigger configuration from XML.
		/// </summary>
		/// <param name="xmlNode">XmlNode.</param>
		/// <param name="Error">Exception.</param>
		/// <returns>True if successful; otherwise false.</returns>
		public bool TryReadXmlUserConfig( XmlNode xmlNode, ref Exception Error )
		{
			bool RetVal = false;
			XmlNode Node = null;

			try
			{
				// Selects a direct child named ScopeTriggerFeature of the given node.
				Node = xmlNode.SelectSingleNode( "ScopeTriggerFeature" );
				if ( Node != null )
				{
					// The out argument replaces m_ConfigData with whatever the helper assigns,
					// even when parsing fails.
					RetVal = Demos_Utils.Framework.ToolBox.Base.TryParseXmlNodeToObject( Node, out m_ConfigData, ref Error );
				}
			}
			catch( Exception e )
			{
				Error = e;
			}

			return RetVal;
		}

		/// <summary>
		/// Write the trigger configuration to XML.
		/// </summary>
		/// <param name="xmlTextWriter">XmlTextWriter.</param>
		/// <param name="Error">Exception.</param>
		/// <returns>True if successful; otherwise false.</returns>
		public bool TryWriteXmlUserConfig( XmlTextWriter xmlTextWriter, ref Exception Error )
		{
			bool RetVal = false;

			try
			{
				// The element name must match the one read back by TryReadXmlUserConfig. An
				// exception before WriteEndElement leaves the element open.
				xmlTextWriter.WriteStartElement( "ScopeTriggerFeature" );
				RetVal = Demos_Utils.Framework.ToolBox.Base.TryWriteObjectToXmlTxtWriter( xmlTextWriter, m_ConfigData, ref Error );
				xmlTextWriter.WriteEndElement();
			}
			catch( Exception e )
			{
				Error = e;
			}

			return RetVal;
		}

		/// <summary>
		/// Requires TriggerLevel and TriggerDelay to be set, because both are dereferenced. Either
		/// one is null before a read or when the read found no matching list entry. Both values are
		/// sent as ValueRel.
		/// </summary>
		private void SendScopeTriggerConfigCommand()
		{
			ScopeTriggerConfigSetCommand ScopeTriggerConfigSetCommand = new ScopeTriggerConfigSetCommand();
			ScopeTriggerConfigSetCommand.TriggerMode = m_ConfigData.TriggerMode;
			ScopeTriggerConfigSetCommand.TriggerLevel = m_ConfigData.TriggerLevel.ValueRel;
			ScopeTriggerConfigSetCommand.Slope = m_ConfigData.TriggerSlope;
			ScopeTriggerConfigSetCommand.Delay = m_ConfigData.TriggerDelay.ValueRel;
			ScopeTriggerConfigSetCommand.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate< ScopeTriggerConfigSetCommand >( ScopeTriggerConfigSet_Handler );

			OnSendCmd( ScopeTriggerConfigSetCommand );
		}

		private void ScopeTriggerConfigSet_Handler( ScopeTriggerConfigSetCommand Command )
		{
			if ( ValidateCommand( Command ) == true )
			{
				if ( SendConfigurationCompleted != null ) { SendConfigurationCompleted( this, new DemoFeatureEventArgs( this, m_IsLoop ) ); }
			}
		}

		/// <summary>
		/// Each setter stores one value and resends the full trigger configuration as a non-loop
		/// request.
		/// </summary>
		public void SetTriggerMode( ScopeTriggerMode Value )
		{
			m_ConfigData.TriggerMode = Value;
			m_IsLoop = false;
			SendScopeTriggerConfigCommand();
		}
		public void SetTriggerLevel( ScopeTrigerLevelListGetCommand.ScopeTriggerLevelItem Value )
		{
			m_ConfigData.TriggerLevel = Value;
			m_IsLoop = false;
			SendScopeTriggerConfigCommand();
		}
		public void SetTriggerSlope( ScopeSlopeMode Value )
		{
			m_ConfigData.TriggerSlope = Value;
			m_IsLoop = false;
			SendScopeTriggerConfigCommand();
		}
		public void SetTriggerDelay( ScopeTrigerDelayListGetCommand.ScopeTriggerDelayItem Value )
		{
			m_ConfigData.TriggerDelay = Value;
			m_IsLoop = false;
			SendScopeTriggerConfigCommand();
		}
		private void TriggerLevelListGet_Handler( ScopeTrigerLevelListGetCommand Command )
		{
			if ( ValidateCommand( Command ) == true )
			{
				// The lists are refilled on every read so that the lookups in
				// ScopeTriggerConfigGet_Handler match the device's current entries.
				m_ConfigData.TriggerLevelList.Clear();
				for ( int i = 0; i < Command.Count; i++ )
				{
					m_ConfigData.TriggerLevelList.Add( Command[ i ] );
				}

				ScopeTrigerDelayListGetCommand TriggerDelayListGetCommand = new ScopeTrigerDelayListGetCommand();
				TriggerDelayListGetCommand.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate< ScopeTrigerDelayListGetCommand >( TriggerDelayListGet_Handler );

				OnSendCmd( TriggerDelayListGetCommand );
			}
		}
		private void TriggerDelayListGet_Handler( ScopeTrigerDelayListGetCommand Command )
		{
			if ( ValidateCommand( Command ) == true )
			{
				m_ConfigData.TriggerDelayList.Clear();
				for ( int i = 0; i < Command.Count; i++ )
				{
					m_ConfigData.TriggerDelayList.Add( Command[ i ] );
				}

				ScopeTriggerConfigGetCommand ScopeTriggerConfigGetCommand = new ScopeTriggerConfigGetCommand();
				ScopeTriggerConfigGetCommand.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate< ScopeTriggerConfigGetCommand >( ScopeTriggerConfigGet_Handler );

				OnSendCmd( ScopeTriggerConfigGetCommand );
			}
		}
		private void ScopeTriggerConfigGet_Handler( ScopeTriggerConfigGetCommand Command )
		{
			if ( ValidateCommand( Command ) == true )
			{
				m_ConfigData.TriggerMode = Command.TriggerMode;
				m_ConfigData.TriggerSlope = Command.Slope;

				ScopeTrigerLevelListGetCommand.ScopeTriggerLevelItem TriggerLevelItem = null;
				foreach ( ScopeTrigerLevelListGetCommand.ScopeTriggerLevelItem Item in m_ConfigData.TriggerLevelList )
				{
					// Matched by ValueRel, the same field that SendScopeTriggerConfigCommand sends
					// back. The first equal entry wins, and no match leaves TriggerLevel null.
					if ( Item.ValueRel == Command.TriggerLevel )
					{
						TriggerLevelItem = Item;
						break;
					}
				}
				m_ConfigData.TriggerLevel = TriggerLevelItem;

				ScopeTrigerDelayListGetCommand.ScopeTriggerDelayItem TriggerDelayItem = null;
				foreach ( ScopeTrigerDelayListGetCommand.ScopeTriggerDelayItem Item in m_ConfigData.TriggerDelayList )
				{
					// No matching delay leaves TriggerDelay null, which makes the next send throw.
					if ( Item.ValueRel == Command.Delay )
					{
						TriggerDelayItem = Item;
						break;
					}
				}
				m_ConfigData.TriggerDelay = TriggerDelayItem;

				if ( ReadConfigurationCompleted != null ) { ReadConfigurationCompleted( this, new DemoFeatureEventArgs( this, m_IsLoop ) ); }
			}
		}

		/// <summary>
		/// Arm and break report completion with IsLoop false, regardless of m_IsLoop.
		/// </summary>
		public void ArmTrigger()
		{
			ScopeTriggerArmCommand ScopeTriggerArmCommand = new ScopeTriggerArmCommand();
			ScopeTriggerArmCommand.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate< ScopeTriggerArmCommand >( ScopeTriggerArm_Handler );

			m_IsLoop = false;
			OnSendCmd( ScopeTriggerArmCommand );
		}
		private void ScopeTriggerArm_Handler( ScopeTriggerArmCommand Command )
		{
			if ( ValidateCommand( Command ) == true )
			{
				if ( SendConfigurationCompleted != null ) { SendConfigurationCompleted( this, new DemoFeatureEventArgs( this, false ) ); }
			}
		}

		public void BreakTrigger()
		{
			ScopeTriggerBreakCommand ScopeTriggerBreakCommand = new ScopeTriggerBreakCommand();
			ScopeTriggerBreakCommand.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate< ScopeTriggerBreakCommand >( ScopeTriggerBreak_Handler );

			m_IsLoop = false;
			OnSendCmd( ScopeTriggerBreakCommand );
		}
		private void ScopeTriggerBreak_Handler( ScopeTriggerBreakCommand Command )
		{
			if ( ValidateCommand( Command ) == true )
			{
				if ( SendConfigurationCompleted != null ) { SendConfigurationCompleted( this, new DemoFeatureEventArgs( this, false ) ); }
			}
		}

		#region Event handling

		public event SendCmdEventHandler SendCmd;
		public event SendCmdEventHandler CommandError;

		/// <summary>
		/// Without a SendCmd subscriber the command is dropped and its response handler never runs.
		/// </summary>
		private void OnSendCmd( AbstractCommand Cmd )
		{
			if ( SendCmd != null ) { SendCmd( this, new SendCmdEventArgs( Cmd ) ); }
		}

		private bool ValidateCommand( AbstractCommand Cmd )
		{
			bool RetVal = false;

			// A missing command or Error object counts as failure and raises CommandError.
			if ( ( Cmd != null ) &&
				 ( Cmd.Error != null ) )
			{
				// If no error occurred, everything is fine
				if ( Cmd.Error.Category == Demos_Utils.Framework.Communication.Commands.ErrorCategory.NoError )
				{
					RetVal = true;
				}
				// We have received warnings.
				else if ( Cmd.Error.Category == Demos_Utils.Framework.Communication.Commands.ErrorCategory.Warning )
				{
					// We ignore the warning, the result is valid
					RetVal = true;
				}
				else
				{
					// In this case the result is not valid!
					if ( CommandError != null ) { CommandError( this, new SendCmdEventArgs( Cmd ) ); }
				}
			}
			else
			{
				if ( CommandError != null ) { CommandError( this, new SendCmdEventArgs( Cmd ) ); }
			}

			return RetVal;
		}

		#endregion
 
	}
}
