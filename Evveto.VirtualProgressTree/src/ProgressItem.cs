/*
 * A tree node that holds display text, an Id, a type that selects its icon, and a list of child
 * nodes; these nodes make up the whole progress tree. The children live in a private
 * List<ProgressItem> exposed as a non-generic IList. Callers add and remove through that list
 * directly, and the view reads it to expand a row. Update merges another node's values in, Clone
 * makes a shallow copy, and the lookup helpers search only direct children.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace Evveto.VirtualProgressTree
{
    /// <summary>
    /// Progress Item contains the infomation to be displayed and updated in the 
    /// ProgressTree control.
    /// </summary>
    [Serializable]
    public class ProgressItem : ICloneable
    {
        /// <summary>
        /// The list is created once for each instance and never replaced, because Reset and Update
        /// only clear it, so an IList taken from ChildNodes stays live; adding anything other than
        /// a ProgressItem through that IList throws.
        /// </summary>
        private List<ProgressItem> childNodes = new List<ProgressItem>();
        #region Constructor

        /// <summary>
        /// Instance constructor.
        /// </summary>
        public ProgressItem()
        {
            // Reset sets the string properties to empty strings rather than null, so comparing Id
            // or Text on a new item does not fail on null; Type starts as Unknown.
            Reset();
        }

        /// <summary>
        /// Return a clone this instance.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            ProgressItem newItem = new ProgressItem();
            newItem.Text = Text;
            newItem.Id = Id;
            newItem.ArchivePath = ArchivePath;
            newItem.Name = Name;
            newItem.Type = Type;
            // The copy is shallow: only the list is new, and it holds the same child instances, so
            // a change to a child made through the clone also shows in the original.
            foreach (var childNode in ChildNodes)
            {
                newItem.ChildNodes.Add(childNode);
            }

            return newItem;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resets the instance.
        /// </summary>
        public void Reset()
        {
            Type = ProgressItemType.Unknown;
            Id = string.Empty;
            Text = string.Empty;
            Name = string.Empty;
            ArchivePath = string.Empty;
            childNodes.Clear();
        }

        /// <summary>
        /// Returns true if a node with the requested Id exists, false otherwise.
        ///  If true, returns the requested child node.
        /// </summary>
        public bool ChildNodeExistsById(string id, out ProgressItem childNode)
        {
            childNode = null;
            bool exists = false;
            // The Id match is case-sensitive here, unlike the controller's lookups, and the loop
            // does not stop at the first hit, so with duplicate Ids the last match is returned.
            foreach (ProgressItem item in ChildNodes)
            {
                if (item.Id.Equals(id))
                {
                    childNode = item;
                    exists = true;
                }
            }

            return exists;
        }

        /// <summary>
        /// Var is the progress type is standard account node. 
        /// </summary>
        public bool IsValidAccountNode
        {
            get
            {
                // Only the four finished-state account types count; AccountTodo,
                // AccountInProgress, AccountCompleted and AccountIncomplete do not.
                return (Type == ProgressItemType.AccountWarning || Type == ProgressItemType.AccountSuccess ||
                    Type == ProgressItemType.AccountFailed || Type == ProgressItemType.AccountStopped);
            }
        }

        /// <summary>
        /// Var is the progress type is standard folder node. 
        /// </summary>
        public bool IsValidFolderOrInformationNode
        {
            get
            {
                return (Type == ProgressItemType.FolderContact || Type == ProgressItemType.FolderCalendar || Type == ProgressItemType.Folder || Type == ProgressItemType.Information);
            }
        }

        /// <summary>
        /// Returns true if a node with the requested text exists, false otherwise.
        /// If true, returns the requested child node.
        /// </summary>
        public bool ChildNodeExistsByText(string text, out ProgressItem childNode)
        {
            childNode = null;
            bool exists = false;
            foreach (ProgressItem item in ChildNodes)
            {
                // The text match is exact and case-sensitive; Update relies on it to skip incoming
                // children whose caption is already present.
                if (item.Text.Equals(text))
                {
                    childNode = item;
                    exists = true;
                }
            }

            return exists;
        }

        /// <summary>
        /// Updates this instance with the values of the modified item.
        /// </summary>
        public void Update(ProgressItem modifiedItem, bool clearChilds = true)
        {
            // Text, Id and Type are overwritten, while ArchivePath and Name keep their current
            // values.
            this.Text = modifiedItem.Text;
            this.Id = modifiedItem.Id;
            this.Type = modifiedItem.Type;

            if (clearChilds)
            {
                childNodes.Clear();
            }

            ProgressItem progressItemDoesNotMatter;
            foreach(ProgressItem item in modifiedItem.ChildNodes)
            {
                // With clearChilds false, children are merged by text: if "Inbox" already exists,
                // the incoming "Inbox" is skipped and the existing node keeps its own subtree.
                // Incoming child instances are added themselves, not copied, so they then belong
                // to both lists.
                if(!this.ChildNodeExistsByText(item.Text, out progressItemDoesNotMatter))
                {
                    this.childNodes.Add(item);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Identifier used as the unique identifier for a new node.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Text of the individual progress item.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Full path to the PST archive of this item.
        /// </summary>
        public string ArchivePath { get; set; }

        /// <summary>
        /// Name of the folder
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Progress item's type.
        /// </summary>
        public ProgressItemType Type { get; set; }

        /// <summary>
        /// Child node items.
        /// </summary>
        public IList ChildNodes {
            get
            {
                return childNodes;
            }
        }

        #endregion
    }
}
