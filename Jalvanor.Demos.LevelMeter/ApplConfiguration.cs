/*
 * Holds the level meter demo's application settings under an XML root named LiveData, with setters
 * that keep the update rate at 3 or more and the averaging steps at 0 or more.
 */
using System;
using System.Xml.Serialization;

using Jalvanor.Demos_Utils.Framework.Shell;

namespace Jalvanor.Demos.LevelMeter
{
    /// <summary>
    /// class for application specific configuration data, demo app needs to store persistently
    /// </summary>
    [XmlRoot("LiveData")]
    public class ApplConfiguration : IDataClass
    {
        #region Private members
        [XmlElement("AllowFullscreen")]
        public bool AllowFullscreen;

        [XmlElement("AudioDemoEnabled")]
        public Boolean AudioDemoEnabled = true;

        /// <summary>
        /// Backing value for MaxUpdateRate; the field initializer and Initialize both use 5.
        /// </summary>
        private Double m_MaxUpdateRate = 5;

        private Int32 m_UpdateRateAvgSteps = 100;
        #endregion


        #region Constructors / Destructor
        public ApplConfiguration()
        {
            // update this in case this class gets changed!
        }
        #endregion

        #region public properties


        [XmlElement("MaximumUpdateRate")]
        public Double MaxUpdateRate
        {
            get
            {
                return this.m_MaxUpdateRate;
            }
            // Clamps anything below 3 up to 3: setting 1.5 stores 3, while setting 7 stores 7.
            set
            {
                if (value >= 3)
                {
                    this.m_MaxUpdateRate = value;
                }
                else
                {
                    this.m_MaxUpdateRate = 3;
                }
            }
        }
        [XmlElement("UpdateRateAvgSteps")]
        public Int32 UpdateRateAvgSteps
        {
            get
            {
                return this.m_UpdateRateAvgSteps;
            }
            // Negative counts are stored as 0, so -5 becomes 0 while 0 and 100 are kept.
            set
            {
                if (value >= 0)
                {
                    this.m_UpdateRateAvgSteps = value;
                }
                else
                {
                    this.m_UpdateRateAvgSteps = 0;
                }
            }
        }
       #endregion


        #region IDataClass Members

        /// <summary>
        /// Restores the defaults through the property setters rather than the fields, so the same
        /// clamping rules apply.
        /// </summary>
        public void Initialize()
        {
            this.MaxUpdateRate = 5;
            this.UpdateRateAvgSteps = 100;
            AudioDemoEnabled = true;
        }

        #endregion
    }
}
