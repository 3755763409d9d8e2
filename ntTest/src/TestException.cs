using System;

namespace ntTest
{
	/// <summary>
	/// Summary description for TestException.
	/// </summary>
	public class TestException : System.ApplicationException
	{
		/// <summary>
		/// The text is available through Message.
		/// </summary>
		public TestException(string s) : base(s)
		{}
	}
}
