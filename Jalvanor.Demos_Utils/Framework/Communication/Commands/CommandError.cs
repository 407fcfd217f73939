/*
 * Turns a numeric return code into an error number, a category and a message text. Negative
 * numbers are matched against local Protocol.ReturnCode values. Zero and positive numbers are
 * device codes: they are looked up first in a static table that ClearDeviceReturnCodes and
 * AddDeviceReturnCode maintain, and only fall back to the built-in no-error, warning and error
 * texts when absent. The commands in this namespace build one with ErrorCommandParserError when a
 * reply cannot be parsed. The table is shared by every instance, so codes registered once apply to
 * all later constructions.
 */
using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    #region CommandError CLASSS

    public class CommandError
    {
        #region static member access

        /// <summary>
        /// Holds the registered device codes keyed by code number. Each value is a template whose
        /// Category and Message the int constructor copies. While the table is empty, only the
        /// built-in texts are used.
        /// </summary>
        internal static Dictionary<int, CommandError> m_DeviceReturnCodes = new Dictionary<int, CommandError>();

        #endregion static member access

        #region constructors

        /// <summary>
        /// Leaves ErrorNo at 0, Category at the enum's default value, and Message at "no Error"
        /// from the field initializer.
        /// </summary>
        public CommandError()
        {
        }

        /// <summary>
        /// Stores the three values as given, without checking them; AddDeviceReturnCode uses it to
        /// build table templates.
        /// </summary>
        public CommandError(int ErrorNo, ErrorCategory Category, string Message)
        {
            this.m_ErrorNo = ErrorNo;
            this.m_Category = Category;
            this.m_Message = Message;
        }

        /// <summary>
        /// Copies the three values through the public properties; a null argument throws.
        /// </summary>
        public CommandError(CommandError ObjectToCopy)
        {
            this.m_ErrorNo = ObjectToCopy.ErrorNo;
            this.m_Category = ObjectToCopy.Category;
            this.m_Message = ObjectToCopy.Message;
        }


        /// <summary>
        /// Chooses the text by sign: negative numbers are local protocol codes and everything else
        /// is a device code. ErrorNo always keeps the number passed in, even when nothing matches
        /// it.
        /// </summary>
        public CommandError(int ErrorNo)
        {
            if (ErrorNo < 0)
            {
                // Only the five codes below have their own text; any other negative number gets
                // category Unknown and "Unknown error". Four of the five are filed under Parser,
                // including cancellation, while ErrorReadTimeOut is filed under Timeout.
                switch (ErrorNo)
                {
                    case (int)Jalvanor.Demos_Utils.Framework.Communication.Protocol.ReturnCode.ErrorCommunicationCancelled:
                        m_ErrorNo = ErrorNo;
                        m_Category = ErrorCategory.Parser;
                        m_Message = "Communication cancelled.";
                        break;

                    case (int)Jalvanor.Demos_Utils.Framework.Communication.Protocol.ReturnCode.ErrorBinaryDataVersion:
                        m_ErrorNo = ErrorNo;
                        m_Category = ErrorCategory.Parser;
                        m_Message = "Binary data version error. \r\nPlease update firmware.";
                        break;

                    case (int)Jalvanor.Demos_Utils.Framework.Communication.Protocol.ReturnCode.ErrorBinaryParser:
                        m_ErrorNo = ErrorNo;
                        m_Category = ErrorCategory.Parser;
                        m_Message = "Binary parser error.";
                        break;

                    case (int)Jalvanor.Demos_Utils.Framework.Communication.Protocol.ReturnCode.ErrorReadTimeOut:
                        m_ErrorNo = ErrorNo;
                        m_Category = ErrorCategory.Timeout;
                        m_Message = "Timeout while try to access hardware.";
                        break;

                    case (int)Jalvanor.Demos_Utils.Framework.Communication.Protocol.ReturnCode.ErrorCommandParserError:
                        m_ErrorNo = ErrorNo;
                        m_Category = ErrorCategory.Parser;
                        m_Message = "Error while parsing command response.";
                        break;

                    default:
                        m_ErrorNo = ErrorNo;
                        m_Category = ErrorCategory.Unknown;
                        m_Message = "Unknown error";
                        break;
                }
            }
            else
            {
                // A registered code takes precedence over every built-in case below, including 0.
                // For example, registering 201 as a WARNING replaces "Parameter(s) corrected."
                // with the registered description.
                if (m_DeviceReturnCodes.ContainsKey(ErrorNo))
                {
                    // The table entry supplies the category and message; the number itself comes
                    // from the argument.
                    CommandError Error = m_DeviceReturnCodes[ErrorNo];
                    m_ErrorNo = ErrorNo;
                    m_Category = Error.Category;
                    m_Message = Error.Message;
                }
                // * remote error number: 0 = no error
                else if (ErrorNo == 0)
                {
                    m_ErrorNo = ErrorNo;
                    m_Category = ErrorCategory.NoError;
                    m_Message = "no Error";
                }
                // * remote error number: 200 - 399 = warning
                else if ((ErrorNo >= 200) && (ErrorNo < 400))
                {
                    // 201 is the only warning with its own text. Any other code from 200 to 399,
                    // for example 250, gets "Nonspecific Warning".
                    switch (ErrorNo)
                    {
                        case 201:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Warning;
                            m_Message = "Parameter(s) corrected.";
                            break;
                        default:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Warning;
                            m_Message = "Nonspecific Warning";
                            break;
                    }
                }
                // * remote error number: 401 - 432 = error
                else
                {
                    // This branch takes every remaining non-negative code, not only 401 to 432.
                    // Codes 1 to 199, 400, and anything above 432 reach the default case, so 150
                    // and 400 both give category Unknown and "Unknown error!".
                    switch (ErrorNo)
                    {
                        //***************************
                        // command errors
                        //***************************
                        case 401:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Command;
                            m_Message = "Remote command is not implemented in the remote module!";
                            break;

                        case 402:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Command;
                            m_Message = "Invalid parameter!";
                            break;

                        case 403:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Command;
                            m_Message = "Invalid count of parameters!";
                            break;

                        case 404:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Command;
                            m_Message = "Invalid parameter range!";
                            break;

                        // The categories do not follow the group headings: 405 is Busy, 406 is
                        // Timeout, 407 is NoData, and 408 and 410 are Communication. Code that
                        // branches on Category sees these values rather than Command.
                        case 405:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Busy;
                            m_Message = "Last command is not completed!";
                            break;

                        case 406:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Timeout;
                            m_Message = "Answer time between remote module and application module is too high!";
                            break;

                        case 407:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.NoData;
                            m_Message = "Invalid or corrupt data!";
                            break;

                        case 408:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Communication;
                            m_Message = "Error while accessing the Hardware!";
                            break;

                        case 409:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Command;
                            m_Message = "Command is not supported in this version of the application module!";
                            break;

                        case 410:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Communication;
                            m_Message = "Remote is not activated (please send \"REMOTE ON;\" first)!";
                            break;

                        case 411:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Command;
                            m_Message = "Command is not supported in the selected mode!";
                            break;

                        //***************************
                        // device errors
                        //***************************
                        case 412:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Device;
                            m_Message = "Memory of data logger is full!";
                            break;

                        // Within the device group, 413, 420 and 432 are still filed as Command,
                        // 417 as NoData and 418 as Communication.
                        case 413:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Command;
                            m_Message = "Option code is invalid!";
                            break;

                        case 414:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Device;
                            m_Message = "Incompatible version!";
                            break;

                        case 415:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Device;
                            m_Message = "Subindex full!";
                            break;

                        case 416:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Device;
                            m_Message = "Filecounter full!";
                            break;

                        case 417:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.NoData;
                            m_Message = "Data lost!";
                            break;

                        case 418:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Communication;
                            m_Message = "Checksum error!";
                            break;

                        case 419:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Device;
                            m_Message = "Programming not successful!";
                            break;

                        case 420:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Command;
                            m_Message = "Path not found!";
                            break;

                        case 421:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Device;
                            m_Message = "Break detected!";
                            break;

                        case 422:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Device;
                            m_Message = "Low battery!";
                            break;

                        case 423:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Device;
                            m_Message = "File open error!";
                            break;

                        case 424:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Device;
                            m_Message = "Data verify error!";
                            break;

                        case 425:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Device;
                            m_Message = "Error while writing voice comment!";
                            break;

                        case 426:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Device;
                            m_Message = "No data available!";
                            break;

                        case 427:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Device;
                            m_Message = "Program parameter error!";
                            break;

                        // 428 and 429 are the only codes filed as ExternalDevice.
                        case 428:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.ExternalDevice;
                            m_Message = "Frequencies of equipment do not match!";
                            break;

                        case 429:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.ExternalDevice;
                            m_Message = "Frequencies of equipment do not match with frequencies of device!";
                            break;

                        // 430 is the only built-in DeviceSelftest code. AddDeviceReturnCode forces
                        // the same category for a registered 430, so both paths agree.
                        case 430:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.DeviceSelftest;
                            m_Message = "Self test error was detected!";
                            break;

                        case 431:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Device;
                            m_Message = "Datalogger reorganization required!";
                            break;

                        case 432:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Command;
                            m_Message = "Mode not available!";
                            break;

                        // Reached by 400, by 1 to 199, and by anything above 432. Its text differs
                        // from the negative-branch default only by the exclamation mark.
                        default:
                            m_ErrorNo = ErrorNo;
                            m_Category = ErrorCategory.Unknown;
                            m_Message = "Unknown error!";
                            break;
                    }
                }
            }
        }

        #endregion constructors

        #region data members

        /// <summary>
        /// Only constructors assign these fields and the properties have no setters, so an instance
        /// does not change after construction.
        /// </summary>
        private int m_ErrorNo;
        private ErrorCategory m_Category;
        /// <summary>
        /// Only the default constructor leaves this initializer in place, because every other
        /// constructor assigns Message.
        /// </summary>
        private string m_Message = "no Error";

        #endregion data members

        #region public member functions 

        /// <summary>
        /// Empties the shared table, so the int constructor falls back to the built-in texts. Call
        /// it before reloading codes, because AddDeviceReturnCode throws on a number that is
        /// already present.
        /// </summary>
        public static void ClearDeviceReturnCodes()
        {
            m_DeviceReturnCodes.Clear();
        }

        /// <summary>
        /// Derives a category from the code's type and stores a template under its number.
        /// Dictionary.Add throws ArgumentException for a duplicate number, so loading the same set
        /// twice without clearing fails at the first repeat.
        /// </summary>
        public static void AddDeviceReturnCode(ReturnCodeItem ReturnCode)
        {
            ErrorCategory Category = ErrorCategory.NoError;

            // 430 is forced to DeviceSelftest whatever its type, matching the built-in 430 case.
            if (ReturnCode.CodeNumber == 430)
            {
                Category = ErrorCategory.DeviceSelftest;
            }
            else
            {
                // INFO maps to NoError, WARNING to Warning and ERROR to Command. A type not listed
                // keeps the initial NoError.
                switch (ReturnCode.ReturnCodeType)
                {
                    case (ReturnCodeTypes.INFO):
                        Category = ErrorCategory.NoError;
                        break;
                    case (ReturnCodeTypes.WARNING):
                        Category = ErrorCategory.Warning;
                        break;
                    case (ReturnCodeTypes.ERROR):
                        Category = ErrorCategory.Command;
                        break;
                }
            }

            // The template uses the three-argument constructor, so the description is stored as
            // given and no built-in text is consulted.
            m_DeviceReturnCodes.Add(ReturnCode.CodeNumber, new CommandError(ReturnCode.CodeNumber, Category, ReturnCode.Description));
        }

        #endregion public member functions

        #region public member properties

        public int ErrorNo
        {
            get { return this.m_ErrorNo; }
        }

        public ErrorCategory Category
        {
            get { return this.m_Category; }
        }

        public string Message
        {
            get { return this.m_Message; }
        }

        #endregion public member properties
    }

    #endregion
}
