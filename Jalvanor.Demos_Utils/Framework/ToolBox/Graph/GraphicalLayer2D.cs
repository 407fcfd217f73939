/*
 * Holds an ordered list of 2D graphical objects together with layer-wide display settings. Objects
 * are added, inserted, removed or trimmed by index, and each of those methods updates a cached
 * HasObjects flag rather than computing it from the list. SortGraphicalObjects reorders the list
 * by each object's SortID, and enumeration yields the objects in the current list order. The two
 * type-search methods lock the list while they scan, but the add and remove methods do not.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Graph
{
    public class GraphicalLayer2D : IEnumerable
	{
		private int								m_LayerSortPosition;
		/// <summary>
		/// A cached flag: the add and insert methods set it, and the remove and clear methods reset
		/// it, whereas Count reads the list directly.
		/// </summary>
		private bool							m_HasObjects;
		/// <summary>
		/// Starts false, while Visible starts true.
		/// </summary>
		private bool							m_Enabled;
		private string							m_Name = string.Empty;
        private System.Drawing.Color            m_LayerColor = System.Drawing.Color.White;
		private bool							m_Visible = true;
		private List<GraphicalObject2D>			m_lGraphicalObjects = new List<GraphicalObject2D>();

		public GraphicalLayer2D()
		{}

		public GraphicalLayer2D(string Name)
		{
			m_Name = Name;
		}

		public string Name
		{
			get {return m_Name;}
			set {m_Name = value;}
		}
        public System.Drawing.Color LayerColor
        {
            get { return m_LayerColor; }
            set { m_LayerColor = value;}
        }
        public int LayerSortPosition
		{
			get {return m_LayerSortPosition;}
			set {m_LayerSortPosition = value;}
		}
		public bool Visible
		{
			get {return m_Visible;}
			set {m_Visible = value;}
		}
		public bool Enabled
		{
			get {return m_Enabled;}
			set {m_Enabled = value;}
		}
		public int Count
		{
			get {return m_lGraphicalObjects.Count;}
		}
        public bool HasObjects
        {
            get { return m_HasObjects; }
        }

		public GraphicalObject2D this[int Index]
		{
			get {return m_lGraphicalObjects[Index];}
		}

		/// <summary>
		/// Returns the new object's index; for example, adding to a list of 3 returns 3.
		/// </summary>
		public int Add(GraphicalObject2D GO)
		{
			m_lGraphicalObjects.Add(GO);
			m_HasObjects = true;
			return (m_lGraphicalObjects.Count - 1);
		}

		/// <summary>
		/// Returns the index of the first added item: with 3 existing items and 2 added, the count
		/// is 5 and 5 - 2 = 3. A null array makes List.AddRange throw before the flag is touched.
		/// </summary>
		public int AddRange(GraphicalObject2D[] GOs)
		{
			m_lGraphicalObjects.AddRange(GOs);
			m_HasObjects = true;
			return (m_lGraphicalObjects.Count - GOs.Length);
		}

		/// <summary>
		/// Index must lie in 0..Count. An out-of-range index makes List.Insert throw, which is
		/// caught and reported as false, with the list and the flag left unchanged.
		/// </summary>
		public bool TryInsert(int Index, GraphicalObject2D GO)
		{
			bool	Success = false;

			try
			{
				m_lGraphicalObjects.Insert(Index, GO);
                m_HasObjects = true;
				Success = true;
			}
			catch (Exception)
			{
			}

			return (Success);		
		}

		/// <summary>
		/// Matches the exact runtime type only, so subclasses of t don't count. Returns -1 when
		/// nothing matches.
		/// </summary>
		public int FirstIndexOfGraphicalObjectType(Type t)
		{
			int		Index = -1;

			lock (m_lGraphicalObjects)
			{
                for (int i = 0; i < m_lGraphicalObjects.Count; i++)
				{
                    if (m_lGraphicalObjects[i].GetType() == t)
					{
                        Index = i;
						break;
					}
				}
			}

			return (Index);
		}

		/// <summary>
		/// Runs the same exact-type search from the end, giving the highest matching index or -1.
		/// </summary>
		public int LastIndexOfGraphicalObjectType(Type t)
		{
			int		Index = -1;

			lock (m_lGraphicalObjects)
			{
                for (int i = m_lGraphicalObjects.Count - 1; i >= 0; i--)
				{
                    if (m_lGraphicalObjects[i].GetType() == t)
					{
                        Index = i;
						break;
					}
				}
			}
			return (Index);
		}

		public bool Remove(GraphicalObject2D obj)
		{
			bool	Success;

			Success = m_lGraphicalObjects.Remove(obj);
			m_HasObjects = m_lGraphicalObjects.Count > 0;

			return (Success);		
		}

		/// <summary>
		/// Removes every object at StartIndex and beyond. For example, Count 5 and StartIndex 2
		/// removes 3 objects. A StartIndex at or above Count removes nothing and returns false, and
		/// a negative StartIndex makes RemoveRange throw.
		/// </summary>
		public bool RemoveAllFromStartIndex(int StartIndex)
		{
			bool	Success = false;

			if (StartIndex < m_lGraphicalObjects.Count)
			{
				m_lGraphicalObjects.RemoveRange(StartIndex, m_lGraphicalObjects.Count - StartIndex);
				Success = true;
			}
			m_HasObjects = m_lGraphicalObjects.Count > 0;
            return (Success);
		}

		public void Clear()
		{
			// Each object's own Clear runs first and nulls its name, points, pens and brushes, so
			// any object removed this way is left without drawing tools even if it is referenced
			// elsewhere.
			for (int i = 0; i < m_lGraphicalObjects.Count; i++)
			{
				(m_lGraphicalObjects[i]).Clear();
			}
			m_lGraphicalObjects.Clear();
			m_HasObjects = false;
		}

		public void SortGraphicalObjects()
		{
			// Lists with zero or one element are left as they are.
			if (m_lGraphicalObjects.Count > 1)
			{
                // Sorts ascending by SortID. List.Sort is not stable, so objects sharing a SortID
                // may change their relative order.
                m_lGraphicalObjects.Sort(delegate(GraphicalObject2D GO1, GraphicalObject2D GO2)
                    { return GO1.SortID.CompareTo(GO2.SortID); });
			}
		}

        /// <summary>
        /// Implemented explicitly, so foreach works through the interface and yields elements typed
        /// as object.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_lGraphicalObjects.GetEnumerator();
        }
        private void Initialize()
        {

        }
	}
}
