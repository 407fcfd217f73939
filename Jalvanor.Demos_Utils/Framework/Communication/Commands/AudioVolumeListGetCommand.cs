/*
 * Requests the list of selectable volume steps and turns the reply into AudioVolumeItem objects,
 * each holding a display text and a relative value. Parse reads the step count from entry 0.
 * ParseDemodAvgItems then consumes the following entries in pairs through a shared by-ref index.
 * Results are read through Count and the indexer, and OnResponse passes the command to the handler
 * if one is set.
 */
using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class AudioVolumeListGetCommand : AbstractCommand
    {
        #region Nested types

        /// <summary>
        /// ToString returns only the display text, so anything that formats an item shows that text
        /// rather than the value.
        /// </summary>
        public class AudioVolumeItem 
        {
            public double ValueRel;
            public string DisplayStringPercent = string.Empty;

            #region constructors

            public AudioVolumeItem()
            {
                DisplayStringPercent = string.Empty;
                ValueRel = 0.0;
            }

            public AudioVolumeItem(AudioVolumeItem ObjectToCopy)
            {
                DisplayStringPercent = ObjectToCopy.DisplayStringPercent;
                ValueRel = ObjectToCopy.ValueRel;
            }

            #endregion

            #region public member functions

            public override string ToString()
            {
                return DisplayStringPercent;
            }
			#endregion
		}

		#endregion Nested types

        public ResponseHandlerDelegate<AudioVolumeListGetCommand> ResponseHandler = null;

        private Int32 m_NumberOfValues = 0;
		private List<AudioVolumeItem> m_AudioVolumeItems = new List<AudioVolumeItem>();

        public int Count
        {
            get { return m_AudioVolumeItems.Count; }
        }

        public AudioVolumeItem this[int Index]
        {
            get { return this.m_AudioVolumeItems[Index]; }
        }


        public override string Tx
        {
            get
            {
                return "AUDIO_VOLUME_LIST?";
            }
        }

        /// <summary>
        /// Reads m_NumberOfValues (text, value) pairs starting at ActualIndex and advances the
        /// index by two per item. Only the text is stripped of quotes, so each value must arrive
        /// unquoted. For example, entries ["2", "a", "0.5", "b", "1"] give items a/0.5 and b/1 and
        /// leave the index at 5.
        /// </summary>
        private void ParseDemodAvgItems(List<string> Parameters, ref Int32 ActualIndex)
        {
            for (Int32 i = 0; i < m_NumberOfValues; i++)
            {
                AudioVolumeItem DemodAvgItem = new AudioVolumeItem();
                DemodAvgItem.DisplayStringPercent = Parameters[ActualIndex++].Trim().Trim(new char[] { '\"' });
                DemodAvgItem.ValueRel = double.Parse(Parameters[ActualIndex++], NFI);
                this.m_AudioVolumeItems.Add(DemodAvgItem);
            }
        }

        protected override void Parse()
        {
            // Starts at 1 because entry 0 holds the count. A short list or a bad number is caught
            // below as a parser error, but items added before the failure stay in the list. A zero
            // or negative count gives no items and no error.
            Int32 ActualIndex = 1;
            try
            {
                m_NumberOfValues = Int32.Parse(m_PreparserOutput[0]);
                ParseDemodAvgItems(m_PreparserOutput, ref ActualIndex);

                return;
            }
            catch (Exception) { m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError); }
            finally { m_PreparserOutput = null; }
        }

        #region IQueueable Members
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
