/*
 * Holds the application's settings for XML serialization under a root element named LiveData:
 * update-rate and averaging counts, polling delay bounds, the Y scale, the thumbnail grid size and
 * minimum height, the trace name, the splitter position and a list of thumbnail records. Private
 * fields carry the defaults. Most public properties clamp values as they are assigned, so values
 * that XmlSerializer reads back through the setters also end up in range. Initialize restores the
 * general defaults and then calls InitializeThumbnails, which resets the layout values and
 * rebuilds the thumbnail list from scratch.
 */
using System;
using System.Collections.Generic;
using Jalvanor.Demos_Utils.Framework.Shell;
using System.Xml.Serialization;

namespace Jalvanor.Demos.SpectrumMultiView
{
    [XmlRoot("LiveData")]
    public class ApplConfiguration : IDataClass
    {
        #region  contructor

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the object before it
        /// fills it, so the starting values come only from the field initializers.
        /// </summary>
        public ApplConfiguration()
        {
        }

        #endregion

        #region  class variables

        // general values
        [XmlElement("AllowFullscreen")]
        public bool AllowFullscreen;

        /// <summary>
        /// These defaults match the values that Initialize and InitializeThumbnails write back, so
        /// a change to one place should be made in the other as well.
        /// </summary>
        private double m_MaxUpdateRate = 5.0;
        private int m_UpdateRateAvgSteps = 100;
        private int m_SweepTimeAvgSteps = 1;

        private int m_PollingDefaultMinDelayTime = 15;
        private int m_PollingDefaultMaxDelayTime = 5000;

        private double m_YScaleMin = -160;
        private double m_YScaleMax = 20;

        private int m_ViewArrColCnt = 3;
        private int m_ViewArrRowCnt = 2;
        private int m_ThumbnailMinHeight = 150;

        private string m_Trace = "ACT";

        // internal value
        public double m_SplitterDistanceRel = 0.675;

        // thumbnail list
        [XmlElement("ThumbnailDataItems")]
        public List<ThumbnailData> m_ThumbnailData = new List<ThumbnailData>();

        #endregion

        #region  properites

        /// <summary>
        /// Enforces a lower bound of 3.0 with no upper bound: 1.5 becomes 3.0 and 10 stays 10. NaN
        /// also becomes 3.0, because any comparison with NaN is false.
        /// </summary>
        [XmlElement("MaximumUpdateRate")]
        public double MaxUpdateRate
        {
            get { return m_MaxUpdateRate; }
            set
            {
                if (value >= 3.0)
                {
                    m_MaxUpdateRate = value;
                }
                else
                {
                    m_MaxUpdateRate = 3.0;
                }
            }
        }

        /// <summary>
        /// Negative counts are stored as 0, so -5 becomes 0, while any non-negative count is kept
        /// as given.
        /// </summary>
        [XmlElement("UpdateRateAvgSteps")]
        public int UpdateRateAvgSteps
        {
            get { return m_UpdateRateAvgSteps; }
            set
            {
                if (value >= 0) 
                {
                    m_UpdateRateAvgSteps = value;
                }
                else
                {
                    m_UpdateRateAvgSteps = 0;
                }
            }
        }

        /// <summary>
        /// Uses the same floor of 0 as UpdateRateAvgSteps.
        /// </summary>
        [XmlElement("SweepTimeAvgSteps")]
        public int SweepTimeAvgSteps
        {
            get { return m_SweepTimeAvgSteps; }
            set
            {
                if (value >= 0) 
                {
                    m_SweepTimeAvgSteps = value;
                }
                else
                {
                    m_SweepTimeAvgSteps = 0;
                }
            }
        }

        /// <summary>
        /// Clamps the column count to 1..4, so 0 becomes 1 and 7 becomes 4. With rows clamped the
        /// same way, the grid holds at most 4 x 4 = 16 views, the number of thumbnail records that
        /// InitializeThumbnails creates.
        /// </summary>
        [XmlElement("ViewArrColCnt")]
        public int ViewArrColCnt
        {
            get { return m_ViewArrColCnt; }
            set
            {
                if (value < 1)
                {
                    m_ViewArrColCnt = 1;
                }
                else if (value <= 4)
                {
                    m_ViewArrColCnt = value;
                }
                else
                {
                    m_ViewArrColCnt = 4;
                }
            }
        }

        [XmlElement("ViewArrRowCnt")]
        public int ViewArrRowCnt
        {
            get { return m_ViewArrRowCnt; }
            set
            {
                if (value < 1)
                {
                    m_ViewArrRowCnt = 1;
                }
                else if (value <= 4)
                {
                    m_ViewArrRowCnt = value;
                }
                else
                {
                    m_ViewArrRowCnt = 4;
                }
            }
        }

        /// <summary>
        /// Clamps to 50..500, so 20 becomes 50 and 800 becomes 500.
        /// </summary>
        [XmlElement("ThumbnailMinHeight")]
        public int ThumbnailMinHeight
        {
            get { return m_ThumbnailMinHeight; }
            set
            {
                if (value < 50)
                {
                    m_ThumbnailMinHeight = 50;
                }
                else
                {
                    if (value <= 500)
                    {
                        m_ThumbnailMinHeight = value;
                    }
                    else
                    {
                        m_ThumbnailMinHeight = 500;
                    }
                }
            }
        }

        /// <summary>
        /// Stored as given, with no range check and no ordering check against YScaleMax.
        /// </summary>
        [XmlElement("YScaleMin")]
        public double YScaleMin
        {
            get { return m_YScaleMin; }
            set 
            { 
                m_YScaleMin = value;
            }
        }

        [XmlElement("YScaleMax")]
        public double YScaleMax
        {
            get { return m_YScaleMax; }
            set 
            {
                m_YScaleMax = value;
            }
        }

        /// <summary>
        /// The spectrum trace that is requested and drawn (a SpectrumTraceType name).
        /// </summary>
        [XmlElement("Trace")]
        public string Trace
        {
            get { return m_Trace; }
            set { m_Trace = value; }
        }

        /// <summary>
        /// Floor of 1, so 0 or a negative value becomes 1, whereas the maximum delay below has a
        /// floor of 0.
        /// </summary>
        [XmlElement("PollingDefaultMinDelayTime")]
        public int PollingDefaultMinDelayTime
        {
            get { return m_PollingDefaultMinDelayTime; }
            set
            {
                if (value >= 1)
                {
                    m_PollingDefaultMinDelayTime = value;
                }
                else
                {
                    m_PollingDefaultMinDelayTime = 1;
                }
            }
        }

        [XmlElement("PollingDefaultMaxDelayTime")]
        public int PollingDefaultMaxDelayTime
        {
            get { return m_PollingDefaultMaxDelayTime; }
            set
            {
                if (value >= 0)
                {
                    m_PollingDefaultMaxDelayTime = value;
                }
                else
                {
                    m_PollingDefaultMaxDelayTime = 0;
                }
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Only PollingDefaultMinDelayTime goes through its setter, and its floor of 1 keeps 15
        /// unchanged. The other values are written straight to their fields.
        /// </summary>
        public void Initialize()
        {
            m_MaxUpdateRate = 5.0;
            m_UpdateRateAvgSteps = 100;
            m_SweepTimeAvgSteps = 1;
            m_YScaleMin = -160;
            m_YScaleMax = 20;
            AllowFullscreen = false;
            PollingDefaultMinDelayTime = 15;
            m_PollingDefaultMaxDelayTime = 5000;

            InitializeThumbnails();
        }

        /// <summary>
        /// Rebuilds sixteen records: Index 0 gets the title "View 1" and Index 15 gets "View 16".
        /// Clearing the list first drops any records that were loaded or edited before.
        /// </summary>
        public void InitializeThumbnails()
        {
            m_ThumbnailMinHeight = 150;
            m_SplitterDistanceRel = 0.675;
            m_ViewArrColCnt = 3;
            m_ViewArrRowCnt = 2;

            m_ThumbnailData.Clear();

            int ItemIndexAndNumber = 0;
            for (int Index = 0; Index < 16; Index++)
            {
                ItemIndexAndNumber = Index + 1;
                ThumbnailData ItemData = new ThumbnailData(Index, "View " + ItemIndexAndNumber.ToString());

                m_ThumbnailData.Add(ItemData);
            }
        }

        /// <summary>
        /// Clears the current list, then adds a new ThumbnailData built from each source item in
        /// order. The list therefore holds its own objects rather than the caller's references.
        /// </summary>
        public void SetThumbnailDataAsCopy(List<ThumbnailData> ThumbnailDataItems)
        {
            this.m_ThumbnailData.Clear();

            foreach (ThumbnailData TD in ThumbnailDataItems)
            {
                this.m_ThumbnailData.Add(new ThumbnailData(TD));
            }
        }

        #endregion
    }
}
