/*
 * Wraps a COM control so .NET code can call its methods and subscribe to its events. Method calls
 * on ZaldetorScaleClass go straight to the native object by dispatch ID. Events go through
 * _DZaldetorScaleEvents_EventProvider, which turns each .NET handler added to one of the five
 * events into its own connection-point subscription. For each added handler, the provider finds
 * the connection point for the source interface the first time it is needed, advises a new
 * _DZaldetorScaleEvents_SinkHelper, records the cookie, stores the handler in one slot of that
 * helper and keeps the helper in a list. The control then calls the helper, which forwards to the
 * stored delegate. Removing handlers or disposing unadvises the cookies and, once no helper
 * remains, releases the connection point.
 */
namespace TellaZa {
    /// <summary>
    /// Sink object that the control calls back through the event interface. With
    /// ClassInterfaceType.None, COM sees only the interfaces the class implements, not a generated
    /// class interface. Each instance is advised separately and carries one handler in one of its
    /// five slots.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _DZaldetorScaleEvents_SinkHelper : _DZaldetorScaleEvents {
        
        /// <summary>
        /// Handler slots, one per event. The provider's add accessor fills exactly one slot per
        /// helper and leaves the others null, so the helper ignores callbacks for the other events.
        /// </summary>
        public _DZaldetorScaleEvents_ErrorEventEventHandler m_ErrorEventDelegate;
        
        public _DZaldetorScaleEvents_DataEventEventHandler m_DataEventDelegate;
        
        public _DZaldetorScaleEvents_RecvEventEventHandler m_RecvEventDelegate;
        
        public _DZaldetorScaleEvents_RecvEventStringEventHandler m_RecvEventStringDelegate;
        
        public _DZaldetorScaleEvents_StateEventEventHandler m_StateEventDelegate;
        
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise for this helper; Quitar and Dispose pass it
        /// back to Unadvise. It stays 0 until Agregar stores the real value.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Every advised helper receives every callback from the connection point. With three
        /// subscriptions, for example one ErrorEvent handler and two DataEvent handlers, an error
        /// callback reaches all three helpers, and only the one with a non-null error slot forwards
        /// it.
        /// </summary>
        public void ErrorEvent(object a, object b) {
            if ((this.m_ErrorEventDelegate != null)) {
                this.m_ErrorEventDelegate(a, b);
                return;
            }
        }
        
        /// <summary>
        /// Forwards the three VARIANT-typed arguments unchanged, and only when this helper holds a
        /// DataEvent handler.
        /// </summary>
        public void DataEvent(object a, object b, object c) {
            if ((this.m_DataEventDelegate != null)) {
                this.m_DataEventDelegate(a, b, c);
                return;
            }
        }
        
        /// <summary>
        /// Forwards all five arguments as received, and only when this helper holds a RecvEvent
        /// handler.
        /// </summary>
        public void RecvEvent(object a, object b, object c, object d, object e) {
            if ((this.m_RecvEventDelegate != null)) {
                this.m_RecvEventDelegate(a, b, c, d, e);
                return;
            }
        }
        
        /// <summary>
        /// Unlike RecvEvent, this callback carries typed arguments (strings, a short and ints),
        /// which are passed to the handler as they arrive.
        /// </summary>
        public void RecvEventString(string a, short b, int c, int d, int e, int f, string g) {
            if ((this.m_RecvEventStringDelegate != null)) {
                this.m_RecvEventStringDelegate(a, b, c, d, e, f, g);
                return;
            }
        }
        
        /// <summary>
        /// Forwards the typed state notification, and only when this helper holds a StateEvent
        /// handler.
        /// </summary>
        public void StateEvent(string a, short b, int c, string d) {
            if ((this.m_StateEventDelegate != null)) {
                this.m_StateEventDelegate(a, b, c, d);
                return;
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly, in practice the event provider, creates
        /// helpers. It starts with no cookie and all slots null, which is the state Agregar expects
        /// before it calls Advise.
        /// </summary>
        internal _DZaldetorScaleEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_ErrorEventDelegate = null;
            this.m_DataEventDelegate = null;
            this.m_RecvEventDelegate = null;
            this.m_RecvEventStringDelegate = null;
            this.m_StateEventDelegate = null;
        }
    }
    
    /// <summary>
    /// Runtime-callable wrapper for the control's coclass. The Guid is the CLSID, so constructing
    /// this type makes the runtime create the native object with it. ComSourceInterfaces names the
    /// outgoing event interface in its double-null-terminated list format, and implementing
    /// _DZaldetorScaleEvents_Event ties the extern events below to the event provider.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | System.Runtime.InteropServices.TypeLibTypeFlags.FControl)]
    [System.Runtime.InteropServices.Guid("B053D7F7-7B01-4820-A674-ECF7B109DCDE")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfaces("TellaZa._DZaldetorScaleEvents\0\0")]
    public class ZaldetorScaleClass : _DZaldetorScale, ZaldetorScale, _DZaldetorScaleEvents_Event {
        
        /// <summary>
        /// These members have no managed body. InternalCall makes the runtime route each call to
        /// the native object's matching member, and PreserveSig keeps the int return value exactly
        /// as the control returns it, so the caller has to inspect it. UnmanagedType.Struct on an
        /// object parameter marshals it as a VARIANT, so sIP can carry a string or any other value
        /// that can be converted to a VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(41)]
        public virtual extern int Connection([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object sIP, int iPort, int iScaleID, int iModel);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(42)]
        public virtual extern int DisconnectAll();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(43)]
        public virtual extern int SendMSG();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(44)]
        public virtual extern int RecvMSG();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(45)]
        public virtual extern int DeleteMSG(int msgno);
        
        /// <summary>
        /// vData is a by-reference VARIANT, so the control can write data back into the caller's
        /// variable, and the caller must read it after the call returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(46)]
        public virtual extern int RecvMSGData([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object vData);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(47)]
        public virtual extern int AddMessage([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vMessage);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(48)]
        public virtual extern int SendPLU();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(49)]
        public virtual extern int RecvPLU();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(50)]
        public virtual extern int RecvPLUData([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object vData);
        
        /// <summary>
        /// Takes the item as a VARIANT by value; nothing is written back to the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(51)]
        public virtual extern int AddPLU([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vplu);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(52)]
        public virtual extern int GetState();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(53)]
        public virtual extern int GetLibVersion();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(54)]
        public virtual extern int GetScaleInfo();
        
        /// <summary>
        /// vip goes in by value while vData is by reference, so only vData can come back changed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(55)]
        public virtual extern int GetScaleInfoData(
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vip, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object vData);
        
        /// <summary>
        /// Both vip and ltype are inputs; pResult is a by-reference int that the control can set,
        /// separately from the int this method returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(56)]
        public virtual extern int GetTransStatus([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vip, int ltype, ref int pResult);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(57)]
        public virtual extern int Stop();
        
        /// <summary>
        /// Takes plain ints, not VARIANTs, for both numbers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(58)]
        public virtual extern int ReadPLU(int idept, int ipluno);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(59)]
        public virtual extern int ReadMSG(int imsgno);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(60)]
        public virtual extern int DeletePLU(int deptno, int pluno);
        
        /// <summary>
        /// Declares the same two int parameters as DeletePLU.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(61)]
        public virtual extern int DeleteAllPLU(int deptno, int pluno);
        
        /// <summary>
        /// Same as Connection plus a VARIANT sVersion argument.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(62)]
        public virtual extern int ConnectionEx(
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object sIP, 
                        int iPort, 
                        int iScaleID, 
                        int iModel, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object sVersion);
        
        /// <summary>
        /// Same as ConnectionEx plus an int iDataType.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(63)]
        public virtual extern int ConnectionEx2(
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object sIP, 
                        int iPort, 
                        int iScaleID, 
                        int iModel, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object sVersion, 
                        int iDataType);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(64)]
        public virtual extern int GetVersion();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65)]
        public virtual extern int GetRMemPLU();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(66)]
        public virtual extern int GetRMemDING();
        
        /// <summary>
        /// Every string-like argument here is a VARIANT; SendDataString below has a matching
        /// parameter list but with BSTR strings and a short scale ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(67)]
        public virtual extern int SendData(
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object sIP, 
                        int iModel, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object sVersion, 
                        int iTransType, 
                        int iDataType, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object sData);
        
        /// <summary>
        /// Identifies the connection only by sIP, as a VARIANT. DisconnectOneEx also takes a scale
        /// ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(68)]
        public virtual extern int DisconnectOne([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object sIP);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(69)]
        public virtual extern int SendDataProperty(
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object sIP, 
                        int iModel, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object sVersion, 
                        int iTransType, 
                        int iDataType);
        
        /// <summary>
        /// Uses a BSTR address and a short scale ID, the same typing that ConnectionEx3 uses.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(70)]
        public virtual extern int DisconnectOneEx(
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sIP, 
                        short shScaleID);
        
        /// <summary>
        /// Same arguments as ConnectionEx2, except sIP and sVersion are marshalled as BSTRs rather
        /// than VARIANTs and the scale ID narrows from int to short.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(71)]
        public virtual extern int ConnectionEx3(
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sIP, 
                        int iPort, 
                        short shScaleID, 
                        int iModel, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sVersion, 
                        int iDataType);
        
        /// <summary>
        /// All three strings are marshalled as BSTRs, so callers pass .NET strings directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(72)]
        public virtual extern int SendDataString(
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sIP, 
                        short shScaleID, 
                        int iModel, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sVersion, 
                        int iTransType, 
                        int iDataType, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sData);
        
        /// <summary>
        /// Only sIP and sVersion are BSTRs here; vData is a VARIANT, so it can carry non-string
        /// data.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(73)]
        public virtual extern int SendDataBstr(
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sIP, 
                        short shScaleID, 
                        int iModel, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sVersion, 
                        int iTransType, 
                        int iDataType, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vData);
        
        /// <summary>
        /// Returns void, so unlike the other members it gives no int result to check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(74)]
        public virtual extern void SetDataoptionFilePath([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sPath);
        
        /// <summary>
        /// Takes the same parameters, with the same marshalling, as SendDataString.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(75)]
        public virtual extern int AddDataString(
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sIP, 
                        short shScaleID, 
                        int iModel, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sVersion, 
                        int iTransType, 
                        int iDataType, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sData);
        
        /// <summary>
        /// Identifies the target by address and short scale ID, the same pair DisconnectOneEx uses.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(76)]
        public virtual extern int StartSendData(
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sIP, 
                        short shScaleID);
        
        /// <summary>
        /// All four path and credential arguments are plain BSTR strings, passed to the control as
        /// given.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(77)]
        public virtual extern int ConnectionFTP(
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sIP, 
                        int iPort, 
                        short shScaleID, 
                        int iModel, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sLocalPath, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sRemotePath, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sUserID, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sUserPW);
        
        /// <summary>
        /// Combines the SendDataString-style addressing and type arguments with a local path and a
        /// remote file name, all as BSTRs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(78)]
        public virtual extern int SendFile(
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sIP, 
                        short shScaleID, 
                        int iModel, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sVersion, 
                        int iTransType, 
                        int iDataType, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sLocalPath, 
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sRemoteFileName);
        
        /// <summary>
        /// Takes the same address and short scale ID pair as DisconnectOneEx.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(79)]
        public virtual extern int DisconnectionFTP(
                        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sIP, 
                        short chScaleID);
        
        /// <summary>
        /// -552 is DISPID_ABOUTBOX, the standard dispatch ID for an ActiveX control's About box.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(-552)]
        public virtual extern void AboutBox();
        
        /// <summary>
        /// Extern events have no managed accessors. For this ComImport class, the runtime sends add
        /// and remove calls to the _DZaldetorScaleEvents_EventProvider named by ComEventInterface,
        /// creating it with this object.
        /// </summary>
        public virtual extern event _DZaldetorScaleEvents_ErrorEventEventHandler ErrorEvent;
        
        public virtual extern event _DZaldetorScaleEvents_DataEventEventHandler DataEvent;
        
        public virtual extern event _DZaldetorScaleEvents_RecvEventEventHandler RecvEvent;
        
        public virtual extern event _DZaldetorScaleEvents_RecvEventStringEventHandler RecvEventString;
        
        public virtual extern event _DZaldetorScaleEvents_StateEventEventHandler StateEvent;
    }
    
    /// <summary>
    /// The CoClass attribute lets C# code write new ZaldetorScale(), which the compiler turns into
    /// creating ZaldetorScaleClass and returning it through this interface. The interface adds no
    /// members of its own.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("BF983600-D316-4AD1-B8F1-13F61B80783A")]
    [System.Runtime.InteropServices.CoClass(typeof(ZaldetorScaleClass))]
    public interface ZaldetorScale : _DZaldetorScale, _DZaldetorScaleEvents_Event {
    }
    
    /// <summary>
    /// .NET-side event interface. It is hidden from COM by ComVisible(false), and ComEventInterface
    /// pairs the COM source interface with the provider that implements these events.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Runtime.InteropServices.ComEventInterface(typeof(_DZaldetorScaleEvents), typeof(_DZaldetorScaleEvents_EventProvider))]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public interface _DZaldetorScaleEvents_Event {
        
        event _DZaldetorScaleEvents_ErrorEventEventHandler ErrorEvent;
        
        event _DZaldetorScaleEvents_DataEventEventHandler DataEvent;
        
        event _DZaldetorScaleEvents_RecvEventEventHandler RecvEvent;
        
        event _DZaldetorScaleEvents_RecvEventStringEventHandler RecvEventString;
        
        event _DZaldetorScaleEvents_StateEventEventHandler StateEvent;
    }
    
    /// <summary>
    /// Implements the event accessors by managing connection-point subscriptions. All mutating
    /// operations lock on the instance, so adds, removes and Dispose from different threads run one
    /// at a time.
    /// </summary>
    internal sealed class _DZaldetorScaleEvents_EventProvider : _DZaldetorScaleEvents_Event, System.IDisposable {
        
        /// <summary>
        /// Set once in the constructor and never cleared, so Init can run again after Liberar has
        /// released the connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Helpers currently advised, in the order they were added. It is null before the first add
        /// and again after Liberar, which Quitar treats as nothing to remove.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null means not yet initialized, or released. Agregar uses that as its signal to call
        /// Init, and Dispose uses it to return early.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Only stores the container. The cast queries the COM object for IConnectionPointContainer
        /// and throws InvalidCastException if the object does not support it. No subscription is
        /// made until the first handler is added.
        /// </summary>
        public _DZaldetorScaleEvents_EventProvider(object obj) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(obj));
        }
        
        /// <summary>
        /// Finds the connection point by the GUID of the source interface. The ComTypes method
        /// reports failure by throwing. In that case m_ConnectionPoint stays null and the list is
        /// not created, so the next add tries Init again.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP = null;
            System.Guid riid = typeof(_DZaldetorScaleEvents).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out ppCP);
            this.m_ConnectionPoint = ppCP;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// The steps are: ensure the connection point exists, create a helper, advise it, record
        /// the cookie, put the handler into its slot, then store the helper. If Advise throws, the
        /// helper is never added to the list. Adding the same handler twice creates two helpers
        /// with two cookies, so the handler runs twice per event until it has been removed twice.
        /// </summary>
        private void Agregar(System.Action<_DZaldetorScaleEvents_SinkHelper> asignar) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _DZaldetorScaleEvents_SinkHelper helper = new _DZaldetorScaleEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                asignar(helper);
                this.m_aEventSinkHelpers.Add(helper);
            }
        }
        
        /// <summary>
        /// delegado selects which slot to compare, and handler is matched with delegate Equals,
        /// meaning the same method and target. Only the first match is removed, and a handler with
        /// no match changes nothing. Example: two ErrorEvent handlers A and B give helpers [hA,
        /// hB]. Removing B skips hA, matches hB at index 1, removes it and unadvises its cookie.
        /// One helper remains, so the connection point stays open.
        /// </summary>
        private void Quitar(System.Func<_DZaldetorScaleEvents_SinkHelper, System.Delegate> delegado, System.Delegate handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers == null)) {
                    return;
                }
                for (int i = 0; (i < this.m_aEventSinkHelpers.Count); i++) {
                    _DZaldetorScaleEvents_SinkHelper helper = ((_DZaldetorScaleEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                    // Helpers that belong to other events have this slot null and are skipped. For
                    // the same reason, removing a null handler never matches anything.
                    if (((delegado(helper) != null) && delegado(helper).Equals(handler))) {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // When the last helper goes, the connection point is released and the list
                        // is nulled, so the next add starts again with Init.
                        if ((this.m_aEventSinkHelpers.Count == 0)) {
                            this.Liberar();
                        }
                        return;
                    }
                }
            }
        }
        
        /// <summary>
        /// Called only while the caller holds the lock. It releases the runtime wrapper of the
        /// connection point when it is a COM object, then clears both fields together so that they
        /// always agree on the initialized state.
        /// </summary>
        private void Liberar() {
            if (System.Runtime.InteropServices.Marshal.IsComObject(this.m_ConnectionPoint)) {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
            }
            this.m_ConnectionPoint = null;
            this.m_aEventSinkHelpers = null;
        }
        
        /// <summary>
        /// Each accessor passes Agregar a lambda that fills only this event's slot, and passes
        /// Quitar a lambda that reads the same slot back. Adding null still advises a helper, but
        /// its slot stays null, so that helper never forwards anything.
        /// </summary>
        public event _DZaldetorScaleEvents_ErrorEventEventHandler ErrorEvent {
            add {
                this.Agregar(delegate(_DZaldetorScaleEvents_SinkHelper s) { s.m_ErrorEventDelegate = value; });
            }
            remove {
                this.Quitar(delegate(_DZaldetorScaleEvents_SinkHelper s) { return s.m_ErrorEventDelegate; }, value);
            }
        }
        
        public event _DZaldetorScaleEvents_DataEventEventHandler DataEvent {
            add {
                this.Agregar(delegate(_DZaldetorScaleEvents_SinkHelper s) { s.m_DataEventDelegate = value; });
            }
            remove {
                this.Quitar(delegate(_DZaldetorScaleEvents_SinkHelper s) { return s.m_DataEventDelegate; }, value);
            }
        }
        
        public event _DZaldetorScaleEvents_RecvEventEventHandler RecvEvent {
            add {
                this.Agregar(delegate(_DZaldetorScaleEvents_SinkHelper s) { s.m_RecvEventDelegate = value; });
            }
            remove {
                this.Quitar(delegate(_DZaldetorScaleEvents_SinkHelper s) { return s.m_RecvEventDelegate; }, value);
            }
        }
        
        public event _DZaldetorScaleEvents_RecvEventStringEventHandler RecvEventString {
            add {
                this.Agregar(delegate(_DZaldetorScaleEvents_SinkHelper s) { s.m_RecvEventStringDelegate = value; });
            }
            remove {
                this.Quitar(delegate(_DZaldetorScaleEvents_SinkHelper s) { return s.m_RecvEventStringDelegate; }, value);
            }
        }
        
        public event _DZaldetorScaleEvents_StateEventEventHandler StateEvent {
            add {
                this.Agregar(delegate(_DZaldetorScaleEvents_SinkHelper s) { s.m_StateEventDelegate = value; });
            }
            remove {
                this.Quitar(delegate(_DZaldetorScaleEvents_SinkHelper s) { return s.m_StateEventDelegate; }, value);
            }
        }
        
        /// <summary>
        /// Unadvises every remaining helper before releasing the connection point. When nothing was
        /// ever added, or everything has already been released, the early return leaves the method,
        /// so a second Dispose does nothing and SuppressFinalize runs only after an actual release.
        /// </summary>
        public void Dispose() {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    return;
                }
                foreach (_DZaldetorScaleEvents_SinkHelper helper in this.m_aEventSinkHelpers) {
                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                }
                this.Liberar();
            }
            System.GC.SuppressFinalize(this);
        }
    }
}
