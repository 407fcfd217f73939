using System.Drawing;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Common base for commands that get a screenshot of the instrument
    /// </summary>
    public abstract class LiveScreenBaseGetCommand : AbstractCommand
    {
        /// <summary>
        /// Declared on the base, so every screenshot command reports through the same delegate
        /// type.
        /// </summary>
        public ResponseHandlerDelegate<LiveScreenBaseGetCommand> ResponseHandler;

        /// <summary>
        /// Stays null until a derived class stores a received image.
        /// </summary>
        protected Image m_Screenshot;

        /// <summary>
        /// Mode in which the screenshot should be taken
        /// </summary>
        public LiveScreenModes LiveScreenMode;

        /// <summary>
        /// The last received screenshot
        /// </summary>
        public Image Screenshot
        {
            get
            {
                return m_Screenshot;
            }
        }

        public LiveScreenBaseGetCommand()
        {
            // Every derived screenshot command gets a read timeout of 15000.
            ReadTimeOut = 15000;
        }

        protected internal override void OnResponse()
        {
            if (ResponseHandler != null)
            {
                ResponseHandler(this);
            }
        }
    }
}
