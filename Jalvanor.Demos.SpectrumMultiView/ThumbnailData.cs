/*
 * Holds one thumbnail's selection and activation flags, item index, Fmin/Fmax range and title as
 * XML-serialized properties whose setters all pass through CheckChangeProperty from
 * PropertyMonitoring. The parameterless constructor leaves fields at their defaults, which
 * XmlSerializer needs so it can create the object before setting each element.
 */
using System;

using Jalvanor.Demos_Utils.Framework.DataTypes;

namespace Jalvanor.Demos.SpectrumMultiView
	{
	// Defines the data handled by a Thumbnail data object
	public class ThumbnailData : PropertyMonitoring
		{
		private bool m_IsSelected;
		private bool m_IsActivated;

		private int m_ItemIndex;
		private double m_Fmin;
		private double m_Fmax;
		private string m_Title = string.Empty;

		// Object constructor
		public ThumbnailData() { }
		/// <summary>
		/// Title is stored as given, so passing null replaces the empty-string default, while Fmin
		/// and Fmax stay 0.
		/// </summary>
		public ThumbnailData(int Index, string Title)
			{
			m_ItemIndex = Index;
			m_Title = Title;
			}
		public ThumbnailData(ThumbnailData ObjectToCopy)
			{
			// Writes the fields directly rather than through the setters, so building a copy makes
			// no CheckChangeProperty call; a null source throws NullReferenceException.
			m_IsSelected = ObjectToCopy.IsSelected;
			m_IsActivated = ObjectToCopy.IsActivated;
			m_ItemIndex = ObjectToCopy.ItemIndex;
			m_Fmin = ObjectToCopy.m_Fmin;
			m_Fmax = ObjectToCopy.m_Fmax;
			m_Title = ObjectToCopy.Title;
			}
		// Redefine here the ThumbnailData properties
		[System.Xml.Serialization.XmlElement("IsSelected")]
		public bool IsSelected
			{
			get { return m_IsSelected; }
			// The property name and the field passed by ref let the base method update
			// m_IsSelected; every other setter follows this pattern.
			set { CheckChangeProperty("IsSelected", ref m_IsSelected, ref value); }
			}

		[System.Xml.Serialization.XmlElement("IsActivated")]
		public bool IsActivated
			{
			get { return m_IsActivated; }
			set { CheckChangeProperty("IsActivated", ref m_IsActivated, ref value); }
			}
		[System.Xml.Serialization.XmlElement("ItemIndex")]
		public int ItemIndex
			{
			get { return m_ItemIndex; }
			set { CheckChangeProperty("ItemIndex", ref m_ItemIndex, ref value); }
			}

		[System.Xml.Serialization.XmlElement("Fmin")]
		public double Fmin
			{
			get { return m_Fmin; }
			set { CheckChangeProperty("Fmin", ref m_Fmin, ref value); }
			}

		[System.Xml.Serialization.XmlElement("Fmax")]
		public double Fmax
			{
			get { return m_Fmax; }
			set { CheckChangeProperty("Fmax", ref m_Fmax, ref value); }
			}

		[System.Xml.Serialization.XmlElement("Title")]
		public string Title
			{
			get { return m_Title; }
			set { CheckChangeProperty("Title", ref m_Title, ref value); }
			}

		/// <summary>
		/// Assigns fields directly, bypassing the setters, and sets Fmax to 1.0 where the
		/// constructors leave it 0.0.
		/// </summary>
		private void Initialize()
			{
			// Place here variables' initialization code
			m_IsSelected = false;
			m_IsActivated = false;
			m_ItemIndex = 0;
			m_Fmin = 0.0;
			m_Fmax = 1.0;
			m_Title = string.Empty;
			}
		}
	}
