/*
 * Pins how a numeric return code becomes a CommandError's category and message. Positive codes are
 * device replies: 0 means no error, 201 and 299 are warnings, and 4xx codes map to specific
 * categories, with 433 falling to Unknown. Negative codes are client-side failures and must equal
 * the Protocol.ReturnCode values. The last test loads a device-supplied return code list into
 * CommandError's static table and checks that it overrides the built-in mapping. It then clears
 * the table in a finally block, because that shared state would otherwise leak into other tests.
 */
using System.Collections.Generic;
using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Xunit;

namespace Jalvanor.Tests
{
    /// <summary>
    /// The return code of every reply decides whether a command is parsed and what the user is told.
    /// </summary>
    public class CommandErrorTests
    {
        /// <summary>
        /// Each row asserts the exact message text, so a reworded message fails here just as a
        /// changed category would.
        /// </summary>
        [Theory]
        [InlineData(0, ErrorCategory.NoError, "no Error")]
        [InlineData(201, ErrorCategory.Warning, "Parameter(s) corrected.")]
        [InlineData(299, ErrorCategory.Warning, "Nonspecific Warning")]
        [InlineData(401, ErrorCategory.Command, "Remote command is not implemented in the remote module!")]
        [InlineData(405, ErrorCategory.Busy, "Last command is not completed!")]
        [InlineData(407, ErrorCategory.NoData, "Invalid or corrupt data!")]
        [InlineData(410, ErrorCategory.Communication, "Remote is not activated (please send \"REMOTE ON;\" first)!")]
        [InlineData(422, ErrorCategory.Device, "Low battery!")]
        [InlineData(428, ErrorCategory.ExternalDevice, "Frequencies of equipment do not match!")]
        [InlineData(430, ErrorCategory.DeviceSelftest, "Self test error was detected!")]
        [InlineData(433, ErrorCategory.Unknown, "Unknown error!")]
        public void DeviceReturnCodeMapsToCategoryAndMessage(int Code, ErrorCategory Category, string Message)
        {
            CommandError error = new CommandError(Code);

            Assert.Equal(Code, error.ErrorNo);
            Assert.Equal(Category, error.Category);
            Assert.Equal(Message, error.Message);
        }

        /// <summary>
        /// The client codes -1, -3, -4 and -5 all map to Parser even though their messages differ,
        /// -2 maps to Timeout, and the unlisted -10 maps to Unknown. Its message has no exclamation
        /// mark, unlike the one for device code 433.
        /// </summary>
        [Theory]
        [InlineData(-1, ErrorCategory.Parser, "Error while parsing command response.")]
        [InlineData(-2, ErrorCategory.Timeout, "Timeout while try to access hardware.")]
        [InlineData(-3, ErrorCategory.Parser, "Binary parser error.")]
        [InlineData(-4, ErrorCategory.Parser, "Binary data version error. \r\nPlease update firmware.")]
        [InlineData(-5, ErrorCategory.Parser, "Communication cancelled.")]
        [InlineData(-10, ErrorCategory.Unknown, "Unknown error")]
        public void ClientReturnCodeMapsToCategoryAndMessage(int Code, ErrorCategory Category, string Message)
        {
            CommandError error = new CommandError(Code);

            Assert.Equal(Category, error.Category);
            Assert.Equal(Message, error.Message);
        }

        [Fact]
        public void ClientReturnCodesAreTheProtocolValues()
        {
            // These casts tie the table above to the enum, so renumbering a ReturnCode value makes
            // this test fail.
            Assert.Equal(-1, (int)Demos_Utils.Framework.Communication.Protocol.ReturnCode.ErrorCommandParserError);
            Assert.Equal(-2, (int)Demos_Utils.Framework.Communication.Protocol.ReturnCode.ErrorReadTimeOut);
            Assert.Equal(-3, (int)Demos_Utils.Framework.Communication.Protocol.ReturnCode.ErrorBinaryParser);
            Assert.Equal(-4, (int)Demos_Utils.Framework.Communication.Protocol.ReturnCode.ErrorBinaryDataVersion);
            Assert.Equal(-5, (int)Demos_Utils.Framework.Communication.Protocol.ReturnCode.ErrorCommunicationCancelled);
        }

        [Fact]
        public void ReturnCodeListOfTheDeviceOverridesTheBuiltInTable()
        {
            try
            {
                // ReturnCodeItem takes index by ref as its starting position in the list, so index
                // is reset to 0 before the second item is built.
                int index = 0;
                // Each list holds a code, a severity word and quoted text, and the quotes are gone
                // from the parsed message. WARNING turns 401, normally a Command error, into a
                // Warning.
                CommandError.AddDeviceReturnCode(new ReturnCodeItem(new List<string> { "401", "WARNING", "\"Try again\"" }, ref index));
                index = 0;
                // ERROR on 430 still yields DeviceSelftest, so the specific built-in category
                // survives when the list only says ERROR.
                CommandError.AddDeviceReturnCode(new ReturnCodeItem(new List<string> { "430", "ERROR", "\"Selftest\"" }, ref index));

                CommandError warning = new CommandError(401);
                Assert.Equal(ErrorCategory.Warning, warning.Category);
                Assert.Equal("Try again", warning.Message);
                Assert.Equal(ErrorCategory.DeviceSelftest, new CommandError(430).Category);
            }
            finally
            {
                // The table is static, so it is cleared in finally; otherwise a failed assertion
                // would leave the override active for other tests.
                CommandError.ClearDeviceReturnCodes();
            }
            // Once the table is cleared, 401 goes back to its built-in Command category.
            Assert.Equal(ErrorCategory.Command, new CommandError(401).Category);
        }
    }
}
