using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Globalization;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands {

	/// <summary>
	/// Diese Klasse repräsentiert ein Telegramm das an das Gerät gesendet werden kann.
	/// </summary>
	public abstract class AbstractCommand {

		#region constants

		/// <summary>
		/// Special value wich means -inf
		/// </summary>
		public const double MinusInfinity = -999.0;

		#endregion

		#region private fields

		protected List<String>      m_PreparserOutput;
		public    Byte[]            BinaryOutput;
		private   int               m_BinaryOutputCount;

		/// <summary>
		/// Both timeouts default to 5000. The protected setters also raise the HasSpecial flags, so
		/// callers can tell an override from the default.
		/// </summary>
		private int                 m_ReadTimeOut = 5000;
		private int                 m_WriteTimeOut = 5000;

		protected int               BinaryOutputOffset;
		protected CommandError      m_Error;
		private DeviceTypes         m_Device;
		private bool                m_HasSpecialReadTimeOut;
		private bool                m_HasSpecialWriteTimeOut;
		protected string            m_Rx;

		#endregion

		#region construction

		protected AbstractCommand() {
		}

		#endregion

		#region properties / delegates

		/// <summary>
		/// Liefert die Serviceanfrage für das Device als <see cref="String"/>
		/// </summary>
		public abstract string Tx { get; }
		/// <summary>
		/// Diese Funktion wird, falls eine Antwort von der Hochfrequenzsonde erhalten wurde
		/// aufgerufen. Hier werden Fehlerrückmeldungen und Aufbereitung vorgenommen
		/// </summary>
		protected abstract void Parse();
		/// <summary>
		/// Diese Funktion wird, falls alles Empfangen wurde aufgerufen, wichtig für Befehle 
		/// die nur tlw. der Antwort bedürfen.
		/// </summary>
		protected internal abstract void OnResponse();
		/// <summary>
		/// Wenn ein Antwort erhalten wurde, steht hier der Fehlerstatus zur verfügung
		/// </summary>
		public CommandError Error {
			get { return m_Error; }
            protected internal set { m_Error = value; }
		}
		public DeviceTypes Device {
			get { return m_Device; }
			set { m_Device = value; }
		}
		/// <summary>
		/// Gibt den Read-Timeout Wert an den das Gerät einhalten muss
		/// </summary>
		public int ReadTimeOut {
			get { return m_ReadTimeOut; }
			protected set { m_ReadTimeOut = value; m_HasSpecialReadTimeOut = true;}
		}
		/// <summary>
		/// Wurde ein eigener Read-Timeout Wert gesetzt?
		/// </summary>
		public bool HasSpecialReadTimeOut
		{
			get { return m_HasSpecialReadTimeOut; }
		}
		/// <summary>
		/// Gibt den Write-Timeout Wert an den die Sonde einhalten muss
		/// </summary>
		public int WriteTimeOut {
			get {return m_WriteTimeOut;}
			protected set {
				m_WriteTimeOut = value;
				m_HasSpecialWriteTimeOut = true;
			}
		}
		/// <summary>
		/// Wurde ein eigener Write-Timeout Wert gesetzt?
		/// </summary>
		public bool HasSpecialWriteTimeOut
		{
			get { return m_HasSpecialWriteTimeOut; }
		}
		/// <summary>
		/// Roh-Antwort
		/// </summary>
		public string Rx {
			get { return m_Rx; }
			internal set { m_Rx = value; }
		}
		/// <summary>
		/// Braucht der Befehl nicht auf eine Antwort der Sonde warten...
		/// </summary>
		public virtual bool HasResponse {
			get { return true; }
		}
		/// <summary>
		/// Ist die Antwort Binär?
		/// </summary>
		public virtual bool ResponseIsBinary {
			get { return false; }
		}
		/// <summary>
		/// Soll der Preparser übersprungen werden?
		/// </summary>
		public virtual bool OmitBinaryPreParser {
			get { return false; }
		}
		/// <summary>
		/// Anzahl der Binären Antwortelemente
		/// </summary>
		public int BinaryOutputCount {
			get { return m_BinaryOutputCount; }
		}
		/// <summary>
		/// liefert ob Legacy-Fehlercodes (z.B.: 3,19 oder 2,80) ausgewertet werden können
		/// </summary>
		public virtual bool AllowErrors {
			get { return false; }
		}
		/// <summary>
		/// Liefert bzw. setzt die Binärstruktur
		/// </summary>
		protected virtual object BinaryStruct {
			get {return null;}
			set { throw new System.NotSupportedException();}
		}

		#endregion

		#region private methods
		/// <summary>
		/// Byte-Array in gewünschte Struktur umwandeln...
		/// </summary>
		/// <param name="array">Rückgabe Byte-Array</param>
		/// <param name="offset">AbLeser Offset im Byte-Array</param>
		/// <param name="structType">Zielstruktur</param>
		private static object ByteArrayToStruct(byte[] array, int offset, Type structType) {
			// Copies exactly size bytes starting at offset into a private buffer and pins it for
			// the read. Example: a 12-byte struct at offset 4 needs an array of at least 16 bytes.
			Byte[] newArray;
			int size;
			object retObj;
			GCHandle handle;
			if (structType.StructLayoutAttribute.Value != LayoutKind.Sequential)
				throw new ArgumentException("structType ist keine Struktur oder nicht Sequentiell.");

			size = Marshal.SizeOf(structType);
			if (array.Length < offset + size)
				throw new ArgumentException("Byte-Array hat die falsche Länge.");

			newArray = new Byte[size];
			Array.Copy(array, offset, newArray, 0, size);
			handle = GCHandle.Alloc(newArray, GCHandleType.Pinned);
			retObj = Marshal.PtrToStructure(handle.AddrOfPinnedObject(), structType);
			handle.Free();
			return retObj;
		}

		#endregion

		/// <summary>
		/// Delegate die aufgerufen wird wenn die Antwort der Sonde empfangen wurde die Antwort wird
		/// übergeben wobei T im Regelfall vom Typ <see cref="AbstractCommand"/> ist.
		/// </summary>
		public delegate void ResponseHandlerDelegate<T>(T Command);
		/// <summary>
		/// Trennzeichen zwischen  Prabametern
		/// </summary>
		protected static char ParameterSeparator = ',';
		/// <summary>
		/// Formatiert nach Kultureinstellung ehemals => "."
		/// </summary>
		protected static NumberFormatInfo NFI = NumberFormatInfo.InvariantInfo;

		#region public methods
		/// <summary>
		/// BinaryOutput (Antwort) in die Binäre Struktur packen...
		/// </summary>
		internal void PreParseBinary() {
			m_PreparserOutput = null;
			// With no BinaryOutput, the count from any earlier call is kept.
			if (BinaryOutput != null)
				m_BinaryOutputCount = BinaryOutput.Length;

			// This return and the one below come before the try, so BinaryOutput is not cleared on
			// these paths.
			if (OmitBinaryPreParser) {
				Parse();
				return;
			}
			if (BinaryStruct == null) {
				m_Error = new CommandError((int)Protocol.ReturnCode.ErrorBinaryParser);
				return;
			}
			try {
				Type t = BinaryStruct.GetType();
				int sizeStruct = Marshal.SizeOf(t);
				// The output must hold at least the struct. Any extra bytes are left for Parse,
				// starting at BinaryOutputOffset; for example, an 8-byte struct in 20 bytes leaves
				// 12 bytes at offset 8.
				if ((t.StructLayoutAttribute.Value != LayoutKind.Sequential) || (m_BinaryOutputCount < sizeStruct))
					m_Error = new CommandError((int)Protocol.ReturnCode.ErrorBinaryParser);
				else {
					// The whole output is copied to unmanaged memory, but PtrToStructure reads
					// only the first sizeStruct bytes.
					IntPtr pBuffer = Marshal.AllocHGlobal(BinaryOutput.Length);
					Marshal.Copy(BinaryOutput, 0, pBuffer, BinaryOutput.Length);
					BinaryStruct = Marshal.PtrToStructure(pBuffer, t);
					Marshal.FreeHGlobal(pBuffer);
					//hier liegt der Offset ...
					BinaryOutputOffset = sizeStruct;
					Parse();
				}
			} catch (Exception) {
				m_Error = new CommandError((int)Protocol.ReturnCode.ErrorBinaryParser);
			} finally {
				// BinaryOutput is cleared after Parse and after any error, so Parse must take what
				// it needs before returning.
				BinaryOutput = null;
			}
		}

		/// <summary>
		/// Roher Antwort-String in ein Array of Strings splitten, im Fehlerfall eine Fehler-Exception generieren...
		/// </summary>
		internal void PreParse() {
			// Commands without a response return here with code 0 and never reach Parse.
			if (!HasResponse) {
				m_PreparserOutput = null;
				m_Error = new CommandError(0);
				return;
			} else {
				// An empty reply gives an empty list and a parser error; Parse still runs if
				// AllowErrors is true.
				if (string.IsNullOrEmpty(m_Rx)) {
					m_PreparserOutput = new List<string>();
					m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
				} else {
					m_PreparserOutput = Split(m_Rx);
					if (m_PreparserOutput.Count < 1) {
						m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
					} else {
						int errCode;

						//...auf gültige Fehlerantwort prüfen
						if (int.TryParse(m_PreparserOutput[m_PreparserOutput.Count - 1], out errCode))
							m_Error = new CommandError(errCode);
						else
							m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
					}
				}
			}
			//Solange nur ACK-Antworten behandelt werden int der Fehlercode 0 (also nicht m_Error.Category == ErrorCategory.NoError;
			//sonst liegt ein Parserfehler vor und wird auch nicht geparst.
			if ((AllowErrors) || (m_Error.Category == ErrorCategory.NoError) || (m_Error.Category == ErrorCategory.Warning))
			    Parse();
			// The split fields are visible to Parse only during that call.
			m_PreparserOutput = null;
		}

		/// <summary>
		/// Zeichenkette (Antwort) in Substrings splitten
		/// </summary>
		/// <param name="s">Original-String</param>
		/// <returns>Liste mit sämtlichen Teil Labels</returns>
		protected List<string> Split(string s) {
			// Commas inside double quotes do not split, and the quotes stay in the field. Empty
			// fields between commas become "", but an empty field after a final comma is dropped.
			// Example: a,,"b,c", gives a, "" and "b,c" with its quotes.
			bool inQuotes = false;
			List<string> result = new List<string>();
			int startOfCurrentSubString = 0;

			int i = 0;
			int len;

			for (; i < s.Length; ++i) {
				if (s[i] == '"') {
					inQuotes = !inQuotes;
				}	else if (!inQuotes  &&  s[i] == ',') {
					len = i - startOfCurrentSubString;
					if (len > 0)
						result.Add(s.Substring(startOfCurrentSubString, len));
					else
						result.Add("");
					startOfCurrentSubString = i + 1;
				}
			}
			//letztes Teilstring in die Liste einfügen
			len = s.Length - startOfCurrentSubString;
			if (len > 0)
				result.Add(s.Substring(startOfCurrentSubString, len));
			return result;
		}


		#endregion

	}

	/// <summary>
	/// Zusätzliche Argumente für das erfolgreiche Senden eines Befehls
	/// </summary>
	public class SendCmdEventArgs: EventArgs {
		/// <summary>
		/// Das Command das gerade gesendet wurde
		/// </summary>
		private AbstractCommand m_Cmd;

		public SendCmdEventArgs(AbstractCommand Cmd) {
			m_Cmd = Cmd;
		}

		public AbstractCommand Cmd {
			get {return m_Cmd;}
		}

		public override string ToString() {
			return m_Cmd.Tx;
		}
	}

}
