using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace Evveto.VirtualProgressTree
{
    /// <summary>
    /// Controller for adding/updating ProgressItems to the ProgressTree control.
    /// </summary>
    [Serializable]
    public class ProgressItemsController : ICloneable
    {
        /// <summary>
        /// The in-progress container shows this caption until AddInProgressItem copies the current
        /// item's text into it; ResetInprogressItem puts it back.
        /// </summary>
        private const string InfoInitializing = "Initializing... (please wait)";
        /// <summary>
        /// AddIncompleteItem places this as the first information line under every item it adds to
        /// the incomplete group.
        /// </summary>
        private const string InfoIncomplete = "Completion: Incomplete archive";

        /// <summary>
        /// Backing delegate for RowsUpdated; it is changed only by the compare-and-swap add and
        /// remove accessors further down.
        /// </summary>
        private EventHandler rowsUpdated;        

        #region Methods

        /// <summary>
        /// Invokes an event RowsUpdated, which is a signal that 
        /// some row(s) has been updated.
        /// </summary>
        private void OnRowsUpdated()
        {
            // Copying the field to a local first means that if another thread removes the last
            // handler between the null check and the call, the code never invokes a null delegate.
            var handler = rowsUpdated;
            if (handler != null)
            {
                // The sender is null and the event carries no data, so subscribers only learn that
                // something changed, not what changed.
                handler(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Verifier is the requested container node exists in the data set.
        /// </summary>
        /// <returns>True if exists.</returns>
        private bool IsContainerNodeExists(ProgressItem progressItem)
        {
            bool exists = false;

            // The match is by reference, not by Id, so only the exact instance held in the root's
            // direct children counts; a null argument finds nothing and returns false.
            foreach (var item in RootProgressItem.ChildNodes)
            {
                if (item == progressItem)
                {
                    exists = true;
                    break;
                }
            }

            return exists;
        }

        /// <summary>
        /// Verifier is the requested child node exists for the given container node. 
        /// </summary>
        /// <returns>True if exists.</returns>
        private bool IsChildNodeExists(ProgressItem container, string id, out ProgressItem childItem)
        {
            bool exists = false;
            childItem = null;

            if (container != null)
            {
                int count = container.ChildNodes.Count;
                for (int i = 0; i < count; i++)
                {
                    var item = (ProgressItem)container.ChildNodes[i];
                    // The Id match ignores case, so "ABC" and "abc" are the same item. Only direct
                    // children are searched, and the first match wins; a null container returns
                    // false with childItem null.
                    if (item.Id.Equals(id, StringComparison.OrdinalIgnoreCase))
                    {
                        exists = true;
                        childItem = item;
                        break;
                    }
                }
            }

            return exists;
        }

        /// <summary>
        /// Removes the in progress container and, if it has no child nodes left, the ToDos container.
        /// </summary>
        private bool RemoveContainers(bool removeInprogressContainer = false, bool removeTodosContainer = false)
        {
            bool removed = false;

            // The property is cleared only when the container really was a child of the root and
            // was removed. The next AddInProgressItem then creates a new container.
            if (removeInprogressContainer && ContainerInProgress != null)
            {
                if (this.RemoveContainerItem(ContainerInProgress))
                {
                    removed = true;
                    ContainerInProgress = null;
                }
            }

            if (removeTodosContainer && ContainerTodos != null && ContainerTodos.ChildNodes.Count == 0)
            {
                // Check if the childnodes are zero to delete conatiner ToDo.
                if (this.RemoveContainerItem(ContainerTodos))
                {
                    removed = true;
                    ContainerTodos = null;
                }
            }

            return removed;
        }  

        #endregion

        /// <summary>
        /// Instance constructor.
        /// </summary>
        public ProgressItemsController()
        {
            // Initialized starts false so that the first Initialize call records the log path, Id
            // and start time. MachineName is taken when the controller is built, and no containers
            // exist yet.
            Initialized = false;
            this.MachineName = Environment.MachineName;
            this.LogFilePath = string.Empty;
        }

        /// <summary>
        /// Initializes the container nodes
        /// </summary>
        public void InitializeContainers()
        {
            // Dropping the container references and building a new root discards the previous tree
            // as a whole instead of emptying it node by node.
            ContainerTodos = null;
            ContainerCompleted = null;
            ContainerInComplete = null;

            RootProgressItem = new ProgressItem();
            RootProgressItem.Text = Constants.RootItemName;
            RootProgressItem.Type = ProgressItemType.Root;

            ContainerInProgress = new ProgressItem
            {
                Text = InfoInitializing,
                Id = "id-inprogress",
                Type = ProgressItemType.ContainerInProgress
            };

            // After this call the in-progress container is always the root's first child.
            // AddTodosItem and AddIncompleteItem insert at index 1 so that their groups sit just
            // below it.
            RootProgressItem.ChildNodes.Add(ContainerInProgress);
        }

        /// <summary>
        /// Removes a container item
        /// </summary>
        public bool RemoveContainerItem(ProgressItem containerItem)
        {
            bool removed = false;
            // When the item is null or is not a direct child of the root, nothing is removed and
            // the method returns false; so calling it for a container that was never created
            // changes nothing.
            if (this.IsContainerNodeExists(containerItem))
            {
                RootProgressItem.ChildNodes.Remove(containerItem);
                removed = true;
            }

            return removed;
        }

        /// <summary>
        /// Resets the tree
        /// </summary>
        public void Reset()
        {
            // The in-progress container, if any, is cleared in place and stays in the tree, while
            // the other three containers are detached from the root and dropped, so the next add
            // creates them anew.
            this.ResetInprogressItem();
            this.RemoveContainerItem(ContainerTodos);
            this.RemoveContainerItem(ContainerCompleted);
            this.RemoveContainerItem(ContainerInComplete);
            ContainerTodos = ContainerCompleted = ContainerInComplete = null;
        }

        /// <summary>
        /// Resets the in progress container item.
        /// </summary>
        public void ResetInprogressItem()
        {
            // ProgressItem.Reset empties Id, Text and all children, so the caption and type must
            // be set again here. The Id stays empty, which makes the next AddInProgressItem treat
            // any item as a new one and clear the children. After AddCompletedItem the container
            // is null, and the next AddInProgressItem creates it anew.
            if (ContainerInProgress != null)
            {
                ContainerInProgress.Reset();
                ContainerInProgress.Text = InfoInitializing;
                ContainerInProgress.Type = ProgressItemType.ContainerInProgress;
            }
        }

        /// <summary>
        /// Adds the item to "ToDo" container.
        /// Creates container if it does not exist.
        /// Creates item if it does not exist.
        /// </summary>
        public void AddTodosItem(ProgressItem progressItem)
        {
            if (ContainerTodos == null)
            {
                // Create container ToDo's.
                ContainerTodos = new ProgressItem
                {
                    Text = Constants.CaptionToDo,
                    Id = "id-todos",
                    Type = ProgressItemType.ContainerTodos
                };

                if (RootProgressItem.ChildNodes.Count > 0)
                {
                    RootProgressItem.ChildNodes.Insert(1, ContainerTodos);
                }
                else
                {
                    RootProgressItem.ChildNodes.Add(ContainerTodos);
                }
            }

            ProgressItem childAccount;
            // If an item with the same Id (case ignored) exists, it is updated in place: its text
            // and type are replaced, and because Update clears children by default, so is its
            // child list. Otherwise the passed instance itself is added, not a copy.
            if (IsChildNodeExists(ContainerTodos, progressItem.Id, out childAccount))
            {
                childAccount.Update(progressItem);
            }
            else
            {
                // Add the account progress item to the todos container.
                ContainerTodos.ChildNodes.Add(progressItem);
            }

            ContainerTodos.Text = string.Format("{0} ({1})", Constants.CaptionToDo, ContainerTodos.ChildNodes.Count);
        }

        /// <summary>
        /// Adds the item to "Incomplete" container.
        /// Creates container if it does not exist.
        /// </summary>
        public void AddIncompleteItem(ProgressItem progressItem, string folderPath)
        {
            if (ContainerInComplete == null)
            {
                // Create container Incomplete.
                ContainerInComplete = new ProgressItem
                {
                    Text = Constants.CaptionInCompleteArchive,
                    Id = "id-incomplete",
                    Type = ProgressItemType.ContainerIncomplete
                };

                if (RootProgressItem.ChildNodes.Count > 0)
                {
                    RootProgressItem.ChildNodes.Insert(1, ContainerInComplete);
                }
                else
                {
                    RootProgressItem.ChildNodes.Add(ContainerInComplete);
                }
            }

            ProgressItem childAccount;
            // Only an Id not already in the group is added; a repeated Id changes nothing except
            // the caption count, unlike AddTodosItem, which updates the existing item.
            if (!IsChildNodeExists(ContainerInComplete, progressItem.Id, out childAccount))
            {
                // Add the account progress item to the incomplete container.
                ContainerInComplete.ChildNodes.Add(progressItem);
                // The passed item itself is changed here: two information nodes are added to its
                // own children, and both reuse the item's Id.
                childAccount = new ProgressItem
                {
                    Text = string.Format("Source: {0}", folderPath),
                    Id = progressItem.Id,
                    Type = ProgressItemType.Information
                };
                progressItem.ChildNodes.Insert(0, childAccount);

                childAccount = new ProgressItem
                {
                    Text = InfoIncomplete,
                    Id = progressItem.Id,
                    Type = ProgressItemType.Information
                };
                // Both inserts go to index 0, so the second one ends up first. The item's children
                // then begin with the incomplete notice, then the "Source:" line, then any
                // children it already had.
                progressItem.ChildNodes.Insert(0, childAccount);
            }

            // The count is the number of distinct incomplete items; for example, two items give
            // "Incomplete (2)".
            ContainerInComplete.Text = string.Format("{0} ({1})", Constants.CaptionInCompleteArchive, ContainerInComplete.ChildNodes.Count);
        }

        /// <summary>
        /// Adds the item to completed container.
        /// Creates container item if it does not exist.
        /// </summary>
        /// <param name="progressItem"></param>
        public void AddCompletedItem(ProgressItem progressItem)
        {
            if (ContainerCompleted == null)
            {
                ContainerCompleted = new ProgressItem
                {
                    Text = Constants.CaptionProcessed,
                    Id = "id-converted",
                    Type = ProgressItemType.ContainerCompleted
                };

                int count = RootProgressItem.ChildNodes.Count;
                if (count > 0)
                {
                    // Inserting at index count is the same as appending, so the processed group is
                    // the last child of the root when it is created.
                    RootProgressItem.ChildNodes.Insert(count, ContainerCompleted);
                }
                else
                {
                    RootProgressItem.ChildNodes.Add(ContainerCompleted);
                }
            }

            // Copy the item to sever the reference from "progressItem"
            // pointing to "ContainerInProgress.ChildNodes".
            ProgressItem clonedProgressItem = CopyProgressItem(progressItem);

            // An existing entry with the same Id (case ignored) is updated from the copy, which
            // replaces that entry's children with the copy's children.
            ProgressItem childAccount;
            if (IsChildNodeExists(ContainerCompleted, clonedProgressItem.Id, out childAccount))
            {
                childAccount.Update(clonedProgressItem);
            }
            else
            {
                // Add the account progress item to 
                // the completed container.
                ContainerCompleted.ChildNodes.Add(clonedProgressItem);
            }

            ContainerCompleted.Text = string.Format("{0} ({1})", Constants.CaptionProcessed, ContainerCompleted.ChildNodes.Count);

            // Remove containers
            RemoveContainers(true, true);
        }

        /// <summary>
        /// Adds item to the in progress container, and removes the item from the "ToDos" container.
        /// </summary>
        /// <param name="progressItem"></param>
        public void AddInProgressItem(ProgressItem progressItem)
        {
            // Removed from todos if it resides
            // in the todo container. 
            RemoveFromTodosContainer(progressItem.Id);

            // This runs when AddCompletedItem has removed the container; inserting it at index 0
            // puts the in-progress group back at the top of the root.
            if (ContainerInProgress == null)
            {
                // Create container.
                ContainerInProgress = new ProgressItem
                {
                    Text = InfoInitializing,
                    Id = "id-inprogress",
                    Type = ProgressItemType.ContainerInProgress
                };

                RootProgressItem.ChildNodes.Insert(0, ContainerInProgress);
            }

            // The container takes on the item's text, Id and type instead of holding the item as a
            // child, so its icon follows the item's type. Children are cleared only when the Id
            // differs, and that comparison is case-sensitive. For the same item, children whose
            // text is not yet present are appended; for a new item, the old children are dropped
            // first.
            ContainerInProgress.Update(progressItem, !ContainerInProgress.Id.Equals(progressItem.Id));
        }
        
        /// <summary>
        /// Insert an information node under the in-progress folder node
        /// </summary>
        public void InsertInformationItem(string id, string text, int position = 0)
        {
            // Insert the information item if the in progress container exists.
            if (this.ContainerInProgress != null)
            {
                var info = new ProgressItem
                {
                    Text = text,
                    Id = id,
                    Type = ProgressItemType.Information
                };

                // position must be between 0 and ChildNodes.Count, or List.Insert throws. The
                // default 0 puts the newest line at the top; nothing is added while the container
                // is null, for example right after AddCompletedItem.
                this.ContainerInProgress.ChildNodes.Insert(position, info);
            }
        }

        /// <summary>
        /// Creates a copy of the existing progreess item
        /// </summary>
        public ProgressItem CopyProgressItem(ProgressItem progressItem)
        {
            // Makes a deep copy of Id, Text, Type and the whole child subtree, so the result
            // shares no nodes with the source, unlike ProgressItem.Clone. ArchivePath and Name are
            // not copied and stay empty.
            ProgressItem outItem = new ProgressItem
            {
                Id = progressItem.Id,
                Text = progressItem.Text,
                Type = progressItem.Type
            };

            // Copy child nodes
            if (progressItem.ChildNodes.Count > 0)
            {
                foreach (ProgressItem child in progressItem.ChildNodes)
                {
                    // The recursion goes as deep as the subtree, and each child is copied in the
                    // same order.
                    outItem.ChildNodes.Add(CopyProgressItem(child));
                }
            }

            return outItem;
        }

        /// <summary>
        /// Removes the progress item from the "ToDos" container.
        /// </summary>
        /// <param name="id"></param>
        public bool RemoveFromTodosContainer(string id)
        {
            bool removed = false;
            if (ContainerTodos != null)
            {
                int count = ContainerTodos.ChildNodes.Count;
                // Only the first child whose Id matches (case ignored) is removed. The loop breaks
                // right after Remove, so the count read before the loop is never used on the
                // shorter list.
                for (int i = 0; i < count; i++)
                {
                    var item = (ProgressItem)ContainerTodos.ChildNodes[i];
                    if (item.Id.Equals(id, StringComparison.OrdinalIgnoreCase))
                    {
                        ContainerTodos.ChildNodes.Remove(item);
                        removed = true;
                        break;
                    }
                }

                // When items remain, the caption shows the new count; when the last one leaves,
                // the container is detached from the root and dropped.
                if (ContainerTodos.ChildNodes.Count > 0)
                { 
                    ContainerTodos.Text = string.Format("{0} ({1})", Constants.CaptionToDo, ContainerTodos.ChildNodes.Count);
                }
                else
                {
                    // No child left, remove the container node.
                    this.RemoveContainers(false, true);
                }
            }

            return removed;
        }

        /// <summary>
        /// Removes the progress item from the "Completed" container.
        /// </summary>
        public bool RemoveFromCompletedContainer(string id)
        {
            bool removed = false;
            if (ContainerCompleted != null)
            {
                int count = ContainerCompleted.ChildNodes.Count;
                for (int i = 0; i < count; i++)
                {
                    var item = (ProgressItem)ContainerCompleted.ChildNodes[i];
                    if (item.Id.Equals(id, StringComparison.OrdinalIgnoreCase))
                    {
                        ContainerCompleted.ChildNodes.Remove(item);
                        removed = true;
                        break;
                    }
                }

                if (ContainerCompleted.ChildNodes.Count > 0)
                {
                    ContainerCompleted.Text = string.Format("{0} ({1})", Constants.CaptionProcessed, ContainerCompleted.ChildNodes.Count);
                }
                else
                { 
                    ContainerCompleted.Text = Constants.CaptionProcessed; 
                }
            }

            return removed;
        }

        /// <summary>
        /// Find the progress item.
        /// Returns true if found, else false with progressItem = null.
        /// </summary>
        public bool FindProgressItem(string id, ProgressItem searchContainer, out ProgressItem progressItem)
        {
            progressItem = null;
            bool found = false;
            int count = searchContainer.ChildNodes.Count;
            // The search is depth-first and checks searchContainer itself before its children, so
            // passing RootProgressItem searches the whole tree; Id matches ignore case. A parent
            // is found before its children, which matters because AddIncompleteItem gives
            // information nodes their parent's Id. searchContainer must not be null.
            if (searchContainer.Id.Equals(id, StringComparison.OrdinalIgnoreCase))
            {
                found = true;
                progressItem = searchContainer;
            }
            else if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    var item = (ProgressItem)searchContainer.ChildNodes[i];
                    // found is overwritten on each pass, so a miss in one child leaves found false
                    // and progressItem null before the next child is tried.
                    found = FindProgressItem(id, item, out progressItem);
                    if (found)
                    { 
                        break;
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Invokes an event RowsUpdated, which is a signal that some row(s) has been updated.
        /// Used when multiple rows are updated outside this class.
        /// Let's the application updated the tree.
        /// </summary>
        public void SendUpdateRowsEvent()
        {
            // Callers use this after changing nodes directly or after several controller calls, so
            // that the view redraws once.
            OnRowsUpdated();
        }

        /// <summary>
        /// Initializes the class once.
        /// </summary>
        public void Initialize(string logFilePath)
        {
            // Later calls do nothing, so the log path, Id and start time always belong to the
            // first call; the Id is built from the current local time.
            if (!this.Initialized)
            {
                this.LogFilePath = logFilePath;
                this.Id = DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss");
                this.ConversionStartTime = DateTime.Now;
                Initialized = true;
            }
        }

        /// <summary>
        /// Returns a clone of this instance.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The new controller reads MachineName from the current machine and starts out not
            // initialized; Id, LogFilePath and the two times are not copied. A container that does
            // not exist stays null in the clone. ProgressItem.Clone shares child instances, and the
            // cloned containers are separate objects from the children of the cloned root.
            ProgressItemsController clone = new ProgressItemsController();
            clone.RootProgressItem = (ProgressItem)RootProgressItem.Clone();
            clone.ContainerInProgress = (ProgressItem)ContainerInProgress?.Clone();
            clone.ContainerCompleted = (ProgressItem)ContainerCompleted?.Clone();
            clone.ContainerTodos = (ProgressItem)ContainerTodos?.Clone();
            clone.ContainerInComplete = (ProgressItem)ContainerInComplete?.Clone();
            return clone;
        }

        #region Properties

        /// <summary>
        /// Progree item root.
        /// </summary>
        public ProgressItem RootProgressItem { get; set; }

        /// <summary>
        /// Progree item root child node.
        /// </summary>
        public ProgressItem ContainerInProgress { get; set; }

        /// <summary>
        /// Progree item root child node.
        /// </summary>
        public ProgressItem ContainerCompleted { get; set; }

        /// <summary>
        /// Progree item root child node. This conatains all todo items.
        /// </summary>
        public ProgressItem ContainerTodos { get; set; }

        /// <summary>
        /// Progree item root child node. This conatains all incomplete archive.
        /// </summary>
        public ProgressItem ContainerInComplete { get; set; }

        /// <summary>
        /// Conversion completion date time upon completion of conversion.
        /// </summary>
        public DateTime ConversionCompletionTime { get; set; }

        /// <summary>
        /// Conversion commence date time.
        /// </summary>
        public DateTime ConversionStartTime { get; set; }

        /// <summary>
        /// Instance id uniquely identifying a conversion instance.
        /// </summary>
        public string Id { get; set; }


        /// <summary>
        /// Name of the client machine.
        /// </summary>
        public string MachineName { get; set; }

        /// <summary>
        /// Full path to the code activity generated log file
        /// </summary>
        public string LogFilePath { get; set; }

        #endregion 

        #region Events

        /// <summary>
        /// Signal that rows and nodes are updated and will refresh 
        /// the ProgressTree control that uses this instance 
        /// to update the display.
        /// </summary>
        public event EventHandler RowsUpdated
        {
            // The add accessor builds the combined delegate from the value last read and stores it
            // only if the field still holds that value. If another thread changed the field
            // meanwhile, CompareExchange returns the newer delegate and the loop tries again with
            // it.
            add
            {
                EventHandler handler = rowsUpdated;
                EventHandler assumed;

                do
                {
                    assumed = handler;
                    EventHandler withAddedHandler = (EventHandler)Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref rowsUpdated, withAddedHandler, assumed);
                } while (handler != assumed);
            }
            // The remove accessor uses the same retry loop with Delegate.Remove; removing a
            // handler that was never added leaves the delegate unchanged.
            remove
            {
                EventHandler handler = rowsUpdated;
                EventHandler assumed;
                do
                {
                    assumed = handler;
                    EventHandler withRemovedHandler = (EventHandler)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref rowsUpdated, withRemovedHandler, assumed);
                } while (handler != assumed);
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Determines if this logging instance has been initialized or not.
        /// </summary>
        [XmlIgnore]
        public bool Initialized { get; private set; }

        #endregion
    }
}
