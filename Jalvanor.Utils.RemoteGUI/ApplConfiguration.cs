/*
 * Holds settings read and written as XML under a "LiveData" root: a fullscreen flag and two
 * sweep-state delay times. Both delay setters clamp negative values to zero, and Initialize
 * restores the delay defaults while leaving AllowFullscreen unchanged.
 */
using System.Xml.Serialization;

using Jalvanor.Demos_Utils.Framework.Shell;

namespace Jalvanor.Utils.RemoteGUI
{
    [XmlRoot("LiveData")]
    public class ApplConfiguration : IDataClass
    {
        /// <summary>
        /// These defaults are repeated in Initialize, so change both places together.
        /// </summary>
        private int m_SweepStateASCIIDelayTime = 500;
        private int m_SweepStateBinaryDelayTime = 300;

        public ApplConfiguration()
        {
        }

        [XmlElement("AllowFullscreen")]
        public bool AllowFullscreen;

        [XmlElement("SweepStateASCIIDelayTime")]
        public int SweepStateASCIIDelayTime
        { 
            get
            { 
                return m_SweepStateASCIIDelayTime; 
            }
            set 
            { 
                // A value of -20 is stored as 0, while zero itself is kept.
                if (value >= 0)
                    m_SweepStateASCIIDelayTime = value;
                else
                    m_SweepStateASCIIDelayTime = 0;
            }
        }

        [XmlElement("SweepStateBinaryDelayTime")]
        public int SweepStateBinaryDelayTime
        {
            get
            {
                return m_SweepStateBinaryDelayTime;
            }
            set
            {
                // Same clamping as the ASCII delay.
                if (value >= 0)
                    m_SweepStateBinaryDelayTime = value;
                else
                    m_SweepStateBinaryDelayTime = 0;
            }
        }

        public void Initialize()
        {
            m_SweepStateASCIIDelayTime = 500;
            m_SweepStateBinaryDelayTime = 300;
        }
    }
}
