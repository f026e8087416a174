/*
 * Builds a four-row Tasks table covering two jobs and loads it with Task.LoadAllTasks. It then
 * inserts, deletes and renumbers steps and deletes a whole job, printing after each call. All of
 * these calls act on the static Task.AllTasks and Task.NeedSave, so each printout reflects every
 * earlier call in order. Finally it builds a SettingVars and echoes its five values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TaskPrompter;

namespace Example
{
    /// <summary>
    /// Loads two jobs from a DataSet, edits one, deletes the other and prints what the library holds.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            DataTable table = new DataTable("Tasks");
            table.Columns.Add("Id", typeof(int));
            // Rows.Add fills values by position, so this column order (Id, then six strings) must
            // match the argument order of every row below.
            foreach (string name in new string[] { "Text", "Action", "JobName", "ActionType", "Timing", "TimingType" })
                table.Columns.Add(name, typeof(string));
            table.Rows.Add(1, "Open the log", @"C:\tools\viewer.exe", "Backup", "Run", "5", "Minutes");
            table.Rows.Add(2, "Copy files", "robocopy", "Backup", "Run", null, null);
            table.Rows.Add(3, "Check space", "df", "Backup", "Run", "1", "Minutes");
            // Id 1 repeats here, but under job Greet rather than Backup.
            table.Rows.Add(1, "Say hello", "notepad.exe", "Greet", "Run", "2", "Seconds");
            DataSet data = new DataSet();
            data.Tables.Add(table);

            Task.LoadAllTasks(data);
            Print("Loaded");

            // FindAll returns a separate list, so later inserts and deletes in AllTasks leave
            // backup holding the same three objects.
            List<Task> backup = Task.AllTasks.FindAll(delegate(Task t) { return t.JobName == "Backup"; });
            // The new step takes the same Id as "Copy files"; the tests expect an equal Id to go
            // before that step and push it and the later steps up by one.
            Task.InsertTask(backup[1], new Task(backup[1].Id, "Stop the service", "sc", "Backup", "Run", Task.GetDisplayName("sc"), "", ""), "Backup");
            Print("Inserted before \"Copy files\"");
            // Id one above "Open the log" places the new step straight after it.
            Task.InsertTask(backup[0], new Task(backup[0].Id + 1, "Wait", "sleep", "Backup", "Run", Task.GetDisplayName("sleep"), "", ""), "Backup");
            Print("Inserted after \"Open the log\"");
            Task.DeleteTask(backup[2]);
            Print("Deleted \"Check space\"");
            Task.ReOrderTasksinJob("Backup");
            Print("Renumbered Backup");
            Task.DeleteTasks4Job("Greet");
            Print("Deleted job Greet");

            SettingVars settings = new SettingVars(true, false, false, "prompter.log", true);
            Console.WriteLine("Settings: TimingAfter={0} ActionAfter={1} IsRegistered={2} LogFile={3} OnTop={4}",
                settings.TimingAfter, settings.ActionAfter, settings.IsRegistered, settings.LogFile, settings.OnTop);
        }

        private static void Print(string title)
        {
            Console.WriteLine("{0}: NeedSave={1}", title, Task.NeedSave);
            // Sorting a copy leaves the order of the shared AllTasks list untouched.
            List<Task> tasks = new List<Task>(Task.AllTasks);
            tasks.Sort(delegate(Task a, Task b)
            {
                // Orders by job name, then by Id within a job, so all Backup lines print before
                // Greet.
                int c = string.Compare(a.JobName, b.JobName, StringComparison.Ordinal);
                return c != 0 ? c : a.Id.CompareTo(b.Id);
            });
            foreach (Task t in tasks)
                Console.WriteLine("  {0} {1}. {2} [{3}] timing \"{4}\"", t.JobName, t.Id, t.Text, t.Display, t.Timing);
        }
    }
}
