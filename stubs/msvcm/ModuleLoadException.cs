// Replacement for the C++/CLI runtime's ModuleLoadException (the runtime's managed part is not
// available here): what a failed module load throws.
using System;

internal class ModuleLoadException : Exception
{
	/// <summary>
	/// Message of an exception raised while undoing a failed load.
	/// </summary>
	public const string Nested = "The C++ module failed to load, and undoing the load raised a further exception.\n";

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
