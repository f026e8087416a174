/*
 * Runs xUnit tests against Task's static API. The Steps helper empties AllTasks, adds numbered
 * steps and clears NeedSave before each check. IdsByText turns one job into sorted "Text:Id"
 * pairs, so assertions compare Ids without depending on list order. The assembly attribute turns
 * off parallel runs because every test reads and writes the same static list and flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TaskPrompter;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TaskPrompter.Tests
{
    /// <summary>
    /// Each test sets Task.AllTasks and Task.NeedSave itself; they are static, so tests run one at a time.
    /// </summary>
    public class TaskTests
    {
        /// <summary>
        /// Empties AllTasks, clears NeedSave and returns one new step per text, Ids 1..n in job "J".
        /// </summary>
        private static Task[] Steps(params string[] texts)
        {
            Task.AllTasks.Clear();
            Task[] steps = new Task[texts.Length];
            for (int i = 0; i < texts.Length; i++)
            {
                // Ids start at 1, so texts "A","B","C" get Ids 1, 2, 3.
                steps[i] = new Task(i + 1, "J");
                steps[i].Text = texts[i];
                Task.AllTasks.Add(steps[i]);
            }
            // Cleared last so each test begins with NeedSave false, whatever the previous test
            // left.
            Task.NeedSave = false;
            return steps;
        }

        private static string IdsByText(string jobName)
        {
            List<string> parts = new List<string>();
            foreach (Task t in Task.AllTasks)
            {
                if (t.JobName == jobName)
                    parts.Add(t.Text + ":" + t.Id);
            }
            // Ordinal sort by text gives a stable string, for example "A:1 B:3 C:4 N:2", even
            // though N sits last in the list.
            parts.Sort(StringComparer.Ordinal);
            return string.Join(" ", parts);
        }

        [Fact]
        public void LoadAllTasksReadsColumnsInOrderAndKeepsNeedSave()
        {
            DataTable table = new DataTable("Tasks");
            table.Columns.Add("Id", typeof(int));
            foreach (string name in new string[] { "Text", "Action", "JobName", "ActionType", "Timing", "TimingType" })
                table.Columns.Add(name, typeof(string));
            table.Rows.Add(4, "Open", @"C:\tools\run.exe", "J", "Run", null, null);
            DataSet data = new DataSet();
            data.Tables.Add(table);
            // With no texts Steps only empties the list; NeedSave is then set true to show that
            // loading does not clear it.
            Steps();
            Task.NeedSave = true;

            Task.LoadAllTasks(data);

            Task t = Assert.Single(Task.AllTasks);
            // The expected Display keeps only the file name, and the null Timing and TimingType
            // are expected back as empty strings.
            Assert.Equal(new object[] { 4, "Open", @"C:\tools\run.exe", "J", "Run", "run.exe", "", "" },
                new object[] { t.Id, t.Text, t.Action, t.JobName, t.ActionType, t.Display, t.Timing, t.TimingType });
            Assert.True(Task.NeedSave);
        }

        [Theory]
        [InlineData(@"C:\tools\run.exe", "run.exe")]
        [InlineData("notepad.exe", "notepad.exe")]
        public void GetDisplayNameKeepsTheFileName(string action, string expected)
        {
            Assert.Equal(expected, Task.GetDisplayName(action));
        }

        [Fact]
        public void AddTaskAndDeleteTaskSetNeedSave()
        {
            Steps("A");
            Task b = new Task(2, "J");
            Task.AddTask(b);
            Assert.True(Task.NeedSave);
            Assert.Contains(b, Task.AllTasks);

            Task.NeedSave = false;
            Task.DeleteTask(b);
            Assert.True(Task.NeedSave);
            Assert.DoesNotContain(b, Task.AllTasks);
        }

        [Fact]
        public void DeleteTasks4JobLeavesOtherJobs()
        {
            Task[] steps = Steps("A", "B", "C");
            // Only B leaves job J, so deleting J should leave B alone.
            steps[1].JobName = "K";

            Task.DeleteTasks4Job("J");

            Assert.Equal(new Task[] { steps[1] }, Task.AllTasks);
            Assert.True(Task.NeedSave);
        }

        [Fact]
        public void InsertTaskWithEqualIdGoesBeforeOtherwiseShiftsOnlyLaterSteps()
        {
            Task[] steps = Steps("A", "B", "C");
            // N has B's Id 2, so B and C are expected to move up to 3 and 4 while A keeps 1.
            Task.InsertTask(steps[1], new Task(2, "J") { Text = "N" }, "J");
            Assert.Equal("A:1 B:3 C:4 N:2", IdsByText("J"));
            Assert.True(Task.NeedSave);

            steps = Steps("A", "B", "C");
            // Id 3 is above B's Id 2, so only C is expected to shift, to 4.
            Task.InsertTask(steps[1], new Task(3, "J") { Text = "N" }, "J");
            Assert.Equal("A:1 B:2 C:4 N:3", IdsByText("J"));
        }

        [Fact]
        public void ReOrderTasksinJobNumbersFromOneAndMovesTheJobLast()
        {
            Task[] steps = Steps("A", "B", "C", "D");
            // J now holds Ids 3, 7 and 9 with gaps; renumbering is expected to give 1, 2, 3 in
            // that order and to place K's step first in the list.
            steps[0].Id = 3;
            steps[1].JobName = "K";
            steps[2].Id = 7;
            steps[3].Id = 9;

            Task.ReOrderTasksinJob("J");

            Assert.Equal(new Task[] { steps[1], steps[0], steps[2], steps[3] }, Task.AllTasks);
            Assert.Equal("A:1 C:2 D:3", IdsByText("J"));
        }

        [Fact]
        public void ReOrderTasksinJobKeepsAnInsertedStepInPlace()
        {
            Task[] steps = Steps("A", "B", "C");
            // The insert already leaves Ids 1 to 4 without gaps, so renumbering is expected to
            // change none of them.
            Task.InsertTask(steps[1], new Task(2, "J") { Text = "N" }, "J");

            Task.ReOrderTasksinJob("J");

            Assert.Equal("A:1 B:3 C:4 N:2", IdsByText("J"));
        }
    }
}
