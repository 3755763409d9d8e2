/*
 * Writes each test event as one timestamped line to a text file, appending to any existing
 * contents. Each listener callback passes a verb to AddLine, and debugger-break requests are
 * ignored.
 */
using System;
using System.IO;

namespace ntTest
{
	class LogTextFile : TestListener
	{
		protected StreamWriter outputStream;
	
		public LogTextFile(string filename)
		{
			outputStream = new StreamWriter(filename, true); // appending!
		}

		private string TestName(TestResultInfo t)
		{
			string resultName = t.testClass.ToString();

			// Results without a method, such as those built by setResult, are named by their class
			// alone.
			if (t.theMethod != null)
				resultName += "." + t.theMethod.Name;

			return resultName;
		}

		public void testStarted(TestResultInfo t)
		{
			AddLine(t, "started");
		}
	
		public void addSuccess(TestResultInfo t)
		{
			AddLine(t, "succeeded");
		}

		private void AddLine(TestResultInfo t, string code)
		{
			outputStream.WriteLine(DateTime.Now.ToString() + " - Test " + code + ": " + 
				TestName(t) + " " + t.resultDescription);
			// Flushing after every line keeps the file current even if Close is never called.
			outputStream.Flush();
		}

		public void addFailure(TestResultInfo t)
		{
			AddLine(t, "failed");
		}

		public void CheckIfWantToBreakIntoDebugger(TestResultInfo t)
		{
			// don't do anything!
		}

		public void Close()
		{
			if (outputStream == null)
				return;

			outputStream.Close(); 

			outputStream = null;
		}
	}
}
