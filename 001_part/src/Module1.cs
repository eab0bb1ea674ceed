internal partial class Module1
{
    /// <summary>
    /// OnDomainUnload sets this to 1 with Interlocked.Exchange, so only the first unload
    /// notification that finds it 0 runs the teardown; ResetDomainUnloaded puts it back to 0.
    /// FixedAddressValueType keeps each of these statics at one fixed address for the life of the
    /// app domain, so native code can hold a pointer to it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int domainUnloaded;
    /// <summary>
    /// Progress marker for the module; ResetModuleState writes the enum's default value back into
    /// it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static e.Progress.State moduleState;
    /// <summary>
    /// ResetInitializationFlag sets it back to false.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool initializationFlag;
    /// <summary>
    /// Progress marker for the process; ResetProcessState restores the enum default.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static e.Progress.State processState;
    /// <summary>
    /// OnDomainUnload returns at once while this is 0, so unload work runs only after it has been
    /// set nonzero; ResetDomainInitialized sets it back to 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int domainInitialized;
    /// <summary>
    /// Progress marker that ResetVtableState returns to the enum default.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static e.Progress.State vtableState;
    /// <summary>
    /// Progress marker that ResetAppDomainState returns to the enum default.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static e.Progress.State appDomainState;
    /// <summary>
    /// Capacity of the app-domain exit list. _initatexit_app_domain sets it to 32 for a 128-byte
    /// block, which is 4 bytes per entry, the pointer width that the 4-byte field offsets in this
    /// class are laid out for.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    /// <summary>
    /// Start of the app-domain exit list. It is held only in the encoded form from _encode_pointer,
    /// so it must go through _decode_pointer before anyone dereferences it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitbegin_app_domain;
    /// <summary>
    /// End of the app-domain exit list. _initatexit_app_domain sets it equal to the start, so the
    /// list holds no entries until something advances it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// A GCHandle stored as a raw pointer. Null means no handle: GetLockHandle then returns null,
    /// and SetLockObject clears it before passing the new object to ahb.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal unsafe static void* lockHandle;
    /// <summary>
    /// Reference count for the lock object. AddLockRef resets it to 0 when it creates a new lock
    /// object and then adds one. RemoveLockRef and ReleaseLockRef subtract one and call ahd when it
    /// reaches exactly 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int lockCount;

    /// <summary>
    /// CRT routine that returns an encoded form of a pointer. Both _initatexit methods keep their
    /// newly allocated exit-list block only in this form. The ReliabilityContract declares that the
    /// call succeeds and does not corrupt state, which lets it run inside constrained execution
    /// regions.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("MSVCR80.dll", EntryPoint = "_encode_pointer", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encode_pointer(void* p0);

    /// <summary>
    /// Reverses _encode_pointer. Any reader of the encoded exit-list fields needs it to get the
    /// real block address back.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("MSVCR80.dll", EntryPoint = "_decode_pointer", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _decode_pointer(void* p0);

    /// <summary>
    /// Returns the encoded form of a null pointer. Encoding changes the bits, so an encoded slot
    /// has to be compared with this value rather than with plain null.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("MSVCR80.dll", EntryPoint = "_encoded_null", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encoded_null();

    /// <summary>
    /// Declared without DllImport and marked Unmanaged with PreserveSig. The call therefore binds
    /// to native code inside this same module, and the return value comes back exactly as the
    /// native signature gives it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _getFiberPtrId();

    /// <summary>
    /// CRT routine that ends the process with the runtime error message selected by the integer
    /// code.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int p0);

    /// <summary>
    /// Initializes the CRT stack-protection cookie; like _getFiberPtrId, it is bound to native code
    /// inside this module.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();

    /// <summary>
    /// Win32 Sleep: suspends the calling thread for the given number of milliseconds. StdCall
    /// matches the Windows API convention, unlike the Cdecl imports around it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint p0);

    /// <summary>
    /// Initialize calls this with the message held in the language-support handle and the exception
    /// that stopped loading. The exception is null when the thrown object was not a
    /// System.Exception.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void bgt(string p0, System.Exception p1);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void bgt(string p0);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void bgu();

    /// <summary>
    /// Cleanup calls this with the exception that caused the cleanup and the one thrown while
    /// cleaning up. The second is null for thrown objects that are not System.Exception.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void bgv(System.Exception p0, System.Exception p1);

    /// <summary>
    /// RegisterDomainUnload passes OnDomainUnload to this, wrapped in an EventHandler.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void bgw(System.EventHandler p0);

    /// <summary>
    /// CRT routine that runs the exit-time cleanup without ending the process. ExitCallback calls
    /// it only when mr is set.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void terminate();

    /// <summary>
    /// C++ exception-handling support. It is the filter used while frames unwind and receives the
    /// Windows exception pointers record.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    /// <summary>
    /// Like every ThisCall import here, the first pointer is the native object the member runs on,
    /// so argument order matters. These two bgy forms differ only in whether the second argument is
    /// a C string or another std.bh.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.bh* bgy(std.bh* p0, sbyte* p1);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.bh* bgy(std.bh* p0, std.bh* p1);

    /// <summary>
    /// DestroyRules, DeleteRules and the rules deleters below call this with a DrillplanRules
    /// pointer viewed as a std.bh, so tearing down rules goes through it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void bgz(std.bh* p0);

    /// <summary>
    /// Returns a char pointer for a std.bh. ToManagedString, LogicErrorWhat and RuntimeErrorWhat
    /// read their text through it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* bha(std.bh* p0);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.dd* bhb(std.dd* p0, std.dd* p1);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.df* bhc(std.df* p0, std.df* p1);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* @new(uint p0);

    /// <summary>
    /// These entry points take a ContourPoint as their first argument and pair up by signature.
    /// Each pair has one member that returns a value and one that takes a value of the same type as
    /// its second argument: int (bhd/bhe and bhh/bhi), double (bhf/bhg), PointType (bhj/bhk) and
    /// boost.bv (bhl/bhm).
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int bhd(contour.ContourPoint* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void bhe(contour.ContourPoint* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bhf(contour.ContourPoint* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void bhg(contour.ContourPoint* p0, double p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int bhh(contour.ContourPoint* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void bhi(contour.ContourPoint* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe contour.PointType bhj(contour.ContourPoint* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void bhk(contour.ContourPoint* p0, contour.PointType p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe boost.bv* bhl(contour.ContourPoint* p0, boost.bv* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void bhm(contour.ContourPoint* p0, boost.bv* p1);

    /// <summary>
    /// Native C++ exception runtime hooks: the size of an exception object, rethrow detection,
    /// throwing, registering and unregistering the object in flight, and the catch filter further
    /// down.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxDetectRethrow(void* p0);

    /// <summary>
    /// Raises a native C++ exception from an object and its throw-info record.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    /// <summary>
    /// CRT floor. Round and its two copies use the managed Math.Floor for positive input and the
    /// native ceil for everything else.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern double floor(double p0);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    /// <summary>
    /// Native release of a single block. The TidyList, DeallocateNode and DeleteNode helpers pass
    /// it the addresses they free.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void delete(void* p0);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int _purecall();

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void bhn(void* p0);

    /// <summary>
    /// CRT invalid-parameter handler without details. The iterator comparisons call it when an
    /// iterator has no owner or the two iterators belong to different containers, and MakeIterator
    /// calls it when the container is null. Execution after the call continues only if the handler
    /// returns.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void _invalid_parameter_noinfo();

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern double ceil(double p0);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.exception* bho(std.exception* p0, std.exception* p1);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.exception* bho(std.exception* p0, sbyte** p1);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.exception* bho(std.exception* p0);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void bhp(std.exception* p0);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* bhq(std.exception* p0);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern double bhr();

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.bh* bhs(std.bh* p0, sbyte* p1);

    /// <summary>
    /// ToManaged(boost.ic*) calls all five of these on one ContourParts. It maps bhv to the first
    /// part, bht to the second, bhu to the third, bhw to the fourth and bhx to the fifth, so the
    /// declaration order here is not the part order.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.hk* bht(contour.interpolation.smartinterpolation.ContourParts* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.hk* bhu(contour.interpolation.smartinterpolation.ContourParts* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.hk* bhv(contour.interpolation.smartinterpolation.ContourParts* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.hk* bhw(contour.interpolation.smartinterpolation.ContourParts* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.hk* bhx(contour.interpolation.smartinterpolation.ContourParts* p0);

    /// <summary>
    /// AcLine entry points. bhy, bhz and bjp to bjr take and return a boost.bv pointer; bia and bjs
    /// to bjy return one double each; bib returns a one-byte bool.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe boost.bv* bhy(common.math.AcLine* p0, boost.bv* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe boost.bv* bhz(common.math.AcLine* p0, boost.bv* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bia(common.math.AcLine* p0);

    /// <summary>
    /// MarshalAs U1 reads the native result as a one-byte bool. Without it the runtime would assume
    /// the four-byte Win32 BOOL.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool bib(common.math.AcLine* p0);

    /// <summary>
    /// Entry points on a BlastPlanGenerationResult. bic returns a bool, bid an ErrorCode, and bie
    /// and bif take and return a boost.ic and a std.hn.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool bic(dpg.drillplangeneration.blasting.BlastPlanGenerationResult* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe dpg.ErrorCode bid(dpg.drillplangeneration.blasting.BlastPlanGenerationResult* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe boost.ic* bie(dpg.drillplangeneration.blasting.BlastPlanGenerationResult* p0, boost.ic* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.hn* bif(dpg.drillplangeneration.blasting.BlastPlanGenerationResult* p0, std.hn* p1);

    /// <summary>
    /// Entry points on a BlastPlanGenerationJob. bih, bii, bij and bik take the job plus, in that
    /// order, a GenerationContourMode, a MasterContour, a double and a boost.ig pointer, and return
    /// nothing.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe dpg.drillplangeneration.blasting.BlastPlanGenerationJob* big(dpg.drillplangeneration.blasting.BlastPlanGenerationJob* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void bih(dpg.drillplangeneration.blasting.BlastPlanGenerationJob* p0, dpg.GenerationContourMode p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void bii(dpg.drillplangeneration.blasting.BlastPlanGenerationJob* p0, dpg.MasterContour p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void bij(dpg.drillplangeneration.blasting.BlastPlanGenerationJob* p0, double p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void bik(dpg.drillplangeneration.blasting.BlastPlanGenerationJob* p0, boost.ig* p1);

    /// <summary>
    /// Entry points on a BlastPlanGenerator. They take or return std.hy lists, a Cut, a boost.ie,
    /// an IdentifyContourResult built from a boost.ih job pointer, and a GenerationQualityResult.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe dpg.drillplangeneration.blasting.BlastPlanGenerator* aob(dpg.drillplangeneration.blasting.BlastPlanGenerator* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe dpg.drillplangeneration.blasting.IdentifyContourResult* bil(dpg.drillplangeneration.blasting.BlastPlanGenerator* p0, dpg.drillplangeneration.blasting.IdentifyContourResult* p1, boost.ih* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void bim(dpg.drillplangeneration.blasting.BlastPlanGenerator* p0, std.hy* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void bin(dpg.drillplangeneration.blasting.BlastPlanGenerator* p0, std.hy* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe boost.ie* bio(dpg.drillplangeneration.blasting.BlastPlanGenerator* p0, boost.ie* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void bip(dpg.drillplangeneration.blasting.BlastPlanGenerator* p0, dpg.Cut* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool biq(dpg.drillplangeneration.blasting.BlastPlanGenerator* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe dpg.Cut* bir(dpg.drillplangeneration.blasting.BlastPlanGenerator* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe dpg.GenerationQualityResult* bis(dpg.drillplangeneration.blasting.BlastPlanGenerator* p0, dpg.GenerationQualityResult* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.hn* bit(dpg.Cut* p0, std.hn* p1);

    /// <summary>
    /// ToManaged(GenerationQualityResult*) maps biu to left-side spacing, biv to right-side
    /// spacing, biw to roof spacing, bix to second-contour spacing, biy to the bottom-row minimum
    /// and biz to the bottom-row maximum.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double biu(dpg.GenerationQualityResult* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double biv(dpg.GenerationQualityResult* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double biw(dpg.GenerationQualityResult* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bix(dpg.GenerationQualityResult* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double biy(dpg.GenerationQualityResult* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double biz(dpg.GenerationQualityResult* p0);

    /// <summary>
    /// Per-area queries used by ToManagedEaserDistance: bja feeds ActualMinSpacing, bjb feeds
    /// ActualMaxSpacing and bjc feeds ActualBurden, each for the EaserArea passed in.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bja(dpg.GenerationQualityResult* p0, dpg.drillplangeneration.blasting.holeplacement.EaserArea p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bjb(dpg.GenerationQualityResult* p0, dpg.drillplangeneration.blasting.holeplacement.EaserArea p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bjc(dpg.GenerationQualityResult* p0, dpg.drillplangeneration.blasting.holeplacement.EaserArea p1);

    /// <summary>
    /// Its result decides whether ToManaged fills four per-side easer distances or only the top
    /// one, taken from EaserArea.All.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool bjd(dpg.GenerationQualityResult* p0);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool bje(type_info* p0, type_info* p1);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.bh* bhs(std.bh* p0, std.bh* p1);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern double sin(double p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe contour.ContourPoint* ama(contour.ContourPoint* p0);

    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern double asin(double p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern double bjf(double p0);

    /// <summary>
    /// bjg has a form taking three doubles and a form taking only the point. bjh, bji and bjj each
    /// return one double, and ToManagedPoint passes them to the DpgAcPoint constructor in that
    /// order.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe common.math.AcPoint* bjg(common.math.AcPoint* p0, double p1, double p2, double p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe common.math.AcPoint* bjg(common.math.AcPoint* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bjh(common.math.AcPoint* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bji(common.math.AcPoint* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bjj(common.math.AcPoint* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe boost.bv* bjk(common.math.AcPoint* p0, boost.bv* p1, double p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe common.math.AcPoint* bjl(common.math.AcPoint* p0, common.math.AcPoint* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern double bjm(double p0);

    /// <summary>
    /// bjn and bjo take a boost.cc plus either two boost.bv pointers or one boost.bv and three
    /// doubles, and return the boost.cc pointer.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe boost.cc* bjn(boost.cc* p0, boost.bv* p1, boost.bv* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe boost.cc* bjo(boost.cc* p0, boost.bv* p1, double p2, double p3, double p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe boost.bv* bjp(common.math.AcLine* p0, boost.bv* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe boost.bv* bjq(common.math.AcLine* p0, boost.bv* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe boost.bv* bjr(common.math.AcLine* p0, boost.bv* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bjs(common.math.AcLine* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bjt(common.math.AcLine* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bju(common.math.AcLine* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bjv(common.math.AcLine* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bjw(common.math.AcLine* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bjx(common.math.AcLine* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bjy(common.math.AcLine* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe dpg.Cut* aoo(dpg.Cut* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void bjz(dpg.Cut* p0, std.hn* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void bka(dpg.Cut* p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void bkb(dpg.Cut* p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe boost.bv* bkc(boost.bv* p0, boost.cc* p1, double p2);

    /// <summary>
    /// Interpolator entry points. bkd, bkk and bkl take an interpolator, three std.av lists and a
    /// double, and return a std.av pointer. bke, bkf and bkh take three doubles and return one.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.av* bkd(contour.interpolation.interpolationmethods.RadiusInterpolatorBase* p0, std.av* p1, std.av* p2, std.av* p3, double p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bke(contour.interpolation.interpolationmethods.InversedRadiusInterpolator* p0, double p1, double p2, double p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bkf(contour.interpolation.interpolationmethods.InversedSquareRadiusInterpolator* p0, double p1, double p2, double p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* bkg();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double bkh(contour.interpolation.interpolationmethods.RadiusInterpolator* p0, double p1, double p2, double p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.av* bki(contour.interpolation.smartinterpolation.SmartInterpolationResult* p0, std.av* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe contour.interpolation.smartinterpolation.SmartInterpolationResult* bkj(contour.interpolation.smartinterpolation.SmartInterpolatorCalculator* p0, contour.interpolation.smartinterpolation.SmartInterpolationResult* p1, std.av* p2, std.av* p3, double p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.av* bkk(contour.interpolation.interpolationmethods.TangentInterpolator* p0, std.av* p1, std.av* p2, std.av* p3, double p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.av* bkl(contour.interpolation.interpolationmethods.InterpolatorBase* p0, std.av* p1, std.av* p2, std.av* p3, double p4);

    /// <summary>
    /// __native_dllmain_reason holds uint.MaxValue while no DllMain reason has been recorded, so
    /// any other value, 0 included, counts as present.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasNativeDllMainReason()
    {
        return __native_dllmain_reason != uint.MaxValue;
    }

    /// <summary>
    /// 1 is the Windows DLL_PROCESS_ATTACH code.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsDllMainReasonAttach()
    {
        return __native_dllmain_reason == 1u;
    }

    /// <summary>
    /// 0 is the Windows DLL_PROCESS_DETACH code. The unset value uint.MaxValue gives false here.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsDllMainReasonDetach()
    {
        return __native_dllmain_reason == 0u;
    }

    /// <summary>
    /// Same unset convention as the DllMain reason: uint.MaxValue means nothing has been recorded.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasNativeVcclritReason()
    {
        return __native_vcclrit_reason != uint.MaxValue;
    }

    /// <summary>
    /// True in any of three cases: no DllMain reason is recorded, a vcclrit reason is recorded, or
    /// the DllMain reason is neither attach (1) nor detach (0). Example: a DllMain reason of 2 with
    /// vcclrit unset gives true through the third test. A reason of 1 with vcclrit unset makes all
    /// three tests false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ShouldUseNativeStartup()
    {
        return __native_dllmain_reason == uint.MaxValue
            || __native_vcclrit_reason != uint.MaxValue
            || (__native_dllmain_reason != 1u && __native_dllmain_reason != 0u);
    }

    /// <summary>
    /// Ignores the cookie and returns 0. The only other step is GC.KeepAlive on a boxed int
    /// constant.
    /// </summary>
    internal unsafe static int KeepAliveCallback(void* cookie)
    {
        global::System.GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// Reports pending in two ways: aft() holds while mg is false, or afu() holds while mi is false
    /// and native startup is still uninitialized. ExitCallback clears mg and mi, and resets the
    /// startup state when mr was set, so after it runs this can report pending again.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsDomainInitializationPending()
    {
        return (aft() && !mg) || (afu() && !mi && __native_startup_state == __enative_startup_state.__uninitialized);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool GetInitializedFlag()
    {
        return mh;
    }

    /// <summary>
    /// Each Reset method here writes one fixed-address static back to zero, false or the enum
    /// default. After ResetDomainInitialized, OnDomainUnload ignores unload events until that value
    /// becomes nonzero again.
    /// </summary>
    internal static void ResetDomainInitialized()
    {
        domainInitialized = 0;
    }

    internal static void ResetDomainUnloaded()
    {
        domainUnloaded = 0;
    }

    internal static void ResetInitializationFlag()
    {
        initializationFlag = false;
    }

    internal static void ResetVtableState()
    {
        vtableState = default(e.Progress.State);
    }

    internal static void ResetProcessState()
    {
        processState = default(e.Progress.State);
    }

    internal static void ResetAppDomainState()
    {
        appDomainState = default(e.Progress.State);
    }

    internal static void ResetModuleState()
    {
        moduleState = default(e.Progress.State);
    }

    /// <summary>
    /// Stores the failure message in the language-support handle before calling afx. Any code that
    /// reads the handle with GetHandleTarget after an exception then reports this step.
    /// </summary>
    internal unsafe static void InitializeDefaultAppDomain(e.LanguageSupport* languageSupport)
    {
        Module1.SetHandleTarget((Module1.h*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        Module1.afx();
    }

    /// <summary>
    /// Uses the same message-first pattern, then subscribes OnDomainUnload through bgw.
    /// DebuggerStepThrough makes the debugger step over it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void RegisterDomainUnload(e.LanguageSupport* languageSupport)
    {
        Module1.SetHandleTarget((Module1.h*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
        Module1.bgw(new global::System.EventHandler(Module1.OnDomainUnload));
    }

    /// <summary>
    /// Thin wrapper that lets Cleanup run the app exit callback inside its own try.
    /// </summary>
    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Order matters. The exit callback runs first and mg is cleared. Only when mr was set does
    /// _cexit run, after which the native startup state goes back to uninitialized so that a later
    /// startup can run again. mi is cleared last. The cookie is ignored and the result is 0.
    /// </summary>
    internal unsafe static int ExitCallback(void* cookie)
    {
        _exit_callback();
        mg = false;
        if (mr)
        {
            Module1._cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            mr = false;
        }
        mi = false;
        return 0;
    }

    /// <summary>
    /// Runs its body at most once until domainUnloaded is reset: the Exchange swaps in 1, and only
    /// the caller that saw 0 continues, and only while domainInitialized is nonzero.
    /// PrePrepareMethod and the ReliabilityContract let the runtime prepare it ahead so it can run
    /// in a constrained region during unload.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    internal static void OnDomainUnload(object source, global::System.EventArgs arguments)
    {
        if (domainInitialized != 0 && global::System.Threading.Interlocked.Exchange(ref domainUnloaded, 1) == 0)
        {
            // The decrement result is captured before the exit callback runs. Example with two
            // domains loaded: mj goes from 2 to 1 on the first unload, so ago is not called. On
            // the second unload it goes from 1 to 0, and ago runs after that domain's exit
            // callback.
            bool lastDomain = global::System.Threading.Interlocked.Decrement(ref mj) == 0;
            _app_exit_callback();
            if (lastDomain)
            {
                ago();
            }
        }
    }

    /// <summary>
    /// Undoes the count taken in Initialize: it decrements mj, runs the app exit callback, and
    /// calls ago when the count reaches 0. Failures here do not propagate; they go to bgv together
    /// with innerException, the error that triggered the cleanup.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal unsafe static void Cleanup(e.LanguageSupport* languageSupport, global::System.Exception innerException)
    {
        try
        {
            bool lastDomain = global::System.Threading.Interlocked.Decrement(ref mj) == 0;
            RunAppExitCallback();
            if (lastDomain)
            {
                ago();
            }
        }
        catch (global::System.Exception exception)
        {
            Module1.bgv(innerException, exception);
        }
        catch
        {
            // The bare catch receives thrown objects that are not System.Exception, so null is
            // passed as the second exception.
            Module1.bgv(innerException, null);
        }
    }

    /// <summary>
    /// Loading entry point. It records the generic failure text, counts this domain in mj, then
    /// runs agl. On any throw, the count is undone through Cleanup only if it was actually taken.
    /// bgt then receives the handle's current message, which reflects the last SetHandleTarget
    /// before the failure.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void Initialize(e.LanguageSupport* languageSupport)
    {
        // Set in the same finally block as the increment, so Cleanup runs only when mj was really
        // raised.
        bool shouldDecrementCount = false;
        // Prepares the constrained regions ahead of time, so the finally blocks below do not need
        // first-time preparation that could fail inside them.
        global::System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            Module1.SetHandleTarget((Module1.h*)languageSupport, "The C++ module failed to load.\n");
            global::System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                // The increment sits in the finally of an empty try, where a thread abort cannot
                // separate it from setting shouldDecrementCount.
                global::System.Threading.Interlocked.Increment(ref mj);
                shouldDecrementCount = true;
            }
            // agl does the rest of the load work; anything it throws reaches the two catch blocks
            // below.
            agl(languageSupport);
        }
        catch (global::System.Exception exception)
        {
            if (shouldDecrementCount)
            {
                Cleanup(languageSupport, exception);
            }
            // Reports after the cleanup. The message read here is whatever SetHandleTarget stored
            // last.
            Module1.bgt(Module1.GetHandleTarget((Module1.h*)languageSupport), exception);
        }
        catch
        {
            if (shouldDecrementCount)
            {
                Cleanup(languageSupport, null);
            }
            Module1.bgt(Module1.GetHandleTarget((Module1.h*)languageSupport), null);
        }
    }

    /// <summary>
    /// Must run before any handle helper is used on the struct. It fills the first pointer slot
    /// with a new GCHandle and returns the same pointer.
    /// </summary>
    internal unsafe static e.LanguageSupport* CreateLanguageSupport(e.LanguageSupport* languageSupport)
    {
        Module1.AllocHandle((Module1.h*)languageSupport);
        return languageSupport;
    }

    /// <summary>
    /// Frees the handle made by CreateLanguageSupport. The handle helpers cannot be used on the
    /// struct afterwards.
    /// </summary>
    internal unsafe static void DestroyLanguageSupport(e.LanguageSupport* languageSupport)
    {
        Module1.FreeHandle((Module1.h*)languageSupport);
    }

    /// <summary>
    /// Allocates a normal GCHandle with no target and writes its IntPtr into the struct's first
    /// pointer-sized slot. The handle keeps whatever SetHandleTarget later stores alive until
    /// FreeHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static Module1.h* AllocHandle(Module1.h* handle)
    {
        *(void**)handle = global::System.Runtime.InteropServices.GCHandle.ToIntPtr(global::System.Runtime.InteropServices.GCHandle.Alloc(null)).ToPointer();
        return handle;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the stored IntPtr and frees it, then writes a four-byte zero at
    /// the start of the struct. Converting a zero IntPtr to a GCHandle throws
    /// InvalidOperationException, so the slot must hold a live handle when this runs.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void FreeHandle(Module1.h* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(void**)handle);
        gcHandle.Free();
        *(int*)handle = 0;
    }

    /// <summary>
    /// Replaces the handle's target with the given text; the previous string is dropped. Returns
    /// the pointer it was given so that calls can chain.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static Module1.h* SetHandleTarget(Module1.h* handle, string text)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(void**)handle);
        gcHandle.Target = text;
        return handle;
    }

    /// <summary>
    /// Reads the target back as a string. It returns null when nothing has been set since
    /// AllocHandle, and the cast throws InvalidCastException if a target of another type was
    /// stored.
    /// </summary>
    internal unsafe static string GetHandleTarget(Module1.h* handle)
    {
        global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(void**)handle);
        return (string)gcHandle.Target;
    }

    /// <summary>
    /// Returns the GCHandle boxed as a ValueType, or null while lockHandle is unset; callers must
    /// unbox it to reach the handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static global::System.ValueType GetLockHandle()
    {
        if (lockHandle != null)
        {
            return (global::System.ValueType)global::System.Runtime.InteropServices.GCHandle.FromIntPtr(new global::System.IntPtr(lockHandle));
        }
        return null;
    }

    /// <summary>
    /// Clears lockHandle before passing the new object to ahb.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void SetLockObject(object value)
    {
        lockHandle = null;
        ahb(value);
    }

    /// <summary>
    /// The lock counts as set up exactly when ahc() returns a non-null object.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsLockInitialized()
    {
        return ahc() != null;
    }

    /// <summary>
    /// Creates a new lock object only when none exists, and resets lockCount to 0 first. The first
    /// call therefore ends at 1, and each later call adds one.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void AddLockRef()
    {
        if (!IsLockInitialized())
        {
            SetLockObject(new object());
            lockCount = 0;
        }
        lockCount++;
    }

    /// <summary>
    /// Calls ahd only when the count reaches exactly 0. Example: two AddLockRef calls followed by
    /// two RemoveLockRef calls give 2, 1, 0, and ahd runs on the second removal. A call made at 0
    /// moves to -1 and does not call ahd.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static void RemoveLockRef()
    {
        lockCount--;
        if (lockCount == 0)
        {
            ahd();
        }
    }

    /// <summary>
    /// Monitor.Enter on the object from ahc(). Monitor.Enter throws ArgumentNullException when
    /// ahc() yields null; TryEnterLock checks for that case first. It must be paired with ExitLock
    /// on the same thread.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static void EnterLock()
    {
        global::System.Threading.Monitor.Enter(ahc());
    }

    /// <summary>
    /// Monitor.Exit throws SynchronizationLockException when the calling thread does not hold the
    /// lock.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ExitLock()
    {
        global::System.Threading.Monitor.Exit(ahc());
    }

    /// <summary>
    /// "Try" covers only the existence check. When a lock object exists, this waits in
    /// Monitor.Enter just like EnterLock; when none exists, it returns false without locking. The
    /// result tells the caller whether a matching TryExitLock is owed.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool entered = false;
        if (IsLockInitialized())
        {
            global::System.Threading.Monitor.Enter(ahc());
            entered = true;
        }
        return entered;
    }

    /// <summary>
    /// Mirror of TryEnterLock. It returns false without touching the monitor when no lock object
    /// exists.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool exited = false;
        if (IsLockInitialized())
        {
            global::System.Threading.Monitor.Exit(ahc());
            exited = true;
        }
        return exited;
    }

    /// <summary>
    /// Adds a reference, creating the lock object if needed, then reports whether a lock object now
    /// exists. That is true after AddLockRef unless ahc() still yields null.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool AcquireLockRef()
    {
        AddLockRef();
        return IsLockInitialized();
    }

    /// <summary>
    /// Same steps as RemoveLockRef: decrement, then ahd when the count reaches exactly 0.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ReleaseLockRef()
    {
        lockCount--;
        if (lockCount == 0)
        {
            ahd();
        }
    }

    /// <summary>
    /// Returns 1 after setting up the 128-byte block, or 0 when AcquireLockRef reports no lock.
    /// AllocHGlobal does not zero the block, and it throws OutOfMemoryException rather than
    /// returning null.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        bool lock_acquired = true;
        int retval = 0;
        // lock_acquired is just the constant true, so this branch runs whenever AcquireLockRef
        // returns true.
        if (AcquireLockRef() == lock_acquired)
        {
            global::System.IntPtr localptr = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            // Only the encoded pointer is kept. mx then receives the same encoded value, and mv is
            // set to 32.
            mw = (delegate*<void>*)Module1._encode_pointer(localptr.ToPointer());
            mx = mw;
            mv = 32u;
            retval = 1;
        }
        return retval;
    }

    /// <summary>
    /// Same allocation as _initatexit_m, but for the app-domain list. It returns 1 even when
    /// AcquireLockRef reports no lock; in that case the three list fields are left as they were.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        bool lock_acquired = true;
        if (AcquireLockRef() == lock_acquired)
        {
            global::System.IntPtr localptr = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            // Start and end begin equal, so the list holds no exit functions yet. 32 entries of 4
            // bytes fill the 128-byte block on the 32-bit layout this class uses.
            __onexitbegin_app_domain = (delegate*<void>*)Module1._encode_pointer(localptr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    /// <summary>
    /// ModuleHandle of the module that defines e.ThisModule; ResolveFunctionPointer looks up method
    /// tokens in it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static global::System.ModuleHandle GetModuleHandle()
    {
        return typeof(e.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// The argument is not a real function pointer. Its bits are a metadata method token, which is
    /// cast to int and resolved in this module, and the method's native entry address is returned
    /// as a function pointer.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        return (delegate*<void*>)GetModuleHandle().ResolveMethodHandle((int)(void*)methodToken).GetFunctionPointer().ToPointer();
    }

    /// <summary>
    /// Writes a four-byte zero to the start of the object and returns it. The other ZeroInit
    /// overloads do the same for their own types.
    /// </summary>
    internal unsafe static std._Iterator_base* ZeroInit(std._Iterator_base* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Placement form: returns _Where unchanged, ignores the size and allocates nothing.
    /// </summary>
    internal unsafe static void* @new(uint __unnamed000, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// Matching placement delete: frees nothing. ConstructElement calls it when a copy throws, so a
    /// failed copy leaves the target memory with its owner.
    /// </summary>
    internal unsafe static void delete(void* pointer, void* place)
    {
    }

    /// <summary>
    /// The message object sits 12 bytes into the error, and bha turns it into a char pointer into
    /// that object.
    /// </summary>
    internal unsafe static sbyte* LogicErrorWhat(std.logic_error* error)
    {
        return Module1.bha((std.bh*)((byte*)error + 12));
    }

    /// <summary>
    /// Uses the same 12-byte offset as LogicErrorWhat.
    /// </summary>
    internal unsafe static sbyte* RuntimeErrorWhat(std.runtime_error* error)
    {
        return Module1.bha((std.bh*)((byte*)error + 12));
    }

    /// <summary>
    /// Runs bhp on the object viewed as a std.exception. Its memory is not freed here.
    /// </summary>
    internal unsafe static void DestroyBadWeakPtr(boost.bad_weak_ptr* error)
    {
        Module1.bhp((std.exception*)error);
    }

    /// <summary>
    /// Rounds half away from zero. For example, 2.5 becomes Floor(3.0) = 3, -2.5 becomes ceil(-3.0)
    /// = -3, and 2.4 becomes Floor(2.9) = 2. Zero takes the ceil branch, so 0.0 gives ceil(-0.5),
    /// which is negative zero.
    /// </summary>
    internal static double Round(double d)
    {
        double rounded;
        if (d > 0.0)
        {
            rounded = global::System.Math.Floor(d + 0.5);
        }
        else
        {
            rounded = Module1.ceil(d - 0.5);
        }
        return rounded;
    }

    /// <summary>
    /// Converts a std.av list of ContourPoint values into a managed array by giving ajw the static
    /// bcn as its per-element converter.
    /// </summary>
    internal unsafe static DpgClr.DpgContourPoint[] ToManaged(std.av* contourPoints)
    {
        return Module1.ajw(contourPoints, (delegate*<contour.ContourPoint*, DpgClr.DpgContourPoint>)(&Module1.bcn));
    }

    internal unsafe static boost.exception_detail.cu* ZeroInit(boost.exception_detail.cu* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// The container pointer is the first field of the cu object.
    /// </summary>
    internal unsafe static boost.exception_detail.error_info_container* GetErrorInfoContainer(boost.exception_detail.cu* pointer)
    {
        return *(boost.exception_detail.error_info_container**)pointer;
    }

    /// <summary>
    /// Runs ajs on the list, frees the block whose address sits at offset 4, and nulls that slot so
    /// the list no longer refers to freed memory. The count at offset 8 is not touched here.
    /// </summary>
    internal unsafe static void TidyList(std.av* list)
    {
        Module1.ajs(list);
        Module1.delete(*(void**)((byte*)list + 4));
        *(void**)((byte*)list + 4) = null;
    }

    /// <summary>
    /// Same steps as TidyList for std.av: ajs, free the block at offset 4, null the slot.
    /// </summary>
    internal unsafe static void DestroyList(std.av* list)
    {
        Module1.ajs(list);
        Module1.delete(*(void**)((byte*)list + 4));
        *(void**)((byte*)list + 4) = null;
    }

    /// <summary>
    /// Node layout for these lists: next link at offset 0, previous link at 4, stored value at 8.
    /// NextNodeRef returns the node address itself as the slot.
    /// </summary>
    internal unsafe static std.ds._Node** NextNodeRef(std.ds._Node* _Pnode)
    {
        return (std.ds._Node**)_Pnode;
    }

    /// <summary>
    /// The previous link is the second pointer, 4 bytes in.
    /// </summary>
    internal unsafe static std.ds._Node** PrevNodeRef(std.ds._Node* _Pnode)
    {
        return (std.ds._Node**)((byte*)_Pnode + 4);
    }

    /// <summary>
    /// The count argument is ignored; the node is released as one block.
    /// </summary>
    internal unsafe static void DeallocateNode(std.dt* allocator, std.ds._Node* _Ptr, uint __unnamed001)
    {
        Module1.delete(_Ptr);
    }

    /// <summary>
    /// A raw node pointer needs no destruction, so this does nothing. The other empty
    /// DestroyNodePointer overloads behave the same.
    /// </summary>
    internal unsafe static void DestroyNodePointer(std.du* allocator, std.ds._Node** _Ptr)
    {
    }

    /// <summary>
    /// aja releases only the boost.bv field 20 bytes into the ContourPoint, which itself starts 8
    /// bytes into the node. The node memory stays allocated.
    /// </summary>
    internal unsafe static void DestroyNode(std.dt* allocator, std.ds._Node* node)
    {
        contour.ContourPoint* point = (contour.ContourPoint*)((byte*)node + 8);
        Module1.aja((boost.bv*)((byte*)point + 20));
    }

    internal unsafe static void DestroyNodePointer(std.ds._Node** _Ptr)
    {
    }

    internal unsafe static void DestroyNodeValue(std.ds._Node* node)
    {
        contour.ContourPoint* point = (contour.ContourPoint*)((byte*)node + 8);
        Module1.aja((boost.bv*)((byte*)point + 20));
    }

    internal unsafe static void DestroyContourPoint(contour.ContourPoint* point)
    {
        Module1.aja((boost.bv*)((byte*)point + 20));
    }

    /// <summary>
    /// Bit 0 of flags decides whether the node memory is freed after its ContourPoint's boost.bv
    /// has been released. Example: flags 1 or 3 release and free; flags 0 or 2 only release. The
    /// node pointer is returned either way and must not be used after a freeing call.
    /// </summary>
    internal unsafe static void* DeleteNode(std.ds._Node* node, uint flags)
    {
        contour.ContourPoint* point = (contour.ContourPoint*)((byte*)node + 8);
        Module1.aja((boost.bv*)((byte*)point + 20));
        if ((flags & 1u) != 0U)
        {
            Module1.delete(node);
        }
        return node;
    }

    internal unsafe static void DestroyNodeContents(std.ds._Node* node)
    {
        contour.ContourPoint* point = (contour.ContourPoint*)((byte*)node + 8);
        Module1.aja((boost.bv*)((byte*)point + 20));
    }

    /// <summary>
    /// Puts the node supplied by alb at offset 4 and a zero count at offset 8. Size and IsEmpty
    /// read that count.
    /// </summary>
    internal unsafe static std.av* InitList(std.av* list)
    {
        *(void**)((byte*)list + 4) = Module1.alb(list);
        *(int*)((byte*)list + 8) = 0;
        return list;
    }

    /// <summary>
    /// Stores the list as the iterator's owner at offset 0, and copies the node pointer held at
    /// list offset 4 into the iterator's node slot at offset 4.
    /// </summary>
    internal unsafe static std.av.aw* Begin(std.av* list, std.av.aw* _Where)
    {
        *(void**)((byte*)_Where + 4) = *(void**)((byte*)list + 4);
        *(void**)_Where = list;
        return _Where;
    }

    /// <summary>
    /// The count at offset 8 is stored as a signed int and returned as unsigned.
    /// </summary>
    internal unsafe static uint Size(std.av* list)
    {
        return (uint)*(int*)((byte*)list + 8);
    }

    /// <summary>
    /// Iterators hold their owner at offset 0 and their node at offset 4. A zero owner, or owners
    /// that differ, calls the invalid-parameter handler; if the handler returns, the node pointers
    /// are compared anyway.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IteratorNotEquals(std.av.aw* _Left, std.av.aw* _Right)
    {
        uint owner = *(uint*)_Left;
        if (owner == 0U || (int)owner != *(int*)_Right)
        {
            Module1._invalid_parameter_noinfo();
        }
        return *(int*)((byte*)_Left + 4) != *(int*)((byte*)_Right + 4);
    }

    /// <summary>
    /// The ContourPoint value starts 8 bytes into the node, after the two links.
    /// </summary>
    internal unsafe static contour.ContourPoint* NodeValue(std.ds._Node* _Pnode)
    {
        return (contour.ContourPoint*)((byte*)_Pnode + 8);
    }

    /// <summary>
    /// Same owner-and-node copy as the Begin overload above, for the second iterator type.
    /// </summary>
    internal unsafe static std.av.ax* Begin(std.av* list, std.av.ax* _Where)
    {
        *(void**)((byte*)_Where + 4) = *(void**)((byte*)list + 4);
        *(void**)_Where = list;
        return _Where;
    }

    /// <summary>
    /// The ConstructWithAllocator overloads do nothing and return self, because the allocators
    /// carry no state.
    /// </summary>
    internal unsafe static std.ed* ConstructWithAllocator(std.ed* self, std.dz* _Al)
    {
        return self;
    }

    /// <summary>
    /// Copying a stateless allocator just returns the pointer it was given.
    /// </summary>
    internal unsafe static std.dz* CopyAllocator(std.dz* allocator)
    {
        return allocator;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static std.dz* AssignAllocator(std.dz* allocator, std.dz* other)
    {
        return allocator;
    }

    /// <summary>
    /// Writes a zero owner and the node, calls the invalid-parameter handler if _Plist is null, and
    /// then stores _Plist as the owner in every case. A null list therefore yields an iterator with
    /// a null owner, which the comparisons later reject.
    /// </summary>
    internal unsafe static std.av.aw* MakeIterator(std.av.aw* iterator, std.ds._Node* _Pnode, std.av* _Plist)
    {
        *(int*)iterator = 0;
        *(void**)((byte*)iterator + 4) = _Pnode;
        if (_Plist == null)
        {
            Module1._invalid_parameter_noinfo();
        }
        *(void**)iterator = _Plist;
        return iterator;
    }

    /// <summary>
    /// Same owner checks as IteratorNotEquals; the result is true only when both iterators hold the
    /// same node.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals(std.av.aw* _Left, std.av.aw* _Right)
    {
        uint owner = *(uint*)_Left;
        if (owner == 0U || (int)owner != *(int*)_Right)
        {
            Module1._invalid_parameter_noinfo();
        }
        return *(int*)((byte*)_Left + 4) == *(int*)((byte*)_Right + 4);
    }

    internal unsafe static std.ee* ZeroInit(std.ee* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal unsafe static std.ef* ConstructWithAllocator(std.ef* self, std.dz* _Al)
    {
        return self;
    }

    /// <summary>
    /// Copies the node pointer only when the destination is non-null; a null destination is a
    /// silent no-op.
    /// </summary>
    internal unsafe static void ConstructNodePointer(std.du* allocator, std.ds._Node** _Ptr, std.ds._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    /// <summary>
    /// The node pointer is the iterator's second field, 4 bytes in.
    /// </summary>
    internal unsafe static std.ds._Node* IteratorNode(std.av.aw* _Where)
    {
        return *(std.ds._Node**)((byte*)_Where + 4);
    }

    /// <summary>
    /// Same null-list handling as the MakeIterator above, for the second iterator type.
    /// </summary>
    internal unsafe static std.av.ax* MakeIterator(std.av.ax* iterator, std.ds._Node* _Pnode, std.av* _Plist)
    {
        *(int*)iterator = 0;
        *(void**)((byte*)iterator + 4) = _Pnode;
        if (_Plist == null)
        {
            Module1._invalid_parameter_noinfo();
        }
        *(void**)iterator = _Plist;
        return iterator;
    }

    /// <summary>
    /// Fixed bound returned without reading the list; the allocator overload below returns the same
    /// number.
    /// </summary>
    internal unsafe static uint MaxSize(std.av* list)
    {
        return 107374182U;
    }

    internal unsafe static std.ds* ConstructWithAllocator(std.ds* self, std.dz* _Al)
    {
        return self;
    }

    /// <summary>
    /// A null destination counts as done and nothing is copied. Otherwise ama copies _Val into
    /// _Ptr. If ama throws, constructed stays false and the finally calls placement delete, which
    /// frees nothing, before the exception continues outward.
    /// </summary>
    internal unsafe static void ConstructElement(std.dz* allocator, contour.ContourPoint* _Ptr, contour.ContourPoint* _Val)
    {
        bool constructed = false;
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
            }
            else
            {
                Module1.ama(_Ptr, _Val);
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                Module1.delete(_Ptr, _Ptr);
            }
        }
    }

    internal unsafe static uint MaxSize(std.dz* allocator)
    {
        return 107374182U;
    }

    /// <summary>
    /// Forwards to amg with a forward_iterator_tag, which selects the forward-iterator form of the
    /// range insert. The iterators are passed by value.
    /// </summary>
    internal unsafe static void InsertRange(std.av* list, std.av.ax _Where, std.av.aw _First, std.av.aw _Last)
    {
        Module1.amg(list, _Where, _First, _Last, default(std.forward_iterator_tag));
    }

    internal unsafe static std.du* ConstructWithAllocator(std.du* self, std.dz* _Al)
    {
        return self;
    }

    internal unsafe static void ConstructNodePointer(std.ds._Node** _Ptr, std.ds._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    internal unsafe static std.dt* ConstructWithAllocator(std.dt* self, std.dz* _Al)
    {
        return self;
    }

    /// <summary>
    /// Same null and failure handling as the allocator-taking ConstructElement above.
    /// </summary>
    internal unsafe static void ConstructElement(contour.ContourPoint* _Ptr, contour.ContourPoint* _Val)
    {
        bool constructed = false;
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
            }
            else
            {
                Module1.ama(_Ptr, _Val);
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                Module1.delete(_Ptr, _Ptr);
            }
        }
    }

    /// <summary>
    /// Tag dispatch only: returns the tag pointer it was given without reading the iterator.
    /// </summary>
    internal unsafe static std.bidirectional_iterator_tag* IteratorCategory(std.bidirectional_iterator_tag* category, std.av.aw* iterator)
    {
        return category;
    }

    /// <summary>
    /// Receives three shared-pointer values and does nothing with them.
    /// </summary>
    internal static void IgnoreSharedPointers(boost.detail.sp_any_pointer first, boost.detail.sp_any_pointer second, boost.detail.sp_any_pointer third)
    {
    }

    /// <summary>
    /// Clears all four double fields, at offsets 0, 8, 16 and 24.
    /// </summary>
    internal unsafe static dpg.GeneralSettings* InitGeneralSettings(dpg.GeneralSettings* settings)
    {
        *(double*)settings = 0d;
        *(double*)((byte*)settings + 8) = 0d;
        *(double*)((byte*)settings + 16) = 0d;
        *(double*)((byte*)settings + 24) = 0d;
        return settings;
    }

    /// <summary>
    /// Uses the same layout that ToNative fills: wall spacing at 0, wall max spacing at 8, roof
    /// spacing at 16, roof max spacing at 24, burden at 32, and hole start and end offsets at 40
    /// and 48. Both max-spacing fields start at double.MinValue; the rest start at 0.
    /// </summary>
    internal unsafe static dpg.FirstContourRules* InitFirstContourRules(dpg.FirstContourRules* rules)
    {
        *(double*)rules = 0d;
        *(double*)((byte*)rules + 8) = double.MinValue;
        *(double*)((byte*)rules + 16) = 0d;
        *(double*)((byte*)rules + 24) = double.MinValue;
        *(double*)((byte*)rules + 32) = 0d;
        *(double*)((byte*)rules + 40) = 0d;
        *(double*)((byte*)rules + 48) = 0d;
        return rules;
    }

    /// <summary>
    /// Spacing at 0, max spacing at 8 starting at double.MinValue, burden at 16, and the type as an
    /// int at 24 starting at 2. ToNative fills that same int slot from rules.Type.
    /// </summary>
    internal unsafe static dpg.SecondContourRules* InitSecondContourRules(dpg.SecondContourRules* rules)
    {
        *(double*)rules = 0d;
        *(double*)((byte*)rules + 8) = double.MinValue;
        *(double*)((byte*)rules + 16) = 0d;
        *(int*)((byte*)rules + 24) = 2;
        return rules;
    }

    /// <summary>
    /// Spacing at 0, max spacing at 8 starting at double.MinValue, burden at 16, hole start offset
    /// at 24 and hole end offset at 32.
    /// </summary>
    internal unsafe static dpg.BottomRowRules* InitBottomRowRules(dpg.BottomRowRules* rules)
    {
        *(double*)rules = 0d;
        *(double*)((byte*)rules + 8) = double.MinValue;
        *(double*)((byte*)rules + 16) = 0d;
        *(double*)((byte*)rules + 24) = 0d;
        *(double*)((byte*)rules + 32) = 0d;
        return rules;
    }

    /// <summary>
    /// Spacing at 0, max spacing at 8 starting at double.MinValue, burden at 16 and max burden at
    /// 24. Unlike max spacing, max burden starts at 0.
    /// </summary>
    internal unsafe static dpg.EaserRules* InitEaserRules(dpg.EaserRules* rules)
    {
        *(double*)rules = 0d;
        *(double*)((byte*)rules + 8) = double.MinValue;
        *(double*)((byte*)rules + 16) = 0d;
        *(double*)((byte*)rules + 24) = 0d;
        return rules;
    }

    /// <summary>
    /// Same half-away-from-zero rounding as Round: 3.5 gives 4 and -3.5 gives -4.
    /// </summary>
    internal static double RoundValue(double d)
    {
        double rounded;
        if (d > 0.0)
        {
            rounded = global::System.Math.Floor(d + 0.5);
        }
        else
        {
            rounded = Module1.ceil(d - 0.5);
        }
        return rounded;
    }

    /// <summary>
    /// new string(sbyte*) copies bytes up to the first zero byte into a new managed string, so the
    /// result does not depend on the native buffer afterwards.
    /// </summary>
    internal unsafe static string ToManagedString(std.bh* s)
    {
        return new string(Module1.bha(s));
    }

    /// <summary>
    /// A null ContourParts pointer gives null instead of a parts object. The five parts are fetched
    /// starting with the fifth but passed to the constructor in first-to-fifth order; awy converts
    /// each one line by line using ann.
    /// </summary>
    internal unsafe static DpgClr.DpgContourParts ToManaged(boost.ic* contourParts)
    {
        contour.interpolation.smartinterpolation.ContourParts* parts = *(contour.interpolation.smartinterpolation.ContourParts**)contourParts;
        if (parts == null)
        {
            return null;
        }
        DpgClr.DpgAcLine[] fifthPart = Module1.awy(Module1.bhx(parts), (delegate*<boost.cc*, DpgClr.DpgAcLine>)(&Module1.ann));
        DpgClr.DpgAcLine[] fourthPart = Module1.awy(Module1.bhw(parts), (delegate*<boost.cc*, DpgClr.DpgAcLine>)(&Module1.ann));
        DpgClr.DpgAcLine[] thirdPart = Module1.awy(Module1.bhu(parts), (delegate*<boost.cc*, DpgClr.DpgAcLine>)(&Module1.ann));
        DpgClr.DpgAcLine[] secondPart = Module1.awy(Module1.bht(parts), (delegate*<boost.cc*, DpgClr.DpgAcLine>)(&Module1.ann));
        DpgClr.DpgAcLine[] firstPart = Module1.awy(Module1.bhv(parts), (delegate*<boost.cc*, DpgClr.DpgAcLine>)(&Module1.ann));
        return new DpgClr.DpgContourParts(firstPart, secondPart, thirdPart, fourthPart, fifthPart);
    }

    /// <summary>
    /// Fills one DpgEaserDistance from the three per-area queries for the area given.
    /// </summary>
    internal unsafe static DpgClr.DpgEaserDistance ToManagedEaserDistance(dpg.GenerationQualityResult* qualityResult, dpg.drillplangeneration.blasting.holeplacement.EaserArea easerArea)
    {
        global::DpgClr.DpgEaserDistance dpgEaserDistance = new global::DpgClr.DpgEaserDistance();
        dpgEaserDistance.ActualMinSpacing = Module1.bja(qualityResult, easerArea);
        dpgEaserDistance.ActualMaxSpacing = Module1.bjb(qualityResult, easerArea);
        dpgEaserDistance.ActualBurden = Module1.bjc(qualityResult, easerArea);
        return dpgEaserDistance;
    }

    /// <summary>
    /// Copies the six spacing measures, then branches on bjd. When it is true, each of the four
    /// sides gets its own easer distance. When it is false, only TopEaserDistance is filled, from
    /// EaserArea.All, and Left, Right and Bottom are set to null, so readers must check those three
    /// for null.
    /// </summary>
    internal unsafe static DpgClr.DpgGenerationQualityResult ToManaged(dpg.GenerationQualityResult* qualityResult)
    {
        global::DpgClr.DpgGenerationQualityResult dpgGenerationQualityResult = new global::DpgClr.DpgGenerationQualityResult();
        dpgGenerationQualityResult.ActualBottomRowMaxSpacing = Module1.biz(qualityResult);
        dpgGenerationQualityResult.ActualBottomRowMinSpacing = Module1.biy(qualityResult);
        dpgGenerationQualityResult.ActualContourLeftSideSpacing = Module1.biu(qualityResult);
        dpgGenerationQualityResult.ActualContourRightSideSpacing = Module1.biv(qualityResult);
        dpgGenerationQualityResult.ActualContourRoofSpacing = Module1.biw(qualityResult);
        dpgGenerationQualityResult.ActualSecondContourSpacing = Module1.bix(qualityResult);
        // This flag selects between four separate areas and one combined area.
        if (Module1.bjd(qualityResult))
        {
            dpgGenerationQualityResult.TopEaserDistance = Module1.ToManagedEaserDistance(qualityResult, dpg.drillplangeneration.blasting.holeplacement.EaserArea.Top);
            dpgGenerationQualityResult.LeftEaserDistance = Module1.ToManagedEaserDistance(qualityResult, dpg.drillplangeneration.blasting.holeplacement.EaserArea.Left);
            dpgGenerationQualityResult.RightEaserDistance = Module1.ToManagedEaserDistance(qualityResult, dpg.drillplangeneration.blasting.holeplacement.EaserArea.Right);
            dpgGenerationQualityResult.BottomEaserDistance = Module1.ToManagedEaserDistance(qualityResult, dpg.drillplangeneration.blasting.holeplacement.EaserArea.Bottom);
        }
        else
        {
            dpgGenerationQualityResult.TopEaserDistance = Module1.ToManagedEaserDistance(qualityResult, dpg.drillplangeneration.blasting.holeplacement.EaserArea.All);
            dpgGenerationQualityResult.LeftEaserDistance = null;
            dpgGenerationQualityResult.RightEaserDistance = null;
            dpgGenerationQualityResult.BottomEaserDistance = null;
        }
        return dpgGenerationQualityResult;
    }

    /// <summary>
    /// Writes the managed easer rules into the native layout described at InitEaserRules: spacing
    /// at 0, max spacing at 8, burden at 16, max burden at 24. The order of the writes does not
    /// matter because each field is separate.
    /// </summary>
    internal unsafe static dpg.EaserRules* ToNative(dpg.EaserRules* target, DpgClr.DpgDrillPlanRules.EaserRules rules)
    {
        *(double*)((byte*)target + 16) = rules.Burden;
        *(double*)((byte*)target + 24) = rules.MaxBurden;
        *(double*)target = rules.Spacing;
        *(double*)((byte*)target + 8) = rules.MaxSpacing;
        return target;
    }

    /// <summary>
    /// Reads Wall and Roof once each into locals, then writes their spacing and max spacing into
    /// the first four doubles. Burden and the two hole offsets go to offsets 32, 40 and 48.
    /// </summary>
    internal unsafe static dpg.FirstContourRules* ToNative(dpg.FirstContourRules* target, DpgClr.DpgDrillPlanRules.FirstContourRules rules)
    {
        *(double*)((byte*)target + 40) = rules.HoleStartOffset;
        *(double*)((byte*)target + 48) = rules.HoleEndOffset;
        *(double*)((byte*)target + 32) = rules.Burden;
        DpgClr.DpgDrillPlanRules.FirstContourRules.SegmentRules wall = rules.Wall;
        *(double*)target = wall.Spacing;
        *(double*)((byte*)target + 8) = wall.MaxSpacing;
        DpgClr.DpgDrillPlanRules.FirstContourRules.SegmentRules roof = rules.Roof;
        *(double*)((byte*)target + 16) = roof.Spacing;
        *(double*)((byte*)target + 24) = roof.MaxSpacing;
        return target;
    }

    /// <summary>
    /// Type is written as its integer value at offset 24, so the managed enum's numbers must match
    /// what the native side expects.
    /// </summary>
    internal unsafe static dpg.SecondContourRules* ToNative(dpg.SecondContourRules* target, DpgClr.DpgDrillPlanRules.SecondContourRules rules)
    {
        *(double*)((byte*)target + 16) = rules.Burden;
        *(double*)target = rules.Spacing;
        *(double*)((byte*)target + 8) = rules.MaxSpacing;
        *(int*)((byte*)target + 24) = (int)rules.Type;
        return target;
    }

    /// <summary>
    /// Writes spacing at 0, max spacing at 8, burden at 16, and the hole start and end offsets at
    /// 24 and 32, the layout InitBottomRowRules sets up.
    /// </summary>
    internal unsafe static dpg.BottomRowRules* ToNative(dpg.BottomRowRules* target, DpgClr.DpgDrillPlanRules.BottomRowRules rules)
    {
        *(double*)((byte*)target + 16) = rules.Burden;
        *(double*)target = rules.Spacing;
        *(double*)((byte*)target + 8) = rules.MaxSpacing;
        *(double*)((byte*)target + 24) = rules.HoleStartOffset;
        *(double*)((byte*)target + 32) = rules.HoleEndOffset;
        return target;
    }

    /// <summary>
    /// Runs bgz on the rules viewed as a std.bh. The rules memory itself stays allocated, unlike in
    /// DeleteRules.
    /// </summary>
    internal unsafe static void DestroyRules(dpg.DrillplanRules* rules)
    {
        Module1.bgz((std.bh*)rules);
    }

    /// <summary>
    /// Assigns source to target through apk on their std.ht views and returns target, as an
    /// assignment operator does.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static std.ii* AssignMap(std.ii* target, std.ii* source)
    {
        Module1.apk((std.ht*)target, (std.ht*)source);
        return target;
    }

    /// <summary>
    /// Same tidy steps as for std.av lists, with aqy doing the element teardown.
    /// </summary>
    internal unsafe static void TidyList(std.hk* list)
    {
        Module1.aqy(list);
        Module1.delete(*(void**)((byte*)list + 4));
        *(void**)((byte*)list + 4) = null;
    }

    /// <summary>
    /// A shared pointer keeps its raw pointer at offset 0 and its count block at offset 4 (see
    /// SwapSharedPoints). This getter and the similar ones below return the first slot.
    /// </summary>
    internal unsafe static dpg.DrillplanRules* GetRules(boost.ig* pointer)
    {
        return *(dpg.DrillplanRules**)pointer;
    }

    internal unsafe static common.math.AcLine* GetLine(boost.cc* pointer)
    {
        return *(common.math.AcLine**)pointer;
    }

    /// <summary>
    /// Tests only the raw pointer slot; the count slot is not examined.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsNull(boost.cc* px)
    {
        return *(int*)px == 0;
    }

    internal unsafe static common.entities.DrillPlanHole* GetHole(boost.ce* pointer)
    {
        return *(common.entities.DrillPlanHole**)pointer;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsNull(boost.ce* px)
    {
        return *(int*)px == 0;
    }

    internal unsafe static contour.interpolation.smartinterpolation.ContourParts* GetContourParts(boost.ic* pointer)
    {
        return *(contour.interpolation.smartinterpolation.ContourParts**)pointer;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsNull(boost.ic* px)
    {
        return *(int*)px == 0;
    }

    /// <summary>
    /// Tidies a std.hn list with arg as the element teardown, then frees and nulls the block slot
    /// at offset 4.
    /// </summary>
    internal unsafe static void TidyList(std.hn* list)
    {
        Module1.arg(list);
        Module1.delete(*(void**)((byte*)list + 4));
        *(void**)((byte*)list + 4) = null;
    }

    /// <summary>
    /// Tidies a std.hq list with apo as the element teardown.
    /// </summary>
    internal unsafe static void TidyList(std.hq* list)
    {
        Module1.apo(list);
        Module1.delete(*(void**)((byte*)list + 4));
        *(void**)((byte*)list + 4) = null;
    }

    internal unsafe static dpg.drillplangeneration.blasting.BlastPlanGenerationJob* GetJob(boost.ih* pointer)
    {
        return *(dpg.drillplangeneration.blasting.BlastPlanGenerationJob**)pointer;
    }

    internal unsafe static dpg.drillplangeneration.blasting.BlastPlanGenerationResult* GetResult(boost.ie* pointer)
    {
        return *(dpg.drillplangeneration.blasting.BlastPlanGenerationResult**)pointer;
    }

    /// <summary>
    /// Tidies a std.hy list with asj as the element teardown.
    /// </summary>
    internal unsafe static void TidyList(std.hy* list)
    {
        Module1.asj(list);
        Module1.delete(*(void**)((byte*)list + 4));
        *(void**)((byte*)list + 4) = null;
    }

    /// <summary>
    /// Same owner-and-node copy as Begin for std.av, here with the container as the first argument.
    /// </summary>
    internal unsafe static std.hk.hl* Begin(std.hk* _Where, std.hk.hl* iterator)
    {
        *(void**)((byte*)iterator + 4) = *(void**)((byte*)_Where + 4);
        *(void**)iterator = _Where;
        return iterator;
    }

    /// <summary>
    /// Same steps as TidyList for std.hk.
    /// </summary>
    internal unsafe static void DestroyList(std.hk* list)
    {
        Module1.aqy(list);
        Module1.delete(*(void**)((byte*)list + 4));
        *(void**)((byte*)list + 4) = null;
    }

    internal unsafe static std.je* ConstructWithAllocator(std.je* self, std.ij* _Al)
    {
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static std.ij* AssignAllocator(std.ij* allocator, std.ij* other)
    {
        return allocator;
    }

    internal unsafe static std.hn.ho* Begin(std.hn* _Where, std.hn.ho* iterator)
    {
        *(void**)((byte*)iterator + 4) = *(void**)((byte*)_Where + 4);
        *(void**)iterator = _Where;
        return iterator;
    }

    internal unsafe static void DestroyList(std.hn* list)
    {
        Module1.arg(list);
        Module1.delete(*(void**)((byte*)list + 4));
        *(void**)((byte*)list + 4) = null;
    }

    internal unsafe static std.jg* ConstructWithAllocator(std.jg* self, std.io* _Al)
    {
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static std.io* AssignAllocator(std.io* allocator, std.io* other)
    {
        return allocator;
    }

    /// <summary>
    /// Allocators here carry no state: the tree is not read, and the passed allocator is returned
    /// as is.
    /// </summary>
    internal unsafe static std.it* GetAllocator(std.ht* tree, std.it* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Also stateless: the comparator pointer comes back untouched.
    /// </summary>
    internal unsafe static std.hv* GetComparator(std.ht* tree, std.hv* comparator)
    {
        return comparator;
    }

    /// <summary>
    /// The ConstructTree overloads do nothing and return the tree.
    /// </summary>
    internal unsafe static std.jh* ConstructTree(std.jh* tree, std.hv* _Parg, std.it* _Al)
    {
        return tree;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static std.it* AssignAllocator(std.it* allocator, std.it* other)
    {
        return allocator;
    }

    /// <summary>
    /// These list nodes use the same layout as the std.ds nodes: next at 0, previous at 4.
    /// </summary>
    internal unsafe static std.ji._Node** NextNodeRef(std.ji._Node* _Pnode)
    {
        return (std.ji._Node**)_Pnode;
    }

    internal unsafe static std.ji._Node** PrevNodeRef(std.ji._Node* _Pnode)
    {
        return (std.ji._Node**)((byte*)_Pnode + 4);
    }

    internal unsafe static std.hq.hr* Begin(std.hq* _Where, std.hq.hr* iterator)
    {
        *(void**)((byte*)iterator + 4) = *(void**)((byte*)_Where + 4);
        *(void**)iterator = _Where;
        return iterator;
    }

    internal unsafe static void DestroyList(std.hq* list)
    {
        Module1.apo(list);
        Module1.delete(*(void**)((byte*)list + 4));
        *(void**)((byte*)list + 4) = null;
    }

    internal unsafe static std.jj* ConstructWithAllocator(std.jj* self, std.iz* _Al)
    {
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static std.iz* AssignAllocator(std.iz* allocator, std.iz* other)
    {
        return allocator;
    }

    /// <summary>
    /// Frees the node as one block, ignoring the count.
    /// </summary>
    internal unsafe static void DeallocateNode(std.jk* allocator, std.ji._Node* _Ptr, uint __unnamed001)
    {
        Module1.delete(_Ptr);
    }

    /// <summary>
    /// The node's value is a whole std.hk list at offset 8. It is tidied through aqy, its block is
    /// freed, and the slot is nulled, while the outer node stays allocated.
    /// </summary>
    internal unsafe static void DestroyNode(std.jk* allocator, std.ji._Node* node)
    {
        std.hk* lines = (std.hk*)((byte*)node + 8);
        Module1.aqy(lines);
        Module1.delete(*(void**)((byte*)lines + 4));
        *(void**)((byte*)lines + 4) = null;
    }

    internal unsafe static void DestroyList(std.hy* list)
    {
        Module1.asj(list);
        Module1.delete(*(void**)((byte*)list + 4));
        *(void**)((byte*)list + 4) = null;
    }

    internal unsafe static std.jd._Node** NextNodeRef(std.jd._Node* _Pnode)
    {
        return (std.jd._Node**)_Pnode;
    }

    internal unsafe static std.jd._Node** PrevNodeRef(std.jd._Node* _Pnode)
    {
        return (std.jd._Node**)((byte*)_Pnode + 4);
    }

    internal unsafe static std.jl* ConstructWithAllocator(std.jl* self, std.ij* _Al)
    {
        return self;
    }

    internal unsafe static void DeallocateNode(std.jm* allocator, std.jd._Node* _Ptr, uint __unnamed001)
    {
        Module1.delete(_Ptr);
    }

    internal unsafe static void ConstructNodePointer(std.jn* allocator, std.jd._Node** _Ptr, std.jd._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    internal unsafe static void DestroyNodePointer(std.jn* allocator, std.jd._Node** _Ptr)
    {
    }

    internal unsafe static std.jf._Node** NextNodeRef(std.jf._Node* _Pnode)
    {
        return (std.jf._Node**)_Pnode;
    }

    internal unsafe static std.jf._Node** PrevNodeRef(std.jf._Node* _Pnode)
    {
        return (std.jf._Node**)((byte*)_Pnode + 4);
    }

    internal unsafe static std.jo* ConstructWithAllocator(std.jo* self, std.io* _Al)
    {
        return self;
    }

    internal unsafe static void DeallocateNode(std.jp* allocator, std.jf._Node* _Ptr, uint __unnamed001)
    {
        Module1.delete(_Ptr);
    }

    internal unsafe static void ConstructNodePointer(std.jq* allocator, std.jf._Node** _Ptr, std.jf._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    internal unsafe static void DestroyNodePointer(std.jq* allocator, std.jf._Node** _Ptr)
    {
    }

    /// <summary>
    /// Tree node layout: left child at 0, parent at 4, right child at 8, value at 16, a color byte
    /// at 48 and the nil flag byte at 49.
    /// </summary>
    internal unsafe static sbyte* IsNilRef(std.jr._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 49);
    }

    internal unsafe static std.jr._Node** LeftNodeRef(std.jr._Node* _Pnode)
    {
        return (std.jr._Node**)_Pnode;
    }

    internal unsafe static std.jr._Node** ParentNodeRef(std.jr._Node* _Pnode)
    {
        return (std.jr._Node**)((byte*)_Pnode + 4);
    }

    internal unsafe static std.jr._Node** RightNodeRef(std.jr._Node* _Pnode)
    {
        return (std.jr._Node**)((byte*)_Pnode + 8);
    }

    /// <summary>
    /// Puts the tree as the owner and the head node pointer from tree offset 4 into the iterator.
    /// </summary>
    internal unsafe static std.ht.iterator* Begin(std.ht* _Where, std.ht.iterator* iterator)
    {
        *(void**)((byte*)iterator + 4) = *(void**)((byte*)_Where + 4);
        *(void**)iterator = _Where;
        return iterator;
    }

    /// <summary>
    /// Element count at offset 8, as for the lists.
    /// </summary>
    internal unsafe static uint Size(std.ht* tree)
    {
        return (uint)*(int*)((byte*)tree + 8);
    }

    /// <summary>
    /// The tree's head node pointer sits at offset 4. Its left link is the slot returned here;
    /// RightmostRef returns its right link at offset 8, and RootRef returns its parent link at
    /// offset 4.
    /// </summary>
    internal unsafe static std.jr._Node** LeftmostRef(std.ht* tree)
    {
        return (std.jr._Node**)*(void**)((byte*)tree + 4);
    }

    internal unsafe static std.jr._Node** RightmostRef(std.ht* tree)
    {
        return (std.jr._Node**)((byte*)*(void**)((byte*)tree + 4) + 8);
    }

    internal unsafe static std.jr._Node** RootRef(std.ht* tree)
    {
        return (std.jr._Node**)((byte*)*(void**)((byte*)tree + 4) + 4);
    }

    internal unsafe static std.js* ConstructTree(std.js* tree, std.hv* _Parg, std.it* _Al)
    {
        return tree;
    }

    internal unsafe static void DeallocateNode(std.jt* allocator, std.jr._Node* _Ptr, uint __unnamed001)
    {
        Module1.delete(_Ptr);
    }

    internal unsafe static void DestroyNodePointer(std.ju* allocator, std.jr._Node** _Ptr)
    {
    }

    internal unsafe static std.jv* ConstructWithAllocator(std.jv* self, std.iz* _Al)
    {
        return self;
    }

    internal unsafe static void ConstructNodePointer(std.jw* allocator, std.ji._Node** _Ptr, std.ji._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    internal unsafe static void DestroyNodePointer(std.jw* allocator, std.ji._Node** _Ptr)
    {
    }

    internal unsafe static std.jx._Node** NextNodeRef(std.jx._Node* _Pnode)
    {
        return (std.jx._Node**)_Pnode;
    }

    internal unsafe static std.jx._Node** PrevNodeRef(std.jx._Node* _Pnode)
    {
        return (std.jx._Node**)((byte*)_Pnode + 4);
    }

    internal unsafe static void DeallocateNode(std.jy* allocator, std.jx._Node* _Ptr, uint __unnamed001)
    {
        Module1.delete(_Ptr);
    }

    internal unsafe static void DestroyNodePointer(std.jz* allocator, std.jx._Node** _Ptr)
    {
    }

    /// <summary>
    /// Same null-list handling as the other MakeIterator overloads, for std.hk iterators.
    /// </summary>
    internal unsafe static std.hk.hm* MakeIterator(std.hk.hm* iterator, std.jd._Node* _Pnode, std.hk* _Plist)
    {
        *(int*)iterator = 0;
        *(void**)((byte*)iterator + 4) = _Pnode;
        if (_Plist == null)
        {
            Module1._invalid_parameter_noinfo();
        }
        *(void**)iterator = _Plist;
        return iterator;
    }

    internal unsafe static std.hk.hl* MakeIterator(std.hk.hl* iterator, std.jd._Node* _Pnode, std.hk* _Plist)
    {
        *(int*)iterator = 0;
        *(void**)((byte*)iterator + 4) = _Pnode;
        if (_Plist == null)
        {
            Module1._invalid_parameter_noinfo();
        }
        *(void**)iterator = _Plist;
        return iterator;
    }

    internal unsafe static std.hn.hp* MakeIterator(std.hn.hp* iterator, std.jf._Node* _Pnode, std.hn* _Plist)
    {
        *(int*)iterator = 0;
        *(void**)((byte*)iterator + 4) = _Pnode;
        if (_Plist == null)
        {
            Module1._invalid_parameter_noinfo();
        }
        *(void**)iterator = _Plist;
        return iterator;
    }

    internal unsafe static std.hn.ho* MakeIterator(std.hn.ho* iterator, std.jf._Node* _Pnode, std.hn* _Plist)
    {
        *(int*)iterator = 0;
        *(void**)((byte*)iterator + 4) = _Pnode;
        if (_Plist == null)
        {
            Module1._invalid_parameter_noinfo();
        }
        *(void**)iterator = _Plist;
        return iterator;
    }

    internal unsafe static std.hq.hs* MakeIterator(std.hq.hs* iterator, std.ji._Node* _Pnode, std.hq* _Plist)
    {
        *(int*)iterator = 0;
        *(void**)((byte*)iterator + 4) = _Pnode;
        if (_Plist == null)
        {
            Module1._invalid_parameter_noinfo();
        }
        *(void**)iterator = _Plist;
        return iterator;
    }

    internal unsafe static std.hq.hr* MakeIterator(std.hq.hr* iterator, std.ji._Node* _Pnode, std.hq* _Plist)
    {
        *(int*)iterator = 0;
        *(void**)((byte*)iterator + 4) = _Pnode;
        if (_Plist == null)
        {
            Module1._invalid_parameter_noinfo();
        }
        *(void**)iterator = _Plist;
        return iterator;
    }

    internal unsafe static std.ka* ZeroInit(std.ka* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal unsafe static std.kb* ZeroInit(std.kb* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal unsafe static std.kc* ZeroInit(std.kc* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal unsafe static std.jd* ConstructWithAllocator(std.jd* self, std.ij* _Al)
    {
        return self;
    }

    /// <summary>
    /// Releases the boost.cc stored 8 bytes into the node through ajc; the node itself is not
    /// freed.
    /// </summary>
    internal unsafe static void DestroyNode(std.jm* allocator, std.jd._Node* node)
    {
        Module1.ajc((boost.cc*)((byte*)node + 8));
    }

    internal unsafe static std.jf* ConstructWithAllocator(std.jf* self, std.io* _Al)
    {
        return self;
    }

    /// <summary>
    /// Releases the boost.ce stored 8 bytes into the node through ank.
    /// </summary>
    internal unsafe static void DestroyNode(std.jp* allocator, std.jf._Node* node)
    {
        Module1.ank((boost.ce*)((byte*)node + 8));
    }

    /// <summary>
    /// Color byte at offset 48, just before the nil flag.
    /// </summary>
    internal unsafe static sbyte* ColorRef(std.jr._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 48);
    }

    /// <summary>
    /// The tree node's value starts at offset 16, after the three links.
    /// </summary>
    internal unsafe static std.kd* NodeValue(std.jr._Node* _Pnode)
    {
        return (std.kd*)((byte*)_Pnode + 16);
    }

    /// <summary>
    /// Stops immediately when the given node's nil flag is set. Otherwise it recurses into the
    /// right subtree, reads the left child, frees the current node and repeats with the left child
    /// until it reaches a nil node. Recursion depth therefore follows right links, while left
    /// chains are walked in the loop. Node values are not destroyed; only the node blocks are
    /// freed.
    /// </summary>
    internal unsafe static void EraseSubtree(std.ht* tree, std.jr._Node* _Rootnode)
    {
        std.jr._Node* node = _Rootnode;
        if (*(sbyte*)((byte*)_Rootnode + 49) == 0)
        {
            do
            {
                // The right subtree goes first, while the current node is still allocated and its
                // links can be read.
                Module1.EraseSubtree(tree, *(std.jr._Node**)((byte*)node + 8));
                // The left child is read before the delete below, because the node's memory is
                // gone after it.
                node = *(std.jr._Node**)node;
                Module1.delete(_Rootnode);
                _Rootnode = node;
            }
            while (*(sbyte*)((byte*)node + 49) == 0);
        }
    }

    internal unsafe static std.jr* ConstructTree(std.jr* tree, std.hv* _Parg, std.it* _Al)
    {
        return tree;
    }

    internal unsafe static void ConstructNodePointer(std.ju* allocator, std.jr._Node** _Ptr, std.jr._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    internal unsafe static std.ji* ConstructWithAllocator(std.ji* self, std.iz* _Al)
    {
        return self;
    }

    /// <summary>
    /// Releases the boost.kg value 8 bytes into the node through avi.
    /// </summary>
    internal unsafe static void DestroyNode(std.jy* allocator, std.jx._Node* node)
    {
        Module1.avi((boost.kg*)((byte*)node + 8));
    }

    /// <summary>
    /// Same null-list handling, for tree iterators.
    /// </summary>
    internal unsafe static std.ht.iterator* MakeIterator(std.ht.iterator* iterator, std.jr._Node* _Pnode, std.ht* _Plist)
    {
        *(int*)iterator = 0;
        *(void**)((byte*)iterator + 4) = _Pnode;
        if (_Plist == null)
        {
            Module1._invalid_parameter_noinfo();
        }
        *(void**)iterator = _Plist;
        return iterator;
    }

    /// <summary>
    /// Same owner checks as the list iterators; the result is true only when both hold the same
    /// node.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals(std.ht.const_iterator* _Left, std.ht.const_iterator* _Right)
    {
        uint owner = *(uint*)_Left;
        if (owner == 0U || (int)owner != *(int*)_Right)
        {
            Module1._invalid_parameter_noinfo();
        }
        return *(int*)((byte*)_Left + 4) == *(int*)((byte*)_Right + 4);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IteratorNotEquals(std.ht.const_iterator* _Left, std.ht.const_iterator* _Right)
    {
        uint owner = *(uint*)_Left;
        if (owner == 0U || (int)owner != *(int*)_Right)
        {
            Module1._invalid_parameter_noinfo();
        }
        return *(int*)((byte*)_Left + 4) != *(int*)((byte*)_Right + 4);
    }

    internal unsafe static std.ke* ConstructComparator(std.ke* comparator, std.hv _Parg)
    {
        return comparator;
    }

    /// <summary>
    /// Nodes for this allocator need no per-value teardown, so nothing happens.
    /// </summary>
    internal unsafe static void DestroyNode(std.jt* allocator, std.jr._Node* node)
    {
    }

    /// <summary>
    /// Advances through atv on the same object viewed as a const_iterator, which shares its layout.
    /// </summary>
    internal unsafe static std.ht.iterator* Increment(std.ht.iterator* iterator)
    {
        Module1.atv((std.ht.const_iterator*)iterator);
        return iterator;
    }

    internal unsafe static std.ht.const_iterator* MakeIterator(std.ht.const_iterator* iterator, std.jr._Node* _Pnode, std.ht* _Plist)
    {
        *(int*)iterator = 0;
        *(void**)((byte*)iterator + 4) = _Pnode;
        if (_Plist == null)
        {
            Module1._invalid_parameter_noinfo();
        }
        *(void**)iterator = _Plist;
        return iterator;
    }

    internal unsafe static std.jr._Node* IteratorNode(std.ht.const_iterator* iterator)
    {
        return *(std.jr._Node**)((byte*)iterator + 4);
    }

    internal unsafe static std.kf* ZeroInit(std.kf* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// atv moves the iterator in place; the same pointer is returned so calls can chain.
    /// </summary>
    internal unsafe static std.ht.const_iterator* Increment(std.ht.const_iterator* iterator)
    {
        Module1.atv(iterator);
        return iterator;
    }

    /// <summary>
    /// Converts each boost.cc element to a DpgAcLine using ann, through awy.
    /// </summary>
    internal unsafe static DpgClr.DpgAcLine[] ToManagedLines(std.hk* container)
    {
        return Module1.awy(container, (delegate*<boost.cc*, DpgClr.DpgAcLine>)(&Module1.ann));
    }

    /// <summary>
    /// Same forward-iterator dispatch as the std.av InsertRange, here through axi. The std.hn and
    /// std.hq forms below use axk and axm.
    /// </summary>
    internal unsafe static void InsertRange(std.hk* list, std.hk.hm _Where, std.hk.hl _First, std.hk.hl _Last)
    {
        Module1.axi(list, _Where, _First, _Last, default(std.forward_iterator_tag));
    }

    internal unsafe static void InsertRange(std.hn* list, std.hn.hp _Where, std.hn.ho _First, std.hn.ho _Last)
    {
        Module1.axk(list, _Where, _First, _Last, default(std.forward_iterator_tag));
    }

    internal unsafe static void InsertRange(std.hq* list, std.hq.hs _Where, std.hq.hr _First, std.hq.hr _Last)
    {
        Module1.axm(list, _Where, _First, _Last, default(std.forward_iterator_tag));
    }

    /// <summary>
    /// The value is a whole std.hk list at offset 8, so destroying it tidies that list: aqy
    /// teardown, a free of its block at offset 4, and nulling of that slot.
    /// </summary>
    internal unsafe static void DestroyNodeValue(std.ji._Node* node)
    {
        std.hk* lines = (std.hk*)((byte*)node + 8);
        Module1.aqy(lines);
        Module1.delete(*(void**)((byte*)lines + 4));
        *(void**)((byte*)lines + 4) = null;
    }

    internal unsafe static std.jn* ConstructWithAllocator(std.jn* self, std.ij* _Al)
    {
        return self;
    }

    internal unsafe static void ConstructNodePointer(std.jd._Node** _Ptr, std.jd._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    internal unsafe static void DestroyNodePointer(std.jd._Node** _Ptr)
    {
    }

    internal unsafe static std.jq* ConstructWithAllocator(std.jq* self, std.io* _Al)
    {
        return self;
    }

    internal unsafe static void ConstructNodePointer(std.jf._Node** _Ptr, std.jf._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    internal unsafe static void DestroyNodePointer(std.jf._Node** _Ptr)
    {
    }

    internal unsafe static std.ju* ConstructWithAllocator(std.ju* self, std.it* _Al)
    {
        return self;
    }

    internal unsafe static void DestroyNodePointer(std.jr._Node** _Ptr)
    {
    }

    internal unsafe static std.jw* ConstructWithAllocator(std.jw* self, std.iz* _Al)
    {
        return self;
    }

    internal unsafe static void ConstructNodePointer(std.ji._Node** _Ptr, std.ji._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    internal unsafe static void DestroyNodePointer(std.ji._Node** _Ptr)
    {
    }

    internal unsafe static void DestroyNodePointer(std.jx._Node** _Ptr)
    {
    }

    internal unsafe static std.jm* ConstructWithAllocator(std.jm* self, std.ij* _Al)
    {
        return self;
    }

    /// <summary>
    /// Releases the boost.cc value through ajc without freeing the node.
    /// </summary>
    internal unsafe static void DestroyNodeValue(std.jd._Node* node)
    {
        Module1.ajc((boost.cc*)((byte*)node + 8));
    }

    internal unsafe static std.jp* ConstructWithAllocator(std.jp* self, std.io* _Al)
    {
        return self;
    }

    /// <summary>
    /// Releases the boost.ce value through ank without freeing the node.
    /// </summary>
    internal unsafe static void DestroyNodeValue(std.jf._Node* node)
    {
        Module1.ank((boost.ce*)((byte*)node + 8));
    }

    internal unsafe static void SwapBytes(sbyte* _Left, sbyte* _Right)
    {
        sbyte value = *_Left;
        *_Left = *_Right;
        *_Right = value;
    }

    internal unsafe static std.jt* ConstructWithAllocator(std.jt* self, std.it* _Al)
    {
        return self;
    }

    internal unsafe static void ConstructNodePointer(std.jr._Node** _Ptr, std.jr._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    internal unsafe static std.jk* ConstructWithAllocator(std.jk* self, std.iz* _Al)
    {
        return self;
    }

    /// <summary>
    /// Releases the boost.kg value through avi without freeing the node.
    /// </summary>
    internal unsafe static void DestroyNodeValue(std.jx._Node* node)
    {
        Module1.avi((boost.kg*)((byte*)node + 8));
    }

    internal unsafe static void DestroyNodePointer(std.jr._Node* _Ptr)
    {
    }

    /// <summary>
    /// Tidies the inner std.hk list, then applies the same bit 0 rule as the ContourPoint
    /// DeleteNode.
    /// </summary>
    internal unsafe static void* DeleteNode(std.ji._Node* node, uint flags)
    {
        std.hk* lines = (std.hk*)((byte*)node + 8);
        Module1.aqy(lines);
        Module1.delete(*(void**)((byte*)lines + 4));
        *(void**)((byte*)lines + 4) = null;
        if ((flags & 1U) != 0U)
        {
            Module1.delete(node);
        }
        return node;
    }

    /// <summary>
    /// ajc teardown of the value, then the node is freed only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void* DeleteNode(std.jd._Node* node, uint flags)
    {
        Module1.ajc((boost.cc*)((byte*)node + 8));
        if ((flags & 1U) != 0U)
        {
            Module1.delete(node);
        }
        return node;
    }

    /// <summary>
    /// ank teardown of the value, then the node is freed only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void* DeleteNode(std.jf._Node* node, uint flags)
    {
        Module1.ank((boost.ce*)((byte*)node + 8));
        if ((flags & 1U) != 0U)
        {
            Module1.delete(node);
        }
        return node;
    }

    /// <summary>
    /// avi teardown of the value, then the node is freed only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void* DeleteNode(std.jx._Node* node, uint flags)
    {
        Module1.avi((boost.kg*)((byte*)node + 8));
        if ((flags & 1U) != 0U)
        {
            Module1.delete(node);
        }
        return node;
    }

    /// <summary>
    /// Same list teardown as DestroyNodeValue for these nodes.
    /// </summary>
    internal unsafe static void DestroyNodeContents(std.ji._Node* node)
    {
        std.hk* lines = (std.hk*)((byte*)node + 8);
        Module1.aqy(lines);
        Module1.delete(*(void**)((byte*)lines + 4));
        *(void**)((byte*)lines + 4) = null;
    }

    internal unsafe static void DestroyNodeContents(std.jd._Node* node)
    {
        Module1.ajc((boost.cc*)((byte*)node + 8));
    }

    internal unsafe static void DestroyNodeContents(std.jf._Node* node)
    {
        Module1.ank((boost.ce*)((byte*)node + 8));
    }

    internal unsafe static void DestroyNodeContents(std.jx._Node* node)
    {
        Module1.avi((boost.kg*)((byte*)node + 8));
    }

    internal unsafe static uint Size(std.hn* list)
    {
        return (uint)*(int*)((byte*)list + 8);
    }

    /// <summary>
    /// Same setup as InitList for std.av, with awh supplying the node.
    /// </summary>
    internal unsafe static std.hy* InitList(std.hy* list)
    {
        *(void**)((byte*)list + 4) = Module1.awh(list);
        *(int*)((byte*)list + 8) = 0;
        return list;
    }

    /// <summary>
    /// Same owner and node checks as the other iterator comparisons, for std.hn iterators.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IteratorNotEquals(std.hn.ho* _Left, std.hn.ho* _Right)
    {
        uint owner = *(uint*)_Left;
        if (owner == 0U || (int)owner != *(int*)_Right)
        {
            Module1._invalid_parameter_noinfo();
        }
        return *(int*)((byte*)_Left + 4) != *(int*)((byte*)_Right + 4);
    }

    /// <summary>
    /// Deleter layout: byte 0 is a flag and the stored object starts at offset 8. SetInitialized
    /// sets the flag to 1. The Dispose, DestroyDeleter, InvokeDeleter and DestroyStorage methods
    /// for the same type tear down the stored object only while the flag is set, and then clear it.
    /// </summary>
    internal unsafe static void* StorageAddress(boost.detail.kh* deleter)
    {
        return (byte*)deleter + 8;
    }

    internal unsafe static void SetInitialized(boost.detail.kh* deleter)
    {
        *(sbyte*)deleter = 1;
    }

    internal unsafe static void* StorageAddress(boost.detail.ki* deleter)
    {
        return (byte*)deleter + 8;
    }

    internal unsafe static void SetInitialized(boost.detail.ki* deleter)
    {
        *(sbyte*)deleter = 1;
    }

    /// <summary>
    /// The boost.ce value starts 8 bytes into the node.
    /// </summary>
    internal unsafe static boost.ce* NodeValue(std.jf._Node* _Pnode)
    {
        return (boost.ce*)((byte*)_Pnode + 8);
    }

    internal unsafe static std.hy.ia* Begin(std.hy* _Where, std.hy.ia* iterator)
    {
        *(void**)((byte*)iterator + 4) = *(void**)((byte*)_Where + 4);
        *(void**)iterator = _Where;
        return iterator;
    }

    internal unsafe static std.hy.hz* Begin(std.hy* _Where, std.hy.hz* iterator)
    {
        *(void**)((byte*)iterator + 4) = *(void**)((byte*)_Where + 4);
        *(void**)iterator = _Where;
        return iterator;
    }

    internal unsafe static std.kn* ConstructWithAllocator(std.kn* self, std.kj* _Al)
    {
        return self;
    }

    internal unsafe static std.kj* CopyAllocator(std.kj* allocator)
    {
        return allocator;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static std.kj* AssignAllocator(std.kj* allocator, std.kj* other)
    {
        return allocator;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals(std.hn.ho* _Left, std.hn.ho* _Right)
    {
        uint owner = *(uint*)_Left;
        if (owner == 0U || (int)owner != *(int*)_Right)
        {
            Module1._invalid_parameter_noinfo();
        }
        return *(int*)((byte*)_Left + 4) == *(int*)((byte*)_Right + 4);
    }

    internal unsafe static std.ko* ConstructWithAllocator(std.ko* self, std.kj* _Al)
    {
        return self;
    }

    internal unsafe static void ConstructNodePointer(std.jz* allocator, std.jx._Node** _Ptr, std.jx._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    /// <summary>
    /// Same null-list handling, for std.hy iterators.
    /// </summary>
    internal unsafe static std.hy.ia* MakeIterator(std.hy.ia* iterator, std.jx._Node* _Pnode, std.hy* _Plist)
    {
        *(int*)iterator = 0;
        *(void**)((byte*)iterator + 4) = _Pnode;
        if (_Plist == null)
        {
            Module1._invalid_parameter_noinfo();
        }
        *(void**)iterator = _Plist;
        return iterator;
    }

    internal unsafe static std.hy.hz* MakeIterator(std.hy.hz* iterator, std.jx._Node* _Pnode, std.hy* _Plist)
    {
        *(int*)iterator = 0;
        *(void**)((byte*)iterator + 4) = _Pnode;
        if (_Plist == null)
        {
            Module1._invalid_parameter_noinfo();
        }
        *(void**)iterator = _Plist;
        return iterator;
    }

    /// <summary>
    /// Node pointer from the iterator's second field.
    /// </summary>
    internal unsafe static std.jx._Node* IteratorNode(std.hy.hz* iterator)
    {
        return *(std.jx._Node**)((byte*)iterator + 4);
    }

    internal unsafe static std.kp* ZeroInit(std.kp* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal unsafe static boost.kg* NodeValue(std.jx._Node* _Pnode)
    {
        return (boost.kg*)((byte*)_Pnode + 8);
    }

    /// <summary>
    /// Fixed bound returned without reading the list.
    /// </summary>
    internal unsafe static uint MaxSize(std.hy* list)
    {
        return 536870911U;
    }

    internal unsafe static std.jx* ConstructWithAllocator(std.jx* self, std.kj* _Al)
    {
        return self;
    }

    internal unsafe static uint MaxSize(std.kj* allocator)
    {
        return 536870911U;
    }

    /// <summary>
    /// The MakeAnyPointer overloads ignore the pointer and return self unchanged.
    /// </summary>
    internal unsafe static boost.detail.sp_any_pointer* MakeAnyPointer(boost.detail.sp_any_pointer* self, boost.ig* pointer)
    {
        return self;
    }

    internal unsafe static boost.detail.sp_any_pointer* MakeAnyPointer(boost.detail.sp_any_pointer* self, dpg.DrillplanRules* pointer)
    {
        return self;
    }

    internal unsafe static boost.detail.sp_any_pointer* MakeAnyPointer(boost.detail.sp_any_pointer* self, boost.ih* pointer)
    {
        return self;
    }

    internal unsafe static boost.detail.sp_any_pointer* MakeAnyPointer(boost.detail.sp_any_pointer* self, dpg.drillplangeneration.blasting.BlastPlanGenerationJob* pointer)
    {
        return self;
    }

    internal unsafe static std.bidirectional_iterator_tag* IteratorCategory(std.bidirectional_iterator_tag* category, std.hk.hl* iterator)
    {
        return category;
    }

    internal unsafe static std.bidirectional_iterator_tag* IteratorCategory(std.bidirectional_iterator_tag* category, std.hn.ho* iterator)
    {
        return category;
    }

    internal unsafe static std.bidirectional_iterator_tag* IteratorCategory(std.bidirectional_iterator_tag* category, std.hq.hr* iterator)
    {
        return category;
    }

    /// <summary>
    /// Same forward-iterator dispatch, for std.hy lists through azo.
    /// </summary>
    internal unsafe static void InsertRange(std.hy* list, std.hy.ia _Where, std.hy.hz _First, std.hy.hz _Last)
    {
        Module1.azo(list, _Where, _First, _Last, default(std.forward_iterator_tag));
    }

    internal unsafe static std.jz* ConstructWithAllocator(std.jz* self, std.kj* _Al)
    {
        return self;
    }

    internal unsafe static void ConstructNodePointer(std.jx._Node** _Ptr, std.jx._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    internal unsafe static std.jy* ConstructWithAllocator(std.jy* self, std.kj* _Al)
    {
        return self;
    }

    /// <summary>
    /// Count at offset 8 read as unsigned.
    /// </summary>
    internal unsafe static uint Size(std.hk* list)
    {
        return (uint)*(int*)((byte*)list + 8);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IteratorNotEquals(std.hk.hl* _Left, std.hk.hl* _Right)
    {
        uint owner = *(uint*)_Left;
        if (owner == 0U || (int)owner != *(int*)_Right)
        {
            Module1._invalid_parameter_noinfo();
        }
        return *(int*)((byte*)_Left + 4) != *(int*)((byte*)_Right + 4);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IteratorNotEquals(std.hq.hr* _Left, std.hq.hr* _Right)
    {
        uint owner = *(uint*)_Left;
        if (owner == 0U || (int)owner != *(int*)_Right)
        {
            Module1._invalid_parameter_noinfo();
        }
        return *(int*)((byte*)_Left + 4) != *(int*)((byte*)_Right + 4);
    }

    internal unsafe static boost.cc* NodeValue(std.jd._Node* _Pnode)
    {
        return (boost.cc*)((byte*)_Pnode + 8);
    }

    internal unsafe static std.hk* NodeValue(std.ji._Node* _Pnode)
    {
        return (std.hk*)((byte*)_Pnode + 8);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals(std.hk.hl* _Left, std.hk.hl* _Right)
    {
        uint owner = *(uint*)_Left;
        if (owner == 0U || (int)owner != *(int*)_Right)
        {
            Module1._invalid_parameter_noinfo();
        }
        return *(int*)((byte*)_Left + 4) == *(int*)((byte*)_Right + 4);
    }

    internal unsafe static std.jd._Node* IteratorNode(std.hk.hl* _Where)
    {
        return *(std.jd._Node**)((byte*)_Where + 4);
    }

    internal unsafe static std.jf._Node* IteratorNode(std.hn.ho* _Where)
    {
        return *(std.jf._Node**)((byte*)_Where + 4);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals(std.hq.hr* _Left, std.hq.hr* _Right)
    {
        uint owner = *(uint*)_Left;
        if (owner == 0U || (int)owner != *(int*)_Right)
        {
            Module1._invalid_parameter_noinfo();
        }
        return *(int*)((byte*)_Left + 4) == *(int*)((byte*)_Right + 4);
    }

    internal unsafe static std.ji._Node* IteratorNode(std.hq.hr* _Where)
    {
        return *(std.ji._Node**)((byte*)_Where + 4);
    }

    internal unsafe static uint MaxSize(std.hk* list)
    {
        return 536870911U;
    }

    internal unsafe static uint MaxSize(std.hn* list)
    {
        return 536870911U;
    }

    internal unsafe static uint MaxSize(std.hq* list)
    {
        return 357913941U;
    }

    /// <summary>
    /// Same null and failure handling as the ContourPoint ConstructElement, with aoz copying a
    /// whole std.hk list.
    /// </summary>
    internal unsafe static void ConstructElement(std.iz* allocator, std.hk* _Ptr, std.hk* _Val)
    {
        bool constructed = false;
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
            }
            else
            {
                Module1.aoz(_Ptr, _Val);
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                Module1.delete(_Ptr, _Ptr);
            }
        }
    }

    internal unsafe static uint MaxSize(std.ij* allocator)
    {
        return 536870911U;
    }

    internal unsafe static uint MaxSize(std.io* allocator)
    {
        return 536870911U;
    }

    internal unsafe static uint MaxSize(std.iz* allocator)
    {
        return 357913941U;
    }

    /// <summary>
    /// The EnableSharedFromThis overloads do nothing for these pointee types.
    /// </summary>
    internal unsafe static void EnableSharedFromThis(boost.ig* ppx, dpg.DrillplanRules* p)
    {
    }

    internal unsafe static void EnableSharedFromThis(boost.ih* ppx, dpg.drillplangeneration.blasting.BlastPlanGenerationJob* p)
    {
    }

    internal unsafe static std.bidirectional_iterator_tag* IteratorCategory(std.bidirectional_iterator_tag* category, std.hy.hz* iterator)
    {
        return category;
    }

    /// <summary>
    /// Same steps as the allocator-taking overload above.
    /// </summary>
    internal unsafe static void ConstructElement(std.hk* _Ptr, std.hk* _Val)
    {
        bool constructed = false;
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
            }
            else
            {
                Module1.aoz(_Ptr, _Val);
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                Module1.delete(_Ptr, _Ptr);
            }
        }
    }

    /// <summary>
    /// The ReleasePointee overloads do nothing.
    /// </summary>
    internal unsafe static void ReleasePointee(dpg.DrillplanRules* pointer)
    {
    }

    internal unsafe static void ReleasePointee(dpg.drillplangeneration.blasting.BlastPlanGenerationJob* pointer)
    {
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IteratorNotEquals(std.hy.hz* _Left, std.hy.hz* _Right)
    {
        uint owner = *(uint*)_Left;
        if (owner == 0U || (int)owner != *(int*)_Right)
        {
            Module1._invalid_parameter_noinfo();
        }
        return *(int*)((byte*)_Left + 4) != *(int*)((byte*)_Right + 4);
    }

    /// <summary>
    /// The deleter sits 16 bytes into the count block. When its flag is set, the DrillplanRules in
    /// its storage goes through bgz and the flag is cleared, so a repeated Dispose finds 0 and does
    /// nothing. The storage memory itself is not freed here.
    /// </summary>
    internal unsafe static void Dispose(boost.detail.kq* counted)
    {
        boost.detail.kh* deleter = (boost.detail.kh*)((byte*)counted + 16);
        if (*(byte*)deleter != 0)
        {
            dpg.DrillplanRules* rules = (dpg.DrillplanRules*)((byte*)deleter + 8);
            Module1.bgz((std.bh*)rules);
            *(sbyte*)deleter = 0;
        }
    }

    /// <summary>
    /// Returns the deleter's address inside the count block.
    /// </summary>
    internal unsafe static void* GetDeleter(boost.detail.kq* counted)
    {
        return (byte*)counted + 16;
    }

    /// <summary>
    /// Same flag-guarded teardown for a stored BlastPlanGenerationJob, with bay doing the teardown.
    /// </summary>
    internal unsafe static void Dispose(boost.detail.kr* counted)
    {
        boost.detail.ki* deleter = (boost.detail.ki*)((byte*)counted + 16);
        if (*(byte*)deleter != 0)
        {
            Module1.bay((dpg.drillplangeneration.blasting.BlastPlanGenerationJob*)((byte*)deleter + 8));
            *(sbyte*)deleter = 0;
        }
    }

    internal unsafe static void* GetDeleter(boost.detail.kr* counted)
    {
        return (byte*)counted + 16;
    }

    /// <summary>
    /// Starts with the flag at 0, so no teardown runs until SetInitialized marks the storage as
    /// filled.
    /// </summary>
    internal unsafe static boost.detail.kh* ConstructDeleter(boost.detail.kh* deleter)
    {
        *(sbyte*)deleter = 0;
        return deleter;
    }

    /// <summary>
    /// DestroyDeleter, InvokeDeleter and DestroyStorage for this deleter type take the same
    /// flag-guarded steps as Dispose. InvokeDeleter ignores its pointer argument and acts on the
    /// storage.
    /// </summary>
    internal unsafe static void DestroyDeleter(boost.detail.kh* deleter)
    {
        if (*(byte*)deleter != 0)
        {
            dpg.DrillplanRules* rules = (dpg.DrillplanRules*)((byte*)deleter + 8);
            Module1.bgz((std.bh*)rules);
            *(sbyte*)deleter = 0;
        }
    }

    internal unsafe static void InvokeDeleter(boost.detail.kh* deleter, dpg.DrillplanRules* pointer)
    {
        if (*(byte*)deleter != 0)
        {
            dpg.DrillplanRules* rules = (dpg.DrillplanRules*)((byte*)deleter + 8);
            Module1.bgz((std.bh*)rules);
            *(sbyte*)deleter = 0;
        }
    }

    internal unsafe static boost.detail.ki* ConstructDeleter(boost.detail.ki* deleter)
    {
        *(sbyte*)deleter = 0;
        return deleter;
    }

    /// <summary>
    /// Flag-guarded bay teardown of the stored job, then the flag is cleared; InvokeDeleter and
    /// DestroyStorage below repeat these steps.
    /// </summary>
    internal unsafe static void DestroyDeleter(boost.detail.ki* deleter)
    {
        if (*(byte*)deleter != 0)
        {
            Module1.bay((dpg.drillplangeneration.blasting.BlastPlanGenerationJob*)((byte*)deleter + 8));
            *(sbyte*)deleter = 0;
        }
    }

    internal unsafe static void InvokeDeleter(boost.detail.ki* deleter, dpg.drillplangeneration.blasting.BlastPlanGenerationJob* pointer)
    {
        if (*(byte*)deleter != 0)
        {
            Module1.bay((dpg.drillplangeneration.blasting.BlastPlanGenerationJob*)((byte*)deleter + 8));
            *(sbyte*)deleter = 0;
        }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals(std.hy.hz* _Left, std.hy.hz* _Right)
    {
        uint owner = *(uint*)_Left;
        if (owner == 0U || (int)owner != *(int*)_Right)
        {
            Module1._invalid_parameter_noinfo();
        }
        return *(int*)((byte*)_Left + 4) == *(int*)((byte*)_Right + 4);
    }

    internal unsafe static void DestroyStorage(boost.detail.kh* deleter)
    {
        if (*(byte*)deleter != 0)
        {
            dpg.DrillplanRules* rules = (dpg.DrillplanRules*)((byte*)deleter + 8);
            Module1.bgz((std.bh*)rules);
            *(sbyte*)deleter = 0;
        }
    }

    internal unsafe static void DestroyStorage(boost.detail.ki* deleter)
    {
        if (*(byte*)deleter != 0)
        {
            Module1.bay((dpg.drillplangeneration.blasting.BlastPlanGenerationJob*)((byte*)deleter + 8));
            *(sbyte*)deleter = 0;
        }
    }

    /// <summary>
    /// Runs the bgz teardown first, then frees the memory only when bit 0 of flags is set; flags 0
    /// tears down in place. The pointer is returned either way.
    /// </summary>
    internal unsafe static void* DeleteRules(dpg.DrillplanRules* rules, uint flags)
    {
        Module1.bgz((std.bh*)rules);
        if ((flags & 1U) != 0U)
        {
            Module1.delete(rules);
        }
        return rules;
    }

    /// <summary>
    /// Same pattern for a job, with bay as the teardown.
    /// </summary>
    internal unsafe static void* DeleteJob(dpg.drillplangeneration.blasting.BlastPlanGenerationJob* job, uint flags)
    {
        Module1.bay(job);
        if ((flags & 1U) != 0U)
        {
            Module1.delete(job);
        }
        return job;
    }

    internal unsafe static boost.detail.shared_count* ZeroInit(boost.detail.shared_count* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Swaps the count-block pointers of two shared counts without changing any reference count, so
    /// ownership simply moves.
    /// </summary>
    internal unsafe static void SwapCounts(boost.detail.shared_count* self, boost.detail.shared_count* other)
    {
        boost.detail.sp_counted_base* count = *(boost.detail.sp_counted_base**)other;
        *(boost.detail.sp_counted_base**)other = *(boost.detail.sp_counted_base**)self;
        *(boost.detail.sp_counted_base**)self = count;
    }

    /// <summary>
    /// Third copy of the half-away-from-zero rounding: 0.5 gives 1 and -0.5 gives -1.
    /// </summary>
    internal static double RoundNumber(double d)
    {
        double rounded;
        if (d > 0.0)
        {
            rounded = global::System.Math.Floor(d + 0.5);
        }
        else
        {
            rounded = Module1.ceil(d - 0.5);
        }
        return rounded;
    }

    /// <summary>
    /// DrillPlanHole offsets used by these accessors: hole type int at 40, bit type int at 44,
    /// diameter double at 48, group int at 56, number int at 60 and the MWD flag byte at 92.
    /// </summary>
    internal unsafe static void SetHoleDiameter(common.entities.DrillPlanHole* hole, double diameter)
    {
        *(double*)((byte*)hole + 48) = diameter;
    }

    internal unsafe static double GetHoleDiameter(common.entities.DrillPlanHole* hole)
    {
        return *(double*)((byte*)hole + 48);
    }

    internal unsafe static int GetHoleGroup(common.entities.DrillPlanHole* pDrillPlanHole)
    {
        return *(int*)((byte*)pDrillPlanHole + 56);
    }

    internal unsafe static void SetHoleGroup(common.entities.DrillPlanHole* pDrillPlanHole, int group)
    {
        *(int*)((byte*)pDrillPlanHole + 56) = group;
    }

    internal unsafe static int GetHoleNumber(common.entities.DrillPlanHole* pDrillPlanHole)
    {
        return *(int*)((byte*)pDrillPlanHole + 60);
    }

    internal unsafe static void SetHoleNumber(common.entities.DrillPlanHole* pDrillPlanHole, int number)
    {
        *(int*)((byte*)pDrillPlanHole + 60) = number;
    }

    /// <summary>
    /// Any nonzero byte reads as true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsMwdOn(common.entities.DrillPlanHole* pDrillPlanHole)
    {
        return *(byte*)((byte*)pDrillPlanHole + 92) != 0;
    }

    /// <summary>
    /// The bool is written as a single byte, matching the read in IsMwdOn.
    /// </summary>
    internal unsafe static void SetMwdOn(common.entities.DrillPlanHole* pDrillPlanHole, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool mwdOn)
    {
        *(bool*)((byte*)pDrillPlanHole + 92) = mwdOn;
    }

    /// <summary>
    /// The int is cast to the enum without checking, so values outside its named members pass
    /// through unchanged.
    /// </summary>
    internal unsafe static common.entities.HoleTypeEnum GetHoleType(common.entities.DrillPlanHole* pDrillPlanHole)
    {
        return (common.entities.HoleTypeEnum)(*(int*)((byte*)pDrillPlanHole + 40));
    }

    internal unsafe static common.entities.BitTypeEnum GetBitType(common.entities.DrillPlanHole* pDrillPlanHole)
    {
        return (common.entities.BitTypeEnum)(*(int*)((byte*)pDrillPlanHole + 44));
    }

    internal unsafe static void SetHoleType(common.entities.DrillPlanHole* pDrillPlanHole, common.entities.HoleTypeEnum holeType)
    {
        *(int*)((byte*)pDrillPlanHole + 40) = (int)holeType;
    }

    internal unsafe static void SetBitType(common.entities.DrillPlanHole* pDrillPlanHole, common.entities.BitTypeEnum bitType)
    {
        *(int*)((byte*)pDrillPlanHole + 44) = (int)bitType;
    }

    /// <summary>
    /// Same diameter field divided by 1000; for example, 45.0 gives 0.045.
    /// </summary>
    internal unsafe static double GetScaledHoleDiameter(common.entities.DrillPlanHole* hole)
    {
        return *(double*)((byte*)hole + 48) / 1000.0;
    }

    /// <summary>
    /// StringToHGlobalAnsi allocates unmanaged memory that the caller must free with
    /// Marshal.FreeHGlobal. A null string gives a null pointer.
    /// </summary>
    internal unsafe static sbyte* ToNativeString(string s)
    {
        return (sbyte*)global::System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(s).ToPointer();
    }

    /// <summary>
    /// Reads the raw AcPoint pointer without a null check, then builds the managed point from bjh,
    /// bji and bjj in that order.
    /// </summary>
    internal unsafe static DpgClr.DpgAcPoint ToManagedPoint(boost.bv* spAcPoint)
    {
        common.math.AcPoint* point = *(common.math.AcPoint**)spAcPoint;
        return new DpgClr.DpgAcPoint(Module1.bjh(point), Module1.bji(point), Module1.bjj(point));
    }

    /// <summary>
    /// GetPoint and GetRawPoint read the same first slot.
    /// </summary>
    internal unsafe static common.math.AcPoint* GetPoint(boost.bv* pointer)
    {
        return *(common.math.AcPoint**)pointer;
    }

    internal unsafe static common.math.AcPoint* GetRawPoint(boost.bv* pointer)
    {
        return *(common.math.AcPoint**)pointer;
    }

    /// <summary>
    /// Empty when the count at offset 8 is 0.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsEmpty(std.hn* container)
    {
        return *(int*)((byte*)container + 8) == 0;
    }

    internal unsafe static contour.ContourPoint* GetContourPoint(boost.kg* pointer)
    {
        return *(contour.ContourPoint**)pointer;
    }

    /// <summary>
    /// Swaps the raw pointer slots first and then the count-block slots. No count changes, so each
    /// shared pointer ends up owning what the other owned.
    /// </summary>
    internal unsafe static void SwapSharedPoints(boost.bv* self, boost.bv* other)
    {
        common.math.AcPoint* value = *(common.math.AcPoint**)self;
        *(common.math.AcPoint**)self = *(common.math.AcPoint**)other;
        *(common.math.AcPoint**)other = value;
        boost.detail.sp_counted_base* count = *(boost.detail.sp_counted_base**)((byte*)other + 4);
        *(boost.detail.sp_counted_base**)((byte*)other + 4) = *(boost.detail.sp_counted_base**)((byte*)self + 4);
        *(boost.detail.sp_counted_base**)((byte*)self + 4) = count;
    }

    /// <summary>
    /// Both slots are null, which makes an empty shared pointer.
    /// </summary>
    internal unsafe static boost.ce* InitHolePointer(boost.ce* self)
    {
        *(void**)self = null;
        *(void**)((byte*)self + 4) = null;
        return self;
    }

    internal unsafe static std.hn.hp* Begin(std.hn* _Where, std.hn.hp* iterator)
    {
        *(void**)((byte*)iterator + 4) = *(void**)((byte*)_Where + 4);
        *(void**)iterator = _Where;
        return iterator;
    }

    internal unsafe static std.io* CopyAllocator(std.io* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Plain exchange of two AcPoint pointers through a temporary.
    /// </summary>
    internal unsafe static void SwapPointers(common.math.AcPoint** _Left, common.math.AcPoint** _Right)
    {
        common.math.AcPoint* value = *_Left;
        *_Left = *_Right;
        *_Right = value;
    }

    internal unsafe static void* StorageAddress(boost.detail.dx* deleter)
    {
        return (byte*)deleter + 8;
    }

    internal unsafe static void SetInitialized(boost.detail.dx* deleter)
    {
        *(sbyte*)deleter = 1;
    }

    internal unsafe static void* StorageAddress(boost.detail.la* deleter)
    {
        return (byte*)deleter + 8;
    }

    internal unsafe static void SetInitialized(boost.detail.la* deleter)
    {
        *(sbyte*)deleter = 1;
    }

    internal unsafe static void* StorageAddress(boost.detail.lb* deleter)
    {
        return (byte*)deleter + 8;
    }

    internal unsafe static void SetInitialized(boost.detail.lb* deleter)
    {
        *(sbyte*)deleter = 1;
    }

    internal unsafe static boost.detail.sp_any_pointer* MakeAnyPointer(boost.detail.sp_any_pointer* self, boost.bv* pointer)
    {
        return self;
    }

    internal unsafe static boost.detail.sp_any_pointer* MakeAnyPointer(boost.detail.sp_any_pointer* self, common.math.AcPoint* pointer)
    {
        return self;
    }

    internal unsafe static boost.detail.sp_any_pointer* MakeAnyPointer(boost.detail.sp_any_pointer* self, boost.ce* pointer)
    {
        return self;
    }

    internal unsafe static boost.detail.sp_any_pointer* MakeAnyPointer(boost.detail.sp_any_pointer* self, common.entities.DrillPlanHole* pointer)
    {
        return self;
    }

    internal unsafe static boost.detail.sp_any_pointer* MakeAnyPointer(boost.detail.sp_any_pointer* self, boost.kg* pointer)
    {
        return self;
    }

    internal unsafe static boost.detail.sp_any_pointer* MakeAnyPointer(boost.detail.sp_any_pointer* self, contour.ContourPoint* pointer)
    {
        return self;
    }

    internal unsafe static void EnableSharedFromThis(boost.bv* ppx, common.math.AcPoint* p)
    {
    }

    internal unsafe static void EnableSharedFromThis(boost.ce* ppx, common.entities.DrillPlanHole* p)
    {
    }

    internal unsafe static void EnableSharedFromThis(boost.kg* ppx, contour.ContourPoint* p)
    {
    }

    internal unsafe static void ReleasePointee(common.math.AcPoint* pointer)
    {
    }

    internal unsafe static void ReleasePointee(common.entities.DrillPlanHole* pointer)
    {
    }

    internal unsafe static void ReleasePointee(contour.ContourPoint* pointer)
    {
    }

    /// <summary>
    /// Frees the pointer held 12 bytes into the count block; no flag is consulted.
    /// </summary>
    internal unsafe static void Dispose(boost.detail.ej* counted)
    {
        Module1.delete(*(void**)((byte*)counted + 12));
    }

    /// <summary>
    /// Reports no deleter, whatever type is asked for; GetLocalDeleter below does the same.
    /// </summary>
    internal unsafe static void* GetDeleter(boost.detail.ej* counted, type_info* type)
    {
        return null;
    }

    internal unsafe static void* GetLocalDeleter(boost.detail.ej* counted)
    {
        return null;
    }

    /// <summary>
    /// When the flag is set it is only cleared; no teardown call is made on the stored object.
    /// </summary>
    internal unsafe static void Dispose(boost.detail.ek* counted)
    {
        boost.detail.ej* deleter = (boost.detail.ej*)((byte*)counted + 16);
        if (*(byte*)deleter != 0)
        {
            *(sbyte*)deleter = 0;
        }
    }

    internal unsafe static void* GetDeleter(boost.detail.ek* counted)
    {
        return (byte*)counted + 16;
    }

    /// <summary>
    /// Leaves all the work to bfr on the deleter 16 bytes in. DestroyDeleter and InvokeDeleter for
    /// the same deleter type do the same.
    /// </summary>
    internal unsafe static void Dispose(boost.detail.lc* counted)
    {
        Module1.bfr((boost.detail.la*)((byte*)counted + 16));
    }

    internal unsafe static void* GetDeleter(boost.detail.lc* counted)
    {
        return (byte*)counted + 16;
    }

    /// <summary>
    /// Flag-guarded release of the boost.bv field 20 bytes into the stored ContourPoint, then the
    /// flag is cleared.
    /// </summary>
    internal unsafe static void Dispose(boost.detail.ld* counted)
    {
        boost.detail.lb* deleter = (boost.detail.lb*)((byte*)counted + 16);
        if (*(byte*)deleter != 0)
        {
            contour.ContourPoint* point = (contour.ContourPoint*)((byte*)deleter + 8);
            Module1.aja((boost.bv*)((byte*)point + 20));
            *(sbyte*)deleter = 0;
        }
    }

    internal unsafe static void* GetDeleter(boost.detail.ld* counted)
    {
        return (byte*)counted + 16;
    }

    internal unsafe static boost.detail.dx* ConstructDeleter(boost.detail.dx* deleter)
    {
        *(sbyte*)deleter = 0;
        return deleter;
    }

    /// <summary>
    /// For this storage, DestroyDeleter, InvokeDeleter and DestroyStorage only clear the flag.
    /// </summary>
    internal unsafe static void DestroyDeleter(boost.detail.dx* deleter)
    {
        if (*(byte*)deleter != 0)
        {
            *(sbyte*)deleter = 0;
        }
    }

    internal unsafe static void InvokeDeleter(boost.detail.dx* deleter, common.math.AcPoint* pointer)
    {
        if (*(byte*)deleter != 0)
        {
            *(sbyte*)deleter = 0;
        }
    }

    internal unsafe static boost.detail.la* ConstructDeleter(boost.detail.la* deleter)
    {
        *(sbyte*)deleter = 0;
        return deleter;
    }

    internal unsafe static void DestroyDeleter(boost.detail.la* deleter)
    {
        Module1.bfr(deleter);
    }

    internal unsafe static void InvokeDeleter(boost.detail.la* deleter, common.entities.DrillPlanHole* pointer)
    {
        Module1.bfr(deleter);
    }

    internal unsafe static boost.detail.lb* ConstructDeleter(boost.detail.lb* deleter)
    {
        *(sbyte*)deleter = 0;
        return deleter;
    }

    /// <summary>
    /// Same flag-guarded boost.bv release as Dispose for the ContourPoint storage; InvokeDeleter
    /// and DestroyStorage repeat it.
    /// </summary>
    internal unsafe static void DestroyDeleter(boost.detail.lb* deleter)
    {
        if (*(byte*)deleter != 0)
        {
            contour.ContourPoint* point = (contour.ContourPoint*)((byte*)deleter + 8);
            Module1.aja((boost.bv*)((byte*)point + 20));
            *(sbyte*)deleter = 0;
        }
    }

    internal unsafe static void InvokeDeleter(boost.detail.lb* deleter, contour.ContourPoint* pointer)
    {
        if (*(byte*)deleter != 0)
        {
            contour.ContourPoint* point = (contour.ContourPoint*)((byte*)deleter + 8);
            Module1.aja((boost.bv*)((byte*)point + 20));
            *(sbyte*)deleter = 0;
        }
    }

    internal unsafe static void DestroyStorage(boost.detail.dx* deleter)
    {
        if (*(byte*)deleter != 0)
        {
            *(sbyte*)deleter = 0;
        }
    }

    internal unsafe static void DestroyStorage(boost.detail.lb* deleter)
    {
        if (*(byte*)deleter != 0)
        {
            contour.ContourPoint* point = (contour.ContourPoint*)((byte*)deleter + 8);
            Module1.aja((boost.bv*)((byte*)point + 20));
            *(sbyte*)deleter = 0;
        }
    }

    /// <summary>
    /// Releases the point's boost.bv field, then frees the point only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void* DeleteContourPoint(contour.ContourPoint* point, uint flags)
    {
        Module1.aja((boost.bv*)((byte*)point + 20));
        if ((flags & 1U) != 0U)
        {
            Module1.delete(point);
        }
        return point;
    }

    /// <summary>
    /// Frees the point directly, with no teardown step first.
    /// </summary>
    internal unsafe static void DeleteAcPoint(common.math.AcPoint* x)
    {
        Module1.delete(x);
    }

    /// <summary>
    /// Keeps only the interpolator pointer in its first slot and does not copy the interpolator, so
    /// the interpolator must outlive the adapter.
    /// </summary>
    internal unsafe static DpgClr.InterpolatorAdapter* ConstructInterpolatorAdapter(DpgClr.InterpolatorAdapter* self, contour.interpolation.interpolationmethods.InterpolatorBase* interpolator)
    {
        *(contour.interpolation.interpolationmethods.InterpolatorBase**)self = interpolator;
        return self;
    }
}
