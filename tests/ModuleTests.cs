/*
 * Checks the module's load and unload: running Module1's static constructor must create the
 * at-exit lock, both at-exit lists and the exit registration, and the app-domain unload handler
 * must tear all of it down. A load in a domain lacking the native library must report the failure
 * along with its cause.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using CrtImplementationDetails;
using Xunit;

public unsafe class ModuleTests
{
	[Fact]
	public void FirstUseLoadsTheModuleAndTheUnloadHandlerRunsItsExitEntries()
	{
		// A static constructor runs at most once per app domain, so a repeat call here does
		// nothing.
		RuntimeHelpers.RunClassConstructor(typeof(Module1).TypeHandle);
		Assert.True(Module1.AtExitLockExists());
		fixed (ObjectHandle* slot = &Module1.valueSlot) {
			// the at-exit lock loads as the object stored in its slot
			Assert.IsType<object>(Module1.LoadHandleValue(slot));
		}
		Assert.True(Module1.__onexitbegin_m != null);
		// The encoded begin and end differ only once an entry has been added to the app-domain
		// list.
		Assert.True(Module1.__onexitbegin_app_domain != Module1.__onexitend_app_domain);
		Assert.Equal(1, Module1.exitRegistered);

		// Calling the handler directly lets the fields be read in this same domain afterwards.
		Module1.OnAppDomainUnload(AppDomain.CurrentDomain, EventArgs.Empty);
		Assert.False(Module1.AtExitLockExists());
		Assert.True(Module1.__onexitbegin_m == null && Module1.__onexitbegin_app_domain == null);
		Assert.False(Module1.initializedPerProcess || Module1.initializedNative || Module1.initializedNativeFromStartup);
		Assert.Equal(Progress.State.Uninitialized, Module1.__native_startup_state);
		Assert.Equal(0, Module1.appDomainCount);
	}

	[Fact]
	public void ALoadWithoutTheNativeLibraryReportsTheFailureWithItsCause()
	{
		// Only the two managed assemblies are copied, so the new domain's base folder has no
		// native GameCLR library.
		string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		foreach (var assembly in new[] { typeof(Module1).Assembly, typeof(ModuleTests).Assembly }) {
			File.Copy(assembly.Location, Path.Combine(dir, Path.GetFileName(assembly.Location)));
		}
		AppDomain domain = AppDomain.CreateDomain("without libGameCLR", null, new AppDomainSetup { ApplicationBase = dir });
		try {
			// The callback runs inside the new domain, so its results come back as strings through
			// domain data.
			domain.DoCallBack(LoadModule);
			Assert.StartsWith("The C++ module failed to load", (string)domain.GetData("message"));
			Assert.Equal(typeof(DllNotFoundException).FullName, domain.GetData("cause"));
		} finally {
			AppDomain.Unload(domain);
			Directory.Delete(dir, true);
		}
	}

	static void LoadModule()
	{
		try {
			RuntimeHelpers.RunClassConstructor(typeof(Module1).TypeHandle);
		} catch (TypeInitializationException e) {
			AppDomain.CurrentDomain.SetData("message", e.InnerException.Message);
			// TypeInitializationException wraps the load error, whose own inner exception, if any,
			// is the cause.
			AppDomain.CurrentDomain.SetData("cause", e.InnerException.InnerException?.GetType().FullName);
		}
	}
}
