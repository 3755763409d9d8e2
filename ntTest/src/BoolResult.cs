/*
 * Carries a pass/fail flag and an optional message, which ToString returns, so one object reports
 * both the outcome and its text.
 */
namespace ntTest
{
	/// <summary>
	/// Summary description for BoolResult.
	/// </summary>
	public class BoolResult : InTrackTestResult
	{
		public BoolResult(bool _success)
		{
			success = _success;
		}

		protected bool success;
		protected string message = "";

		public BoolResult(bool _success, string _message)
		{
			success = _success;
			message = _message;
		}

		public override string ToString()
		{
			return message;
		}

		public bool Success()
		{
			return success;
		}
	}
}
