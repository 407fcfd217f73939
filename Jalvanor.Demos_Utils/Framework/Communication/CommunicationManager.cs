/*
 * Keeps one command link to a device open over a serial port or TCP/IP through an IProtocol
 * object, and runs each command on a BackgroundWorker as a write followed by an optional text or
 * binary read, one command at a time. Opening a link starts a chain of commands in which each
 * response handler sends the next one: remote state, an optional remote-on, the return-code table,
 * then device info, ending in the Connected or ReConnected state. In on-demand mode the port is
 * closed but its settings are kept, and the next SendCommand reopens it, replays that chain and
 * then sends the held command. m_SynLock guards the protocol, log file, stopwatch and response
 * buffer that the calling thread and the worker share, and each exchange can be written to a timed
 * log.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.ComponentModel;
using System.Windows.Forms;


using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.Communication.Protocol;
using Jalvanor.Demos_Utils.Framework.Communication.Widgets;

namespace Jalvanor.Demos_Utils.Framework.Communication
{
    public class CommunicationManager
    {

        #region declaration
        // states of the communcation
        public enum ConnectionStates : int
        {
            NotConnected,
            Connecting,
            Connected,
            /// <summary>
            /// Reported instead of Connected when the handshake finishes after an on-demand reopen.
            /// </summary>
            ReConnected,
            /// <summary>
            /// Entered by DisconnectAndConnectOnDemand once the port is closed; the next
            /// SendCommand reopens it.
            /// </summary>
            OnDemand,
            Closing
        };

        // error codes of the communcation
        public enum ErrorCode : int
        {
            NoError,
            ErrorAlreadyConnected,
            ErrorConnectionRefused,
            ErrorUnreachable,
            ErrorPortInUse,
            ErrorPortOpenError,
            ErrorNoDeviceFound
        };

        /// <summary>
        /// Used for DeviceChanged, where Unknown means there is no earlier product name and serial
        /// number to compare with.
        /// </summary>
        public enum TriState : int
        {
            No,
            Yes,
            Unknown
        };

        // types of communication
        public enum ConnectionTypes : int
        {
            None,
            Serial,
            TcpIp
        };
        #endregion

        #region local variables
        // termination character for the messages
        private static char m_TermChar = ';';

        // definition of protected member variables
        private volatile bool m_IsBusy;							// mutex flag
        /// <summary>
        /// Serializes access to m_Protocol, m_LogFile, m_Stopwatch and m_StringBuilder between the
        /// calling thread and the worker's DoWork.
        /// </summary>
        private object m_SynLock = new object();  			// Lock-Objekt
        /// <summary>
        /// Runs one command exchange at a time; the constructor wires its DoWork and
        /// RunWorkerCompleted handlers.
        /// </summary>
        private System.ComponentModel.BackgroundWorker m_bgwSendAndReceiveACommand = new System.ComponentModel.BackgroundWorker();	// background worker
        /// <summary>
        /// Reused for every text read; DoWork clears it at the start of each exchange and passes it
        /// by ref to IProtocol.Read.
        /// </summary>
        private System.Text.StringBuilder m_StringBuilder = new System.Text.StringBuilder();					// for response string

        // definition of protected member variables for the communication                    
        private IProtocol m_Protocol;
        /// <summary>
        /// Holds a command sent while an on-demand link is being reopened; OnConnecting sends it
        /// once the handshake finishes.
        /// </summary>
        private AbstractCommand m_PendingCommand;
        /// <summary>
        /// Static, so its value is shared by every instance; it is true between a successful open
        /// and a close or on-demand switch, and SendCommand only starts the worker while it is
        /// true.
        /// </summary>
        private static volatile bool m_ConnectionEstablished = false;
        /// <summary>
        /// True from DisconnectAndConnectOnDemand until a handshake completes or fails, or until
        /// the link is closed.
        /// </summary>
        private static volatile bool m_IsOnDemandConnection = false;
        
        /// <summary>
        /// Kept after an on-demand close so ReConnect can choose the transport; Close,
        /// AbortCommunication and the start of each open reset it to None.
        /// </summary>
        private ConnectionTypes m_ConnectionType;
        private ConnectionStates m_ConnectionState;
        private string m_PortName = string.Empty;

        /// <summary>
        /// Defaults handed to each new Serial or TCPIP object; a command with its own timeout
        /// overrides them for that call.
        /// </summary>
        private int m_ReadTimeOut = 6000;
        private int m_WriteTimeOut = 3000;

        /// <summary>
        /// These four logging settings are static, so they apply to every instance and can be read
        /// by the static GetLogFileString.
        /// </summary>
        private static volatile bool m_ShowRawLogData = false;
        private static volatile bool m_ShowLastLogLine = false;
        private static volatile bool m_ShowAllLogLines = false;
        private static volatile int m_NumberOfLogLines = 1;

        /// <summary>
        /// Null when no log is open; DoWork writes and flushes it under m_SynLock.
        /// </summary>
        private StreamWriter m_LogFile;			// for log file
        /// <summary>
        /// Measures the time between logged events; it starts in the constructor and DoWork reads
        /// and restarts it around each write and each read.
        /// </summary>
        private Stopwatch m_Stopwatch;			// for the log file message timing

        /// <summary>
        /// Whether the handshake should switch the device to remote when it reports remote off.
        /// </summary>
        private bool m_SendRemoteOn;
        /// <summary>
        /// Remote state the device reported at connect; Disconnect or the on-demand switch writes
        /// it back when m_RemoteOnDemand is set.
        /// </summary>
        private bool m_OldRemoteOnState;
        private bool m_RemoteOnDemand;
        /// <summary>
        /// Lets a DeviceSelftest error pass the handshake checks once the user has chosen to
        /// continue; Close and AbortCommunication clear it.
        /// </summary>
        private bool m_IgnoreSelftestError;

        // definition of protected member variables for the connected device                    
        private IPAddress m_Address;
        private int m_Port;

        /// <summary>
        /// Each device-info or firmware-version response recomputes it; see DeviceInfoGet_Handler.
        /// </summary>
        private TriState m_DeviceChanged = TriState.Unknown;
        private string m_ProductName = string.Empty;
        private string m_ProductId = string.Empty;
        private string m_SerialNo = string.Empty;
        private string m_DeviceId = string.Empty;
        /// <summary>
        /// Product name plus serial number from the last device-info response; the next response is
        /// compared with it to derive m_DeviceChanged.
        /// </summary>
        private string m_LastProductNameAndSerialNo = string.Empty;

        private DeviceTypes m_Device;

        private string m_FirmwareVersionRaw = string.Empty;
        private System.Version m_FirmwareVersion = new Version(0, 0, 0);

        private DateTime m_FirmwareDate;
        private DateTime m_CalDate;
        private DateTime m_NextCalDate;

        // number formatting provider
        private static IFormatProvider NFI;
        #endregion

        #region public events
        // definition of events
        public event ConnectionStateChangedEventHandler ConnectionStateChanged;
        public event EventHandler OnChangeToOnDemand;
        #endregion

        #region var'tor
        /// <summary>
        /// constructor for CommunicationController
        /// </summary>
        public CommunicationManager()
        {
            // Sets the static format provider used for the millisecond figures in the log; each
            // new instance assigns it again.
            NFI = new System.Globalization.CultureInfo("en-US");

            // Started here, so the first logged command shows the time since construction.
            m_Stopwatch = new Stopwatch();
            m_Stopwatch.Start();

            // Init the backgroundworker
            m_bgwSendAndReceiveACommand.WorkerSupportsCancellation = true;
            // DoWork performs the exchange off the calling thread, and RunWorkerCompleted hands
            // the result to the command, which drives the response-handler chain.
            m_bgwSendAndReceiveACommand.DoWork += new System.ComponentModel.DoWorkEventHandler(bgwSendAndReceiveACommand_DoWork);
            m_bgwSendAndReceiveACommand.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bgwSendAndReceiveACommand_RunWorkerCompleted);
        }
        #endregion

        #region public members
        #region device connection information
        public DeviceTypes Device
        {
            get
            {
                return m_Device;
            }
        }
        public string ProductName
        {
            get
            {
                return m_ProductName;
            }
        }
        public string ProductId
        {
            get
            {
                return m_ProductId;
            }
        }
        public string SerialNo
        {
            get
            {
                return m_SerialNo;
            }
        }
        public string DeviceId
        {
            get
            {
                return m_DeviceId;
            }
        }
        public string FirmwareVersionRaw
        {
            get
            {
                return m_FirmwareVersionRaw;
            }
        }
        public Version FirmwareVersion
        {
            get
            {
                return m_FirmwareVersion;
            }
        }
        public DateTime FirmwareDate
        {
            get
            {
                return m_FirmwareDate;
            }
        }
        public DateTime CalDate
        {
            get
            {
                return m_CalDate;
            }
        }
        public DateTime NextCalDate
        {
            get
            {
                return m_NextCalDate;
            }
        }

        /// <summary>
        /// When true, disconnecting or switching to on-demand restores the remote state read at
        /// connect instead of sending remote off.
        /// </summary>
        public bool RemoteOnDemand
        {
            get
            {
                return m_RemoteOnDemand;
            }
            set
            {
                m_RemoteOnDemand = value;
            }
        }
        #endregion


        #region general
        public bool IsReady
        {
            get
            {
                // An on-demand link counts as ready even though its port is closed, because
                // SendCommand reopens it.
                return (m_ConnectionEstablished || m_IsOnDemandConnection) && !m_bgwSendAndReceiveACommand.IsBusy;
            }
        }
        public bool IsBusy
        {
            get
            {
                return m_bgwSendAndReceiveACommand.IsBusy;
            }
        }
        public TriState DeviceChanged
        {
            get
            {
                return m_DeviceChanged;
            }
        }
        public ConnectionTypes ConnectionType
        {
            get
            {
                return m_ConnectionType;
            }
        }

        public bool ShowRawLogData
        {
            get
            {
                return m_ShowRawLogData;
            }
            set
            {
                m_ShowRawLogData = value;
            }
        }
        public bool ShowLastLogLine
        {
            get
            {
                return m_ShowLastLogLine;
            }
            set
            {
                m_ShowLastLogLine = value;
            }
        }
        public bool ShowAllLogLines
        {
            get
            {
                return m_ShowAllLogLines;
            }
            set
            {
                m_ShowAllLogLines = value;
            }
        }
        public int NumberOfLogLines
        {
            get
            {
                lock (m_SynLock)
                {
                    return m_NumberOfLogLines;
                }
            }
            set
            {
                lock (m_SynLock)
                {
                    // Values of 0 or less are stored as 1; for example, -5 stores 1.
                    if (value > 0)
                    {
                        m_NumberOfLogLines = value;
                    }
                    else
                    {
                        m_NumberOfLogLines = 1;
                    }
                }
            }
        }
        public int ReadTimeOut
        {
            get
            {
                return m_ReadTimeOut;
            }
            // Updates the stored default and, when a link is open, the live protocol as well, so
            // the current and later connections use the same value.
            protected set
            {
                lock (m_SynLock)
                {
                    m_ReadTimeOut = value;
                    if (m_Protocol != null)
                    {
                        m_Protocol.ReadTimeOut = value;
                    }
                }
            }
        }
        public int WriteTimeOut
        {
            get
            {
                return m_WriteTimeOut;
            }
            protected set
            {
                lock (m_SynLock)
                {
                    m_WriteTimeOut = value;
                    if (m_Protocol != null)
                    {
                        m_Protocol.WriteTimeOut = value;
                    }
                }
            }
        }
        #endregion
        #region communication
        public ConnectionStates ConnectionState
        {
            get
            {
                return m_ConnectionState;
            }
        }

        /// <summary>
        /// Opens only the serial transport; on success the state stays Connecting until the
        /// handshake started by ConnectSerial reaches OnConnecting, and on failure NotConnected is
        /// raised with the mapped error.
        /// </summary>
        public ErrorCode OpenSerial(string PortName)
        {
            // Checked once before Connecting is raised and again under the lock, so a second open
            // that got past this first check still returns ErrorAlreadyConnected.
            if (m_Protocol != null)
            {
                return ErrorCode.ErrorAlreadyConnected;
            }

            m_ConnectionEstablished = false;
            m_ConnectionType = ConnectionTypes.None;
            ChangeConnetionState(ConnectionStates.Connecting, ErrorCode.NoError);
            // Lets the UI handle the Connecting notification before the blocking open below.
            Application.DoEvents();

            lock (m_SynLock)
            {
                if (m_Protocol != null)
                {
                    return ErrorCode.ErrorAlreadyConnected;
                }

                Serial lSerial = new Serial();
                lSerial.ReadTimeOut = m_ReadTimeOut;
                lSerial.WriteTimeOut = m_WriteTimeOut;

                // The fixed number and m_TermChar go to Serial.Open as given; any return code
                // other than the two listed maps to ErrorPortOpenError.
                switch (lSerial.Open(PortName, 115200, m_TermChar))
                {
                    case Protocol.ReturnCode.NoError:
                        // The port name is kept so ReConnect can reopen the same port after an
                        // on-demand close.
                        m_Protocol = lSerial;
                        m_PortName = PortName;
                        m_ConnectionType = ConnectionTypes.Serial;
                        m_ConnectionEstablished = true;
                        return ErrorCode.NoError;
                    case Protocol.ReturnCode.ErrorPortInUse:
                        ChangeConnetionState(ConnectionStates.NotConnected, ErrorCode.ErrorPortInUse);
                        return ErrorCode.ErrorPortInUse;
                    default:
                        ChangeConnetionState(ConnectionStates.NotConnected, ErrorCode.ErrorPortOpenError);
                        return ErrorCode.ErrorPortOpenError;
                }
            }
        }

        /// <summary>
        /// Opens the port and starts the asynchronous handshake only when that succeeds; NoError
        /// here means the port opened, not that a device answered, and the outcome arrives later as
        /// a ConnectionStateChanged event.
        /// </summary>
        public ErrorCode ConnectSerial(string PortName, bool SendRemoteOn)
        {
            ErrorCode lRet = this.OpenSerial(PortName);

            if (lRet == ErrorCode.NoError)
            {
                m_SendRemoteOn = SendRemoteOn;
                this.GetRemoteState();
            }

            return lRet;
        }
        #region tcpip connection
        /// <summary>
        /// Same steps as OpenSerial for TCP/IP, with refused and unreachable results added to the
        /// error mapping.
        /// </summary>
        public ErrorCode OpenTCPIP(System.Net.IPAddress Address, int Port)
        {
            if (m_Protocol != null)
            {
                return ErrorCode.ErrorAlreadyConnected;
            }

            m_ConnectionEstablished = false;
            m_ConnectionType = ConnectionTypes.None;

            ChangeConnetionState(ConnectionStates.Connecting, ErrorCode.NoError);
            Application.DoEvents();

            lock (m_SynLock)
            {
                if (m_Protocol != null)
                {
                    return ErrorCode.ErrorAlreadyConnected;
                }

                Jalvanor.Demos_Utils.Framework.Communication.Protocol.TCPIP lTCPIP = new TCPIP();
                lTCPIP.ReadTimeOut = m_ReadTimeOut;
                lTCPIP.WriteTimeOut = m_WriteTimeOut;

                switch (lTCPIP.Open(Address, Port, m_TermChar))
                {
                    case Protocol.ReturnCode.NoError:
                        // Address and port are kept so ReConnect can reopen the same endpoint.
                        m_Protocol = lTCPIP;
                        m_Address = Address;
                        m_Port = Port;
                        m_ConnectionType = ConnectionTypes.TcpIp;
                        m_ConnectionEstablished = true;
                        return ErrorCode.NoError;
                    case Protocol.ReturnCode.ErrorConnectionRefused:
                        ChangeConnetionState(ConnectionStates.NotConnected, ErrorCode.ErrorConnectionRefused);
                        return ErrorCode.ErrorConnectionRefused;
                    case Protocol.ReturnCode.ErrorUnreachable:
                        ChangeConnetionState(ConnectionStates.NotConnected, ErrorCode.ErrorUnreachable);
                        return ErrorCode.ErrorUnreachable;
                    default:
                        ChangeConnetionState(ConnectionStates.NotConnected, ErrorCode.ErrorPortOpenError);
                        return ErrorCode.ErrorPortOpenError;
                }
            }
        }

        /// <summary>
        /// As with ConnectSerial, the handshake result arrives later through
        /// ConnectionStateChanged.
        /// </summary>
        public ErrorCode ConnectTCPIP(System.Net.IPAddress Address, int Port, bool SendRemoteOn)
        {
            ErrorCode lRet = this.OpenTCPIP(Address, Port);

            if (lRet == ErrorCode.NoError)
            {
                m_SendRemoteOn = SendRemoteOn;
                this.GetRemoteState();
            }

            return lRet;
        }
        #endregion

        /// <summary>
        /// Closes the port but keeps the transport settings so the next SendCommand reopens it; a
        /// call made while already in on-demand mode returns at once.
        /// </summary>
        public void DisconnectAndConnectOnDemand()
        {
            if (m_IsOnDemandConnection)
            {
                return;
            }

            // Set before the wait; while it is set, Disconnect skips the remote command and
            // OnConnecting later reports ReConnected.
            m_IsOnDemandConnection = true;
            
            // Pumps messages until the running command has completed, because SendCommand accepts
            // the remote command below only after that completion has been handled.
            while (m_bgwSendAndReceiveACommand.IsBusy)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            
            // With RemoteOnDemand, the original remote state is restored first and
            // RemoteSetOldConnect_Handler does the close; otherwise the port closes now.
            if (m_RemoteOnDemand)
            {
                RemoteSetCommand lRemoteCmd = new RemoteSetCommand();
                lRemoteCmd.RemoteOn = m_OldRemoteOnState;
                lRemoteCmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<RemoteSetCommand>(RemoteSetOldConnect_Handler);
                SendCommand(lRemoteCmd);
            }
            else
            {
                DisconnectAndConnectOnDemandPart2();
            }
        }
        /// <summary>
        /// Raises Closing, then closes either at once or after a remote command whose handler
        /// closes whatever its result.
        /// </summary>
        public void Disconnect(bool SendRemoteOff)
        {
            ChangeConnetionState(ConnectionStates.Closing, ErrorCode.NoError);

            // On-demand links, and calls with SendRemoteOff false, skip the remote command and
            // close directly.
            if (m_IsOnDemandConnection || (SendRemoteOff == false))
            {
                Close();
            }
            else
            {
                RemoteSetCommand lRemoteCmd = new RemoteSetCommand();
                
                // Restores the state read at connect when RemoteOnDemand is set; otherwise it
                // switches remote off.
                if (m_RemoteOnDemand)
                {
                    lRemoteCmd.RemoteOn = m_OldRemoteOnState;
                }
                else
                {
                    lRemoteCmd.RemoteOn = false;
                }
                
                lRemoteCmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<RemoteSetCommand>(RemoteSetDisconnect_Handler);
                SendCommand(lRemoteCmd);
            }
        }

        /// <summary>
        /// Public close that raises Closing before the shutdown and NotConnected after it.
        /// </summary>
        public void Close()
        {
            Close(true);
        }

        /// <summary>
        /// Tears the link down without waiting for the worker to finish and without raising state
        /// events, so ConnectionState keeps its last value.
        /// </summary>
        public void AbortCommunication()
        {
            if (m_Protocol != null)
            {
                // Called before the worker is cancelled; the worker itself only checks for
                // cancellation between the steps of DoWork.
                m_Protocol.AbortCommunication();
            }

            if (m_bgwSendAndReceiveACommand.IsBusy)
            {
                m_bgwSendAndReceiveACommand.CancelAsync(); 
            }

            // A fixed pause before the protocol is cleared and closed; unlike Close, there is no
            // wait on IsBusy here.
            System.Threading.Thread.Sleep(600);

            lock (m_SynLock)
            {
                if (m_Protocol != null)
                {
                    m_Protocol.ClearRxBuffer();
                    m_Protocol.Close();
                    m_Protocol = null;
                }
            }
            m_IsOnDemandConnection = false;
            m_ConnectionEstablished = false;
            m_ConnectionType = ConnectionTypes.None;
            m_IgnoreSelftestError = false;
        }

        /// <summary>
        /// Acts only in on-demand mode, reopening with the transport and settings kept from the
        /// last open; ConnectionTypes.None matches no case and does nothing.
        /// </summary>
        private void ReConnect()
        {
            if (m_IsOnDemandConnection == false)
            {
                return;
            }

            switch (m_ConnectionType)
            {
                case ConnectionTypes.Serial:
                    ConnectSerial(m_PortName, m_SendRemoteOn);
                    break;
                case ConnectionTypes.TcpIp:
                    ConnectTCPIP(m_Address,m_Port,m_SendRemoteOn);
                    break;
            }
        }
        /// <summary>
        /// send and receive a command
        /// </summary>
        /// <param name="Command">the command</param>
        public bool SendCommand(AbstractCommand Command)
        {
            // Returns true when the command was started or held for an on-demand reopen, and false
            // when the link is not established or another command is still running; there is no
            // queue, so callers must retry or wait for IsReady.
            Command.Device = m_Device;

            // On-demand mode with a closed port: the command waits in m_PendingCommand while the
            // reopen starts the handshake, and a command already pending is replaced.
            if ((m_IsOnDemandConnection == true) && (m_Protocol == null))
            {
                m_PendingCommand = Command;
                this.ReConnect();

                return true;
            }
            else if (m_ConnectionEstablished == true)
            {
                // Both the worker's IsBusy and m_IsBusy must be clear; m_IsBusy is cleared only
                // when RunWorkerCompleted starts, so a new command is accepted only once the
                // previous completion is being handled.
                if (!m_bgwSendAndReceiveACommand.IsBusy && !m_IsBusy)
                {
                    m_IsBusy = true;
                    m_bgwSendAndReceiveACommand.RunWorkerAsync(Command);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Cancels the running command and waits for it to end while keeping the link open.
        /// </summary>
        public void CancelAllCommands()
        {
            bool lConnectionEstablished = m_ConnectionEstablished;
            // Cleared during the wait so that SendCommand refuses commands started during the
            // message pump; the saved value is restored afterwards.
            m_ConnectionEstablished = false;
            System.Threading.Thread.Sleep(10);

            // first cancel background worker
            if (this.m_bgwSendAndReceiveACommand.IsBusy)
            {
                this.m_bgwSendAndReceiveACommand.CancelAsync(); 
            }

            // DoEvents lets the worker's completion be processed while this loop spins on the
            // calling thread.
            while (this.m_bgwSendAndReceiveACommand.IsBusy)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }

            // restore ConnectionEstablished flag
            m_ConnectionEstablished = lConnectionEstablished;
        }

        /// <summary>
        /// Any open log is closed first; the new file is overwritten and written in code page 1252,
        /// and on failure the method returns false with no log open.
        /// </summary>
        public bool StartLog(string Path)
        {
            //close last log file
            this.StopLog();

            lock (m_SynLock)
            {
                try
                {
                    m_LogFile = new StreamWriter(Path, false, System.Text.Encoding.GetEncoding(1252));
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        public void StopLog()
        {
            if (m_LogFile != null)
            {
                // Closing under m_SynLock keeps DoWork from writing to the file while it is being
                // closed.
                lock (m_SynLock)
                {
                    m_LogFile.Close();
                    m_LogFile = null;
                }
            }
        }
        #endregion
        #endregion

        #region private members
        /// <summary>
        /// Finishes the on-demand switch once the old remote state has been restored; it applies
        /// the same acceptance rule as the handshake handlers, and a failure closes without Closing
        /// events and reports ErrorNoDeviceFound.
        /// </summary>
        private void RemoteSetOldConnect_Handler(RemoteSetCommand Command)
        {
            if ((Command.Error.Category == ErrorCategory.NoError) ||
                (Command.Error.Category == ErrorCategory.Warning) ||
                ((Command.Error.Category == ErrorCategory.DeviceSelftest) && m_IgnoreSelftestError))
            {
                this.DisconnectAndConnectOnDemandPart2();
            }
            else
            {
                Close(false);
                this.OnConnecting(ErrorCode.ErrorNoDeviceFound);
            }
        }
        /// <summary>
        /// Closes the port but leaves the connection type, port name, address and ignore-selftest
        /// flag untouched, so ReConnect can reopen with the same settings.
        /// </summary>
        private void DisconnectAndConnectOnDemandPart2()
        {
            lock (m_SynLock)
            {
                if (m_Protocol != null)
                {
                    m_Protocol.Close();
                    m_Protocol = null;
                }
            }

            m_ConnectionEstablished = false;
            // OnChangeToOnDemand is raised before the OnDemand state change.
            if (OnChangeToOnDemand != null)
            {
                OnChangeToOnDemand(this, new EventArgs());
            }
            ChangeConnetionState(ConnectionStates.OnDemand, ErrorCode.NoError);
        }

        /// <summary>
        /// Raises ConnectionStateChanged only on a real change, so Closing set by Disconnect and
        /// then again by Close produces a single event.
        /// </summary>
        private void ChangeConnetionState(ConnectionStates NewState, ErrorCode Error)
        {
            if (ConnectionState != NewState)
            {
                ConnectionStates lOldState = ConnectionState;
                this.m_ConnectionState = NewState;
                if (ConnectionStateChanged != null)
                {
                    this.ConnectionStateChanged(this, new ConnectionStateChangedEventArgs(lOldState, NewState, Error));
                }
            }
        }

        #region commands for initialization
        /// <summary>
        /// First handshake step after a successful open; it runs again after the user chooses to
        /// continue past a selftest problem.
        /// </summary>
        private void GetRemoteState()
        {
            RemoteGetCommand lRemoteCmd = new RemoteGetCommand();
            lRemoteCmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<RemoteGetCommand>(RemoteGet_Handler);
            SendCommand(lRemoteCmd);
        }
        private void RemoteGet_Handler(RemoteGetCommand Command)
        {
            // Accepted results are NoError, Warning, or DeviceSelftest once the user has chosen to
            // ignore it; the other handshake handlers use the same rule.
            if ((Command.Error.Category == ErrorCategory.NoError) ||
                (Command.Error.Category == ErrorCategory.Warning) ||
                ((Command.Error.Category == ErrorCategory.DeviceSelftest) && m_IgnoreSelftestError))
            {
                // Kept so that Disconnect or the on-demand switch can restore it when
                // RemoteOnDemand is set.
                m_OldRemoteOnState = Command.IsRemoteOn;

                // If remote is already on, or no remote-on was requested, the chain skips straight
                // to the return-code table.
                if (Command.IsRemoteOn == true ||
                    m_SendRemoteOn == false)
                {
                    this.GetDeviceReturnCodes();
                }
                // Turn Remote On
                else
                {
                    RemoteSetCommand lRemoteCmd = new RemoteSetCommand();
                    lRemoteCmd.RemoteOn = true;
                    lRemoteCmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<RemoteSetCommand>(RemoteSetConnect_Handler);
                    SendCommand(lRemoteCmd);
                }
            }
            #region Selftest Diagnosis
            else if (Command.Error.Category == ErrorCategory.DeviceSelftest)
            {
                // A selftest problem that has not yet been ignored: the user chooses whether to
                // see details, continue, or close.
                this.m_OldRemoteOnState = Command.IsRemoteOn;

                DialogResult lDlgResult = DialogResult.Cancel;

                lDlgResult = MessageBox.Show("Press 'Yes' to show details, 'No' to continue or 'Cancel' to close communication.", "Problems while device selftest diagnosis", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (lDlgResult == DialogResult.Yes)
                {
                    // get detailed information
                    SelftestDetailGetCommand lCmd = new SelftestDetailGetCommand();
                    lCmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<SelftestDetailGetCommand>(SelftestGet_Handler);
                    SendCommand(lCmd);
                }
                else if (lDlgResult == DialogResult.No)
                {
                    // Continuing sets the ignore flag and asks for the remote state again, and
                    // that answer now passes the acceptance check.
                    m_IgnoreSelftestError = true;
                    GetRemoteState();
                }
                else
                {
                    // Close(false) raises no Closing event; OnConnecting then reports NotConnected
                    // with ErrorNoDeviceFound.
                    Close(false);
                    OnConnecting(ErrorCode.ErrorNoDeviceFound);
                }
            }
            #endregion
            else
            {
                // no device found
                Close(false);
                OnConnecting(ErrorCode.ErrorNoDeviceFound);
                return;
            }
        }

        /// <summary>
        /// Shows the selftest details; only an Ignore answer continues the handshake, while any
        /// other answer or a failed query closes with ErrorNoDeviceFound.
        /// </summary>
        private void SelftestGet_Handler(SelftestDetailGetCommand Command)
        {
            if ((Command.Error.Category == ErrorCategory.NoError) ||
                (Command.Error.Category == ErrorCategory.Warning))
            {
                if (SelftestMsgBox.Show(Command) == DialogResult.Ignore)
                {
                    this.m_IgnoreSelftestError = true;
                    GetRemoteState();
                }
                else
                {
                    Close(false);
                    OnConnecting(ErrorCode.ErrorNoDeviceFound);
                }
            }
            else
            {
                // no device found
                Close(false);
                OnConnecting(ErrorCode.ErrorNoDeviceFound);
                return;
            }
        }

        /// <summary>
        /// Reached after the handshake has switched remote on.
        /// </summary>
        private void RemoteSetConnect_Handler(RemoteSetCommand Command)
        {
            if ((Command.Error.Category == ErrorCategory.NoError) ||
                (Command.Error.Category == ErrorCategory.Warning) ||
                ((Command.Error.Category == ErrorCategory.DeviceSelftest) && m_IgnoreSelftestError))
            {
                this.GetDeviceReturnCodes();
            }
            else
            {
                Close(false);
                OnConnecting(ErrorCode.ErrorNoDeviceFound);
            }
        }

        private void GetDeviceReturnCodes()
        {
            ReturnCodeListGetCommand lRetCodeCmd = new ReturnCodeListGetCommand();
            lRetCodeCmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<ReturnCodeListGetCommand>(ReturnCodeListGet_Handler);
            SendCommand(lRetCodeCmd);
        }
        private void ReturnCodeListGet_Handler(ReturnCodeListGetCommand Command)
        {
            // The device return-code table held by CommandError is replaced only on NoError; on
            // any error the previous table stays, and the handshake still goes on to the device
            // info.
            if (Command.Error.Category == ErrorCategory.NoError)
            {
                CommandError.ClearDeviceReturnCodes();
                for (int i = 0; i < Command.Count; i++)
                {
                    CommandError.AddDeviceReturnCode(Command[i]);
                }
            }


            this.GetDeviceInfo();
        }

        /// <summary>
        /// tries the get the device info
        /// </summary>
        private void GetDeviceInfo()
        {
            // Reset so that a failed query leaves the type UNKNOWN; the handler sets it again on
            // success.
            m_Device = DeviceTypes.UNKNOWN;

            DeviceInfoGetCommand lDeviceInfoCmd = new DeviceInfoGetCommand();
            lDeviceInfoCmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<DeviceInfoGetCommand>(DeviceInfoGet_Handler);
            SendCommand(lDeviceInfoCmd);
        }
        #endregion

        /// <summary>
        /// Closes and raises the Closing and NotConnected events whatever the remote command
        /// returned.
        /// </summary>
        private void RemoteSetDisconnect_Handler(RemoteSetCommand Command)
        {
            Close();
        }

        /// <summary>
        /// Last handshake step: records the device identity and firmware data, derives
        /// DeviceChanged and reports the connection.
        /// </summary>
        private void DeviceInfoGet_Handler(DeviceInfoGetCommand Command)
        {
            if ((Command.Error.Category == ErrorCategory.NoError) ||
                (Command.Error.Category == ErrorCategory.Warning))
            {
                m_ProductName = Command.ProductName;

                // The upper-cased name is tested for SRM, then NRA, then IDA, and the first match
                // wins; for example, a name containing both srm and ida becomes SRM.
                string tmpProductName = Command.ProductName.ToUpper();

                if(tmpProductName.Contains("SRM"))
                {
                    m_Device = DeviceTypes.SRM;
                } 
                else if(tmpProductName.Contains("NRA"))
                {
                    m_Device = DeviceTypes.NRA;
                } 
                else if (tmpProductName.Contains("IDA"))
                {
                    m_Device = DeviceTypes.IDA;
                } 
                else
                {
                    m_Device = DeviceTypes.UNKNOWN;
                }

                m_ProductId = Command.ProductId;
                m_SerialNo = Command.SerialNo;
                m_DeviceId = Command.DeviceId;
                m_FirmwareVersionRaw = Command.VersionRaw;
                m_FirmwareVersion = Command.FirmwareVersion;
                m_FirmwareDate = Command.FirmwareDate;
                m_CalDate = Command.CalDate;
                m_NextCalDate = Command.NextCalDate;

                // From the name plus serial: if both this value and the previous one are empty the
                // result is Unknown, if only this one is empty it is Yes, equal values give No and
                // different values give Yes; for example, a first connection giving X1 and 42
                // against an empty previous value gives Yes.
                string lProductNameAndSerialNo = m_ProductName + m_SerialNo;

                if (string.IsNullOrEmpty(lProductNameAndSerialNo))
                {
                    if (string.IsNullOrEmpty(m_LastProductNameAndSerialNo))
                    {
                        m_DeviceChanged = TriState.Unknown;
                    }
                    else
                    {
                        m_DeviceChanged = TriState.Yes;
                    }
                }
                else
                {
                    if (lProductNameAndSerialNo.Equals(m_LastProductNameAndSerialNo))
                    {
                        m_DeviceChanged = TriState.No;
                    }
                    else
                    {
                        m_DeviceChanged = TriState.Yes;
                    }
                }

                // Stored even when empty, so the next comparison uses this connection's value.
                m_LastProductNameAndSerialNo = lProductNameAndSerialNo;

                OnConnecting(ErrorCode.NoError);
            }
            else if (Command.Error.Category == ErrorCategory.Communication)
            {
                   // A communication error on the device-info query is treated as an SRM device,
                   // and the firmware version is requested instead.
                   m_Device = DeviceTypes.SRM;
                   VersionGetCommand lCmd = new VersionGetCommand();
                   lCmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<VersionGetCommand>(FWVersionGet_Handler);
                   SendCommand(lCmd);
            }
            else
            {
                // no device found
                Close(false);
                OnConnecting(ErrorCode.ErrorNoDeviceFound);
            }
        }

        /// <summary>
        /// Finishes that fallback path: only the firmware fields are updated, so product name,
        /// serial number and dates keep their previous values, and m_LastProductNameAndSerialNo
        /// does not change.
        /// </summary>
        private void FWVersionGet_Handler(VersionGetCommand Command)
        {
            if ((Command.Error.Category == ErrorCategory.NoError) ||
                (Command.Error.Category == ErrorCategory.Warning))
            {
                m_FirmwareVersionRaw = Command.VersionRaw;
                m_FirmwareVersion = Command.FirmwareVersion;

                // Without device info there is nothing to compare, so the result is Unknown when
                // no earlier device was seen and Yes otherwise.
                if (string.IsNullOrEmpty(m_LastProductNameAndSerialNo))
                {
                    m_DeviceChanged = TriState.Unknown;
                }
                else
                {
                    m_DeviceChanged = TriState.Yes;
                }

                OnConnecting(ErrorCode.NoError);
            }
            else
            {
                // no device found
                Close(false);
                OnConnecting(ErrorCode.ErrorNoDeviceFound);
            }

        }
        /// <summary>
        /// Ends every handshake path: success reports ReConnected for an on-demand reopen or
        /// Connected otherwise and then sends any held command; failure leaves on-demand mode and
        /// reports NotConnected with the error.
        /// </summary>
        private void OnConnecting(ErrorCode Error)
        {
            if (Error == ErrorCode.NoError)
            {
                if (m_IsOnDemandConnection)
                {
                    m_IsOnDemandConnection = false;
                    ChangeConnetionState(ConnectionStates.ReConnected, Error);
                }
                else
                {
                    ChangeConnetionState(ConnectionStates.Connected, Error);
                }
                // The held command is cleared after this single attempt, whatever SendCommand
                // returns.
                if (m_PendingCommand != null)
                {
                    SendCommand(m_PendingCommand);
                    m_PendingCommand = null;
                }
            }
            else
            {
                m_IsOnDemandConnection = false;
                ChangeConnetionState(ConnectionStates.NotConnected, Error);
            }
        }
        /// <summary>
        /// close the port
        /// </summary>
        private void Close(bool FireEvent)
        {
            // Handshake failures pass false because they report through OnConnecting instead.
            if (FireEvent)
            {
                ChangeConnetionState(ConnectionStates.Closing, ErrorCode.NoError);
            }

            System.Threading.Thread.Sleep(10);

            // first cancel background worker
            if (this.m_bgwSendAndReceiveACommand.IsBusy)
            {
                this.m_bgwSendAndReceiveACommand.CancelAsync(); 
            }

            // Pumps messages until the worker finishes so its completion can be processed; when
            // called from a response handler, the worker is already idle and the loop is skipped.
            while (this.m_bgwSendAndReceiveACommand.IsBusy)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            
            lock (m_SynLock)
            {
                if (m_Protocol != null)
                {
                    m_Protocol.ClearRxBuffer();
                    m_Protocol.Close();
                    m_Protocol = null;
                }
            }
            // Cleared as in AbortCommunication, so ReConnect does nothing afterwards and on-demand
            // mode ends.
            m_IsOnDemandConnection = false;
            m_ConnectionEstablished = false;
            m_ConnectionType = ConnectionTypes.None;

            if (FireEvent)
            {
                ChangeConnetionState(ConnectionStates.NotConnected, ErrorCode.NoError);
            }
            // Cleared so the next connect asks about selftest problems again.
            m_IgnoreSelftestError = false;
        }

        /// <summary>
        /// Runs one exchange on the worker: logs and writes the command, then, if a response is
        /// expected, reads it as text or binary, maps the read result to a CommandError and logs
        /// it. Cancellation is checked between these steps, not inside the protocol calls.
        /// </summary>
        private void bgwSendAndReceiveACommand_DoWork(object sender, DoWorkEventArgs e)
        {
            string lStrTX = string.Empty;
            string lStrRX = string.Empty;
            double lStopwatchms = 0;
            AbstractCommand lCommand = (AbstractCommand)e.Argument;
            // Result is set at once so that every return path hands the command back to
            // RunWorkerCompleted.
            e.Result = lCommand;
            e.Cancel = false;
            // Starts with a no-error CommandError; a failed read below replaces it.
            lCommand.Error = new CommandError(0);

            // Checked before the protocol is touched, so a cancel issued before the worker started
            // skips the write entirely.
            if (m_bgwSendAndReceiveACommand.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            lock (m_SynLock)
            {
                this.m_StringBuilder.Length = 0;
                //write command to the device
                m_Protocol.ClearRxBuffer();
                // m_TermChar ends every transmitted command; for example, a command text ABC is
                // sent as ABC;.
                lStrTX = lCommand.Tx + m_TermChar;

                // The elapsed time here is the gap since the previous response was logged, or
                // since the last write for a command without a response, and it is printed on the
                // TX log line.
                this.m_Stopwatch.Stop();
                TimeSpan lTS = this.m_Stopwatch.Elapsed;
                lStopwatchms = lTS.TotalMilliseconds;

                if (m_LogFile != null)
                {
                    this.m_LogFile.Write(GetLogFileString(lStopwatchms, lStrTX, false, null));
                    this.m_LogFile.Flush();
                }

                // Restarted just before the write, so the reading taken after the read covers the
                // write plus the response time.
                this.m_Stopwatch.Reset();
                this.m_Stopwatch.Start();

                if (lCommand.HasSpecialWriteTimeOut)
                {
                    this.m_Protocol.Write(lStrTX, lCommand.WriteTimeOut);
                }
                else
                {
                    this.m_Protocol.Write(lStrTX);
                }
            }

            // Commands without a response end here; the stopwatch keeps running, so the next TX
            // line shows the time since this write.
            if (lCommand.HasResponse == false)
            {
                return;
            }

            // A cancel that arrives during the write skips the read, and the command ends as
            // cancelled.
            if (m_bgwSendAndReceiveACommand.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            if (lCommand.ResponseIsBinary == true)
            {
                // Binary reads fill the command's BinaryOutput directly instead of
                // m_StringBuilder.
                Protocol.ReturnCode lRead;
                lock (m_SynLock)
                {
                    if (lCommand.HasSpecialReadTimeOut)
                    {
                        lRead = this.m_Protocol.ReadBinary(out lCommand.BinaryOutput, lCommand.ReadTimeOut);
                    }
                    else
                    {
                        lRead = this.m_Protocol.ReadBinary(out lCommand.BinaryOutput);
                    }

                    this.m_Stopwatch.Stop();
                    TimeSpan lTS = this.m_Stopwatch.Elapsed;
                    lStopwatchms = lTS.TotalMilliseconds;
                }
                if (m_bgwSendAndReceiveACommand.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // Read errors and timeouts get their own error numbers and every other failure
                // gets a general one; only NoError lets the command pre-parse its data.
                switch (lRead)
                {
                    case Protocol.ReturnCode.NoError:
                        lCommand.PreParseBinary();
                        break;
                    case Protocol.ReturnCode.ErrorReadError:
                        lCommand.Error = new CommandError(408);  // read error
                        break;
                    case Protocol.ReturnCode.ErrorReadTimeOut:
                        lCommand.Error = new CommandError((int)Protocol.ReturnCode.ErrorReadTimeOut); // read timeout
                        break;
                    default:
                        lCommand.Error = new CommandError(-10); // general eror
                        break;
                }
            }
            else
            {
                Protocol.ReturnCode lRead;
                lock (m_SynLock)
                {
                    if (lCommand.HasSpecialReadTimeOut)
                    {
                        lRead = this.m_Protocol.Read(ref this.m_StringBuilder, lCommand.ReadTimeOut);
                    }
                    else
                    {
                        lRead = this.m_Protocol.Read(ref this.m_StringBuilder);
                    }

                    // This elapsed time covers the write plus the read and is shown on the RX
                    // line.
                    this.m_Stopwatch.Stop();
                    TimeSpan lTS = this.m_Stopwatch.Elapsed;
                    lStopwatchms = lTS.TotalMilliseconds;
                }

                if (m_bgwSendAndReceiveACommand.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                switch (lRead)
                {
                    case Protocol.ReturnCode.NoError:
                        // On a failed read lStrRX stays empty, so the logged text is just
                        // m_TermChar and GetLogFileString prints the error instead.
                        lStrRX = this.m_StringBuilder.ToString();
                        lCommand.Rx = lStrRX;
                        lCommand.PreParse();
                        break;
                    case Protocol.ReturnCode.ErrorReadError:
                        lCommand.Error = new CommandError(408);  // read error
                        break;
                    case Protocol.ReturnCode.ErrorReadTimeOut:
                        lCommand.Error = new CommandError((int)Protocol.ReturnCode.ErrorReadTimeOut); // read timeout
                        break;
                    default:
                        lCommand.Error = new CommandError(-10); // general eror
                        break;
                }

            }

            if (m_bgwSendAndReceiveACommand.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            lock (m_SynLock)
            {
                if (this.m_LogFile != null)
                {
                    if (lCommand.ResponseIsBinary)
                    {
                        // Binary responses are logged as their byte count rather than their
                        // content.
                        this.m_LogFile.Write(GetLogFileString(lStopwatchms, "Binary Data: " + lCommand.BinaryOutputCount.ToString() + " byte.", true, lCommand.Error));
                    }
                    else
                    {
                        this.m_LogFile.Write(GetLogFileString(lStopwatchms, lStrRX + m_TermChar, true, lCommand.Error));
                    }
                    this.m_LogFile.Flush();
                }

                // Restarted so the next TX line shows the idle time since this response.
                this.m_Stopwatch.Reset();
                this.m_Stopwatch.Start();
            }
        }

        /// <summary>
        /// Formats one log entry: a direction arrow, the local time, the elapsed milliseconds with
        /// one decimal in en-US format, and then either the error or the text.
        /// </summary>
        private static string GetLogFileString(double Stopwatchms, string Text, bool IsRead, CommandError Error)
        {
            StringBuilder lStrBld = new StringBuilder();

            // Reads are marked with -> and writes with <-.
            if (IsRead == true)
            {
                lStrBld.Append("\r\n-> ");
            }
            else
            {
                lStrBld.Append("\r\n<- ");
            }

            lStrBld.Append(System.DateTime.Now.ToString());

            lStrBld.Append(" (");
            // Times below 0.1 are written as < 0.1 ms; for example, 0.04 gives that text and
            // 12.345 gives 12.3 ms.
            if (Stopwatchms < 0.1)
            {
                lStrBld.Append("< 0.1 ms");
            }
            else
            {
                lStrBld.Append(Stopwatchms.ToString("F1", CommunicationManager.NFI) + " ms");
            }
            lStrBld.Append(")");
            

            // Every ; is removed before the emptiness test, so an empty response logged as ; shows
            // the error message and number instead; writes pass a null error and always log their
            // text.
            if (string.IsNullOrEmpty(Text.Replace(";", "")) && (Error != null))
            {
                lStrBld.Append("\r\n");
                lStrBld.Append(Error.Message + " (Err.-No.: " + Error.ErrorNo.ToString() + ")");
                lStrBld.Append("\r\n");
            }
            else
            {

                // Raw mode writes the text unchanged, line breaks included, with no wrapping or
                // truncation.
                if (m_ShowRawLogData)
                {
                    lStrBld.Append("\r\n");
                    lStrBld.Append(Text);
                    lStrBld.Append("\r\n");
                }
                else
                {

                    // remove all LF and replace CRs with spaces
                    string lCleared = Text.Replace("\n", "").Replace("\r", " ");
                    // lCounter is the start index in lCleared of the next 66-character chunk to
                    // print.
                    int lCounter = 0;
                    int lTotalLength = lCleared.Length;
                    int lLineWidth = 66;
                    int lTempCounter = 0;
                    int lMaxNumberOfLines = m_NumberOfLogLines;
                    // The count rounds up; for example, 150 characters give 2 full chunks plus 18,
                    // so 3 lines.
                    int lNumberOfNeededLines = lTotalLength / lLineWidth;

                    if (lTotalLength % lLineWidth > 0)
                    {
                        lNumberOfNeededLines += 1;
                    }

                    // ShowAllLogLines raises the limit to every needed line, which also turns off
                    // the head-and-tail branch below because the needed count can no longer exceed
                    // the limit.
                    if (m_ShowAllLogLines)
                    {
                        lMaxNumberOfLines = lNumberOfNeededLines;
                    }

                    // Head-and-tail mode prints the first chunks, then ... and the last 66
                    // characters; with a limit of 3 and 300 characters it prints indexes 0 to 65
                    // and 66 to 131, then 234 to 299, and limits of 1 and 2 both print only the
                    // first chunk and the last 66.
                    if (m_ShowLastLogLine && (lNumberOfNeededLines > lMaxNumberOfLines))
                    {
                        int lLimit = lMaxNumberOfLines - 1;

                        // limit linewidth
                        if (lTotalLength < lLineWidth)
                        {
                            lLineWidth = lTotalLength;
                        }

                        while (true)
                        {
                            lTempCounter++;
                            if (lTempCounter >= lLimit)
                            {
                                lStrBld.Append("\r\n\t");
                                lStrBld.Append(lCleared.Substring(lCounter, lLineWidth));
                                lStrBld.Append(" ...\r\n\t...");

                                // limit line width
                                if (lTotalLength - lLineWidth > lCounter)
                                {
                                    // The tail starts 66 characters before the end, unless
                                    // lCounter is already at or past that point, in which case it
                                    // is the rest from lCounter.
                                    lCounter = lTotalLength - lLineWidth;
                                }
                                else
                                {
                                    lLineWidth = lTotalLength - lCounter;
                                }

                                lStrBld.Append(lCleared.Substring(lCounter, lLineWidth));
                                break;
                            }
                            else
                            {
                                lStrBld.Append("\r\n\t");
                                lStrBld.Append(lCleared.Substring(lCounter, lLineWidth));
                                lStrBld.Append(" _");
                                lCounter += lLineWidth;
                            }
                        }
                    }
                    else
                    {
                        // Plain truncation prints up to the limit of chunks, ends each one except
                        // the last with _, and adds ... when text remains; for example, 150
                        // characters with a limit of 1 print the first 66 and then ..., while a
                        // limit of 3 leaves the remaining 18 on the last line.
                        while (true)
                        {
                            lTempCounter++;
                            if (lTempCounter > lMaxNumberOfLines)
                            {
                                break;
                            }

                            // Shrinks the final chunk to what is left so that Substring stays in
                            // range.
                            if (lCounter + lLineWidth > lTotalLength)
                            {
                                lLineWidth = lTotalLength - lCounter;
                            }

                            lStrBld.Append("\r\n\t");
                            lStrBld.Append(lCleared.Substring(lCounter, lLineWidth));

                            lCounter += lLineWidth;
                            if (lCounter >= lTotalLength)
                            {
                                break;
                            }

                            if (lTempCounter >= lMaxNumberOfLines)
                            {
                                lStrBld.Append(" ...");
                                break;
                            }
                            else
                            {
                                lStrBld.Append(" _");
                            }
                        }
                    }
                    lStrBld.Append("\r\n");
                }
            }

            return (lStrBld.ToString());
        }

        /// <summary>
        /// Clears m_IsBusy first so a response handler can start the next command; an exception
        /// from DoWork is rethrown here, and a cancelled command never gets OnResponse, so its
        /// handler chain stops at that point.
        /// </summary>
        private void bgwSendAndReceiveACommand_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_IsBusy = false;

            if (e.Error != null)
            {
                //Unexpected error
                throw (e.Error);
            }
            else
            {
                if (e.Cancelled)
                {
                    try
                    {
                        AbstractCommand lCommand = e.Result as AbstractCommand;
                        if (lCommand != null)
                        {
                            lCommand.Error = new CommandError((int)Protocol.ReturnCode.ErrorCommunicationCancelled);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    ((AbstractCommand)e.Result).OnResponse();
                }
            }
        }
        #endregion

    }
}
