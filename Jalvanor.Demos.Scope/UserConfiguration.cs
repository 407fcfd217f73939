/*
 * Defines an empty settings type that XmlSerializer maps to a LiveData root element.
 */
#region  Using Directives

using System.Xml.Serialization;

using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.Shell;
using Jalvanor.Demos_Utils.Framework.ToolBox;

#endregion  Using Directives

namespace Jalvanor.Demos.Scope
{
  /// <summary>
  /// This class represents the user configuration parameter.
  /// </summary>
  [XmlRoot("LiveData")]
  public class UserConfiguration : IDataClass
  {
    #region Methods

    /// <summary>
    /// Does nothing, since the type holds no fields to reset.
    /// </summary>
    public void Initialize()
    {

    }
    #endregion Methods
  }
}
