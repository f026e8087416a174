/*
 * Keeps all tasks in one shared static list, filled from the "Tasks" table of a DataSet and
 * grouped by job name, with each job's order given by Id. The static methods filter, add, delete,
 * renumber and insert tasks. Lists they return hold the same Task objects as AllTasks, so changing
 * an Id through such a list changes it in AllTasks. AddTask and DeleteTask set NeedSave, and none
 * of these methods resets it.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace TaskPrompter
{
    public class Task
    {
        public Task() 
        {
        }

        /// <summary>
        /// Sets the remaining text fields to empty strings rather than null.
        /// </summary>
        public Task(int id, string jobName)
        {
            Id = id;
            JobName = jobName;
            Text = "";
            Action = "";
            ActionType = "";
            Display = "";
            Timing = "";
            TimingType = "";
        }

        public Task(int id, string text, string action, string jobName, string type, string display, string timing, string timingType)
        {
            Id = id;
            JobName = jobName;
            Text = text;
            Action = action;
            ActionType = type;
            Display = display;
            Timing = timing;
            TimingType = timingType;
        }

        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string jobName;
        public string JobName
        {
            get { return jobName; }
            set { jobName = value; }
        }

        private string text;
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        private string action;
        public string Action
        {
            get { return action; }
            set { action = value; }
        }

        private string actionType;
        public string ActionType
        {
            get { return actionType; }
            set { actionType = value; }
        }

        private string timing;
        public string Timing
        {
            get { return timing; }
            set { timing = value; }
        }

        private string timingType;
        public string TimingType
        {
            get { return timingType; }
            set { timingType = value; }
        }

        private string display;
        public string Display
        {
            get { return display; }
            set { display = value; }
        }

        /// <summary>
        /// Builds a new list of the same Task objects in AllTasks order, matching names by exact
        /// string equality, and returns an empty list when no task matches.
        /// </summary>
        internal static List<Task> GetTasks4Job(string JobName)
        {
            List<Task> tasks = new List<Task>();
            foreach(Task task in AllTasks)
            {
                if (task.JobName == JobName)
                    tasks.Add(task);
            }

            return tasks;
        }

        /// <summary>
        /// Entries stay in insertion order, not Id order.
        /// </summary>
        public static List<Task> AllTasks = new List<Task>();

        public static void LoadAllTasks(DataSet JobsData)
        {
            // Reads columns by position as id, text, action, job name, type, timing and timing
            // type. Only the last two may be DBNull and become "". The casts throw on any other
            // type. Rows are appended without clearing AllTasks, so a second load duplicates them.
            foreach (DataRow r in JobsData.Tables["Tasks"].Rows)
            {
                Task t = new Task((int)r[0], (string)r[1], (string)r[2], (string)r[3], (string)r[4], GetDisplayName((string)r[2]), r[5] != null && r[5] != DBNull.Value ? (string)r[5] : "", r[6] != null && r[6] != DBNull.Value ? (string)r[6] : "");
                AllTasks.Add(t);
            }

        }

        /// <summary>
        /// Takes the part after the last backslash, so @"C:\Tools\run.exe" gives "run.exe", a
        /// trailing backslash gives "", and a string with no backslash is returned whole.
        /// </summary>
        public static string GetDisplayName(string action)
        {
            int pos = action.LastIndexOf(@"\");
            if (pos >= 0)
                return action.Substring(pos + 1);

            return action;
        }

        public static bool NeedSave = false;

        public static void DeleteTasks4Job(string jobName)
        {
            List<Task> tasks = new List<Task>();
            // Iterates a copy, because DeleteTask removes from AllTasks and changing a list while
            // a foreach runs over it throws.
            tasks.AddRange(AllTasks);

            foreach(Task t in tasks)
            {
                if(t.JobName == jobName)
                    DeleteTask(t);
            }
        }

        public static void AddTask(Task task)
        {
            AllTasks.Add(task);
            NeedSave = true;
        }

        public static void DeleteTask(Task task)
        {
            // Removes the first matching reference, and sets NeedSave even when the task was
            // absent.
            AllTasks.Remove(task);
            NeedSave = true;
        }

        /// <summary>
        /// Renumbers in old Id order, so Ids 3, 7, 9 become 1, 2, 3; the job's tasks move to the
        /// end of AllTasks.
        /// </summary>
        public static void ReOrderTasksinJob(string jobName)
        {
            List<Task> tasks = GetTasks4Job(jobName);
            tasks.Sort(delegate(Task a, Task b)
            {
                return (a.Id.CompareTo(b.Id));
            });
            DeleteTasks4Job(jobName);
            for (int i = 1; i <= tasks.Count; i++)
            {
                tasks[i - 1].Id = i;
                AddTask(tasks[i - 1]);
            }
        }

        public static void InsertTask(Task selectedTask, Task newTask, string jobName)
        {
            List<Task> jobArray = GetTasks4Job(jobName);
            jobArray.Sort(delegate(Task a, Task b)
            {
                return (a.Id.CompareTo(b.Id));
            });

            // An equal Id puts the new task before the selected one. With Ids 1, 2, 3, selecting 2
            // and passing new Id 2 shifts them to 1, 3, 4, leaving 2 free. Any other new Id shifts
            // only the later tasks, so new Id 3 gives 1, 2, 4.
            if (newTask.Id == selectedTask.Id)
            {
                foreach (Task t in jobArray)
                {
                    if (t.Id >= selectedTask.Id)
                        t.Id = t.Id + 1;
                }
            }
            else
            {

                foreach (Task t in jobArray)
                {
                    if (t.Id > selectedTask.Id)
                        t.Id = t.Id + 1;
                }
            }

            // The new task is appended to the end of AllTasks with its Id unchanged, so its
            // position comes only from the Id.
            AddTask(newTask);

        }
    }
}
