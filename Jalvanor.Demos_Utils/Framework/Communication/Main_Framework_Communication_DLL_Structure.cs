/*
 * Declares the shared types that the demo framework's communication, command, shell and toolbox
 * namespaces build on: enums for devices, protocol results, measurement settings and drawing
 * modes, interfaces for transports, features, plug-ins, graph data and export adapters, their
 * event delegates and a fixed-size binary header struct. There is no executable code here, so all
 * behaviour lives in the classes that implement these contracts. Reordering or inserting enum
 * members changes the integer behind each name for any code that casts them.
 */
namespace Jalvanor.Demos_Utils.Framework.Communication {
    public enum DeviceTypes
    {
        /// <summary>
        /// UNKNOWN is the first member and so has value 0, which is also what an unassigned
        /// DeviceTypes field holds.
        /// </summary>
        UNKNOWN,
        SRM,
        NRA,
        IDA,
        PSM,
        MFA
    }
    public delegate void ConnectionStateChangedEventHandler(object sender, ConnectionStateChangedEventArgs e);
}
namespace Jalvanor.Demos_Utils.Framework.Communication.Protocol {
    /// <summary>
    /// Success and the connection and read failures take the implicit values 0 to 5. The timeout,
    /// parser, version and cancel results have fixed values from -1 to -5, so a check of value &lt;
    /// 0 tells the two groups apart.
    /// </summary>
    public enum ReturnCode {
        NoError,
        ErrorPortInUse,
        ErrorConnectionRefused,
        ErrorUnreachable,
        ErrorPortOpenError,
        ErrorReadError,
        ErrorReadTimeOut = -2,
        ErrorCommandParserError = -1,
        ErrorBinaryParser = -3,
        ErrorBinaryDataVersion = -4,
        /// <summary>
        /// A member added after this one without an explicit value would get -4, the same as
        /// ErrorBinaryDataVersion, because implicit values count up by one from the previous
        /// member.
        /// </summary>
        ErrorCommunicationCancelled = -5
    }
    /// <summary>
    /// Reads give their outcome as a ReturnCode and their data through the ref or out parameter, so
    /// a caller checks the code before using Rx or Data.
    /// </summary>
    internal interface IProtocol{
        #region Interface Properties

        int ReadTimeOut { get; set; }
        int WriteTimeOut { get; set; }
        bool CommunicationAborted { get; }

        #endregion Interface Properties

        #region Interface Methods

#pragma warning disable CA1716 // Identifiers should not match keywords
        void AbortCommunication();
#pragma warning restore CA1716 // Identifiers should not match keywords
        void Close();
        void ClearRxBuffer();
        void Write(string Tx);
        void Write(string Tx, int TimeOut);
        /// <summary>
        /// Rx is passed by ref, so an implementation may append to the caller's builder or replace
        /// it with a new instance; the caller reads it back after the call.
        /// </summary>
        ReturnCode Read(ref System.Text.StringBuilder Rx);
        ReturnCode Read(ref System.Text.StringBuilder Rx, int TimeOut);
        /// <summary>
        /// Data is an out parameter, so an implementation must assign it on every return path,
        /// failures included, and the caller's previous array is never read.
        /// </summary>
        ReturnCode ReadBinary(out byte[] Data);
        ReturnCode ReadBinary(out byte[] Data, int TimeOut);

        #endregion Interface Methods
    }    
}
namespace Jalvanor.Demos_Utils.Framework.Communication.Commands {
    #region Structs

    /// <summary>
    /// Header structure of the NBK binary file.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, Size = 24, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
    public struct BinBaseHeader
    {
        /// <summary>
        /// Endian of the file.
        /// 0x0001	The file was saved in Big-Endian order. 
	    /// 0x1000	The file was saved in Little-Endian order. 
        /// </summary>
        public uint ulEndian;

        /// <summary>
        /// Identifier.
        /// 0x4e41 'NA'
        /// </summary>
        public ushort unDataId;
        /// <summary>
        /// Version of the file.
        /// </summary>
        public ushort unDataVersion;
        /// <summary>
        /// for internal purposes only
        /// </summary>
        public uint ulReserved_01;
        /// <summary>
        /// Number of the next datablocks
        /// </summary>
        public uint ulNumberOfDatablock;
        /// <summary>
        /// length of the data belonging to the next datablock.
        /// </summary>
        public uint ulLengthOfDatablock;
        /// <summary>
        /// for internal purposes only
        /// </summary>
        public uint ulReserved_02;
    }

    #endregion Structs

    #region Interfaces

    /// <summary>
    /// Both bounds are passed by ref, so an implementer can read the caller's current limits and
    /// widen or overwrite them in place.
    /// </summary>
    public interface IMinMaxValues {
        void GetRefMinMaxYValue(ref double YMinValue, ref double YMaxValue);
    }

    #endregion Interfaces

    #region Enums

    public enum ErrorCategory
    {
        NoError,
        Warning,
        Timeout,
        Device,
        DeviceSelftest,
        ExternalDevice,
        Parser,
        NoData,
        Communication,
        Command,
        Busy,
        Unknown
    }
    
    public enum LevelAvgMethod
    {
        TIME
    }

    public enum LiveScreenModes
    {
        ALL,
        AUTO
    }

    public enum MCPAvgMethod {
        NUMBER,
        TIME
    }

    public enum MCPRBWModes
    {
        MANUAL,
        AUTO,
        INDIVIDUAL
    }

    public enum MCPTraceType {
        ACT,
        AVG,
        MAX,
        MAX_AVG,
        MIN,
        MIN_AVG,
        ALL
    }

    public enum ReturnCodeTypes
    {
        INFO,
        WARNING,
        ERROR
    }

    public enum ScopeResultTypes
    {
        ACTUAL,
        CONDENSED,
        I,
        Q,
        IQ
    }

    public enum ScopeSlopeMode {
        POSITIV,
        NEGATIV
    }

    public enum ScopeTriggerMode
    {
        NO,
        FREE_RUN,
        USER,
        TIME,
        SINGLE,
        MULTI
    }

    public enum ScopeTriggerState
    {
        NO,
        WAIT_ARMING,
        ARMED,
        TRIGGERED,
        WAIT_NEXT_TRIGGER,
        STOPPED,
        IDLE
    }

    public enum SpectrumAvgMethod {
        NUMBER,
        TIME
    }

    public enum SpectrumTraceType {
        ACT,
        AVG,
        MAX,
        MAX_AVG,
        MIN,
        MIN_AVG,
        ALL
    }

    public enum UMTSAvgMethod {
        NUMBER,
        TIME
    }

    #endregion Enums

    #region Delegates

    /// <summary>
    /// IDemoFeature's SendCmd and CommandError events share this signature, so one handler method
    /// can subscribe to both.
    /// </summary>
    public delegate void SendCmdEventHandler(object sender, SendCmdEventArgs e);

    #endregion Delegates
}
namespace Jalvanor.Demos_Utils.Framework.DataTypes {
    public delegate void MessageEventHandler(object sender, MessageEventArgs e);
}
namespace Jalvanor.Demos_Utils.Framework.Shell {
    public delegate void DemoFeatureEventHandler(object sender, DemoFeatureEventArgs e);
    public interface IDataClass {
        void Initialize();
    }
    /// <summary>
    /// A feature supplies menu items and configuration tab pages to the host, reads and sends its
    /// configuration and saves user settings as XML; results and command traffic reach the host
    /// through its four events.
    /// </summary>
    public interface IDemoFeature {
        event DemoFeatureEventHandler ReadConfigurationCompleted;
        event DemoFeatureEventHandler SendConfigurationCompleted;
        event Communication.Commands.SendCmdEventHandler SendCmd;
        event Communication.Commands.SendCmdEventHandler CommandError;

        bool IsAvailable { get; }
        bool IsIndependent { get; }
        bool IsVisible { get; set; }
        bool UseMenuItems { get; set; }
        bool UseDisplayItems { get; set; }
        string FeatureName { get; }
        System.Windows.Forms.ToolStripItem[] MenuItems { get; }
        System.Windows.Forms.TabPage[] ConfigTabPages { get; }

        void ResetDisplayControls();
        void ResetIsAvailable();
        void ReadConfiguration(bool IsLoop);
        void SendConfiguration(bool IsLoop);
        /// <summary>
        /// Returns a success flag and gives any exception back through the ref parameter, so a
        /// caller checks the bool before looking at Error.
        /// </summary>
        bool TryReadXmlUserConfig(System.Xml.XmlNode xmlNode, ref System.Exception Error);
        bool TryWriteXmlUserConfig(System.Xml.XmlTextWriter xmlTextWriter, ref System.Exception Error);
    }
}
namespace Jalvanor.Demos_Utils.Framework.ToolBox {
    public interface IXmlPlugInData {
        string Name { get; }

        bool TryReadXml(System.Xml.XmlNode xmlNode, ref System.Exception Error);
        bool TryWriteXml(System.Xml.XmlTextWriter xmlTextWriter, ref System.Exception Error);
        void Initialize();
        void SetDefault();
    }
}
namespace Jalvanor.Demos_Utils.Framework.ToolBox.Graph {
    public delegate void GP2DClickedEventHandler(object sender, GP2DClickedEventArgs e);
    public delegate void GP2DMarkerMovingEventHandler(object sender, GP2DMarkerMovingEventArgs e);
    public delegate void GP2DUserZoomEventHandler(object sender, GP2DUserZoomEventArgs e);
}
namespace Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D {
    /// <summary>
    /// Data is read one value at a time through GetData, with a count plus a start and step
    /// describing the sample axis. UpdateData takes an untyped object, so each implementation
    /// decides which input it accepts.
    /// </summary>
    public interface IDataReference {
        int NoOfValues { get; }
        double UStart { get; }
        double DeltaU { get; }

        void UpdateData(object Data);
        double GetData(int Index);
    }
    public interface IRefPixelCompression {
        PixelCompressionMode PixelCompressed { get; set; }
        IDataReference DataReference { get; set; }

        void InitializeCalcPoints(int NumberOfValues);
    }
    public enum PixelCompressionMode {
        NONE,
        MinMax,
        Max,
        Min,
        Avg
    }
}
namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets {
    /// <summary>
    /// Numbering starts at 1, so a field left at its default value 0 matches neither Solid nor
    /// LinearGradient.
    /// </summary>
    public enum BGDrawingMode
    {
        Solid = 1,
        LinearGradient,
    }
    /// <summary>
    /// The Editor attribute makes the Windows Forms designer edit this type with BorderEditor. Each
    /// side is its own bit, so values combine: Top | Left is 5 and all four sides together are 15.
    /// </summary>
    [System.ComponentModel.Editor(typeof(BorderEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [System.Flags]
    public enum BorderLines
    {
        None = 0,
        Top = 1,
        Bottom = 2,
        Left = 4,
        Right = 8,
    }
    /// <summary>
    /// The block count, current index and reset let a writer emit the header and then step through
    /// each data block in turn.
    /// </summary>
    public interface IBinaryAdapter
    {
        string FileExtension { get; }
        string FileExtensionFilter { get; }

        int NumberOfDataBlocks { get; }
        int DataBlockIndex { get; }

        void ResetDataBlockIndex();
        bool WriteHeader(System.IO.BinaryWriter writer);
        bool WriteNextDataBlock(System.IO.BinaryWriter writer);
    }
    /// <summary>
    /// CSV counterpart of IBinaryAdapter. The delimiter is passed by ref, so an adapter can read
    /// the caller's choice or change it, and the text comes back through Header or DataBlock.
    /// </summary>
    public interface ICSVAdapter
    {
        int NumberOfDataBlocks { get; }
        int DataBlockIndex { get; }

        void ResetDataBlockIndex();
        bool GetHeader(ref string CSVDelimiter, ref string Header);
        bool GetNextDataBlock(ref string CSVDelimiter, ref string DataBlock);
    }
    /// <summary>
    /// Like BGDrawingMode, numbering starts at 1, so the default 0 is not a named mode.
    /// </summary>
    public enum TextDrawingMode
    {
        Horizontal = 1,
        HorizontalFlipped,
        Vertical,
        VerticalFlipped
    }
}
