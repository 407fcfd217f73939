using System;

using Jalvanor.Demos_Utils.Framework.Communication.Commands;

namespace Jalvanor.Demos_Utils.Framework.Features.Preamp
{
	/// <summary>
	/// Event data carrying the new state of the preamp.
	/// </summary>
	public class PreampStateEventArgs : EventArgs
	{
		private PreampGetCommand.Preamp_States m_State = PreampGetCommand.Preamp_States.NOT_SUPPORTED;

		#region Construction and initialization
		/// <summary>
		/// Creates a new instance of the <see cref="PreampStateEventArgs"/> class.
		/// </summary>
		/// <param name="State">The state of the preamp.</param>
		public PreampStateEventArgs(PreampGetCommand.Preamp_States State)
		{
			m_State = State;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the state of the preamp control after loading a configuration.
		/// </summary>
		public PreampGetCommand.Preamp_States State
		{
			get{return m_State;}
			// Every handler receives the same instance, so a change made here is seen by later
			// handlers.
			set{m_State = value;}
		}
		#endregion
		/// <summary>
		/// Returns the state as text.
		/// </summary>
		/// <returns>The name of the state.</returns>
		public override string ToString()
		{
			// Gives the enum member name, or the number for an undefined value.
			return this.State.ToString();
		}

	}
}
