using System;
using System.Text;

namespace Jalvanor.Demos_Utils.Framework.DataTypes
{
	/// <summary>
	/// abgewandelte Version-Klasse um die Ziffer1.Ziffer2.Ziffer3 beta ziffer4 abzubilden
	/// </summary>
	public class JalvanorVersion: ICloneable, IComparable, IComparable<JalvanorVersion>, IEquatable<JalvanorVersion>
	{
        #region private fields
        /// <summary>
        /// Major-Version (1. Ziffer)
        /// </summary>
        private int m_P1Major;
        /// <summary>
        /// Minor-Version (2. Ziffer)
        /// </summary>
        private int m_P2Minor;
        /// <summary>
        /// Build-Version (3. Ziffer)
        /// </summary>
        private int m_P3Build;
        /// <summary>
        /// Beta-Release-Version (4. Ziffer)
        /// </summary>
        private int m_P4BetaRelease;
        #endregion

		/// <summary>
		/// leere Instanz erstellen
		/// </summary>
		public JalvanorVersion() { }

		/// <summary>
		/// <see cref="JalvanorVersion"/>-Instanz mit Einzelziffern erstellen
		/// </summary>
		/// <param name="P1Major">1. Ziffer</param>
		/// <param name="P2Minor">2. Ziffer</param>
		/// <param name="P3Build">3. Ziffer</param>
		/// <param name="P4BetaRelease">4. Ziffer, max. 100</param>
		public JalvanorVersion(int P1Major, int P2Minor, int P3Build, int P4BetaRelease)
		{
			// P4 ranges over 1 to 100, and 100 marks a final release. Values below 1 are stored as
			// 100, so (1, 2, 3, 0) becomes 1.2.3 with IsBeta false. Values above 100 throw.
			m_P1Major = P1Major;
			m_P2Minor = P2Minor;
			m_P3Build = P3Build;
			m_P4BetaRelease = P4BetaRelease;

			if (m_P4BetaRelease < 1)
				m_P4BetaRelease = 100;
			else if (m_P4BetaRelease > 100)
			{
				m_P1Major = 0;
				m_P2Minor = 0;
				m_P3Build = 0;
				m_P4BetaRelease = 0;
				
				throw new Exception("Wrong P4BetaRelease!");
			}
		}

		/// <summary>
		/// <see cref="JalvanorVersion"/>-Instanz mit Einzelziffern erstellen
		/// </summary>
		/// <param name="P1Major">1. Ziffer</param>
		/// <param name="P2Minor">2. Ziffer</param>
		/// <param name="P3Build">3. Ziffer</param>
		public JalvanorVersion(int P1Major, int P2Minor, int P3Build)
            : this(P1Major, P2Minor, P3Build, 100)
		{ }

		/// <summary>
		/// <see cref="JalvanorVersion"/>-Instanz aus .Net-Version erstellen
		/// </summary>
		/// <param name="NetVersion">.Net-Version-Instanz</param>
		public JalvanorVersion(Version NetVersion)
		{
			// Every failure, including a null NetVersion or a revision above 100, is rethrown as
			// one plain Exception with a fixed message. TryParse catches exactly that.
			try
			{
				m_P1Major = NetVersion.Major;
				m_P2Minor = NetVersion.Minor;
				// Version reports Build and Revision as -1 when they were not given. Build is
				// clamped to 0 and Revision falls under the below-1 rule, so new Version(2, 5)
				// becomes 2.5.0 with P4 = 100.
				m_P3Build = Math.Max(0, NetVersion.Build);
				m_P4BetaRelease = NetVersion.Revision;

				if (m_P4BetaRelease < 1)
					m_P4BetaRelease = 100;
				else if (m_P4BetaRelease > 100)
					throw new Exception();
			}
			catch (Exception)
			{
				m_P1Major = 0;
				m_P2Minor = 0;
				m_P3Build = 0;
				m_P4BetaRelease = 0;
				throw new Exception("Can't parse NetVersion to JalvanorVersion!");
			}
		}

		/// <summary>
		/// <see cref="JalvanorVersion"/>-Instanz aus Zeichenketten-Versionsnummer erstellen
		/// </summary>
		/// <param name="VersionString">Zahlenzeichenkette im 'ABC beta D'-Format</param>
		public JalvanorVersion(string VersionString)
		{
			string[] sVersionSplit = null;
			int iZiffern = 0;

			try
			{
                sVersionSplit = VersionString.ToLower().Replace("beta", ".").Trim().Split('.');
				iZiffern = sVersionSplit.Length;

				// Three parts give a final release with P4 = 100. Four parts are range-checked
				// like the other constructors. Any other count throws.
				if (iZiffern == 3)
				{
					m_P1Major = int.Parse(sVersionSplit[0]);
					m_P2Minor = int.Parse(sVersionSplit[1]);
					m_P3Build = int.Parse(sVersionSplit[2]);
					m_P4BetaRelease = 100;
				}
				else if (iZiffern == 4)
				{
					m_P1Major = int.Parse(sVersionSplit[0]);
					m_P2Minor = int.Parse(sVersionSplit[1]);
					m_P3Build = int.Parse(sVersionSplit[2]);
					m_P4BetaRelease = int.Parse(sVersionSplit[3]);

					if (m_P4BetaRelease < 1)
						m_P4BetaRelease = 100;
					else if (m_P4BetaRelease > 100)
						throw new Exception();
				}
				else
				{
					throw new Exception();
				}
			}
			catch (Exception)
			{
				m_P1Major = 0;
				m_P2Minor = 0;
				m_P3Build = 0;
				m_P4BetaRelease = 0;
				throw new Exception("Can't parse string to JalvanorVersion!");
			}
		}

		/// <summary>
		/// <see cref="JalvanorVersion"/>-Instanz aus vorhandener Instanz erstellen (Kopierkonstruktor)
		/// </summary>
		/// <param name="ObjectToCopy">zu kopierende <see cref="JalvanorVersion"/>-Instanz</param>
		public JalvanorVersion(JalvanorVersion ObjectToCopy)
		{
			// Values are copied unchecked, so a P4 of 0 from the parameterless constructor stays
			// 0. A null argument throws.
			m_P1Major = ObjectToCopy.P1_Major;
			m_P2Minor = ObjectToCopy.P2_Minor;
			m_P3Build = ObjectToCopy.P3_Build;
			m_P4BetaRelease = ObjectToCopy.P4_BetaRelease;
		}

        /// <summary>
        /// Major-Version-Ziffer (1. Ziffer)
        /// </summary>
		public int P1_Major
		{
			get { return m_P1Major; }
		}

        /// <summary>
        /// Minor-Version-Ziffer (2. Ziffer)
        /// </summary>
		public int P2_Minor
		{
			get { return m_P2Minor; }
		}

        /// <summary>
        /// Build-Version-Ziffer (3. Ziffer)
        /// </summary>
		public int P3_Build
		{
			get { return m_P3Build; }
		}

        /// <summary>
        /// Beta-Release-Version-Ziffer (4. Ziffer)
        /// </summary>
		public int P4_BetaRelease
		{
			get { return m_P4BetaRelease; }
		}

        /// <summary>
        /// Beta-Release-Version-Ziffer vorhanden?
        /// </summary>
		public bool IsBeta
		{
			// The parameterless constructor leaves P4 at 0, which counts as beta here.
			get { return (m_P4BetaRelease < 100); }
		}

        /// <summary>
        /// Konvertiert diese Instanz in eine <see cref="Version"/>-Instanz
        /// </summary>
        /// <returns><see cref="Version"/>-Instanz</returns>
		public Version GetSystemVersion()
		{
			// A final release maps to Revision 100, so the Version constructor restores P4
			// exactly. System.Version throws on negative parts.
			return new Version(m_P1Major, m_P2Minor, m_P3Build, m_P4BetaRelease);
		}

        /// <summary>
        /// Konvertiert versucht eine <see cref="VersionString"/> in eine <see cref="JalvanorVersion"/>-Instanz
        /// </summary>
        /// <param name="VersionString">zu konvertierende Zeichenkettendarstellung der Version (Zahlenfolge + Unterstützung von Beta-Versionsstati)</param>
        /// <param name="Result">Konvertierungsergebnis</param>
        /// <returns>Konvertierung erfolgreich?</returns>
		public static bool TryParse(string VersionString, out JalvanorVersion Result)
		{
			bool Success = false;
			Result = null;

			try
			{
				Result = new JalvanorVersion(VersionString);
				Success = true;
			}
			catch (Exception)
			{
				Success = false;
			}

			return Success;
		}

        /// <summary>
        /// Konvertiert versucht eine <see cref="NetVersion"/>-Instanz in eine <see cref="JalvanorVersion"/>-Instanz
        /// </summary>
        /// <param name="NetVersion"><see cref="Version"/>-Instanz</param>
        /// <param name="Result">Konvertierungsergebnis</param>
        /// <returns>Konvertierung erfolgreich?</returns>
		public static bool TryParse(Version NetVersion, out JalvanorVersion Result)
		{
			bool Success = false;
			Result = null;

			try
			{
				Result = new JalvanorVersion(NetVersion);
				Success = true;
			}
			catch (Exception)
			{
				Success = false;
			}

			return Success;
		}

        /// <summary>
        /// Konvertiert diese Instanz in eine Zeichenkettendarstellung im '4.6.3 beta12'-Format
        /// </summary>
        /// <returns>Zeichenkettendarstellung der Versionsnummer</returns>
		public override string ToString()
		{
			// The suffix is left out for P4 = 100, giving "4.6.3" or "4.6.3 beta12". Both forms
			// parse back through the string constructor.
			StringBuilder sMyVersion = new StringBuilder();
			sMyVersion.Append(m_P1Major.ToString());
			sMyVersion.Append("." + m_P2Minor.ToString());
			sMyVersion.Append("." + m_P3Build.ToString());
			if (this.IsBeta)
				sMyVersion.Append(" beta" + m_P4BetaRelease.ToString());

			return sMyVersion.ToString();
		}

		/// <summary>
		/// Object-Kopie erstellen
		/// </summary>
		/// <returns>vollständige Kopie</returns>
		public object Clone()
		{
            // This goes through the validating constructor, so a P4 of 0 comes back as 100 in the
            // copy.
            return new JalvanorVersion(this.P1_Major, this.P2_Minor, this.P3_Build, this.P4_BetaRelease);
        }

		/// <summary>
		/// befindet sich der übergebene Wert an gleicher Position oder ist höher oder niedriger ?
		/// </summary>
		/// <param name="ObjectToCompare">Objekt, welches mit der aktuellen Instanz verglichen werden soll</param>
		/// <returns>1 (dieses Objekt-Version > übergebene Objekt-Version), 0 (gleich), -1 (dieses Objekt-Version &lt; übergebene Objekt-Version)</returns>
		public int CompareTo(object ObjectToCompare)
		{
			// A null argument sorts before any instance. A non-JalvanorVersion argument throws
			// instead of returning a result.
			if (ObjectToCompare == null)
				return 1;

			int iResult = 1; // 1 bedeutet, dass diese Instanz (this) größer als die übergebene ist
			JalvanorVersion NVObject = ObjectToCompare as JalvanorVersion;

			if (NVObject == null)
				throw new ArgumentException("Object is not of type JalvanorVersion!", "ObjectToCompare");

			if (this < NVObject)
				iResult = -1; // -1 bedeutet, dass diese Instanz (this) kleiner als die übergebene ist
			else if (this > NVObject)
				iResult = 1; // 1 bedeutet, dass diese Instanz (this) größer als die übergebene ist
			else
				iResult = 0; // 0 bedeutet Gleichheit

			return iResult;
		}

		/// <summary>
		/// befindet sich der übergebene Wert an gleicher Position oder ist höher oder niedriger ?
		/// </summary>
		/// <param name="VersionToCompare">JalvanorVersion-Element, welches mit der aktuellen Instanz verglichen werden soll</param>
		/// <returns>1 (dieses Objekt-Version > übergebene Objekt-Version), 0 (gleich), -1 (dieses Objekt-Version &lt; übergebene Objekt-Version)</returns>
		public int CompareTo(JalvanorVersion VersionToCompare)
		{
            if (VersionToCompare == null)
				return 1;

			if (this < VersionToCompare)
				return -1; // -1 bedeutet, dass diese Instanz (this) kleiner als die übergebene ist
			
			if (this > VersionToCompare)
				return 1; // 1 bedeutet, dass diese Instanz (this) größer als die übergebene ist
			
			return 0; // 0 bedeutet Gleichheit
		}

        /// <summary>
        /// Gleichheit prüfen
        /// </summary>
        /// <param name="ObjectToCompare">zu vergleichendes Objekt mit Versionsnummer</param>
        /// <returns>Is Gleich</returns>
		public override bool Equals(object ObjectToCompare)
		{
			if (ObjectToCompare == null)
				return false;

            JalvanorVersion NVObject = ObjectToCompare as JalvanorVersion;
            if (NVObject == null)
				return false;
            
            return ((m_P1Major == NVObject.P1_Major) &&
                (m_P2Minor == NVObject.P2_Minor) &&
                (m_P3Build == NVObject.P3_Build) &&
                (m_P4BetaRelease == NVObject.P4_BetaRelease));
		}

        /// <summary>
        /// Gleichheit prüfen
        /// </summary>
        /// <param name="VersionToCompare">zu vergleichende Versionsnummer</param>
        /// <returns>Is Gleich</returns>
        public bool Equals(JalvanorVersion VersionToCompare)
        {
            if (VersionToCompare == null)
                return false;

            return ((m_P1Major == VersionToCompare.P1_Major) &&
                (m_P2Minor == VersionToCompare.P2_Minor) &&
                (m_P3Build == VersionToCompare.P3_Build) &&
                (m_P4BetaRelease == VersionToCompare.P4_BetaRelease));
        }

        /// <summary>
        /// Hashcode erstellen
        /// </summary>
        /// <returns>Hashcode</returns>
		public override int GetHashCode()
		{
			// It uses the same four fields as Equals, so equal versions hash alike. For 1.2.3
			// final: 3 ^ 131072 ^ 4096 ^ 96 ^ 100 = 135175.
			int iHashCode = 3;
			try
			{
                iHashCode = iHashCode ^ (m_P1Major << 17);
                iHashCode = iHashCode ^ (m_P2Minor << 11);
                iHashCode = iHashCode ^ (m_P3Build << 5);
				iHashCode = iHashCode ^ m_P4BetaRelease;
			}
			catch (Exception)
			{ }

			return iHashCode;
		}

        /// <summary>
        /// Gleichheit prüfen
        /// </summary>
        /// <param name="NV1">erstes Element</param>
        /// <param name="NV2">zweites Element</param>
        /// <returns>gleich</returns>
        public static bool operator ==(JalvanorVersion NV1, JalvanorVersion NV2)
        {
            // The casts compare references and avoid re-entering this operator. Two nulls are
            // equal.
            if ((object)NV1 == (object)NV2)
                return true; //Null-Referenzen sind gleich

            // Vermeiden, dass der Gleichheitsoperator überschrieben wird
            // Casten zu object bereits oben ausgeführt
            if (((object)NV1 == null) || ((object)NV2 == null))
                return false; // wenigstens eines der Objekte ist null (und daher nicht gleich)

            return ((NV1.P1_Major == NV2.P1_Major) &&
                (NV1.P2_Minor == NV2.P2_Minor) &&
                (NV1.P3_Build == NV2.P3_Build) &&
                (NV1.P4_BetaRelease == NV2.P4_BetaRelease));
        }
    
        /// <summary>
        /// Ungleichheit prüfen
        /// </summary>
        /// <param name="NV1">erstes Element</param>
        /// <param name="NV2">zweites Element</param>
        /// <returns>ungleich</returns>
        public static bool operator !=(JalvanorVersion NV1, JalvanorVersion NV2)
        {
            return !(NV1 == NV2);
        }

        /// <summary>
        /// größer als?
        /// </summary>
        /// <param name="NV1">erstes Element</param>
        /// <param name="NV2">zweites Element</param>
        /// <returns>größer als</returns>
        public static bool operator >(JalvanorVersion NV1, JalvanorVersion NV2)
        {
            // If either side is null, all four ordering operators return false. So null <= null is
            // false while null == null is true.
            if (((object)NV1 == null) || ((object)NV2 == null))
                return false; // wenigstens eines der Objekte ist null (und daher nicht größer)

            if (NV1.P1_Major > NV2.P1_Major) // zuerst Hauptversion
				return true;
			if (NV1.P1_Major < NV2.P1_Major) // zuerst Hauptversion
                return false;

            if (NV1.P2_Minor > NV2.P2_Minor)
				return true;
            if (NV1.P2_Minor < NV2.P2_Minor)
                return false;

            if (NV1.P3_Build > NV2.P3_Build)
				return true;
            if (NV1.P3_Build < NV2.P3_Build)
                return false;

            // A final release stores 100, so every beta of the same major.minor.build sorts below
            // it: 1.2.3 beta12 < 1.2.3.
            if (NV1.m_P4BetaRelease > NV2.m_P4BetaRelease)
				return true;
			return false;
        }
    
        /// <summary>
        /// größer als oder gleich?
        /// </summary>
        /// <param name="NV1">erstes Element</param>
        /// <param name="NV2">zweites Element</param>
        /// <returns>größer als oder gleich</returns>
        public static bool operator >=(JalvanorVersion NV1, JalvanorVersion NV2)
        {
            if (((object)NV1 == null) || ((object)NV2 == null))
                return false; // wenigstens eines der Objekte ist null (und daher nicht größer/gleich)

            if (NV1.P1_Major > NV2.P1_Major) // zuerst Hauptversion
				return true;
            if (NV1.P1_Major < NV2.P1_Major) // zuerst Hauptversion
                return false;

            if (NV1.P2_Minor > NV2.P2_Minor)
				return true;
            if (NV1.P2_Minor < NV2.P2_Minor)
                return false;

            if (NV1.P3_Build > NV2.P3_Build)
				return true;
            if (NV1.P3_Build < NV2.P3_Build)
                return false;

            if (NV1.P4_BetaRelease >= NV2.P4_BetaRelease)
				return true;
			return false;
        }

        /// <summary>
        /// kleiner als?
        /// </summary>
        /// <param name="NV1">erstes Element</param>
        /// <param name="NV2">zweites Element</param>
        /// <returns>kleiner als</returns>
        public static bool operator <(JalvanorVersion NV1, JalvanorVersion NV2)
        {
            if (((object)NV1 == null) || ((object)NV2 == null))
                return false; // wenigstens eines der Objekte ist null (und daher nicht kleiner)

            if (NV1.P1_Major < NV2.P1_Major) // zuerst Hauptversion
				return true;
            if (NV1.P1_Major > NV2.P1_Major) // zuerst Hauptversion
                return false;

            if (NV1.P2_Minor < NV2.P2_Minor)
				return true;
            if (NV1.P2_Minor > NV2.P2_Minor)
                return false;

            if (NV1.P3_Build < NV2.P3_Build)
				return true;
            if (NV1.P3_Build > NV2.P3_Build)
				return false;

            if (NV1.m_P4BetaRelease < NV2.m_P4BetaRelease)
				return true;
			return false;
        }
    
        /// <summary>
        /// kleiner als oder gleich?
        /// </summary>
        /// <param name="NV1">erstes Element</param>
        /// <param name="NV2">zweites Element</param>
        /// <returns>kleiner als oder gleich</returns>
        public static bool operator <=(JalvanorVersion NV1, JalvanorVersion NV2)
        {
            if (((object)NV1 == null) || ((object)NV2 == null))
                return false; // wenigstens eines der Objekte ist null (und daher nicht kleiner/gleich)

            if (NV1.P1_Major < NV2.P1_Major) // zuerst Hauptversion
				return true;
            if (NV1.P1_Major > NV2.P1_Major) // zuerst Hauptversion
                return false;

            if (NV1.P2_Minor < NV2.P2_Minor)
				return true;
            if (NV1.P2_Minor > NV2.P2_Minor)
                return false;

            if (NV1.P3_Build < NV2.P3_Build)
				return true;
            if (NV1.P3_Build > NV2.P3_Build)
                return false;

            if (NV1.m_P4BetaRelease <= NV2.m_P4BetaRelease)
				return true;
			return false;
        }
    }
}
