/*
 * Bridges managed code and a native game library: static fields track load and shutdown state,
 * AppDomain unload and process-exit events drive exit callbacks, and extern declarations expose
 * native entry points. LoadNativeModule counts the domain and runs initialization. On failure it
 * undoes the count, runs exit callbacks and throws FileLoadException with the last stored stage
 * message. That message lives in a GCHandle whose integer value occupies the first four bytes of
 * the native struct, so AllocGcHandle must run before SetHandleTarget or GetHandleTarget, and
 * FreeGcHandle after. Game helpers read native event structs at fixed byte offsets and pass debug
 * text to registered managed callbacks.
 */
using System;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Microsoft.VisualC;
using System.Diagnostics;
using System.Reflection;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using std;
using CrtImplementationDetails;

internal unsafe partial class Module1 {
	/// <summary>
	/// A reason of uint.MaxValue means unset; the checks below treat 1 as process attach and 0 as
	/// process detach.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllMainReasonSet() {
		return __native_dllmain_reason != uint.MaxValue;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllMainProcessAttach() {
		return __native_dllmain_reason == 1;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllMainProcessDetach() {
		return __native_dllmain_reason == 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsVcclrReasonSet() {
		return __native_vcclrit_reason != uint.MaxValue;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsOtherDllMainReason() {
		// True when no DllMain reason is stored, when a vcclrit reason is stored, or when the
		// stored reason is neither 1 nor 0. For example, reason 2 with vcclrit unset gives true,
		// while reason 1 with vcclrit unset gives false.
		return __native_dllmain_reason == uint.MaxValue || __native_vcclrit_reason != uint.MaxValue || (__native_dllmain_reason != 1 && __native_dllmain_reason != 0);
	}
	/// <summary>
	/// Ignores the cookie and returns 0 in every case; the KeepAlive call does not affect the
	/// result.
	/// </summary>
	internal static int NoOpCallback(void* cookie) {
		GC.KeepAlive(int.MaxValue);
		return 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ShouldRunStartup() {
		// Startup is needed if per-process init exists but has not run, or if native init exists,
		// has not run, and native startup is still Uninitialized. A native startup already in
		// progress blocks the second branch.
		return HasPerProcess() && !initializedPerProcess || HasNative() && !initializedNative && __native_startup_state == Progress.State.Uninitialized;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsFinalized() {
		// Returns defaultDomainEntered; no separate finalization flag is read.
		return defaultDomainEntered;
	}
	/// <summary>
	/// Each Reset method zeroes one shared state field. Clearing exitGuard lets OnAppDomainUnload
	/// run its exit work again.
	/// </summary>
	internal static void ResetExitRegistered() {
		exitRegistered = 0;
	}
	internal static void ResetExitGuard() {
		exitGuard = 0;
	}
	internal static void ResetUnloadPending() {
		unloadPending = false;
	}
	internal static void ResetExitState() {
		exitState = 0;
	}
	internal static void ResetLoadState() {
		loadState = 0;
	}
	internal static void ResetShutdownState() {
		shutdownState = 0;
	}
	internal static void ResetStartupState() {
		startupState = 0;
	}
	internal static void ReportAppDomainInitFailure(LanguageSupport* self) {
		// The stage message is stored before the call, so if InitializeDefaultDomain throws,
		// LoadNativeModule reports this text.
		SetHandleTarget((StringHandle*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultDomain();
	}
	[DebuggerStepThrough]
	internal static void RegisterUnloadEvents(LanguageSupport* self) {
		SetHandleTarget((StringHandle*)self, "The C++ module failed to load during registration for the unload events.\n");
		// One handler is attached to both DomainUnload and ProcessExit; exitGuard in
		// OnAppDomainUnload keeps its body to a single run.
		RegisterUnloadHandler(new EventHandler(OnAppDomainUnload));
	}
	internal static void OnAppExit() {
		_app_exit_callback();
	}
	/// <summary>
	/// Runs the exit callbacks, then clears the init flags. _cexit and the native startup reset run
	/// only when native init came from this startup path. Returns 0.
	/// </summary>
	internal static int RunExitCallbacks(void* cookie) {
		_exit_callback();
		initializedPerProcess = false;
		if (initializedNativeFromStartup) {
			_cexit();
			__native_startup_state = 0;
			initializedNativeFromStartup = false;
		}
		initializedNative = false;
		return 0;
	}
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void OnAppDomainUnload(object source, EventArgs arguments) {
		// Does nothing until exit handling is registered. Interlocked.Exchange admits only the
		// first caller, so when ProcessExit follows DomainUnload, the second call sees exitGuard
		// already 1 and skips.
		if (exitRegistered != 0 && Interlocked.Exchange(ref exitGuard, 1) == 0) {
			// Decrements before the callbacks, and only the domain that brings the count to zero
			// tears down the default domain. With two domains loaded, the first goes 2 to 1 with
			// no teardown; the second goes 1 to 0 and tears down.
			bool lastDomain = Interlocked.Decrement(ref appDomainCount) == 0;
			_app_exit_callback();
			if (lastDomain) {
				UninitializeDefaultDomain();
			}
		}
	}
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal static void CleanupAfterFailure(LanguageSupport* self, Exception innerException) {
		try {
			bool lastDomain = Interlocked.Decrement(ref appDomainCount) == 0;
			OnAppExit();
			if (lastDomain) {
				UninitializeDefaultDomain();
			}
		} catch (Exception ex) {
			ReportNestedLoadFailure(innerException, ex);
		} catch {
			ReportNestedLoadFailure(innerException, (Exception)null);
		}
	}
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal static void LoadNativeModule(LanguageSupport* self) {
		bool domainCounted = false;
		// The constrained region is prepared before entry so the finally below runs to completion
		// once the try is entered.
		RuntimeHelpers.PrepareConstrainedRegions();
		try {
			// A later SetHandleTarget on self, as in ReportAppDomainInitFailure or
			// RegisterUnloadEvents, replaces this text, so the catch reports the last stage
			// stored.
			SetHandleTarget((StringHandle*)self, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
			} finally {
				// The increment and the flag sit in a finally so they happen together. The flag
				// tells the catch blocks whether the count must be undone.
				Interlocked.Increment(ref appDomainCount);
				domainCounted = true;
			}
			InitializeModule(self);
		} catch (Exception ex) {
			if (domainCounted) {
				CleanupAfterFailure(self, ex);
			}
			// Cleanup runs first so counters are restored; ReportLoadFailure then always throws,
			// wrapping ex.
			ReportLoadFailure(GetHandleTarget((StringHandle*)self), ex);
		} catch {
			if (domainCounted) {
				CleanupAfterFailure(self, (Exception)null);
			}
			ReportLoadFailure(GetHandleTarget((StringHandle*)self), (Exception)null);
		}
	}
	/// <summary>
	/// Allocates the message handle in place and returns the same pointer for chaining.
	/// </summary>
	internal static LanguageSupport* CreateNativeHandle(LanguageSupport* self) {
		AllocGcHandle((StringHandle*)self);
		return self;
	}
	internal static void FreeNativeHandle(LanguageSupport* self) {
		FreeGcHandle((StringHandle*)self);
	}
	[DebuggerStepThrough]
	internal static StringHandle* AllocGcHandle(StringHandle* self) {
		// Creates an empty handle and stores its integer value in the first four bytes of self,
		// the only place it is kept.
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}
	[DebuggerStepThrough]
	internal static void FreeGcHandle(StringHandle* self) {
		// Rebuilds the handle from the stored int and frees it, then zeroes the slot so no stale
		// handle value remains.
		IntPtr intPtr = new IntPtr(*(int*)self);
		((GCHandle)intPtr).Free();
		*(int*)self = 0;
	}
	[DebuggerStepThrough]
	internal static StringHandle* SetHandleTarget(StringHandle* self, string output) {
		// Requires AllocGcHandle to have filled the slot. Setting Target replaces the previous
		// string, which can then be collected.
		IntPtr intPtr = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)intPtr;
		handle.Target = output;
		return self;
	}
	internal static string GetHandleTarget(StringHandle* self) {
		IntPtr intPtr = new IntPtr(*(int*)self);
		return (string)((GCHandle)intPtr).Target;
	}
	internal static void RegisterAtExit() {
		// Adds FreeAtExitLock to the per-appdomain exit list.
		_atexit_m_appdomain(&FreeAtExitLock);
	}
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnsureInitialized() {
		// Creates the lock only if it is missing, then checks again. The result says whether the
		// lock exists after the attempt, not whether this call created it.
		if (!AtExitLockExists()) {
			CreateAtExitLock();
		}
		return AtExitLockExists();
	}
	[DebuggerStepThrough]
	internal static int _initatexit_m() {
		bool flag = true;
		// Stays 0 if the lock could not be made, and the list pointers are then left untouched.
		int result = 0;
		if (EnsureInitialized() == flag) {
			// Allocates room for 32 pointers, which is 256 bytes with 8-byte pointers. The pointer
			// is stored encoded, and begin equals end so the list starts empty; the size field
			// counts entries, not bytes.
			__onexitbegin_m = (void**)_encode_pointer(Marshal.AllocHGlobal(32 * sizeof(void*)).ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size_m = 32u;
			result = 1;
		}
		return result;
	}
	[DebuggerStepThrough]
	internal static int _initatexit_app_domain() {
		bool flag = true;
		if (EnsureInitialized() == flag) {
			__onexitbegin_app_domain = (void**)_encode_pointer(Marshal.AllocHGlobal(32 * sizeof(void*)).ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		// Returns 1 whether or not the lock exists; the list is set up only when it does.
		return 1;
	}
	[DebuggerStepThrough]
	internal static void StoreHandleValue(ObjectHandle* self, object value) {
		// The slot is zeroed before AllocHandleValue stores a handle for value there.
		int* ptr = (int*)self;
		*ptr = 0;
		AllocHandleValue(self, value);
	}
	[DebuggerStepThrough]
	internal static object LoadHandleValue(ObjectHandle* self) {
		// A zero slot means no handle and gives null. Otherwise the int is turned back into a
		// GCHandle and its target is returned.
		uint num = (uint)(*(int*)self);
		if (num != 0) {
			IntPtr intPtr = new IntPtr(num);
			return GCHandle.FromIntPtr(intPtr).Target;
		}
		return null;
	}
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle() {
		// Handle of the module that defines ThisModule; ResolveMethodPointer resolves tokens
		// against it.
		return typeof(ThisModule).Module.ModuleHandle;
	}
	[DebuggerStepThrough]
	internal static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken) {
		ModuleHandle moduleHandle = GetThisModuleHandle();
		RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
		IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
	internal static sbyte* GetLogicErrorMessage(logic_error* self) {
		// Both error types hold their message string 12 bytes into the object, and GetStringChars
		// returns its character data.
		return GetStringChars((NativeString*)((nint)self + 12));
	}
	internal static sbyte* GetRuntimeErrorMessage(runtime_error* self) {
		return GetStringChars((NativeString*)((nint)self + 12));
	}
	internal static void DispatchDebugEvent(Game.Types.Event* evt) {
		// The string 8 bytes into the event is copied once into a managed string, then passed to
		// each registered debug callback in list order. With no callbacks, nothing is called.
		string text = new string(GetStringChars((NativeString*)((nint)evt + 8)));
		List<GameCLR.Engine.DebugCallback>.Enumerator enumerator = GameCLR.Engine.ENGINE._debugCallbacks.GetEnumerator();
		if (enumerator.MoveNext()) {
			do {
				enumerator.Current(text);
			} while (enumerator.MoveNext());
		}
	}
	[SpecialName]
	internal static D3DXFLOAT16* CopyHalfFloat(D3DXFLOAT16* _Left, D3DXFLOAT16* _Right) {
		*(ushort*)(nint)_Left = *(ushort*)(nint)_Right;
		return _Left;
	}
	/// <summary>
	/// Always runs the destructor; bit 0 of flags also frees the memory. Flags 1 destroys and
	/// frees, flags 0 only destroys.
	/// </summary>
	internal static void* DestroyGame(Game.GameBase* game, uint flags) {
		DestructGame(game);
		if ((flags & 1) != 0) {
			delete(game);
		}
		return game;
	}
	internal static uint GetEventType(Game.Types.Event* Event) {
		// The event type is the 32-bit int stored 4 bytes into the event.
		return (uint)*(int*)((nint)Event + 4);
	}
	internal static void LogEventType(Game.Types.Event* Event) {
		uint eventType = GetEventType(Event);
		// Only types 0, 1 and 5 have their own messages; any other value, such as 3, logs the
		// unknown-event text.
		switch (eventType) {
			case 0u:
			System.Diagnostics.Debug.WriteLine("Game Started");
			break;
			case 1u:
			System.Diagnostics.Debug.WriteLine("Game Ended");
			break;
			case 5u:
			System.Diagnostics.Debug.WriteLine("Test Event Triggered");
			break;
			default:
			System.Diagnostics.Debug.WriteLine("Unknown Event Triggered");
			break;
		}
	}
	/// <summary>
	/// Set to 1 by the first OnAppDomainUnload call that passes, so later unload or exit events
	/// skip the exit work.
	/// </summary>
	[FixedAddressValueType]
	internal static int exitGuard;

	[FixedAddressValueType]
	internal static Progress.State startupState;

	[FixedAddressValueType]
	internal static bool unloadPending;

	[FixedAddressValueType]
	internal static Progress.State loadState;

	/// <summary>
	/// Nonzero once exit handling is registered; OnAppDomainUnload does nothing while it is 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int exitRegistered;

	[FixedAddressValueType]
	internal static Progress.State exitState;

	[FixedAddressValueType]
	internal static Progress.State shutdownState;

	/// <summary>
	/// Capacity of the app-domain exit list in entries, set to 32 by _initatexit_app_domain.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Its first four bytes hold a GCHandle value, or 0 for none, as StoreHandleValue and
	/// LoadHandleValue treat it.
	/// </summary>
	[FixedAddressValueType]
	internal static ObjectHandle valueSlot;

	/// <summary>
	/// Begin and end are stored encoded, and the list is empty while they are equal.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void** __onexitbegin_app_domain;

	[FixedAddressValueType]
	internal static unsafe void** __onexitend_app_domain;

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _getFiberPtrId();

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _amsg_exit(int _Code);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void __security_init_cookie();

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.StdCall, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Sleep(uint _dwMilliseconds);

	/// <summary>
	/// Always throws, so code after a call does not run. This overload wraps an inner exception;
	/// the native overload below takes only text.
	/// </summary>
	public static void ReportLoadFailure(string message, Exception innerException) {
		throw new System.IO.FileLoadException(message, innerException);
	}

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ReportLoadFailure(string message);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void InvokeNativeHelper();

	/// <summary>
	/// Always throws, carrying both the load failure and the failure raised while cleaning up after
	/// it.
	/// </summary>
	public static void ReportNestedLoadFailure(Exception innerException, Exception nestedException) {
		throw new AggregateException("The C++ module failed to load, and cleaning up after it failed as well.\n", innerException, nestedException);
	}

	public static void RegisterUnloadHandler(EventHandler _func) {
		// The same handler is attached to both events, so it can be raised twice;
		// OnAppDomainUnload's exitGuard absorbs the second call.
		AppDomain.CurrentDomain.DomainUnload += _func;
		AppDomain.CurrentDomain.ProcessExit += _func;
	}

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _cexit();

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void terminate();

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _encode_pointer(void* _Ptr);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _decode_pointer(void* _Ptr);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _encoded_null();

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* pExPtrs);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.ThisCall, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern NativeString* CopyStringValue(NativeString* self, NativeString* _Right);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.ThisCall, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DestroyStringValue(NativeString* self);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.ThisCall, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* GetStringChars(NativeString* self);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.ThisCall, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern NativeString* NativeStringAssign(NativeString* self, NativeString* _Right);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.ThisCall, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern NativeWString* NativeWStringAssign(NativeWString* self, NativeWString* _Right);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.ThisCall, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* GetExceptionWhat(exception* self);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void* AllocateNative(uint size);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void FireEvent(Game.Modules.EventLib.EventLib* self, Game.Types.Event* evt);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void RunCommand(Game.Modules.CommandLib.CommandLib* self, sbyte* commandLine);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void UpdateGame(Game.GameBase* self, long queryTime);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DestructGame(Game.GameBase* self);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void InitGame(Game.GameBase* self, HINSTANCE__* instance);

	/// <summary>
	/// Takes the storage to build the game in as self and returns it; DestroyGame later runs
	/// DestructGame on the same pointer.
	/// </summary>
	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern Game.GameBase* ConstructGame(Game.GameBase* self);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void FreeNative(void* ptr);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* @new(uint _Size);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.ThisCall, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern exception* CopyException(exception* self, exception* source);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.ThisCall, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DestructException(exception* self);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DeleteNative(void* _Ptr);

	[DllImport("GameCLR", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void delete(void* _Ptr);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern Game.Modules.EventLib.EventLib* ConstructEventLib(Game.Modules.EventLib.EventLib* self);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void ReleaseNative(void* ptr);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* AllocateNativeBlock(uint size);
}
