/*
 * Exercises the ntTest harness. `TestResult` passes each event to its listeners in the order they
 * were added and keeps test and failure counts. `setResult` reports a success or failure without a
 * method. `LogTextFile` appends one line per event until it is closed, `LogForm` fills a
 * four-column list, and `TesterConfiguration` round-trips through a file with defaults when the
 * file is missing.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ntTest;
using Xunit;

public class ntTestTests
{
    /// <summary>
    /// The smallest `ITest`: one case, an empty run, and the name "Sample" that appears in log
    /// lines.
    /// </summary>
    class Sample : ITest
    {
        public int countTestCases() { return 1; }
        public void run(ITestResult result) { }
        public override string ToString() { return "Sample"; }
    }

    /// <summary>
    /// Appends one name-prefixed entry per event to a shared list. It reads the owner's counters at
    /// call time, so the entries show which count had already changed when a listener was told.
    /// </summary>
    class Recorder : TestListener
    {
        public List<string> calls;
        public string name;
        public TestResult owner;
        public void testStarted(TestResultInfo t) { calls.Add(name + " started " + owner.testsCount()); }
        public void addSuccess(TestResultInfo t) { calls.Add(name + " success " + t.resultDescription + " " + (t.theMethod == null)); }
        public void addFailure(TestResultInfo t) { calls.Add(name + " failure " + owner.numFailures() + " " + t.resultDescription); }
        public void CheckIfWantToBreakIntoDebugger(TestResultInfo t) { calls.Add(name + " debugger"); }
    }

    [Fact]
    public void TestResultTellsEveryListenerInOrderAndCounts()
    {
        var calls = new List<string>();
        var result = new TestResult();
        result.addListener(new Recorder { calls = calls, name = "a", owner = result });
        result.addListener(new Recorder { calls = calls, name = "b", owner = result });
        var info = new TestResultInfo(new Sample(), typeof(Sample).GetMethod("run"), "x");

        result.testStarted(info);
        result.addFailure(info);
        result.CheckIfWantToBreakIntoDebugger(info);

        // "started 0" shows the test count is still 0 when listeners hear of the start. "failure
        // 1" shows the failure is already counted when listeners hear of it.
        Assert.Equal(new[] { "a started 0", "b started 0", "a failure 1 x", "b failure 1 x", "a debugger", "b debugger" }, calls);
        Assert.Equal(1, result.testsCount());
        Assert.Equal(1, result.numFailures());
    }

    [Fact]
    public void SetResultReportsWithoutMethodAndKeepsResultUntilReset()
    {
        var calls = new List<string>();
        var result = new TestResult();
        result.addListener(new Recorder { calls = calls, name = "a", owner = result });
        var good = new BoolResult(true, "fine");

        // A passing result reaches listeners through `addSuccess` with a null method ("True"), and
        // a failing one through `addFailure`. `GetResult` keeps the last result until
        // `ResetResult` clears it to null.
        result.setResult(new Sample(), good);
        result.setResult(new Sample(), new BoolResult(false, "broken"));

        Assert.Equal(new[] { "a success fine True", "a failure 1 broken" }, calls);
        Assert.False(result.GetResult().Success());
        result.ResetResult();
        Assert.Null(result.GetResult());
        Assert.Equal("", new BoolResult(true).ToString());
    }

    [Fact]
    public void LogTextFileAppendsLinesAndStopsAfterClose()
    {
        string file = Path.GetTempFileName();
        // Existing text must survive, since the log appends its lines after "earlier".
        File.WriteAllText(file, "earlier\n");
        var log = new LogTextFile(file);
        var result = new TestResult();
        result.addListener(log);

        result.addFailure(new TestResultInfo(new Sample(), typeof(Sample).GetMethod("run"), "bad"));
        result.setResult(new Sample(), new BoolResult(true, "ok"));
        // A second `Close` must not throw. After closing, `testStarted` throws
        // `NullReferenceException`, and the asserts check that the file holds only the two logged
        // lines.
        log.Close();
        log.Close();

        string[] lines = File.ReadAllLines(file);
        Assert.Equal(3, lines.Length);
        Assert.Equal("earlier", lines[0]);
        Assert.EndsWith(" - Test failed: Sample.run bad", lines[1]);
        Assert.EndsWith(" - Test succeeded: Sample ok", lines[2]);
        Assert.Throws<System.NullReferenceException>(() => log.testStarted(new TestResultInfo(new Sample(), null, "late")));
        File.Delete(file);
    }

    [Fact]
    public void LogFormAddsRowsInColumnOrderAndShowsNewest()
    {
        using (var form = new Form())
        {
            var logForm = new LogForm();
            form.Controls.Add(logForm);
            form.Show();
            // Thirty rows carry a test name and a final row has only a result. Columns run Time,
            // Result, Data, Test, the last row's Test cell is empty, and the view scrolls so that
            // the newest row is visible.
            for (int i = 0; i < 30; i++)
                logForm.AddMessage("failed", "Sample.run", "row " + i);
            logForm.AddMessage("started");

            var listView = (ListView)logForm.Controls[0];
            Assert.Equal(new[] { "Time", "Result", "Data", "Test" },
                new[] { listView.Columns[0].Text, listView.Columns[1].Text, listView.Columns[2].Text, listView.Columns[3].Text });
            ListViewItem row = listView.Items[29];
            Assert.Equal("failed", row.SubItems[1].Text);
            Assert.Equal("row 29", row.SubItems[2].Text);
            Assert.Equal("Sample.run", row.SubItems[3].Text);
            Assert.Equal("", listView.Items[30].SubItems[3].Text);
            Assert.True(listView.TopItem.Index > 0);
            Assert.True(listView.Items[30].Bounds.Bottom <= listView.ClientRectangle.Bottom);
        }
    }

    [Fact]
    public void TesterConfigurationRoundTripsAndDefaultsForMissingFile()
    {
        string file = Path.GetTempFileName();
        // Every field set here must come back after `FlapSerialize` and `FlapDeSerialize`. Reading
        // the deleted file gives Location (10, 10) and a 50 × 50 size.
        var config = new TesterConfiguration { debugUponFailure = true, Height = 300, Width = 400 };
        config.Location = new System.Drawing.Point(5, 7);
        config.isChecked.Add(true);
        config.isChecked.Add(false);

        config.FlapSerialize(file);
        TesterConfiguration back = TesterConfiguration.FlapDeSerialize(file);

        Assert.True(back.debugUponFailure);
        Assert.Equal(new System.Drawing.Point(5, 7), back.Location);
        Assert.Equal(300, back.Height);
        Assert.Equal(400, back.Width);
        Assert.Equal(new[] { true, false }, back.isChecked);
        File.Delete(file);

        TesterConfiguration missing = TesterConfiguration.FlapDeSerialize(file);
        Assert.Equal(new System.Drawing.Point(10, 10), missing.Location);
        Assert.Equal(50, missing.Height);
        Assert.Equal(50, missing.Width);
    }
}
