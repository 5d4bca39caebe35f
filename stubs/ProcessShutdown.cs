// Stand-in for the C++/CLI runtime's module-load classes (the <msclr> start-up support) that
// Module1's start-up and shutdown code names: the load exceptions, the load progress, the module
// marker, the language-support block and the unload-handler registry.
using System;
using System.Runtime.InteropServices;

namespace ProcessShutdown
{
	internal enum Progress
	{
		NotStarted
	}

	internal class ModuleLoadException : Exception
	{
		public ModuleLoadException(string message) : base(message)
		{
		}

		public ModuleLoadException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		public readonly Exception NestedException;

		public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
		{
			NestedException = nestedException;
		}
	}

	internal class ThisModule
	{
	}

	/// <summary>
	/// Holds the gcroot message slot (a GCHandle) at +0.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct LanguageSupport
	{
	}

	namespace ModuleUninitializer
	{
		internal static class _ModuleUninitializer
		{
			/// <summary>
			/// The handler runs when the domain unloads or the process exits.
			/// </summary>
			internal static void AddHandler(EventHandler handler)
			{
				AppDomain.CurrentDomain.DomainUnload += handler;
				AppDomain.CurrentDomain.ProcessExit += handler;
			}
		}
	}
}
