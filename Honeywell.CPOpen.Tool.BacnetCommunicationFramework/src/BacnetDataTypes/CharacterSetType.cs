namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes {
    /// <summary>
    /// Values are the BACnet character set codes carried in the first octet of a character string.
    /// </summary>
    enum CharacterSetType {
        ///<summary>ANSI X3.4</summary>
        ChrsAnsi = 0,
        ///<summary>IBM/Microsoft DBCS</summary>
        ChrsDbcs = 1,
        ///<summary>JIS X 0208</summary>
        ChrsJis = 2,
        ///<summary>ISO 10646 (UCS-4)</summary>
        ChrsUcs4 = 3,
        ///<summary>ISO 10646 (UCS-2)</summary>
        ChrsUcs2 = 4,
        ///<summary>ISO 8859-1</summary>
        Chrs8859 = 5
    }
}
