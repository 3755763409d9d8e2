// Replacement for the C++/CLI runtime's ModuleLoadException (the runtime's managed part is not
// available here): what a failed module load throws.
using System;

internal class ModuleLoadException : Exception
{
	/// <summary>
	/// Message of an exception raised while undoing a failed load.
	/// </summary>
	public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

	/// <summary>
	/// The exception raised while undoing the load, when there was one.
	/// </summary>
	public Exception NestedException;

	public ModuleLoadException(string message) : base(message) { }

	public ModuleLoadException(string message, Exception innerException) : base(message, innerException) { }

	public ModuleLoadException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
	{
		NestedException = nestedException;
	}
}
