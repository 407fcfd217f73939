using System.Xml.Serialization;

using Jalvanor.Demos_Utils.Framework.Shell;

namespace Jalvanor.Demos.LevelMeter
{
    /// <summary>
    /// class for user specific configuration data, demo app needs to store persistently
    /// </summary>
    [XmlRoot("LiveData")]
    public class UserConfiguration : IDataClass
    {
        #region Constructors / Destructor
        public UserConfiguration()
        {
            // update this in case this class gets changed!
        }
        #endregion
        #region IDataClass Members

        /// <summary>
        /// The class has no fields, so there is nothing to reset. It still serializes under the
        /// same LiveData root name as ApplConfiguration.
        /// </summary>
        public void Initialize()
        {
            // nothing specific here
        }

        #endregion
    }
} 
