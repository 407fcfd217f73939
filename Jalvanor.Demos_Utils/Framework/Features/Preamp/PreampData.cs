using System.Xml.Serialization;

using Jalvanor.Demos_Utils.Framework.Communication.Commands;

namespace Jalvanor.Demos_Utils.Framework.Features.Preamp
{
	/// <summary>
	/// Class to save and restore the last preamp settings of the configurated device.
	/// </summary>
	/// <remarks>
	/// Class used for the serialization into the user.config but also for control purposes.
	/// </remarks>
	public class PreampData
	{
		/// <summary>
		/// Stays NOT_SUPPORTED until a state is assigned, including after the parameterless
		/// constructor that XML deserialization uses.
		/// </summary>
		private PreampGetCommand.Preamp_States m_State = PreampGetCommand.Preamp_States.NOT_SUPPORTED;

		#region construction and initialization
		/// <summary>
		/// Creates a new instance of the <see cref="PreampData"/> class.
		/// </summary>
		public PreampData(){}

		/// <summary>
		/// Creates a new instance of the <see cref="PreampData"/> class.
		/// </summary>
		public PreampData(PreampGetCommand.Preamp_States State)
		{
			m_State = State;
		}

		/// <summary>
		/// Creates a new instance of the <see cref="PreampData"/> class.
		/// </summary>
		public PreampData(PreampData ObjectToCopy)
		{
			// A null ObjectToCopy throws here.
			m_State = ObjectToCopy.State;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the state of the preamp control after loading a configuration.
		/// </summary>
		public PreampGetCommand.Preamp_States State
		{
			get{return m_State;}
			// XmlSerializer writes only public read/write properties, so this setter is needed for
			// the state to be saved.
			set{m_State = value;}
		}

		/// <summary>
		/// Gets the state of the preamp control as text.
		/// </summary>
		[XmlIgnore]
		public string TextState
		{
			// Derived from State, so it is not stored separately.
			get{return m_State.ToString();}
		}

		#endregion

	}
}
