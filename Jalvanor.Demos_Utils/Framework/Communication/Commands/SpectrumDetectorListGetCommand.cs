/*
 * Requests SPECTRUM_DETECTOR_LIST? and stores the detector names from the reply: Parse reads a
 * leading count, then that many entries trimmed of spaces and quotes, and Count and the indexer
 * expose the result. A bad count, or a list shorter than the count, becomes a parser CommandError.
 */
using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
	public class SpectrumDetectorListGetCommand : AbstractCommand
	{
		public AbstractCommand.ResponseHandlerDelegate<SpectrumDetectorListGetCommand> ResponseHandler = null;

		private List<string> m_DetectorList = new List<string>();

		public int Count
		{
			get
			{
				return m_DetectorList.Count;
			}
		}

		public string this[int Index]
		{
			get
			{
				return m_DetectorList[Index];
			}
		}

		#region Overrides
		public override string Tx
		{
			get
			{
				string Result = String.Format("SPECTRUM_DETECTOR_LIST?");
				return (Result);
			}
		}

		private void ParseTraces(List<string> Parameters, int count)
		{
			// Clearing first means that parsing again replaces the names instead of appending to
			// them.
			m_DetectorList.Clear();
			for (int i = 0; i < count; i++)
			{
				m_DetectorList.Add(Parameters[i + 1].Trim().Trim('\"'));
			}
		}

		protected override void Parse()
		{
			try
			{
				int NumberOfTraces = int.Parse(m_PreparserOutput[0]);
				ParseTraces(m_PreparserOutput, NumberOfTraces);
			}
			catch (Exception)
			{
				m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
			}
			finally
			{
				m_PreparserOutput = null;
			}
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
