/*
 * Builds the SPECTRUM_CONFIG request from six public settings, which start at fixed defaults or
 * are copied from an earlier SpectrumConfigGetCommand; the reply carries nothing to read.
 */
using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
	public class SpectrumConfigSetCommand : AbstractCommand
	{
		#region Member Fields
		public bool IsVBWOn = false;
		public double Fcent = 1E9;
		public double Fspan = 5E8;
		public double RL = 20;
		public double RBW = 5E6;
		public double VBW = 500000;
		#endregion
		public AbstractCommand.ResponseHandlerDelegate<SpectrumConfigSetCommand> ResponseHandler = null;

		public SpectrumConfigSetCommand()
			: base()
		{
		}

		/// <summary>
		/// Copies all six settings from the given command; a null argument throws
		/// NullReferenceException.
		/// </summary>
		public SpectrumConfigSetCommand(SpectrumConfigGetCommand LastConfiguration)
			: base()
		{
			this.Fcent = LastConfiguration.Fcent;
			this.Fspan = LastConfiguration.Fspan;
			this.RL = LastConfiguration.RL;
			this.RBW = LastConfiguration.RBW;
			this.IsVBWOn = LastConfiguration.IsVBWOn;
			this.VBW = LastConfiguration.VBW;
		}

		#region Overrides
		public override string Tx
		{
			get
			{
				// Wire order differs from the field order: Fcent, Fspan, RBW, ON or OFF, VBW, then
				// RL last, each separated by ParameterSeparator. VBW is sent even when IsVBWOn is
				// false.
				string Result = String.Format("SPECTRUM_CONFIG ");
				Result += Fcent.ToString(NFI) + ParameterSeparator;
				Result += Fspan.ToString(NFI) + ParameterSeparator;
				Result += RBW.ToString(NFI) + ParameterSeparator;
				if (IsVBWOn)
				{
					Result += ("ON");
				}
				else
				{
					Result += ("OFF");
				}
				Result += ParameterSeparator;
				Result += VBW.ToString(NFI) + ParameterSeparator;
				Result += RL.ToString(NFI);
				return Result;
			}
		}

		protected override void Parse()
		{
			// SPECTRUM_CONFIG 2E9,4E9,100000,OFF,500000,21
			m_PreparserOutput = null;
		}

		protected internal override void OnResponse()
		{
			if (ResponseHandler != null)
			{
				ResponseHandler(this);
			}
		}
		#endregion
	}
}
