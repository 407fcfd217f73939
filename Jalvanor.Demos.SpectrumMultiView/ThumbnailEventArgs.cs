/*
 * Event arguments that carry the ThumbnailGraphItem an event concerns; ToString returns that
 * item's data title.
 */
using System;

namespace Jalvanor.Demos.SpectrumMultiView
	{
	public class ThumbnailEventArgs : EventArgs
		{
		private ThumbnailGraphItem m_ThumbnailItem = null;

		public ThumbnailEventArgs() { }
		public ThumbnailEventArgs(ThumbnailGraphItem Item) { m_ThumbnailItem = Item; }

		public ThumbnailGraphItem ThumbnailItem
			{
			get { return this.m_ThumbnailItem; }
			}

		public override string ToString()
			{
			// A null item or null Data both yield an empty string instead of throwing.
			if(m_ThumbnailItem != null && m_ThumbnailItem.Data != null)
				return m_ThumbnailItem.Data.Title;
			return string.Empty;
			}
		}
	}
