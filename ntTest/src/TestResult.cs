/*
 * Collects test outcomes by counting started tests and failures, and forwards every event to the
 * registered listeners in registration order. setResult turns a pass/fail result into a success or
 * failure event and keeps that result for GetResult until ResetResult clears it.
 */
using System.Collections.Generic;

namespace ntTest
{
	/// <summary>
	/// Summary description for TestResult.
	/// </summary>
	 
	public class TestResult : ITestResult
	{
		protected int numTests;
		protected int _numFailures;

		public virtual void addListener(TestListener aListener)
		{
			listeners.Add(aListener);
		}

		public virtual void addSuccess(TestResultInfo testInfo)
		{
			foreach(TestListener aListener in listeners)
			    aListener.addSuccess(testInfo);
		}

		public virtual void addFailure(TestResultInfo testInfo)
		{
			// The failure count rises before any listener is told, so a listener that reads
			// numFailures already sees this failure.
			this._numFailures++;
			foreach(TestListener aListener in listeners)
				aListener.addFailure(testInfo); 
		}

		public virtual void testStarted(TestResultInfo testInfo)
		{
			foreach(TestListener aListener in listeners)
				aListener.testStarted(testInfo); 

			// Unlike failures, the started count rises only after all listeners have been
			// notified.
			numTests++;
		}

		public int testsCount()
		{
			return numTests;
		}

		public int numFailures()
		{
			return _numFailures;
		}

		protected InTrackTestResult res = null;
		
		public void setResult(ITest theTest, InTrackTestResult _res)
		{
			res = _res;

			// The null method marks a class-level entry, and a null result throws here.
			if (!res.Success())
				addFailure(new TestResultInfo(theTest, null, res.ToString()));
			else 
				addSuccess(new TestResultInfo(theTest, null, res.ToString()));
		}

		public void ResetResult()
		{
			res = null;
		}

		public InTrackTestResult GetResult()
		{
			return res;
		}

		protected List<TestListener> listeners = new List<TestListener>();
		public virtual void CheckIfWantToBreakIntoDebugger(TestResultInfo testInfo)
		{
			foreach(TestListener aListener in listeners)
				aListener.CheckIfWantToBreakIntoDebugger(testInfo); 
		}

	}

	public interface ITestResult
	{
		void setResult(ITest theTest, InTrackTestResult res);
		void addFailure(TestResultInfo t);
		void addSuccess(TestResultInfo t);
		void testStarted(TestResultInfo t);
		int testsCount();
		int numFailures();
		void CheckIfWantToBreakIntoDebugger(TestResultInfo t);
	}
}
