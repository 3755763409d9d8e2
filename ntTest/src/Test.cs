/*
 * Declares the contracts for tests, for the result collector they report to, and for listeners
 * notified of each test event.
 */
namespace ntTest
{
	public interface TestListener
	{
		void testStarted(TestResultInfo t);
		void addSuccess(TestResultInfo t);
		void addFailure(TestResultInfo t);
		void CheckIfWantToBreakIntoDebugger(TestResultInfo t);
	}

	public interface ITest
	{
		int countTestCases();
		void run(ITestResult result);
	}

	public interface InTrackTestResult
	{
		bool Success();
	}
}
