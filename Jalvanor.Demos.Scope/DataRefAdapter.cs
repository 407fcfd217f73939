/*
 * Presents one trace of a scope get-command as a sampled series for graph objects. It gives the
 * value count, a value for each index, and an axis that starts at UStart and steps by DeltaU.
 * UpdateData swaps in a new command but keeps the trace index, so one adapter follows successive
 * acquisitions.
 */
using System;

using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D;

namespace Jalvanor.Demos.Scope
{
	public class DataRefAdapter : IDataReference
	{
		ScopeBaseGetCommand m_Command;
		int m_TraceIndex;

		public DataRefAdapter( ScopeBaseGetCommand Command, int TraceIndex )
		{
			m_Command = Command;
			m_TraceIndex = TraceIndex;
		}

		public int NoOfValues
		{
			get
			{
				// A missing command or an out-of-range trace index reports zero values.
				if ( ( m_Command == null ) ||
						 ( m_Command.NoOfTraces < 1 ) ||
						 ( m_TraceIndex >= m_Command.NoOfTraces ) )
				{
					return 0;
				}

				int RetVal = 0;
				try
				{
					RetVal = Convert.ToInt32( m_Command[ m_TraceIndex ].NoOfValues );
				}
				catch ( Exception )
				{
					RetVal = 0;
				}

				return RetVal;
			}
		}

		public double UStart
		{
			get
			{
				if ( m_Command == null )
				{
					return 0;
				}
				// The start is (MaxValues minus the first trace's value count) times TimeRes. With
				// MaxValues 1000, 800 values and TimeRes 0.001, it gives 0.2, so a shorter trace
				// sits at the end of the full span.
				return Convert.ToDouble( m_Command.MaxValues - m_Command[ 0 ].NoOfValues ) *
					   m_Command.TimeRes;
			}
		}
		public double DeltaU
		{
			get
			{
				if ( m_Command == null )
				{
					return 0;
				}
				return m_Command.TimeRes;
			}
		}

		public void UpdateData( object Data )
		{
			// Any argument that is not a ScopeBaseGetCommand becomes null here, and the members
			// then return 0.
			ScopeBaseGetCommand UpdateData = Data as ScopeBaseGetCommand;
			m_Command = UpdateData;
		}
		public double GetData( int Index )
		{
			if ( m_Command == null )
			{
				return 0;
			}
			return m_Command[ m_TraceIndex ][ Index ];
		}
	}
}
