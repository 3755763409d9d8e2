/*
 * Runs one ITest through a TestResult with two listeners, a text log and a LogForm shown in a
 * plain Form. The window size is restored from an XML file next to the log and saved back
 * afterwards. That file is then reloaded to show the round trip.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ntTest;

// Runs a small test through TestResult, logging to a text file and to a LogForm in a window.
class AdditionTest : ITest
{
    /// <summary>
    /// Two, matching the two testStarted/setResult pairs that run reports.
    /// </summary>
    public int countTestCases() { return 2; }

    public void run(ITestResult result)
    {
        result.testStarted(new TestResultInfo(this, GetType().GetMethod("run"), "2 + 2"));
        result.setResult(this, new BoolResult(2 + 2 == 4, "2 + 2 is 4"));
        result.testStarted(new TestResultInfo(this, GetType().GetMethod("run"), "2 * 3"));
        // 2 * 3 == 5 is false, so this BoolResult carries false.
        result.setResult(this, new BoolResult(2 * 3 == 5, "2 * 3 is not 5"));
    }
}

class LogFormListener : TestListener
{
    LogForm logForm;
    public LogFormListener(LogForm logForm) { this.logForm = logForm; }
    public void testStarted(TestResultInfo t) { logForm.AddMessage("started", t.testClass.ToString(), t.resultDescription); }
    public void addSuccess(TestResultInfo t) { logForm.AddMessage("succeeded", t.testClass.ToString(), t.resultDescription); }
    public void addFailure(TestResultInfo t) { logForm.AddMessage("failed", t.testClass.ToString(), t.resultDescription); }
    public void CheckIfWantToBreakIntoDebugger(TestResultInfo t) { }
}

static class Program
{
    static void Main(string[] args)
    {
        // The default log name is resolved against the current directory. The config path is
        // derived from the log's, so "run.log" gives "run.config.xml".
        string logFile = Path.GetFullPath(args.Length > 0 ? args[0] : "ntTest.log");
        string configFile = Path.ChangeExtension(logFile, ".config.xml");

        TesterConfiguration config = TesterConfiguration.FlapDeSerialize(configFile);
        // Math.Max keeps the window at least 400 by 260 even when the saved size is smaller or
        // zero.
        var form = new Form { Text = "ntTest", Location = config.Location, Width = Math.Max(config.Width, 400), Height = Math.Max(config.Height, 260) };
        var logForm = new LogForm { Dock = DockStyle.Fill };
        form.Controls.Add(logForm);
        form.Show();

        var log = new LogTextFile(logFile);
        var result = new TestResult();
        result.addListener(log);
        result.addListener(new LogFormListener(logForm));
        new AdditionTest().run(result);
        log.Close();
        // The form was shown without Application.Run, so DoEvents is what lets it handle its
        // pending messages before the sizes are read and it closes.
        Application.DoEvents();

        config.Width = form.Width;
        config.Height = form.Height;
        config.FlapSerialize(configFile);
        TesterConfiguration reloaded = TesterConfiguration.FlapDeSerialize(configFile);
        form.Close();

        Console.WriteLine("tests started: " + result.testsCount() + ", failures: " + result.numFailures());
        Console.WriteLine("log written to " + logFile);
        Console.WriteLine("configuration saved to " + configFile + " and reloaded: " + reloaded.Width + "x" + reloaded.Height);
    }
}
