/*
 * Holds five settings (two timing and action flags, a registration flag, a log file path and an
 * on-top flag), all set together by the constructor and each changeable later through a plain
 * property.
 */
namespace TaskPrompter
{
    public class SettingVars
    {
        /// <summary>
        /// Stores each argument unchanged, so a null or empty logFile is kept as given.
        /// </summary>
        public SettingVars(bool timingAfter, bool actionAfter, bool isRegistered, string logFile, bool onTop) 
        {
            TimingAfter = timingAfter;
            ActionAfter = actionAfter;
            IsRegistered = isRegistered;
            LogFile = logFile;
            OnTop = onTop;
        }

        private bool timingAfter;
        public bool TimingAfter
        {
            get { return timingAfter; }
            set { timingAfter = value; }
        }

        private bool actionAfter;
        public bool ActionAfter
        {
            get { return actionAfter; }
            set { actionAfter = value; }
        }

        private bool isRegistered;
        public bool IsRegistered
        {
            get { return isRegistered; }
            set { isRegistered = value; }
        }

        private string logFile;
        public string LogFile
        {
            get { return logFile; }
            set { logFile = value; }
        }

        private bool onTop;
        public bool OnTop
        {
            get { return onTop; }
            set { onTop = value; }
        }    
    }
}
