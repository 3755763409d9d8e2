using System.Reflection;

namespace ntTest
{
	/// <summary>
	/// What a TestResult hands its listeners: the test, the method that ran (null for results
	/// from setResult) and the result's description.
	/// </summary>
	public class TestResultInfo
	{
		public ITest testClass;
		public MethodInfo theMethod;
		public string resultDescription;

		public TestResultInfo(ITest testClass, MethodInfo theMethod, string resultDescription)
		{
			this.testClass = testClass;
			this.theMethod = theMethod;
			this.resultDescription = resultDescription;
		}
	}
}
