namespace Evveto.VirtualProgressTree
{
    /// <summary>
    /// Constants used in the namespace.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Root item name.
        /// </summary>
        public const string RootItemName = "Conversion status";

        /// <summary>
        /// Todos container item caption.
        /// </summary>
        public const string CaptionToDo = "Todos";

        /// <summary>
        /// Completed container item caption.
        /// </summary>
        public const string CaptionProcessed = "Processed";

        /// <summary>
        /// In progress item caption.
        /// </summary>
        public const string CaptionInprogress = "In progress";

        /// <summary>
        /// Incomplete archive item caption.
        /// </summary>
        public const string CaptionInCompleteArchive = "Incomplete";
    }

    /// <summary>
    /// Enumeration to distinguish the ProgressItem type.
    /// 
    /// Attaches a specific icon to the ProgressItem node 
    /// corresponding to its type.
    /// </summary>
    public enum ProgressItemType
    {
        /// <summary>
        /// Container InProgress.
        /// </summary>
        ContainerInProgress,

        /// <summary>
        /// Container Completed.
        /// </summary>
        ContainerCompleted,

        /// <summary>
        /// Container Todos.
        /// </summary>
        ContainerTodos,

        /// <summary>
        /// Container Incomplete.
        /// </summary>
        ContainerIncomplete,

        /// <summary>
        /// Container Account.
        /// </summary>
        ContainerAccount,

        /// <summary>
        /// Account Completed.
        /// </summary>
        AccountCompleted,

        /// <summary>
        /// Account Success.
        /// </summary>
        AccountSuccess,

        /// <summary>
        /// Account Failed.
        /// </summary>
        AccountFailed,

        /// <summary>
        /// Account Warning.
        /// </summary>
        AccountWarning,

        /// <summary>
        /// Account Todo.
        /// </summary>
        AccountTodo,

        /// <summary>
        /// Account Incomplete.
        /// </summary>
        AccountIncomplete,

        /// <summary>
        /// Account InProgress.
        /// </summary>
        AccountInProgress,

        /// <summary>
        /// Account Stopped.
        /// </summary>
        AccountStopped,

        /// <summary>
        /// Folder Information.
        /// </summary>
        Information,

        /// <summary>
        /// Folder Contact.
        /// </summary>
        Contact,

        /// <summary>
        /// Folder Folder.
        /// </summary>
        Folder,

        /// <summary>
        /// Folder FolderCalendar.
        /// </summary>
        FolderCalendar,

        /// <summary>
        /// Folder FolderContact.
        /// </summary>
        FolderContact,

        /// <summary>
        /// Folder Root.
        /// </summary>
        Root,

        /// <summary>
        /// Folder Unknown.
        /// </summary>
        Unknown
    }
}
