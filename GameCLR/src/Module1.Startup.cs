using System;
using System.Runtime.InteropServices;
using CrtImplementationDetails;

// The rest of the module's start-up and unload, which C++/CLI runs from the module constructor:
// the default domain's flags, the process and app-domain at-exit lists and the lock that guards them.
internal unsafe partial class Module1 {
	/// <summary>
	/// Makes the handle that carries the current step's message, then loads. The finally frees the
	/// handle even when loading throws.
	/// </summary>
	static Module1() {
		LanguageSupport languageSupport;
		CreateNativeHandle(&languageSupport);
		try {
			LoadNativeModule(&languageSupport);
		} finally {
			FreeNativeHandle(&languageSupport);
		}
	}
	/// <summary>
	/// uint.MaxValue means that no reason was recorded.
	/// </summary>
	internal static uint __native_dllmain_reason = uint.MaxValue;
	internal static uint __native_vcclrit_reason = uint.MaxValue;
	internal static Progress.State __native_startup_state;
	// The default domain's state; initializedNativeFromStartup: its native part was initialized by this module's start-up.
	internal static bool initializedPerProcess, defaultDomainEntered, initializedNative, initializedNativeFromStartup;
	// How many app domains have the module loaded.
	internal static int appDomainCount;
	// The process at-exit list: its size, and its begin and end, encoded.
	internal static uint __exit_list_size_m;
	internal static void** __onexitbegin_m, __onexitend_m;

	// The module has per-process initialization: its at-exit list.
	internal static bool HasPerProcess() {
		return true;
	}
	// The module has a native half.
	internal static bool HasNative() {
		return true;
	}
	// Initializes the default domain: enters it, so that it is uninitialized at the end.
	internal static void InitializeDefaultDomain() {
		NoOpCallback(null);
		defaultDomainEntered = true;
	}
	// Initializes the module, step by step; self holds the message of the step that runs.
	internal static void InitializeModule(LanguageSupport* self) {
		// All of these resets run before any check below, so a load starts from cleared flags.
		ResetExitGuard();
		ResetStartupState();
		ResetUnloadPending();
		ResetLoadState();
		ResetExitRegistered();
		ResetExitState();
		ResetShutdownState();
		// On the first load both conditions hold. This step sets its message and then enters the
		// default domain.
		if (ShouldRunStartup()) {
			ReportAppDomainInitFailure(self);
		}
		// Native start-up runs once per process. Recording Started stops ShouldRunStartup from
		// counting it as not begun.
		if (HasNative() && !initializedNative) {
			__native_startup_state = Progress.State.Started;
			__security_init_cookie();
			__native_startup_state = Progress.State.Completed;
			initializedNative = true;
			initializedNativeFromStartup = true;
		}
		if (HasPerProcess() && !initializedPerProcess) {
			_initatexit_m();
			initializedPerProcess = true;
		}
		// The app-domain list is built on every load. The lock's release then becomes its first
		// entry, so it runs last.
		_initatexit_app_domain();
		RegisterAtExit();
		// This is set before the unload events are hooked, so OnAppDomainUnload acts only once the
		// list exists.
		exitRegistered = 1;
		RegisterUnloadEvents(self);
	}
	// Uninitializes the default domain.
	internal static void UninitializeDefaultDomain() {
		// Runs the process list only if the default domain was entered at load.
		if (IsFinalized()) {
			RunExitCallbacks(null);
		}
	}
	// Creates the at-exit lock.
	internal static void CreateAtExitLock() {
		fixed (ObjectHandle* slot = &valueSlot) {
			StoreHandleValue(slot, new object());
		}
	}
	// Whether the at-exit lock exists.
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AtExitLockExists() {
		fixed (ObjectHandle* slot = &valueSlot) {
			return LoadHandleValue(slot) != null;
		}
	}
	/// <summary>
	/// ObjectHandle holds 4 bytes, so the GCHandle is stored as an int. That fits only a 32-bit
	/// process.
	/// </summary>
	internal static void AllocHandleValue(ObjectHandle* self, object value) {
		*(int*)self = (int)GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	}
	// The app domain's at-exit entry: frees the at-exit lock.
	internal static void FreeAtExitLock() {
		fixed (ObjectHandle* slot = &valueSlot) {
			FreeGcHandle((StringHandle*)slot);
		}
	}
	/// <summary>
	/// Appends func under the lock, which must already exist. When full, the list doubles, for
	/// example from 32 to 64 entries. end is rebuilt from its offset because ReAllocHGlobal may
	/// move the block.
	/// </summary>
	internal static void _atexit_m_appdomain(delegate*<void> func) {
		fixed (ObjectHandle* slot = &valueSlot) {
			lock (LoadHandleValue(slot)) {
				void** begin = (void**)_decode_pointer(__onexitbegin_app_domain);
				void** end = (void**)_decode_pointer(__onexitend_app_domain);
				if (end - begin == __exit_list_size_app_domain) {
					__exit_list_size_app_domain *= 2;
					void** grown = (void**)Marshal.ReAllocHGlobal((IntPtr)begin, (IntPtr)(__exit_list_size_app_domain * sizeof(void*))).ToPointer();
					end = grown + (end - begin);
					__onexitbegin_app_domain = (void**)_encode_pointer(grown);
				}
				*end = (void*)func;
				__onexitend_app_domain = (void**)_encode_pointer(end + 1);
			}
		}
	}
	internal static void _app_exit_callback() {
		RunAtExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain);
	}
	internal static void _exit_callback() {
		RunAtExitList(ref __onexitbegin_m, ref __onexitend_m);
	}
	// Runs the entries of an encoded at-exit list, last first, then frees it.
	private static void RunAtExitList(ref void** encodedBegin, ref void** encodedEnd) {
		// A list that was never built, or has already run, is null, so nothing runs.
		if (encodedBegin == null) {
			return;
		}
		void** begin = (void**)_decode_pointer(encodedBegin);
		// Entries run last-added first.
		for (void** entry = (void**)_decode_pointer(encodedEnd); entry != begin; ) {
			((delegate*<void>)*--entry)();
		}
		Marshal.FreeHGlobal((IntPtr)begin);
		// Nulling both pointers makes a later call return at once.
		encodedBegin = null;
		encodedEnd = null;
	}
}
