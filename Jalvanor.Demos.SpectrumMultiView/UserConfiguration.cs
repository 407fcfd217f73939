/*
 * Holds the user's layout settings for XML serialization under a LiveData root element: the Y
 * scale, the view grid's column and row counts, the relative splitter position and a list of
 * thumbnail records. The grid counts are clamped as they are assigned, but the Y scale values are
 * stored as given.
 */
using System.Collections.Generic;
using Jalvanor.Demos_Utils.Framework.Shell;
using System.Xml.Serialization;

namespace Jalvanor.Demos.SpectrumMultiView
{
    [XmlRoot("LiveData")]
    public class UserConfiguration : IDataClass
    {
        #region  class variables
        // general values
        private double m_YScaleMin = -100;
        private double m_YScaleMax = 20;

        private int m_ViewArrColCnt = 3;
        private int m_ViewArrRowCnt = 2;

        // internal value
        public double m_SplitterDistanceRel = 0.675;

        // thumbnail list
        [XmlElement("ThumbnailDataItems")]
        public List<ThumbnailData> m_ThumbnailData = new List<ThumbnailData>();

        #endregion

        #region constructor
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the object before it
        /// fills its fields and properties.
        /// </summary>
        public UserConfiguration()
        {
        }
        #endregion

        #region properties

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
        /// Clamps the column count to 1..4, like the row count below, so 0 becomes 1 and 9 becomes
        /// 4 and the grid never exceeds 16 views.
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



        #endregion

        #region public methods

        /// <summary>
        /// Has no body, so calling it leaves every current value in place, and the defaults come
        /// only from the field initializers.
        /// </summary>
        public void Initialize()
        {
         
        }



        /// <summary>
        /// Clears the list, then adds a new ThumbnailData built from each source item in order, so
        /// the list ends up holding its own objects instead of the caller's references.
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
