/*
 * Loads every icon the progress tree can show from resources embedded in the assembly and exposes
 * them as read-only static properties. The static constructor runs on the first access to any
 * property, so all sixteen are built together. If a resource is missing, the constructor throws,
 * and every later access to the class fails with a type initialization error. The tree's row-data
 * handler reads these properties to pick one icon for each item type.
 */
using System.Drawing;

namespace Evveto.VirtualProgressTree
{
    /// <summary>
    /// Icon utility class.
    /// </summary>
    public static class IconsUtility
    {
        /// <summary>
        /// Each resource is found by the namespace of the given type plus the name given. For
        /// example, Icon(typeof(IconsUtility), "Icons.Success.ico") looks up
        /// Evveto.VirtualProgressTree.Icons.Success.ico, so the files must be embedded under that
        /// prefix.
        /// </summary>
        static IconsUtility()
        {
            IconContainerCompleted = new Icon(typeof(IconsUtility), "Icons.Completed.ico");
            IconContainerInProgress = new Icon(typeof(IconsUtility), "Icons.Inprogress.ico");
            IconContainerTodos = new Icon(typeof(IconsUtility), "Icons.Todos.ico");
            IconSuccess = new Icon(typeof(IconsUtility), "Icons.Success.ico");
            IconWarning = new Icon(typeof(IconsUtility), "Icons.Warning.ico");
            IconFailed = new Icon(typeof(IconsUtility), "Icons.Failed.ico");
            IconContacts = new Icon(typeof(IconsUtility), "Icons.Contact.ico");
            IconFolder = new Icon(typeof(IconsUtility), "Icons.Folder.ico");
            IconItem = new Icon(typeof(IconsUtility), "Icons.Item.ico");
            IconRoot = new Icon(typeof(IconsUtility), "Icons.Root.ico");
            // WaitingItem.ico backs IconItemWip, which the tree shows for AccountTodo items that
            // are still waiting to be converted.
            IconItemWip = new Icon(typeof(IconsUtility), "Icons.WaitingItem.ico");
            IconConverting = new Icon(typeof(IconsUtility), "Icons.Converting.ico");
            IconInformation = new Icon(typeof(IconsUtility), "Icons.Information.ico");
            // OlFolder.ico backs IconFolder2, which is the icon the tree shows for items of type
            // Folder.
            IconFolder2 = new Icon(typeof(IconsUtility), "Icons.OlFolder.ico");
            // The contact and calendar folder images exist only as bitmaps, so each is loaded as a
            // Bitmap and turned into an Icon through a native icon handle.
            IconFolderContact = Icon.FromHandle((new Bitmap(typeof(IconsUtility), "Icons.folder_contacts.bmp")).GetHicon());
            IconFolderCalendar = Icon.FromHandle((new Bitmap(typeof(IconsUtility), "Icons.folder_calendar.bmp")).GetHicon());
        }

        /// <summary>
        /// Contact's folder icon
        /// </summary>
        public static Icon IconFolderContact { get; private set; }

        /// <summary>
        /// Calendar folder icon
        /// </summary>
        public static Icon IconFolderCalendar { get; private set; }

        /// <summary>
        ///  Folder icon
        /// </summary>
        public static Icon IconFolder { get; private set; }

        /// <summary>
        ///  Alternative folder icon
        /// </summary>
        public static Icon IconFolder2 { get; private set; }

        /// <summary>
        /// Converting icon
        /// </summary>
        public static Icon IconConverting { get; private set; }

        /// <summary>
        /// Information icon.
        /// </summary>
        public static Icon IconInformation{ get; private set; }

        /// <summary>
        /// Success icon
        /// </summary>
        public static Icon IconSuccess { get; private set; }

        /// <summary>
        /// Fail icon
        /// </summary>
        public static Icon IconFailed { get; private set; }

        /// <summary>
        /// Warning icon
        /// </summary>
        public static Icon IconWarning { get; private set; }

        /// <summary>
        /// Archive completed container icon
        /// </summary>
        public static Icon IconContainerCompleted { get; private set; }

        /// <summary>
        /// Archive in progress container icon
        /// </summary>
        public static Icon IconContainerInProgress { get; private set; }

        /// <summary>
        /// Archive todos container icon
        /// </summary>
        public static Icon IconContainerTodos { get; private set; }

        /// <summary>
        /// Contacts icon
        /// </summary>
        public static Icon IconContacts { get; private set; }

        /// <summary>
        /// Item icon
        /// </summary>
        public static Icon IconItem { get; private set; }

        /// <summary>
        /// Root icon
        /// </summary>
        public static Icon IconRoot { get; private set; }

        /// <summary>
        /// Waiting item icon
        /// </summary>
        public static Icon IconItemWip { get; private set; }
    }
}
