/*
 * Provides the unmanaged bridge for a native engine: extern imports, and helpers that work on
 * native containers (vectors, small-buffer strings, tree nodes, aligned blocks) through raw
 * offsets, storing every pointer as a 32-bit int. Engine values reach a managed SaveArrayValues
 * object through a GCHandle kept inside native copier objects. Module load and unload keep a
 * reference count (lt) that InitializeLanguageSupport raises and Cleanup or OnDomainUnload lower,
 * with a GCHandle holding the failure message for the stage reached. A reference-counted lock
 * guards the encoded at-exit lists, so InitializeLock must run before _atexit_helper can add to a
 * list.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using b;
using CSPro.Engine;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each of these value-type statics at one fixed address for the
	/// life of the domain, so native code can hold pointers to them. The Progress fields are set
	/// back to 0 by the matching Reset methods near the end of the class.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress vtablesProgress;

	/// <summary>
	/// OnDomainUnload sets this to 1 with Interlocked.Exchange and does its work only when the
	/// previous value was 0, so a second unload event does nothing; ResetDomainUninitialized puts
	/// it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int domainUninitialized;

	[FixedAddressValueType]
	internal static Progress nativeProgress;

	/// <summary>
	/// OnDomainUnload checks this first and does nothing while it is 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int domainInitialized;

	[FixedAddressValueType]
	internal static Progress processProgress;

	[FixedAddressValueType]
	internal static bool nativeInitialized;

	[FixedAddressValueType]
	internal static Progress appDomainProgress;

	/// <summary>
	/// When non-null, holds a GCHandle in IntPtr form; GetLockHandle converts it back into a
	/// GCHandle, and SetLockObject clears it before storing a new lock object.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* lockHandle;

	/// <summary>
	/// Counts InitializeLock calls not yet matched by ReleaseLock. AddLockRef resets it to 0
	/// whenever it has to create a new lock object, and RemoveLockRef calls aal once it falls back
	/// to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockRefCount;

	/// <summary>
	/// The begin and end fields hold EncodePointer forms of the start and next free slot of an
	/// HGlobal block of function pointers; the size field is the capacity in entries, 32 after
	/// _initatexit_app_domain. _atexit_helper decodes, grows and re-encodes them while the lock is
	/// held.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Windows pointer encoding: the exit lists are kept encoded, so every read of them must go
	/// through DecodePointer before pointer arithmetic, and every write through EncodePointer.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	/// <summary>
	/// Imports marked ThisCall take the native object pointer as their first parameter in the role
	/// of the instance; the Cdecl and StdCall imports are free functions.
	/// </summary>
	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.ao* GetSymbolName(Symbol* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void LogicArraySetFlag(LogicArray* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool LogicArrayGetFlag(LogicArray* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void LogicArraySetCount(LogicArray* p0, int p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int LogicArrayGetCount(LogicArray* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.ap* LogicArrayGetDimensions(LogicArray* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern SaveArray* LogicArrayGetSaveArray(LogicArray* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroySaveArrayFile(SaveArrayFile* p0);

	/// <summary>
	/// Construct imports take caller-provided storage as the first parameter and return the same
	/// pointer; most have a matching Destroy import taking that pointer type, which the caller has
	/// to pair with them.
	/// </summary>
	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern SystemMessageFormatter* ConstructSystemMessageFormatter(SystemMessageFormatter* p0, std.be* p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern LogicArray* CreateLogicArray(std.ao* p0, std.ap* p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void CopyLogicArrayValues(LogicArray* p0, SaveArrayViewerHelpers.ValueCopier* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.ao* AssignChars(std.ao* p0, char* p1, uint p2);

	/// <summary>
	/// This ProcessSaveArrays overload takes an extra uint before the final flag; the overload
	/// below omits it.
	/// </summary>
	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ProcessSaveArrays(SaveArrayFile* p0, std.at* p1, std.al* p2, std.au* p3, uint p4, [MarshalAs(UnmanagedType.U1)] bool p5);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ProcessSaveArrays(SaveArrayFile* p0, std.at* p1, std.al* p2, std.au* p3, [MarshalAs(UnmanagedType.U1)] bool p4);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern SaveArrayFile* ConstructSaveArrayFile(SaveArrayFile* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* memmove(void* p0, void* p1, uint p2);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern SaveArray* LogicArrayGetSaveArrayInternal(LogicArray* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void RaiseError(sbyte* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* @new(uint p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroySystemMessageFormatter(SystemMessageFormatter* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void _invoke_watson(char* p0, char* p1, char* p2, uint p3, uint p4);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DeleteAligned(void* p0, uint p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __std_exception_destroy(__std_exception_data* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void delete(void* p0, uint p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern DirectoryLister* ConstructDirectoryLister(DirectoryLister* p0, [MarshalAs(UnmanagedType.U1)] bool p1, [MarshalAs(UnmanagedType.U1)] bool p2, [MarshalAs(UnmanagedType.U1)] bool p3, [MarshalAs(UnmanagedType.U1)] bool p4, [MarshalAs(UnmanagedType.U1)] bool p5);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.dr* DirectoryListerGetPaths(DirectoryLister* p0, std.dr* p1, std.ao* p2);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.ao* CodeFileGetFilename(CodeFile* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern LogicSettings* ApplicationGetLogicSettings(Application* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyPff(PFF* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void PffSetText(PFF* p0, char* p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.aq* PffGetFilename(PFF* p0, ATL.aq* p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.aq* PffGetAppFilename(PFF* p0, ATL.aq* p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.ao* DictNamedBaseGetName(DictNamedBase* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.dt* DictItemGetValueSets(CDictItem* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int DictRecordGetItemCount(CDictRecord* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CDictItem* DictRecordGetItem(CDictRecord* p0, int p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int DictLevelGetRecordCount(DictLevel* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CDictRecord* DictLevelGetRecord(DictLevel* p0, int p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.du* DataDictGetLevels(CDataDict* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyDirectoryLister(DirectoryLister* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroySourceBuffer(Logic.SourceBuffer* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int iswspace(ushort p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern ushort towupper(ushort p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.q* ConvertText(std.q* p0, std.q p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.ao* ConvertText(std.ao* p0, std.ar* p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int CompareText(std.q p0, std.q p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void AssignTextPointer(std.ao* p0, std.ao** p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CDataDict* ConstructDataDict(CDataDict* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* __std_find_trivial_1(void* p0, void* p1, byte p2);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool CheckText(std.q p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.dz* SourceBufferTokenize(Logic.SourceBuffer* p0, LogicSettings* p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.ao* ReadWithEncoding(std.ao* p0, InterfaceString* p1, TextEncoding p2);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern Logic.SourceBuffer* ConstructSourceBuffer(Logic.SourceBuffer* p0, SharableString* p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* GetTokenCodeText(TokenCode p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CodeFile* ApplicationGetCodeFile(Application* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern InterfaceString* ConstructInterfaceString(InterfaceString* p0, std.ao* p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DataDictOpen(CDataDict* p0, InterfaceString* p1, [MarshalAs(UnmanagedType.U1)] bool p2, std.dw* p3);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.ao* ApplicationGetDictionaryFilename(Application* p0, DictionaryType p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ApplicationOpen(Application* p0, InterfaceString* p1, [MarshalAs(UnmanagedType.U1)] bool p2, [MarshalAs(UnmanagedType.U1)] bool p3);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyApplication(Application* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern Application* ConstructApplication(Application* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool PffLoad(PFF* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern char* AtlStringGetString(ATL.bp* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern PFF* ConstructPff(PFF* p0, ATL.aq* p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.ao* AppendChars(std.ao* p0, std.q p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool FileExists(InterfaceString* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern long GetFileSize(InterfaceString* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxQueryExceptionSize();

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxDetectRethrow(void* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.aq* ToAtlString(ATL.aq* p0, std.ao* p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.ar* ToWideString(std.ar* p0, std.ao* p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.ao* AppendText(std.ao* p0, std.q p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int AtlStringGetLength(ATL.bp* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern char* AtlStringGetBuffer(ATL.bp* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.aq* ConstructAtlString(ATL.aq* p0, ATL.aq* p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyAtlString(ATL.aq* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.aq* ConstructAtlString(ATL.aq* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.ao* ConstructFromView(std.ao* p0, wstring_view p1);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern DirectoryLister* ConstructDirectoryListerWithFilter(DirectoryLister* p0, std.q p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.CAtlComModule* ConstructComModule(ATL.CAtlComModule* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void TermComModule(ATL.CAtlComModule* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DestroyComModule(ATL.CAtlComModule* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void free(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* _getFiberPtrId();

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void _cexit();

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void Sleep(uint p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void abort();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __security_init_cookie();

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void** __current_exception_context();

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void terminate();

	[DllImport("", EntryPoint = "", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void** __current_exception();

	/// <summary>
	/// The message string sits 16 bytes into the reporter object; the returned pointer points into
	/// that object and is only good while the reporter exists.
	/// </summary>
	internal unsafe static std.ao* GetErrorReporterMessage(e.SaveArrayFileClrErrorReporter* t)
	{
		return (std.ao*)((byte*)t + 16L);
	}

	/// <summary>
	/// Fills one slot of the managed SaveArrayValues reached through the GCHandle stored 4 bytes
	/// into the copier. The text produced by ni goes to Values and the two counters to Gets and
	/// Puts, all at the same index: for index 3, gets 2 and puts 0, Values[3], Gets[3] and Puts[3]
	/// receive that text, 2 and 0. The handle is resolved again for each of the three writes.
	/// </summary>
	internal unsafe static void CopyValue(e.ValueCopier* t, uint index, std.ao* value, uint gets, uint puts)
	{
		string text = ni(value);
		CSPro.Engine.SaveArrayValues saveArrayValues = GetSaveArrayValues((bd*)((byte*)t + 4L));
		saveArrayValues.Values[(int)index] = text;
		GetSaveArrayValues((bd*)((byte*)t + 4L)).Gets[(int)index] = (int)gets;
		GetSaveArrayValues((bd*)((byte*)t + 4L)).Puts[(int)index] = (int)puts;
	}

	/// <summary>
	/// Stores the vector's address in the holder's first word; nothing is copied, so the vector has
	/// to outlive the holder.
	/// </summary>
	internal unsafe static ba* ConstructVectorHolder(ba* t, std.al* vector)
	{
		*(int*)t = (int)vector;
		return t;
	}

	/// <summary>
	/// The separator is added only when the destination's size word at offset 16 is non-zero, so
	/// the first piece gets no leading separator. The separator is measured as a null-terminated
	/// byte string: for ", " the length passed to nv is 2.
	/// </summary>
	internal unsafe static std.ao* AppendWithSeparator(std.ao* destination, std.ao* text_to_append, a.m* separator)
	{
		if (*(int*)((byte*)destination + 16L) != 0)
		{
			a.m* ptr = separator;
			if (*(sbyte*)separator != 0)
			{
				do
				{
					ptr = (a.m*)((byte*)ptr + 1);
				}
				while (*(sbyte*)ptr != 0);
			}
			int _Count = (int)((byte*)ptr - (byte*)separator);
			nv(destination, (sbyte*)separator, (uint)_Count);
		}
		// The appended text's bytes come from its inline buffer when its capacity word at offset
		// 20 is 15 or less, and from the heap pointer in its first word when the capacity is
		// larger, such as 31; the size word at offset 16 gives the count either way.
		uint num = (uint)(*(int*)((byte*)text_to_append + 16L));
		sbyte* ptr2 = (sbyte*)text_to_append;
		if ((uint)(*(int*)((byte*)text_to_append + 20L)) > 15u)
		{
			ptr2 = *(sbyte**)text_to_append;
		}
		return nv(destination, ptr2, num);
	}

	/// <summary>
	/// Reads the first word of the holder as the reporter's address; no ownership is taken.
	/// </summary>
	internal unsafe static e.SaveArrayFileClrErrorReporter* GetErrorReporter(std.bc* t)
	{
		return (e.SaveArrayFileClrErrorReporter*)(*(int*)t);
	}

	/// <summary>
	/// The first word holds a GCHandle in IntPtr form, and its Target is cast to SaveArrayValues.
	/// Must not be called after FreeSaveArrayValuesHandle has zeroed that word, since converting
	/// IntPtr.Zero to a GCHandle fails.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static SaveArrayValues GetSaveArrayValues(bd* t)
	{
		IntPtr pointer = new IntPtr(*(int*)t);
		GCHandle gCHandle = (GCHandle)pointer;
		return (SaveArrayValues)gCHandle.Target;
	}

	/// <summary>
	/// Frees the handle so the SaveArrayValues object can be collected, and zeroes the word so the
	/// holder no longer names the freed handle. A second call meets the zeroed word and fails at
	/// the GCHandle conversion.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeSaveArrayValuesHandle(bd* t)
	{
		IntPtr pointer = new IntPtr(*(int*)t);
		GCHandle gCHandle = (GCHandle)pointer;
		gCHandle.Free();
		*(int*)t = 0;
	}

	/// <summary>
	/// These Destroy overloads forward to the release routine of the underlying container; the
	/// empty overloads below are for types with nothing to release.
	/// </summary>
	internal unsafe static void Destroy(std.bc* t)
	{
		oc((std.bg*)t);
	}

	internal unsafe static void Destroy(std.au* t)
	{
		od((std.bh*)t);
	}

	internal unsafe static void Destroy(std.ap* t)
	{
		Tidy(t);
	}

	/// <summary>
	/// Takes over the three words of _Right (first element, end of used elements, end of storage)
	/// and zeroes them, so _Right is left empty and a later Tidy on it frees nothing.
	/// </summary>
	internal unsafe static std.ap* MoveConstruct(std.ap* t, std.ap* _Right)
	{
		uint* ptr = (uint*)(*(int*)((byte*)_Right + 8L));
		*(int*)((byte*)_Right + 8L) = 0;
		uint* ptr2 = (uint*)(*(int*)((byte*)_Right + 4L));
		*(int*)((byte*)_Right + 4L) = 0;
		uint* ptr3 = (uint*)(*(int*)_Right);
		*(int*)_Right = 0;
		*(int*)t = (int)ptr3;
		*(int*)((byte*)t + 4L) = (int)ptr2;
		*(int*)((byte*)t + 8L) = (int)ptr;
		return t;
	}

	internal unsafe static void Destroy(std.bi* t)
	{
	}

	/// <summary>
	/// Stores *_Args_1 in the first word and *_Args_0 in the second, the reverse of parameter
	/// order, then builds a copy of _This_arg at offset 8 through aeo.
	/// </summary>
	internal unsafe static std.ay* ConstructPair(std.ay* t, std._Exact_args_t param0, std.ao* _This_arg, uint* _Args_0, uint* _Args_1)
	{
		*(int*)t = *(int*)_Args_1;
		*(int*)((byte*)t + 4L) = *(int*)_Args_0;
		std.ay* ptr = (std.ay*)((byte*)t + 8L);
		aeo((std.ao*)ptr, _This_arg);
		return t;
	}

	internal unsafe static void Destroy(std.bn* t)
	{
	}

	/// <summary>
	/// Releases a vector of 4-byte elements and leaves three zero words; an empty vector (first
	/// word 0) is left as it is. The byte count is the capacity span rounded to 4: first 0x2000 and
	/// storage end 0x2010 give 16 bytes.
	/// </summary>
	internal unsafe static void Tidy(std.ap* t)
	{
		if (*(int*)t != 0)
		{
			uint _Bytes = (uint)(*(int*)((byte*)t + 8L) - *(int*)t >> 2 << 2);
			void* ptr = *(void**)t;
			// Blocks of 4096 bytes or more are expected to come from AllocateAligned: the real
			// block start is read from the word before the data and must lie at most 35 bytes
			// below it, otherwise _invoke_watson is called. Adding 35 restores the size
			// AllocateAligned asked @new for.
			if (_Bytes >= 4096)
			{
				_Bytes += 35;
				uint num = (uint)(*(int*)((byte*)ptr - 4L));
				if ((nuint)((byte*)ptr - num - 4L) <= 31)
				{
					ptr = (void*)num;
				}
				else
				{
					_invoke_watson(null, null, null, 0u, 0u);
				}
			}
			delete(ptr, _Bytes);
			*(int*)t = 0;
			*(int*)((byte*)t + 4L) = 0;
			*(int*)((byte*)t + 8L) = 0;
		}
	}

	/// <summary>
	/// Same release and reset steps as the 4-byte Tidy above, applied to a vector of LogicArray
	/// pointers.
	/// </summary>
	internal unsafe static void Tidy(std.al* t)
	{
		if (*(int*)t != 0)
		{
			uint _Bytes = (uint)(*(int*)((byte*)t + 8L) - *(int*)t >> 2 << 2);
			void* ptr = *(void**)t;
			if (_Bytes >= 4096)
			{
				_Bytes += 35;
				uint num = (uint)(*(int*)((byte*)ptr - 4L));
				if ((nuint)((byte*)ptr - num - 4L) <= 31)
				{
					ptr = (void*)num;
				}
				else
				{
					_invoke_watson(null, null, null, 0u, 0u);
				}
			}
			delete(ptr, _Bytes);
			*(int*)t = 0;
			*(int*)((byte*)t + 4L) = 0;
			*(int*)((byte*)t + 8L) = 0;
		}
	}

	/// <summary>
	/// Copies the range with CopyRange and returns the slot after the last copied element: the byte
	/// span shifted right by 2 gives the count, and count times 4 is added to _Dest. Five elements
	/// with _Dest 0x2000 give 0x2014. The CopyRange result itself is not used.
	/// </summary>
	internal unsafe static uint* UninitializedMove(uint* _First, uint* _Last, uint* _Dest, std.bl* param3)
	{
		CopyRange(_First, _Last, _Dest);
		return (uint*)((int)((nint)_Last - (nint)_First >> 2) * 4 + (nint)_Dest);
	}

	/// <summary>
	/// Same as the uint overload, for LogicArray pointers; the returned end is computed from the
	/// source span, not from CopyRange.
	/// </summary>
	internal unsafe static LogicArray** UninitializedMove(LogicArray** _First, LogicArray** _Last, LogicArray** _Dest, std.bm* param3)
	{
		CopyRange(_First, _Last, _Dest);
		return (LogicArray**)((int)((nint)_Last - (nint)_First >> 2) * 4 + (nint)_Dest);
	}

	/// <summary>
	/// When the pointer at offset 4 is non-zero, frees that block using the element count at offset
	/// 8 times 4 bytes, with the aligned-release rule for 4096 bytes and up; a zero pointer means
	/// there is nothing to free.
	/// </summary>
	internal unsafe static void Destroy(std.al._Reallocation_guard2* t)
	{
		if (*(int*)((byte*)t + 4L) != 0)
		{
			uint size = (uint)(*(int*)((byte*)t + 8L) << 2);
			void* ptr = *(void**)((byte*)t + 4L);
			if (size >= 4096)
			{
				size += 35;
				uint num = (uint)(*(int*)((byte*)ptr - 4L));
				if ((nuint)((byte*)ptr - num - 4L) <= 31)
				{
					ptr = (void*)num;
				}
				else
				{
					_invoke_watson(null, null, null, 0u, 0u);
				}
			}
			delete(ptr, size);
		}
	}

	/// <summary>
	/// Same release rule as the LogicArray guard above, for the 4-byte element vector.
	/// </summary>
	internal unsafe static void Destroy(std.ap._Reallocation_guard2* t)
	{
		if (*(int*)((byte*)t + 4L) != 0)
		{
			uint size = (uint)(*(int*)((byte*)t + 8L) << 2);
			void* ptr = *(void**)((byte*)t + 4L);
			if (size >= 4096)
			{
				size += 35;
				uint num = (uint)(*(int*)((byte*)ptr - 4L));
				if ((nuint)((byte*)ptr - num - 4L) <= 31)
				{
					ptr = (void*)num;
				}
				else
				{
					_invoke_watson(null, null, null, 0u, 0u);
				}
			}
			delete(ptr, size);
		}
	}

	/// <summary>
	/// Frees the current storage, if any, and installs the new block: first word _Newvec, second
	/// _Newvec plus _Newsize*4, third _Newvec plus _Newcapacity*4. For _Newvec 0x3000, size 3 and
	/// capacity 6 the words become 0x3000, 0x300C and 0x3018. Nothing is copied here, so the
	/// elements must already be in _Newvec.
	/// </summary>
	internal unsafe static void ChangeArray(std.ap* t, uint* _Newvec, uint _Newsize, uint _Newcapacity)
	{
		if (*(int*)t != 0)
		{
			uint _Bytes = (uint)(*(int*)((byte*)t + 8L) - *(int*)t >> 2 << 2);
			void* ptr = *(void**)t;
			if (_Bytes >= 4096)
			{
				_Bytes += 35;
				uint num = (uint)(*(int*)((byte*)ptr - 4L));
				if ((nuint)((byte*)ptr - num - 4L) <= 31)
				{
					ptr = (void*)num;
				}
				else
				{
					_invoke_watson(null, null, null, 0u, 0u);
				}
			}
			delete(ptr, _Bytes);
		}
		*(int*)t = (int)_Newvec;
		*(int*)((byte*)t + 4L) = (int)((int)((ulong)_Newsize * 4uL) + (nint)_Newvec);
		*(int*)((byte*)t + 8L) = (int)((int)((ulong)_Newcapacity * 4uL) + (nint)_Newvec);
	}

	/// <summary>
	/// Same steps as the 4-byte ChangeArray above, for a vector of LogicArray pointers.
	/// </summary>
	internal unsafe static void ChangeArray(std.al* t, LogicArray** _Newvec, uint _Newsize, uint _Newcapacity)
	{
		if (*(int*)t != 0)
		{
			uint _Bytes = (uint)(*(int*)((byte*)t + 8L) - *(int*)t >> 2 << 2);
			void* ptr = *(void**)t;
			if (_Bytes >= 4096)
			{
				_Bytes += 35;
				uint num = (uint)(*(int*)((byte*)ptr - 4L));
				if ((nuint)((byte*)ptr - num - 4L) <= 31)
				{
					ptr = (void*)num;
				}
				else
				{
					_invoke_watson(null, null, null, 0u, 0u);
				}
			}
			delete(ptr, _Bytes);
		}
		*(int*)t = (int)_Newvec;
		*(int*)((byte*)t + 4L) = (int)((int)((ulong)_Newsize * 4uL) + (nint)_Newvec);
		*(int*)((byte*)t + 8L) = (int)((int)((ulong)_Newcapacity * 4uL) + (nint)_Newvec);
	}

	/// <summary>
	/// Forwards to CopyRangeBytes; the elements are plain 4-byte values, so they are copied as
	/// bytes.
	/// </summary>
	internal unsafe static uint* CopyRange(uint* _First, uint* _Last, uint* _Dest)
	{
		return CopyRangeBytes(_First, _Last, _Dest);
	}

	internal unsafe static LogicArray** CopyRange(LogicArray** _First, LogicArray** _Last, LogicArray** _Dest)
	{
		return CopyRangeBytes(_First, _Last, _Dest);
	}

	/// <summary>
	/// Passes pg the source, destination, byte span and element count, the span shifted right by 2:
	/// a 12-byte span gives 3.
	/// </summary>
	internal unsafe static uint* CopyRangeBytes(uint* _First, uint* _Last, uint* _Dest)
	{
		return pg((sbyte*)_First, (sbyte*)_Dest, (uint)((int)((nint)_Last - (nint)_First)), (uint)((int)((nint)_Last - (nint)_First) >> 2));
	}

	/// <summary>
	/// Same as the uint overload, passing the byte span and element count to ph.
	/// </summary>
	internal unsafe static LogicArray** CopyRangeBytes(LogicArray** _First, LogicArray** _Last, LogicArray** _Dest)
	{
		return ph((sbyte*)_First, (sbyte*)_Dest, (uint)((int)((nint)_Last - (nint)_First)), (uint)((int)((nint)_Last - (nint)_First) >> 2));
	}

	/// <summary>
	/// Reports no deleter for any type query; t and A_0 are not read.
	/// </summary>
	internal unsafe static void* GetDeleter(std._Ref_count_base* t, type_info* A_0)
	{
		return null;
	}

	internal unsafe static void Destroy(std._Ref_count_base* t)
	{
	}

	/// <summary>
	/// Reinterprets the bits, so 0x80000000 becomes int.MinValue.
	/// </summary>
	internal static int ToInt32(uint value)
	{
		return (int)value;
	}

	internal unsafe static char* AllocateForCapacity(std.bo* param0, uint* _Capacity)
	{
		*(int*)_Capacity = *(int*)_Capacity + 1;
		uint num = (uint)(*(int*)_Capacity);
		if (num > 2147483647u)
		{
			qw();
		}
		uint num2 = num << 1;
		void* value;
		if (num2 == 0)
		{
			value = null;
		}
		else if (num2 >= 4096)
		{
			value = AllocateAligned(num2);
		}
		else
		{
			value = @new(num2);
		}
		*(int*)_Capacity = *(int*)_Capacity + -1;
		return (char*)value;
	}

	/// <summary>
	/// Takes the pointer out of _Val and zeroes it there, so exactly one side holds it afterwards;
	/// t is not read.
	/// </summary>
	internal unsafe static void ConstructFromMoved(std.co* _Obj, std.v* t, std.cu* _Val)
	{
		std.ar* ptr = (std.ar*)(*(int*)_Val);
		*(int*)_Val = 0;
		*(int*)_Obj = (int)ptr;
	}

	internal unsafe static void Destroy(std.co* t)
	{
	}

	internal unsafe static void Destroy(std.cp* t)
	{
	}

	internal unsafe static void Destroy(std.ck._Bxty* t)
	{
	}

	internal unsafe static void Destroy(std.cm* t)
	{
	}

	/// <summary>
	/// Frees a wide-character buffer of _Capacity characters plus the terminator: capacity 7 gives
	/// 16 bytes; 2047 gives 4096 and uses the aligned-release path.
	/// </summary>
	internal unsafe static void DeallocateChars(std.bo* param0, char* _Old_ptr, uint _Capacity)
	{
		uint size = _Capacity * 2 + 2;
		void* ptr = _Old_ptr;
		if (size >= 4096)
		{
			size += 35;
			uint num = (uint)(*(int*)((byte*)_Old_ptr - 4L));
			if ((nuint)((byte*)_Old_ptr - num - 4L) <= 31)
			{
				ptr = (void*)num;
			}
			else
			{
				_invoke_watson(null, null, null, 0u, 0u);
			}
		}
		delete(ptr, size);
	}

	/// <summary>
	/// A capacity word at offset 20 above 7 means the characters are on the heap at the pointer in
	/// the first word; 7 or less means they are inline and nothing is freed. Either way the string
	/// ends empty, with size 0, capacity 7 and a 0 first character.
	/// </summary>
	internal unsafe static void Tidy(std.ar* t)
	{
		if ((uint)(*(int*)((byte*)t + 20L)) > 7u)
		{
			DeallocateChars((std.bo*)t, *(char**)t, (uint)(*(int*)((byte*)t + 20L)));
		}
		*(int*)((byte*)t + 16L) = 0;
		*(int*)((byte*)t + 20L) = 7;
		*(short*)t = 0;
	}

	internal unsafe static void* AllocateAligned(uint _Bytes)
	{
		uint num = _Bytes + 35;
		if (num <= _Bytes)
		{
			qw();
		}
		uint num2 = (uint)@new(num);
		if (num2 == 0)
		{
			_invoke_watson(null, null, null, 0u, 0u);
		}
		byte* ptr = (byte*)(num2 + 35 & 0xFFFFFFE0u);
		*(int*)(ptr - 4) = (int)num2;
		return ptr;
	}

	/// <summary>
	/// A capacity above 15 means heap storage of capacity+1 bytes, so capacity 4095 frees 4096
	/// bytes on the aligned path. The string ends empty, with size 0, capacity 15 and a 0 first
	/// byte.
	/// </summary>
	internal unsafe static void Tidy(std.ao* t)
	{
		if ((uint)(*(int*)((byte*)t + 20L)) > 15u)
		{
			uint _Size = (uint)(*(int*)((byte*)t + 20L) + 1);
			void* ptr = *(void**)t;
			if (_Size >= 4096)
			{
				_Size += 35;
				uint num = (uint)(*(int*)((byte*)ptr - 4L));
				if ((nuint)((byte*)ptr - num - 4L) <= 31)
				{
					ptr = (void*)num;
				}
				else
				{
					_invoke_watson(null, null, null, 0u, 0u);
				}
			}
			delete(ptr, _Size);
		}
		*(int*)((byte*)t + 16L) = 0;
		*(int*)((byte*)t + 20L) = 15;
		*(sbyte*)t = 0;
	}

	internal unsafe static void Destroy(std.cl._Bxty* t)
	{
	}

	internal unsafe static void Destroy(std.dd* t)
	{
	}

	/// <summary>
	/// The AreEqual overloads pick the comparison routine by the pair of string types and return
	/// its result unchanged.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AreEqual(std.q* text1, std.ar* text2)
	{
		return sp(text1, text2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AreEqual(ATL.aq* text1, std.ar* text2)
	{
		return sq(text1, text2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AreEqual(std.q* text1, std.ao* text2)
	{
		return st(text1, text2);
	}

	/// <summary>
	/// Reinterprets the first word as a DictValueSet pointer; the object's actual type is not
	/// checked.
	/// </summary>
	internal unsafe static DictValueSet* AsValueSet(DictBase** from)
	{
		return (DictValueSet*)(*(int*)from);
	}

	internal unsafe static void Destroy(std.ec* t)
	{
		Tidy(t);
	}

	internal unsafe static void Destroy(std.ea* t)
	{
		Tidy(t);
	}

	internal unsafe static void Destroy(std.dw* t)
	{
		ti((std.ef*)t);
	}

	internal unsafe static void Destroy(std.dr* t)
	{
		tk(t);
	}

	/// <summary>
	/// Self-assignment returns at once, because handing t to tk first would also affect _Right.
	/// Otherwise t goes to tk, then takes _Right's three words, which are then zeroed.
	/// </summary>
	internal unsafe static std.dr* MoveAssign(std.dr* t, std.dr* _Right)
	{
		if (t == _Right)
		{
			return t;
		}
		tk(t);
		*(int*)t = *(int*)_Right;
		*(int*)((byte*)t + 4L) = *(int*)((byte*)_Right + 4L);
		*(int*)((byte*)t + 8L) = *(int*)((byte*)_Right + 8L);
		*(int*)_Right = 0;
		*(int*)((byte*)_Right + 4L) = 0;
		*(int*)((byte*)_Right + 8L) = 0;
		return t;
	}

	/// <summary>
	/// Same three-word takeover as the 4-byte vector MoveConstruct, for a vector of 24-byte
	/// strings.
	/// </summary>
	internal unsafe static std.dr* MoveConstruct(std.dr* t, std.dr* _Right)
	{
		std.ao* ptr = (std.ao*)(*(int*)((byte*)_Right + 8L));
		*(int*)((byte*)_Right + 8L) = 0;
		std.ao* ptr2 = (std.ao*)(*(int*)((byte*)_Right + 4L));
		*(int*)((byte*)_Right + 4L) = 0;
		std.ao* ptr3 = (std.ao*)(*(int*)_Right);
		*(int*)_Right = 0;
		*(int*)t = (int)ptr3;
		*(int*)((byte*)t + 4L) = (int)ptr2;
		*(int*)((byte*)t + 8L) = (int)ptr;
		return t;
	}

	/// <summary>
	/// Self-assignment returns at once; otherwise t is emptied with Tidy before qo is called, so
	/// any heap buffer t held is freed first.
	/// </summary>
	internal unsafe static std.ao* MoveAssign(std.ao* t, std.ao* _Right)
	{
		if (t == _Right)
		{
			return t;
		}
		Tidy(t);
		qo(t, _Right);
		return t;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AreEqual(std.q* text1, std.q* text2)
	{
		return EqualsImpl(text1, text2);
	}

	/// <summary>
	/// Counts text1 as a null-terminated byte string and adds text2's stored length: "ab" plus a
	/// 3-byte text2 gives 5.
	/// </summary>
	internal unsafe static uint GetConcatenatedLength(a.o* text1, std.q* text2)
	{
		a.o* ptr = text1;
		if (*(sbyte*)text1 != 0)
		{
			do
			{
				ptr = (a.o*)((byte*)ptr + 1);
			}
			while (*(sbyte*)ptr != 0);
		}
		uint _Count = (uint)((int)((byte*)ptr - (byte*)text1));
		return GetLength(text2) + _Count;
	}

	/// <summary>
	/// Elements are 44 bytes each. Each used element from the first word up to the second is passed
	/// to ScalarDelete with flag 0, which destroys without freeing it; the whole block, (storage
	/// end minus first)/44*44 bytes, is then freed and the three words zeroed.
	/// </summary>
	internal unsafe static void Tidy(std.ec* t)
	{
		if (*(int*)t != 0)
		{
			d.SaveArrayLogicDetails* ptr = (d.SaveArrayLogicDetails*)(*(int*)((byte*)t + 4L));
			d.SaveArrayLogicDetails* ptr2 = (d.SaveArrayLogicDetails*)(*(int*)t);
			if (ptr2 != ptr)
			{
				do
				{
					ScalarDelete(ptr2, 0u);
					ptr2 = (d.SaveArrayLogicDetails*)((byte*)ptr2 + 44);
				}
				while (ptr2 != ptr);
			}
			uint size = (uint)((*(int*)((byte*)t + 8L) - *(int*)t) / 44 * 44);
			void* ptr3 = *(void**)t;
			if (size >= 4096)
			{
				size += 35;
				uint num = (uint)(*(int*)((byte*)ptr3 - 4L));
				if ((nuint)((byte*)ptr3 - num - 4L) <= 31)
				{
					ptr3 = (void*)num;
				}
				else
				{
					_invoke_watson(null, null, null, 0u, 0u);
				}
			}
			delete(ptr3, size);
			*(int*)t = 0;
			*(int*)((byte*)t + 4L) = 0;
			*(int*)((byte*)t + 8L) = 0;
		}
	}

	/// <summary>
	/// Same release and reset steps as the 4-byte Tidy, for a vector of DictValueSet pointers.
	/// </summary>
	internal unsafe static void Tidy(std.ea* t)
	{
		if (*(int*)t != 0)
		{
			uint _Bytes = (uint)(*(int*)((byte*)t + 8L) - *(int*)t >> 2 << 2);
			void* ptr = *(void**)t;
			if (_Bytes >= 4096)
			{
				_Bytes += 35;
				uint num = (uint)(*(int*)((byte*)ptr - 4L));
				if ((nuint)((byte*)ptr - num - 4L) <= 31)
				{
					ptr = (void*)num;
				}
				else
				{
					_invoke_watson(null, null, null, 0u, 0u);
				}
			}
			delete(ptr, _Bytes);
			*(int*)t = 0;
			*(int*)((byte*)t + 4L) = 0;
			*(int*)((byte*)t + 8L) = 0;
		}
	}

	/// <summary>
	/// Copies the vector's second word, the end of its used elements, into the iterator p1 and
	/// returns p1.
	/// </summary>
	internal unsafe static std.dx* GetEnd(std.dz* t, std.dx* p1)
	{
		*(int*)p1 = *(int*)((byte*)t + 4L);
		return p1;
	}

	/// <summary>
	/// Despite the parameter name this tests full equality: the length words at offset 4 must match
	/// before CompareText is called, so "abc" against "ab" is false without any character
	/// comparison.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualsImpl(std.q* source, std.q* starts_with_text)
	{
		if (*(int*)((byte*)starts_with_text + 4L) != *(int*)((byte*)source + 4L))
		{
			return false;
		}
		return CompareText(*source, *starts_with_text) == 0;
	}

	/// <summary>
	/// Builds the new element in the slot at the used end through aep, returns that slot and moves
	/// the end on by 44. There is no capacity check, so the caller must have room for one more
	/// element.
	/// </summary>
	internal unsafe static d.SaveArrayLogicDetails* EmplaceBackUnchecked(std.ec* t, d.SaveArrayLogicDetails* p1)
	{
		aep(*(int*)((byte*)t + 4L), p1);
		d.SaveArrayLogicDetails* result = (d.SaveArrayLogicDetails*)(*(int*)((byte*)t + 4L));
		*(int*)((byte*)t + 4L) = *(int*)((byte*)t + 4L) + 44;
		return result;
	}

	/// <summary>
	/// Lengths must match first. Each pair of characters is compared after towupper, so "Abc"
	/// equals "aBC". When the remaining count reaches 0 both characters read as '\0' and the result
	/// is true; a '\0' inside the compared range stops the loop early, giving true only when both
	/// sides hold '\0' there.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualsNoCase(wstring_view* source, std.ar* starts_with_text)
	{
		uint num = (uint)(*(int*)((byte*)starts_with_text + 16L));
		if ((int)num != *(int*)((byte*)source + 4L))
		{
			return false;
		}
		char* ptr = GetData(source);
		char* ptr2 = tr(starts_with_text);
		while (true)
		{
			char c = (num > 0) ? *ptr : '\0';
			char c2 = (num > 0) ? *ptr2 : '\0';
			if (c2 == '\0')
			{
				return c == '\0';
			}
			if (c == '\0')
			{
				return false;
			}
			if (towupper(c) != towupper(c2))
			{
				return false;
			}
			ptr++;
			ptr2++;
			num--;
		}
	}

	/// <summary>
	/// The view's first word is its character pointer; the length is at offset 4.
	/// </summary>
	internal unsafe static char* GetData(wstring_view* sv_or_cstr)
	{
		return *(char**)sv_or_cstr;
	}

	internal unsafe static uint GetLength(std.q* p1)
	{
		return (uint)(*(int*)((byte*)p1 + 4L));
	}

	/// <summary>
	/// Builds the 24-byte string at t through aeo, then sets the byte right after it, at offset 24,
	/// to 1.
	/// </summary>
	internal unsafe static std.ao* ConstructOptional(std.ci* t, std.ao* p1)
	{
		aeo((std.ao*)t, p1);
		*(sbyte*)((byte*)t + 24) = 1;
		return (std.ao*)t;
	}

	/// <summary>
	/// Any non-zero result from iswspace counts as whitespace.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsWhitespace(sbyte ch)
	{
		byte b = (byte)((iswspace((ushort)ch) == 0) ? 0 : 1);
		return b != 0;
	}

	/// <summary>
	/// Nodes are always 40 bytes, so the size is fixed and _Al is not read.
	/// </summary>
	internal unsafe static void DeallocateNode(std.eo* _Al, std.eg* _Ptr)
	{
		delete(_Ptr, 40u);
	}

	/// <summary>
	/// Zeroes both words; _Val1 and param2 are not read.
	/// </summary>
	internal unsafe static std.ev* ConstructPair(std.ev* t, std._One_then_variadic_args_t param0, std.eq* _Val1, std._Zero_then_variadic_args_t* param2)
	{
		*(int*)t = 0;
		*(int*)((byte*)t + 4L) = 0;
		return t;
	}

	/// <summary>
	/// Stores the element pointer as the iterator's only word; the container pointer is not used.
	/// </summary>
	internal unsafe static std.dx* ConstructIterator(std.dx* t, Logic.BasicToken* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)t = (int)_Parg;
		return t;
	}

	/// <summary>
	/// Stores a fresh head node in the first word; whatever head was there before is overwritten,
	/// not freed.
	/// </summary>
	internal unsafe static void InitializeHead(std.ed* t)
	{
		*(int*)t = (int)AllocateHeadNode((std.eo*)t);
	}

	/// <summary>
	/// Exchanges the head pointers and the count words at offset 4, so no nodes are moved.
	/// </summary>
	internal unsafe static void Swap(std.ed* t, std.ed* _Right)
	{
		std.eg* ptr = (std.eg*)(*(int*)t);
		*(int*)t = *(int*)_Right;
		*(int*)_Right = (int)ptr;
		uint num = (uint)(*(int*)((byte*)t + 4L));
		*(int*)((byte*)t + 4L) = *(int*)((byte*)_Right + 4L);
		*(int*)((byte*)_Right + 4L) = (int)num;
	}

	internal unsafe static void Destroy(std.ex* t)
	{
		Destroy((std.ew*)t);
	}

	/// <summary>
	/// Elements are 24 bytes, and _Last is a position in the range, so the count is the span
	/// divided by 24. Above 40 elements, nine positions are sampled with step (count+1)&gt;&gt;3:
	/// count 100 gives step 12 and double step 24, and vo gets three triples around _First, _Mid
	/// and _Last, then a fourth of the three middle positions. At 40 or fewer, vo gets just _First,
	/// _Mid and _Last.
	/// </summary>
	internal unsafe static void GuessMedian(std.ar* _First, std.ar* _Mid, std.ar* _Last, CSPro.Engine.f.__l24.dl _Pred)
	{
		int num = (int)(((nint)_Last - (nint)_First) / 24);
		if (40 < num)
		{
			int num2 = num + 1 >> 3;
			int num3 = num2 * 2;
			vo(_First, (std.ar*)((byte*)_First + num2 * 24), (std.ar*)((byte*)_First + num3 * 24), _Pred);
			vo((std.ar*)((byte*)_Mid - num2 * 24), _Mid, (std.ar*)((byte*)_Mid + num2 * 24), _Pred);
			vo((std.ar*)((byte*)_Last - num3 * 24), (std.ar*)((byte*)_Last - num2 * 24), _Last, _Pred);
			vo((std.ar*)((byte*)_First + num2 * 24), _Mid, (std.ar*)((byte*)_Last - num2 * 24), _Pred);
		}
		else
		{
			vo(_First, _Mid, _Last, _Pred);
		}
	}

	/// <summary>
	/// Passes the macro text to sx and returns true whatever sx does.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool InvokeCallback(c.__l2.el* callback_function, std.q* macro_text)
	{
		sx(callback_function, *macro_text);
		return true;
	}

	/// <summary>
	/// Same as the other UninitializedMove overloads, for DictValueSet pointers.
	/// </summary>
	internal unsafe static DictValueSet** UninitializedMove(DictValueSet** _First, DictValueSet** _Last, DictValueSet** _Dest, std.en* param3)
	{
		CopyRange(_First, _Last, _Dest);
		return (DictValueSet**)((int)((nint)_Last - (nint)_First >> 2) * 4 + (nint)_Dest);
	}

	/// <summary>
	/// Allocates a 40-byte node whose three link words all point back to the node itself and whose
	/// bytes at 12 and 13 are set to 1, so an empty container's head refers only to itself.
	/// </summary>
	internal unsafe static std.eg* AllocateHeadNode(std.eo* _Al)
	{
		void* ptr = @new(40u);
		*(int*)ptr = (int)ptr;
		*(int*)((byte*)ptr + 4) = (int)ptr;
		*(int*)((byte*)ptr + 8) = (int)ptr;
		*(sbyte*)((byte*)ptr + 12) = 1;
		*(sbyte*)((byte*)ptr + 13) = 1;
		return (std.eg*)ptr;
	}

	/// <summary>
	/// Frees the 40-byte node at offset 4 when present; the value inside the node is not destroyed
	/// here.
	/// </summary>
	internal unsafe static void Destroy(std.ew* t)
	{
		if (*(int*)((byte*)t + 4L) != 0)
		{
			delete((void*)(*(int*)((byte*)t + 4L)), 40u);
		}
	}

	/// <summary>
	/// Frees the guard's block of DictValueSet pointers, count at offset 8 times 4 bytes, when the
	/// pointer at offset 4 is non-zero.
	/// </summary>
	internal unsafe static void Destroy(std.ea._Reallocation_guard2* t)
	{
		if (*(int*)((byte*)t + 4L) != 0)
		{
			uint _Bytes = (uint)(*(int*)((byte*)t + 8L) << 2);
			void* ptr = *(void**)((byte*)t + 4L);
			if (_Bytes >= 4096)
			{
				_Bytes += 35;
				uint num = (uint)(*(int*)((byte*)ptr - 4L));
				if ((nuint)((byte*)ptr - num - 4L) <= 31)
				{
					ptr = (void*)num;
				}
				else
				{
					_invoke_watson(null, null, null, 0u, 0u);
				}
			}
			delete(ptr, _Bytes);
		}
	}

	/// <summary>
	/// Before freeing, destroys the 44-byte elements from offset 12 up to offset 16 with
	/// ScalarDelete flag 0; the block size is the count at offset 8 times 44.
	/// </summary>
	internal unsafe static void Destroy(std.ec._Reallocation_guard2* t)
	{
		if (*(int*)((byte*)t + 4L) != 0)
		{
			d.SaveArrayLogicDetails* ptr = (d.SaveArrayLogicDetails*)(*(int*)((byte*)t + 16L));
			d.SaveArrayLogicDetails* ptr2 = (d.SaveArrayLogicDetails*)(*(int*)((byte*)t + 12L));
			if (ptr2 != ptr)
			{
				do
				{
					ScalarDelete(ptr2, 0u);
					ptr2 = (d.SaveArrayLogicDetails*)((byte*)ptr2 + 44);
				}
				while (ptr2 != ptr);
			}
			uint num = (uint)(*(int*)((byte*)t + 8L) * 44);
			void* ptr3 = *(void**)((byte*)t + 4L);
			if (num >= 4096)
			{
				num += 35;
				uint num2 = (uint)(*(int*)((byte*)ptr3 - 4L));
				if ((nuint)((byte*)ptr3 - num2 - 4L) <= 31)
				{
					ptr3 = (void*)num2;
				}
				else
				{
					_invoke_watson(null, null, null, 0u, 0u);
				}
			}
			delete(ptr3, num);
		}
	}

	/// <summary>
	/// Destroys and frees the current 44-byte elements, then installs the new block: _Newvec 0x4000
	/// with size 2 and capacity 4 gives words 0x4000, 0x4058 and 0x40B0.
	/// </summary>
	internal unsafe static void ChangeArray(std.ec* t, d.SaveArrayLogicDetails* _Newvec, uint _Newsize, uint _Newcapacity)
	{
		if (*(int*)t != 0)
		{
			d.SaveArrayLogicDetails* ptr = (d.SaveArrayLogicDetails*)(*(int*)((byte*)t + 4L));
			d.SaveArrayLogicDetails* ptr2 = (d.SaveArrayLogicDetails*)(*(int*)t);
			if (ptr2 != ptr)
			{
				do
				{
					ScalarDelete(ptr2, 0u);
					ptr2 = (d.SaveArrayLogicDetails*)((byte*)ptr2 + 44);
				}
				while (ptr2 != ptr);
			}
			uint size = (uint)((*(int*)((byte*)t + 8L) - *(int*)t) / 44 * 44);
			void* ptr3 = *(void**)t;
			if (size >= 4096)
			{
				size += 35;
				uint num = (uint)(*(int*)((byte*)ptr3 - 4L));
				if ((nuint)((byte*)ptr3 - num - 4L) <= 31)
				{
					ptr3 = (void*)num;
				}
				else
				{
					_invoke_watson(null, null, null, 0u, 0u);
				}
			}
			delete(ptr3, size);
		}
		*(int*)t = (int)_Newvec;
		*(int*)((byte*)t + 4L) = (int)((int)((ulong)_Newsize * 44uL) + (nint)_Newvec);
		*(int*)((byte*)t + 8L) = (int)((int)((ulong)_Newcapacity * 44uL) + (nint)_Newvec);
	}

	/// <summary>
	/// Same steps as the 4-byte ChangeArray, for a vector of DictValueSet pointers.
	/// </summary>
	internal unsafe static void ChangeArray(std.ea* t, DictValueSet** _Newvec, uint _Newsize, uint _Newcapacity)
	{
		if (*(int*)t != 0)
		{
			uint _Bytes = (uint)(*(int*)((byte*)t + 8L) - *(int*)t >> 2 << 2);
			void* ptr = *(void**)t;
			if (_Bytes >= 4096)
			{
				_Bytes += 35;
				uint num = (uint)(*(int*)((byte*)ptr - 4L));
				if ((nuint)((byte*)ptr - num - 4L) <= 31)
				{
					ptr = (void*)num;
				}
				else
				{
					_invoke_watson(null, null, null, 0u, 0u);
				}
			}
			delete(ptr, _Bytes);
		}
		*(int*)t = (int)_Newvec;
		*(int*)((byte*)t + 4L) = (int)((int)((ulong)_Newsize * 4uL) + (nint)_Newvec);
		*(int*)((byte*)t + 8L) = (int)((int)((ulong)_Newcapacity * 4uL) + (nint)_Newvec);
	}

	/// <summary>
	/// Returns the position of the first _Ch at or after _Off, or 0xFFFFFFFF when _Off is at or
	/// past the length or the byte is absent. In "a,b", looking for ',' from 0 gives 1, and from 2
	/// gives 0xFFFFFFFF.
	/// </summary>
	internal unsafe static uint FindChar(std.q* _Val, sbyte _Ch, uint _Off)
	{
		uint num = (uint)(*(int*)((byte*)_Val + 4L));
		sbyte* ptr = *(sbyte**)_Val;
		if (_Off >= num)
		{
			return unchecked((uint)(-1));
		}
		sbyte* ptr2 = ptr + num;
		sbyte* ptr3 = FindTrivial(ptr + _Off, ptr2, _Ch);
		if (ptr3 != ptr2)
		{
			return (uint)((int)((nint)ptr3 - (nint)ptr));
		}
		return unchecked((uint)(-1));
	}

	/// <summary>
	/// Always runs ro on the element; the 44-byte storage is freed only when bit 0 of A_0 is set,
	/// so the vector code passes 0 and frees the whole block itself.
	/// </summary>
	internal unsafe static void* ScalarDelete(d.SaveArrayLogicDetails* t, uint A_0)
	{
		ro(t);
		if ((A_0 & 1) != 0)
		{
			delete(t, 44u);
		}
		return (void*)t;
	}

	/// <summary>
	/// When _Dest differs from _First, _Dest is emptied with Tidy before pm is called with it and
	/// _First; then uq gets hole index 0, the element count (span/24) and _Val.
	/// </summary>
	internal unsafe static void PopHeap(std.ar* _First, std.ar* _Last, std.ar* _Dest, std.ar* _Val, CSPro.Engine.f.__l24.dl _Pred)
	{
		if (_Dest != _First)
		{
			Tidy(_Dest);
			pm(_Dest, _First);
		}
		uq(_First, 0, (int)(((nint)_Last - (nint)_First) / 24), _Val, _Pred);
	}

	/// <summary>
	/// Builds the 24-byte string in the slot at the used end through vv, returns it and advances
	/// the end by 24, with no capacity check.
	/// </summary>
	internal unsafe static std.ao* EmplaceBackUnchecked(std.dr* t, std.q* p1)
	{
		vv((std.ep*)t, *(int*)((byte*)t + 4L), p1);
		std.ao* result = (std.ao*)(*(int*)((byte*)t + 4L));
		*(int*)((byte*)t + 4L) = *(int*)((byte*)t + 4L) + 24;
		return result;
	}

	internal unsafe static DictValueSet** CopyRange(DictValueSet** _First, DictValueSet** _Last, DictValueSet** _Dest)
	{
		return CopyRangeBytes(_First, _Last, _Dest);
	}

	/// <summary>
	/// Runs ro on each 44-byte element between the first and second words; no memory is freed.
	/// </summary>
	internal unsafe static void DestroyRange(std.ez* t)
	{
		d.SaveArrayLogicDetails* ptr = (d.SaveArrayLogicDetails*)(*(int*)((byte*)t + 4L));
		d.SaveArrayLogicDetails* ptr2 = (d.SaveArrayLogicDetails*)(*(int*)t);
		if (ptr2 != ptr)
		{
			do
			{
				ro(ptr2);
				ptr2 = (d.SaveArrayLogicDetails*)((byte*)ptr2 + 44);
			}
			while (ptr2 != ptr);
		}
	}

	internal unsafe static void AllocateNode(std.ew* t)
	{
		*(int*)((byte*)t + 4L) = 0;
		void* value = @new(40u);
		*(int*)((byte*)t + 4L) = (int)value;
	}

	/// <summary>
	/// Passes we the byte span and element count, span shifted right by 2.
	/// </summary>
	internal unsafe static DictValueSet** CopyRangeBytes(DictValueSet** _First, DictValueSet** _Last, DictValueSet** _Dest)
	{
		return we((sbyte*)_First, (sbyte*)_Dest, (uint)((int)((nint)_Last - (nint)_First)), (uint)((int)((nint)_Last - (nint)_First) >> 2));
	}

	/// <summary>
	/// Acts only when the first word is non-zero, passing all three words to wf.
	/// </summary>
	internal unsafe static void Destroy(std.eh.ei* t)
	{
		if (*(int*)t != 0)
		{
			wf(*(int*)t, *(int*)((byte*)t + 4L), *(int*)((byte*)t + 8L));
		}
	}

	/// <summary>
	/// Gives t a fresh empty head and then swaps with _Right, so t takes the old nodes and count
	/// while _Right is left with a valid empty head rather than a null one.
	/// </summary>
	internal unsafe static std.ed* MoveConstruct(std.ed* t, std.ed* _Right)
	{
		*(int*)t = 0;
		*(int*)((byte*)t + 4L) = 0;
		*(int*)t = (int)AllocateHeadNode((std.eo*)t);
		Swap(t, _Right);
		return t;
	}

	/// <summary>
	/// Builds a copy of p1 at the cursor at offset 4 through aeo and moves the cursor on by 24
	/// bytes.
	/// </summary>
	internal unsafe static void ConstructAndAdvance(std.fa* t, std.ao* p1)
	{
		aeo(*(std.ao**)((byte*)t + 4L), p1);
		*(int*)((byte*)t + 4L) = *(int*)((byte*)t + 4L) + 24;
	}

	/// <summary>
	/// Passes the vector the first word points to on to tk, when the pointer is non-zero.
	/// </summary>
	internal unsafe static void Destroy(std.fb* t)
	{
		if (*(int*)t != 0)
		{
			tk((std.dr*)(*(int*)t));
		}
	}

	/// <summary>
	/// 178956970 is the largest count whose 24-byte total fits in 32 bits (178956970*24 =
	/// 4294967280); larger requests call qw. A zero size gives null, 4096 bytes or more use
	/// AllocateAligned. The used end starts equal to the first word, so the vector begins empty
	/// with the given capacity.
	/// </summary>
	internal unsafe static void Allocate(std.dr* t, uint _Newcapacity)
	{
		if (_Newcapacity > 178956970)
		{
			qw();
		}
		uint num = _Newcapacity * 24;
		void* value;
		if (num == 0)
		{
			value = null;
		}
		else if (num >= 4096)
		{
			value = AllocateAligned(num);
		}
		else
		{
			value = @new(num);
		}
		*(int*)t = (int)value;
		*(int*)((byte*)t + 4L) = (int)value;
		*(int*)((byte*)t + 8L) = (int)((int)((ulong)_Newcapacity * 24uL) + (nint)value);
	}

	/// <summary>
	/// True exactly when wn returns a negative value.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsLess(std.ao* _Left, std.ao* _Right)
	{
		return (byte)((wn(_Left, _Right) < 0) ? 1 : 0) != 0;
	}

	internal unsafe static void Construct(std.ao* _Obj, std.ao* p1)
	{
		aeo(_Obj, p1);
	}

	internal static byte ToByte(sbyte _Val)
	{
		return (byte)_Val;
	}

	/// <summary>
	/// Passes the byte as unsigned to __std_find_trivial_1.
	/// </summary>
	internal unsafe static sbyte* FindTrivial(sbyte* _First, sbyte* _Last, sbyte _Val)
	{
		return (sbyte*)__std_find_trivial_1(_First, _Last, ToByte(_Val));
	}

	/// <summary>
	/// Zeroes t, copies _Val's two words into it and zeroes _Val, leaving one owner; the same
	/// pattern repeats for the two overloads below.
	/// </summary>
	internal unsafe static std.fm* MoveConstruct(std.fm* t, std.ac param0, std.fs* _Val)
	{
		*(int*)t = 0;
		*(int*)((byte*)t + 4L) = 0;
		*(int*)t = *(int*)_Val;
		*(int*)((byte*)t + 4L) = *(int*)((byte*)_Val + 4L);
		*(int*)_Val = 0;
		*(int*)((byte*)_Val + 4L) = 0;
		return t;
	}

	internal unsafe static std.fp* MoveConstruct(std.fp* t, std.ac param0, std.fh* _Val)
	{
		*(int*)t = 0;
		*(int*)((byte*)t + 4L) = 0;
		*(int*)t = *(int*)_Val;
		*(int*)((byte*)t + 4L) = *(int*)((byte*)_Val + 4L);
		*(int*)_Val = 0;
		*(int*)((byte*)_Val + 4L) = 0;
		return t;
	}

	internal unsafe static std.ft* MoveConstruct(std.ft* t, std.ac param0, SharableString.ModifiableString* _Val)
	{
		*(int*)t = 0;
		*(int*)((byte*)t + 4L) = 0;
		*(int*)t = *(int*)_Val;
		*(int*)((byte*)t + 4L) = *(int*)((byte*)_Val + 4L);
		*(int*)_Val = 0;
		*(int*)((byte*)_Val + 4L) = 0;
		return t;
	}

	internal unsafe static void Destroy(std.fm* t)
	{
	}

	internal unsafe static void Destroy(std.fi* t)
	{
	}

	internal unsafe static void Destroy(std.fh* t)
	{
		xn((std.fw*)t);
	}

	/// <summary>
	/// The length word at offset 4 counts bytes, not characters: the 6 UTF-8 bytes of "héllo" give
	/// a 5-character string.
	/// </summary>
	internal unsafe static string Utf8ToString(std.q* text)
	{
		uint num = (uint)(*(int*)((byte*)text + 4L));
		return new string((sbyte*)(*(int*)text), 0, ToInt32(num), Encoding.UTF8);
	}

	/// <summary>
	/// Frees the guard's block, count at offset 8 times 24 bytes, when the pointer at offset 4 is
	/// non-zero.
	/// </summary>
	internal unsafe static void Destroy(std.fz* t)
	{
		if (*(int*)((byte*)t + 4L) != 0)
		{
			uint _Bytes = (uint)(*(int*)((byte*)t + 8L) * 24);
			void* ptr = *(void**)((byte*)t + 4L);
			if (_Bytes >= 4096)
			{
				_Bytes += 35;
				uint num = (uint)(*(int*)((byte*)ptr - 4L));
				if ((nuint)((byte*)ptr - num - 4L) <= 31)
				{
					ptr = (void*)num;
				}
				else
				{
					_invoke_watson(null, null, null, 0u, 0u);
				}
			}
			delete(ptr, _Bytes);
		}
	}

	internal unsafe static void Construct(std.ar* _Obj, std.ar* _Val)
	{
		aen(_Obj, _Val);
	}

	/// <summary>
	/// Builds a copy of p1 at the used end through aen, returns it and advances the end by 24, with
	/// no capacity check.
	/// </summary>
	internal unsafe static std.ar* EmplaceBackUnchecked(std.dv* t, std.ar* p1)
	{
		aen(*(std.ar**)((byte*)t + 4L), p1);
		std.ar* result = (std.ar*)(*(int*)((byte*)t + 4L));
		*(int*)((byte*)t + 4L) = *(int*)((byte*)t + 4L) + 24;
		return result;
	}

	internal unsafe static void ConstructAndAdvance(std.gb* t, std.ar* p1)
	{
		aen(*(std.ar**)((byte*)t + 4L), p1);
		*(int*)((byte*)t + 4L) = *(int*)((byte*)t + 4L) + 24;
	}

	/// <summary>
	/// When the used end differs from the storage end there is room and the element is built in
	/// place; otherwise yk is called with the end position.
	/// </summary>
	internal unsafe static std.ar* EmplaceBack(std.dv* t, std.ar* p1)
	{
		if (*(int*)((byte*)t + 4L) != *(int*)((byte*)t + 8L))
		{
			Construct(*(std.ar**)((byte*)t + 4L), p1);
			std.ar* result = (std.ar*)(*(int*)((byte*)t + 4L));
			*(int*)((byte*)t + 4L) = *(int*)((byte*)t + 4L) + 24;
			return result;
		}
		std.ar* last = (std.ar*)(*(int*)((byte*)t + 4L));
		return yk(t, last, p1);
	}

	internal unsafe static void delete(void* A_0, void* A_1, d.__clr_placement_new_t A_2)
	{
	}

	internal unsafe static void Destroy(std.dv* t)
	{
		yn(t);
	}

	/// <summary>
	/// Hands yt's address to _atexit_m.
	/// </summary>
	internal unsafe static void RegisterAtExit()
	{
		_atexit_m(&yt);
	}

	/// <summary>
	/// The throw helpers never return, so callers can use them as the last step of a failure path.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// OnDomainUnload is registered through here by InitializeUninitializer.
	/// </summary>
	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Reads the native layout in order: a 4-byte value, two 2-byte values, then eight single bytes
	/// at offsets 8 to 15.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Guid ToGuid(_GUID* guid)
	{
		Guid result = new Guid((uint)(*(int*)guid), *(ushort*)((byte*)guid + 4), *(ushort*)((byte*)guid + 6), *((byte*)guid + 8), *((byte*)guid + 9), *((byte*)guid + 10), *((byte*)guid + 11), *((byte*)guid + 12), *((byte*)guid + 13), *((byte*)guid + 14), *((byte*)guid + 15));
		return result;
	}

	/// <summary>
	/// Values 0 and 1 of __scrt_native_dllmain_reason give false; any larger value gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		uint num = __scrt_native_dllmain_reason;
		if (num <= 1u)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Keeps int.MaxValue alive and returns 0; the cookie is not read.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static int KeepAliveCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// Reports true when zb holds and ls is false, or when zc holds, lz is false and the native
	/// startup state is still uninitialized.
	/// </summary>
	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		int result;
		if ((zb() && !ls) || (zc() && !lz && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInitialized()
	{
		return lq;
	}

	/// <summary>
	/// These Reset methods put each stage field back to its zero value.
	/// </summary>
	internal static void ResetDomainInitialized()
	{
		domainInitialized = 0;
	}

	internal static void ResetDomainUninitialized()
	{
		domainUninitialized = 0;
	}

	internal static void ResetNativeInitialized()
	{
		nativeInitialized = false;
	}

	internal static void ResetAppDomainProgress()
	{
		appDomainProgress = (Progress)0;
	}

	internal static void ResetProcessProgress()
	{
		processProgress = (Progress)0;
	}

	internal static void ResetVtablesProgress()
	{
		vtablesProgress = (Progress)0;
	}

	internal static void ResetNativeProgress()
	{
		nativeProgress = (Progress)0;
	}

	/// <summary>
	/// The failure message is set before zf runs, so a load failure inside zf reports this stage.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static void InitializeDefaultAppDomain(LanguageSupport* t)
	{
		SetHandleTarget((gc*)t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		zf();
	}

	/// <summary>
	/// Sets the failure message before registering, so a failure during registration names this
	/// stage.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void InitializeUninitializer(LanguageSupport* t)
	{
		SetHandleTarget((gc*)t, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(OnDomainUnload);
	}

	[SecurityCritical]
	internal static void RunAppExitCallbacks()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callbacks and clears ls. When lw is set, _cexit runs, the native startup state
	/// returns to uninitialized and lw is cleared; lz is cleared either way. Always returns 0.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int UninitializeDefaultDomain(void* cookie)
	{
		_exit_callback();
		ls = false;
		if (lw)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			lw = false;
		}
		lz = false;
		return 0;
	}

	/// <summary>
	/// Runs at most once per domain: it needs domainInitialized set, and only the first Exchange of
	/// domainUninitialized from 0 continues. Exit callbacks run on every such unload, but zw runs
	/// only when this decrement takes lt to 0.
	/// </summary>
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void OnDomainUnload(object A_0, EventArgs A_1)
	{
		if (domainInitialized != 0 && Interlocked.Exchange(ref domainUninitialized, 1) == 0)
		{
			bool lastRef = Interlocked.Decrement(ref lt) == 0;
			RunAppExitCallbacks();
			if (lastRef)
			{
				zw();
			}
		}
	}

	/// <summary>
	/// Undoes the reference taken by InitializeLanguageSupport. Any failure here is rethrown as a
	/// nested load exception carrying both the original and the new exception.
	/// </summary>
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void Cleanup(LanguageSupport* t, Exception innerException)
	{
		try
		{
			bool lastRef = Interlocked.Decrement(ref lt) == 0;
			RunAppExitCallbacks();
			if (lastRef)
			{
				zw();
			}
		}
		catch (Exception ex)
		{
			ThrowNestedModuleLoadException(innerException, ex);
		}
		catch
		{
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// Allocates the GCHandle that holds the current failure message; DestroyLanguageSupport frees
	/// it.
	/// </summary>
	[SecurityCritical]
	internal unsafe static LanguageSupport* ConstructLanguageSupport(LanguageSupport* t)
	{
		AllocateHandle((gc*)t);
		return t;
	}

	[SecurityCritical]
	internal unsafe static void DestroyLanguageSupport(LanguageSupport* t)
	{
		FreeHandle((gc*)t);
	}

	/// <summary>
	/// The message handle is set first so a failure can report it. The increment of lt sits in a
	/// finally block inside a constrained region, so it cannot be interrupted between raising the
	/// count and setting flag. On failure, Cleanup runs only if the increment happened, then a
	/// ModuleLoadException carries the last message set, such as one written by a later stage.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void InitializeLanguageSupport(LanguageSupport* t)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetHandleTarget((gc*)t, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref lt);
				flag = true;
			}
			zt(t);
		}
		catch (Exception exception)
		{
			if (flag)
			{
				Cleanup(t, exception);
			}
			ThrowModuleLoadException(GetHandleString((gc*)t), exception);
		}
		catch
		{
			if (flag)
			{
				Cleanup(t, null);
			}
			ThrowModuleLoadException(GetHandleString((gc*)t), null);
		}
	}

	/// <summary>
	/// The message is the handle's Target, the text most recently stored by SetHandleTarget.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static string GetHandleString(gc* t)
	{
		IntPtr pointer = new IntPtr(*(int*)t);
		GCHandle gCHandle = (GCHandle)pointer;
		return (string)gCHandle.Target;
	}

	/// <summary>
	/// Replaces the handle's target in place; the handle itself stays the same.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static gc* SetHandleTarget(gc* p0, string errorMessage)
	{
		IntPtr pointer = new IntPtr(*(int*)p0);
		GCHandle gCHandle = (GCHandle)pointer;
		gCHandle.Target = errorMessage;
		return p0;
	}

	/// <summary>
	/// Frees the handle and zeroes the word, so GetHandleString cannot be used afterwards.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeHandle(gc* t)
	{
		IntPtr pointer = new IntPtr(*(int*)t);
		GCHandle gCHandle = (GCHandle)pointer;
		gCHandle.Free();
		*(int*)t = 0;
	}

	/// <summary>
	/// Allocates a normal handle with a null target; SetHandleTarget later fills in the message.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static gc* AllocateHandle(gc* t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)t = (int)intPtr.ToPointer();
		return t;
	}

	/// <summary>
	/// Records other than the one with this specific code return 0 at once. For a matching record,
	/// the record and its context word at offset 4 are stored into the current-exception slots
	/// before terminate is called.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SecurityPermission(SecurityAction.Assert, UnmanagedCode = true)]
	internal unsafe static int FilterNativeException(_EXCEPTION_POINTERS* pExPtrs)
	{
		EHExceptionRecord* ptr = (EHExceptionRecord*)(*(int*)pExPtrs);
		if (*(int*)ptr != -529697949)
		{
			return 0;
		}
		*(int*)__current_exception() = (int)ptr;
		int ptr2 = *(int*)((byte*)pExPtrs + 4L);
		*(int*)__current_exception_context() = ptr2;
		terminate();
		return 0;
	}

	/// <summary>
	/// Returns the GCHandle boxed as a ValueType, or null when no handle is stored.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ValueType GetLockHandle()
	{
		if (lockHandle != null)
		{
			IntPtr intPtr = (IntPtr)lockHandle;
			return (ValueType)GCHandle.FromIntPtr(intPtr);
		}
		return null;
	}

	/// <summary>
	/// lockHandle is cleared before aaj stores the new object, so no stale handle stays visible.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void SetLockObject(object value)
	{
		lockHandle = null;
		aaj(value);
	}

	/// <summary>
	/// The lock counts as initialized whenever aak returns a non-null object.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockInitialized()
	{
		byte b = (byte)((aak() == null) ? 0 : 1);
		return b != 0;
	}

	/// <summary>
	/// Creates the lock object on first use and restarts the count at 0 for it, then adds this
	/// reference: the first call leaves lockRefCount at 1.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void AddLockRef()
	{
		if (!IsLockInitialized())
		{
			SetLockObject(new object());
			lockRefCount = 0;
		}
		lockRefCount++;
	}

	/// <summary>
	/// When the count returns to 0, aal is called; there is no guard against going below 0.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void RemoveLockRef()
	{
		lockRefCount--;
		if (lockRefCount == 0)
		{
			aal();
		}
	}

	/// <summary>
	/// EnterLock and ExitLock use the object from aak directly, so the lock must be initialized
	/// first; the Try versions check that.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterLock()
	{
		Monitor.Enter(aak());
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ExitLock()
	{
		Monitor.Exit(aak());
	}

	/// <summary>
	/// Returns false without waiting when no lock object exists.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (IsLockInitialized())
		{
			EnterLock();
			result = true;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (IsLockInitialized())
		{
			ExitLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Always adds a reference, so each call must be matched by ReleaseLock; the result is whether
	/// a lock object exists afterwards.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitializeLock()
	{
		AddLockRef();
		return IsLockInitialized();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ReleaseLock()
	{
		RemoveLockRef();
	}

	/// <summary>
	/// Adds func to the encoded list and returns 0, or -1 when func is null, the lock is not
	/// initialized or memory runs out. The lock is held from decode to re-encode, and TryExitLock
	/// runs in finally even on failure.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
	{
		bool flag = true;
		delegate*<void> added = (delegate*<void>)null;
		if (func == (delegate*<void>)null)
		{
			return -1;
		}
		if (TryEnterLock() == flag)
		{
			try
			{
				try
				{
					delegate*<void>* ptr = (delegate*<void>*)DecodePointer((void*)(*(int*)__ponexitbegin_e));
					delegate*<void>* ptr2 = (delegate*<void>*)DecodePointer((void*)(*(int*)__ponexitend_e));
					int num = (int)((byte*)ptr2 - (byte*)ptr);
					// True when the used entries fill the capacity: with size 32 and 128 bytes
					// used, 31 < 32 and the block grows.
					if ((uint)(*(int*)__pexit_list_size - 1) < (uint)num >> 2)
					{
						try
						{
							// Growth is min(current bytes, 2048) more bytes, and the entry count
							// rises by min(size, 512), which matches: size 32 becomes 256 bytes
							// and 64 entries; size 1024 becomes 6144 bytes and 1536 entries.
							uint num2 = (uint)(*(int*)__pexit_list_size * 4);
							int value;
							if (num2 >= 2048)
							{
								value = 2048;
							}
							else
							{
								value = (int)num2;
							}
							uint num3 = (uint)value;
							IntPtr intPtr = new IntPtr((void*)ptr);
							IntPtr intPtr2 = Marshal.ReAllocHGlobal(intPtr, new IntPtr((int)(num2 + num3)));
							// The end pointer is rebuilt from its byte offset, because
							// ReAllocHGlobal may move the block.
							ptr2 = (delegate*<void>*)((byte*)intPtr2.ToPointer() + num);
							ptr = (delegate*<void>*)intPtr2.ToPointer();
							uint num6 = (uint)(*(int*)__pexit_list_size);
							uint num7 = ((512 < num6) ? 512u : num6);
							*(int*)__pexit_list_size = (int)(num6 + num7);
						}
						catch (OutOfMemoryException)
						{
							// If the larger growth cannot be allocated, a smaller reallocation of
							// four more entries (16 bytes) is tried once. A second failure falls to
							// the outer catch, leaving the list and its pointers unchanged.
							IntPtr intPtr3 = new IntPtr(*(int*)__pexit_list_size * 4 + 16);
							IntPtr intPtr4 = new IntPtr((void*)ptr);
							IntPtr intPtr5 = Marshal.ReAllocHGlobal(intPtr4, intPtr3);
							ptr2 = (delegate*<void>*)((byte*)intPtr5.ToPointer() + ((byte*)ptr2 - (byte*)ptr));
							ptr = (delegate*<void>*)intPtr5.ToPointer();
							*(int*)__pexit_list_size = *(int*)__pexit_list_size + 4;
						}
					}
					*(int*)ptr2 = (int)func;
					// Success is recorded only after the store, so an OutOfMemoryException from
					// the fallback reallocation, swallowed by the outer catch, leaves added null
					// and the method returns -1.
					ptr2 = (delegate*<void>*)((byte*)ptr2 + 4);
					added = func;
					*(int*)__ponexitbegin_e = (int)EncodePointer(ptr);
					*(int*)__ponexitend_e = (int)EncodePointer(ptr2);
				}
				catch (OutOfMemoryException)
				{
				}
			}
			finally
			{
				TryExitLock();
			}
			if (added != (delegate*<void>)null)
			{
				return 0;
			}
		}
		return -1;
	}

	/// <summary>
	/// Creates a 128-byte list, 32 entries, with begin and end both encoded to its start. Returns 1
	/// only when the lock exists; otherwise the list is not created and 0 is returned.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		if (InitializeLock() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			mj = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			mn = mj;
			mm = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same setup for the app-domain list, but returns 1 even when the lock could not be
	/// initialized and no list was created.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_app_domain()
	{
		bool flag = true;
		if (InitializeLock() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	/// <summary>
	/// The handle of the module that defines ThisModule, used to resolve method tokens.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The pointer value is treated as a metadata token of this module and resolved to the method's
	/// native entry point.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		RuntimeMethodHandle handle = GetModuleHandle().ResolveMethodHandle((int)methodToken);
		return (delegate*<void*>)handle.GetFunctionPointer().ToPointer();
	}
}
