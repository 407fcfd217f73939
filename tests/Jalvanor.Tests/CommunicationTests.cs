using System.Net;
using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Stubs;
using Xunit;

namespace Jalvanor.Tests
{
    /// <summary>
    /// The connect sequence and the request/reply rules of the CommunicationManager, against the stand-in.
    /// </summary>
    public class CommunicationTests
    {
        /// <summary>
        /// This returns once the state is either Connected or NotConnected, so a failed sequence
        /// does not hang the test; callers assert the state themselves.
        /// </summary>
        private static CommunicationManager Connect(DeviceStandIn Device)
        {
            CommunicationManager manager = Gui.Run(() => new CommunicationManager());
            Gui.Run(() => manager.ConnectTCPIP(IPAddress.Loopback, Device.Port, true));
            Gui.WaitUntil(() => manager.ConnectionState == CommunicationManager.ConnectionStates.Connected
                || manager.ConnectionState == CommunicationManager.ConnectionStates.NotConnected, "connect sequence");
            return manager;
        }

        /// <summary>
        /// SetHandler lets the caller store a flag-setting handler in the command's own typed
        /// ResponseHandler, because that delegate type differs per command. The same command object
        /// is returned once its handler has run.
        /// </summary>
        private static T Send<T>(CommunicationManager Manager, T Command, System.Action<AbstractCommand.ResponseHandlerDelegate<T>> SetHandler) where T : AbstractCommand
        {
            bool answered = false;
            SetHandler(c => answered = true);
            Gui.Run(() => Manager.SendCommand(Command));
            // Command.Tx labels the wait, and the longer limit of 20000 leaves room for the
            // manager's own timeout in the MODE? test to fire first.
            Gui.WaitUntil(() => answered, Command.Tx, 20000);
            return Command;
        }

        [Fact]
        public void RemoteOffIsSwitchedOnAndTheDeviceIdentified()
        {
            using (DeviceStandIn device = new DeviceStandIn("Jalvanor NRA-6000"))
            {
                device.Start(0);
                CommunicationManager manager = Connect(device);

                Assert.Equal(CommunicationManager.ConnectionStates.Connected, Gui.Run(() => manager.ConnectionState));
                // Received records commands in arrival order. With remote off, REMOTE ON is sent
                // right after REMOTE? and before the return code list and the device info are
                // fetched.
                Assert.Equal(new[] { "REMOTE?", "REMOTE ON", "RETURN_CODE_LIST?", "DEV_INFO?" }, device.Received.ToArray());
                Assert.True(device.RemoteOn);
                Assert.Equal(DeviceTypes.NRA, manager.Device);
                Assert.Equal("A-0042", manager.SerialNo);
                Assert.Equal(new System.Version(2, 1, 0), manager.FirmwareVersion);
                Gui.Run(() => manager.Close());
            }
        }

        [Fact]
        public void RemoteAlreadyOnIsLeftAloneAndRefusedDeviceInfoFallsBackToVersion()
        {
            using (DeviceStandIn device = new DeviceStandIn())
            {
                device.Start(0);
                // Because remote is already on, REMOTE ON must not appear in Received.
                device.RemoteOn = true;
                // When DEV_INFO? is refused with 410, the manager falls back to S?, and the device
                // type and raw firmware string come from that reply.
                device.SetReturnCode("DEV_INFO?", 410);
                CommunicationManager manager = Connect(device);

                Assert.Equal(CommunicationManager.ConnectionStates.Connected, Gui.Run(() => manager.ConnectionState));
                Assert.Equal(new[] { "REMOTE?", "RETURN_CODE_LIST?", "DEV_INFO?", "S?" }, device.Received.ToArray());
                Assert.Equal(DeviceTypes.SRM, manager.Device);
                Assert.Equal("V2.1.0", manager.FirmwareVersionRaw);
                Gui.Run(() => manager.Close());
            }
        }

        [Fact]
        public void DeviceInfoWithAnErrorMeansNoDevice()
        {
            using (DeviceStandIn device = new DeviceStandIn())
            {
                device.Start(0);
                // A 401 on DEV_INFO? does not trigger the S? fallback; the connect ends with
                // ErrorNoDeviceFound instead.
                device.SetReturnCode("DEV_INFO?", 401);
                CommunicationManager.ErrorCode error = CommunicationManager.ErrorCode.NoError;
                CommunicationManager manager = Gui.Run(() => new CommunicationManager());
                // The handler is attached before connecting so the error from the connect sequence
                // is not missed, and the test waits on that error rather than on the state.
                manager.ConnectionStateChanged += (s, e) => error = e.ErrorCode;
                Gui.Run(() => manager.ConnectTCPIP(IPAddress.Loopback, device.Port, true));
                Gui.WaitUntil(() => error == CommunicationManager.ErrorCode.ErrorNoDeviceFound, "no device found");
                Assert.Equal(CommunicationManager.ConnectionStates.NotConnected, Gui.Run(() => manager.ConnectionState));
            }
        }

        [Fact]
        public void TextRepliesAreParsed()
        {
            using (DeviceStandIn device = new DeviceStandIn())
            {
                device.Start(0);
                CommunicationManager manager = Connect(device);

                LevelConfigGetCommand config = new LevelConfigGetCommand();
                Send(manager, config, h => config.ResponseHandler = h);
                Assert.Equal(ErrorCategory.NoError, config.Error.Category);
                Assert.Equal(935.2e6, config.Fcent);
                Assert.Equal(100e3, config.RBW);
                Assert.False(config.IsVBWOn);

                RBWListGetCommand list = new RBWListGetCommand();
                Send(manager, list, h => list.ResponseHandler = h);
                Assert.Equal(8, list.Count);
                Assert.Equal("30 kHz", list[3].DisplayString);
                Assert.Equal(30e3, list[3].Value);
                Gui.Run(() => manager.Close());
            }
        }

        [Fact]
        public void BinaryReplyIsParsedAndATextReplyInsteadIsAReadError()
        {
            using (DeviceStandIn device = new DeviceStandIn())
            {
                device.Start(0);
                CommunicationManager manager = Connect(device);

                SpectrumBinaryGetCommand all = new SpectrumBinaryGetCommand();
                all.TraceToRequest = "ALL";
                // This ResponseHandler hands over the command under a different type, so it is
                // cast back before Send's handler is called.
                Send(manager, all, h => all.ResponseHandler = c => h((SpectrumBinaryGetCommand)c));
                Assert.Equal(ErrorCategory.NoError, all.Error.Category);
                // ALL yields six traces of 501 values each, and the last one is named MAX_AVG.
                Assert.Equal(6, all.TraceCount);
                Assert.Equal("MAX_AVG", all[5].Name);
                Assert.Equal(501, all[0].NoOfValues);
                Assert.Equal(0.0, all.Fmin);
                Assert.Equal(4e6, all.DeltaF);

                // With 411 set, the binary query gets a refusal instead of binary data. The
                // command reports 408 under Communication, not 411, so the refusal surfaces as a
                // read error.
                device.SetReturnCode("SPECTRUM_BINARY?", 411);
                SpectrumBinaryGetCommand refused = new SpectrumBinaryGetCommand();
                refused.TraceToRequest = "ACT";
                Send(manager, refused, h => refused.ResponseHandler = c => h((SpectrumBinaryGetCommand)c));
                Assert.Equal(408, refused.Error.ErrorNo);
                Assert.Equal(ErrorCategory.Communication, refused.Error.Category);
                Gui.Run(() => manager.Close());
            }
        }

        [Fact]
        public void QueryLeftUnansweredEndsInTheTimeoutError()
        {
            using (DeviceStandIn device = new DeviceStandIn())
            {
                device.Start(0);
                CommunicationManager manager = Connect(device);
                // No-reply is set only after connecting, so the connect sequence is unaffected and
                // only MODE? goes unanswered.
                device.SetNoReply("MODE?");

                ModeGetCommand mode = new ModeGetCommand();
                Send(manager, mode, h => mode.ResponseHandler = h);

                // -2 is ErrorReadTimeOut, and the wait in Send ends only because the handler still
                // runs after the timeout.
                Assert.Equal(-2, mode.Error.ErrorNo);
                Assert.Equal(ErrorCategory.Timeout, mode.Error.Category);
                Gui.Run(() => manager.Close());
            }
        }
    }
}
