using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Evveto.VirtualProgressTree;
using Infralution.Controls.VirtualTree;
using Xunit;

namespace Evveto.Tests
{
    public class ProgressItemsControllerTests
    {
        /// <summary>
        /// Caption that the in-progress container shows while no account is in it; a new
        /// controller's root holds that container alone.
        /// </summary>
        private const string Initializing = "Initializing... (please wait)";

        /// <summary>
        /// Sets up the containers without calling Initialize; the tree tests reuse it too.
        /// </summary>
        internal static ProgressItemsController NewController()
        {
            ProgressItemsController controller = new ProgressItemsController();
            controller.InitializeContainers();
            return controller;
        }

        /// <summary>
        /// Builds an item whose Text equals its Id, plus one Information child per extra string,
        /// each with Id and Text equal to that string.
        /// </summary>
        internal static ProgressItem Item(string id, ProgressItemType type, params string[] children)
        {
            ProgressItem item = new ProgressItem { Id = id, Text = id, Type = type };
            foreach (string child in children)
            {
                item.ChildNodes.Add(new ProgressItem { Id = child, Text = child, Type = ProgressItemType.Information });
            }
            return item;
        }

        internal static string Captions(ProgressItem item)
        {
            return string.Join(",", item.ChildNodes.Cast<ProgressItem>().Select(child => child.Text));
        }

        [Fact]
        public void AccountsMoveFromTodosThroughInProgressToProcessed()
        {
            ProgressItemsController controller = NewController();
            ProgressItem root = controller.RootProgressItem;
            controller.AddTodosItem(Item("a", ProgressItemType.AccountTodo));
            controller.AddTodosItem(Item("b", ProgressItemType.AccountTodo));
            Assert.Equal(Initializing + ",Todos (2)", Captions(root));

            controller.AddInProgressItem(Item("A", ProgressItemType.AccountInProgress));
            // Information lines are inserted at the front, so the newest reads first.
            controller.InsertInformationItem("A", "step 1");
            controller.InsertInformationItem("A", "step 2");
            Assert.Equal("A,Todos (1)", Captions(root));
            Assert.Equal(ProgressItemType.AccountInProgress, controller.ContainerInProgress.Type);
            Assert.Equal("step 2,step 1", Captions(controller.ContainerInProgress));

            // Completing moves the in-progress container, children and all, into Processed and
            // drops it from the root. The test sets the success type first because the moved item
            // keeps the type it has.
            controller.ContainerInProgress.Type = ProgressItemType.AccountSuccess;
            controller.AddCompletedItem(controller.ContainerInProgress);
            Assert.Equal("Todos (1),Processed (1)", Captions(root));
            ProgressItem processed = (ProgressItem)controller.ContainerCompleted.ChildNodes[0];
            Assert.Equal("step 2,step 1", Captions(processed));
            Assert.Equal(ProgressItemType.AccountSuccess, processed.Type);

            controller.AddInProgressItem(Item("b", ProgressItemType.AccountInProgress));
            Assert.Equal("b,Processed (1)", Captions(root));

            // A todo added after the last one left gets a new container in the tree.
            controller.AddTodosItem(Item("c", ProgressItemType.AccountTodo));
            Assert.Equal("b,Todos (1),Processed (1)", Captions(root));
        }

        [Fact]
        public void TodoWithAKnownIdIsUpdatedInPlace()
        {
            ProgressItemsController controller = NewController();
            controller.AddTodosItem(Item("a", ProgressItemType.AccountTodo, "old"));
            ProgressItem again = Item("A", ProgressItemType.AccountWarning);
            again.Text = "renamed";
            controller.AddTodosItem(again);

            ProgressItem todo = controller.ContainerTodos.ChildNodes.Cast<ProgressItem>().Single();
            Assert.Equal("Todos (1)", controller.ContainerTodos.Text);
            Assert.Equal("renamed", todo.Text);
            Assert.Equal(ProgressItemType.AccountWarning, todo.Type);
            Assert.Empty(todo.ChildNodes);
        }

        [Fact]
        public void IncompleteItemGetsTwoInformationLinesOnce()
        {
            ProgressItemsController controller = NewController();
            // A Processed item and an in-progress item are added first so the test can show where
            // Incomplete lands: between them.
            controller.AddCompletedItem(Item("done", ProgressItemType.AccountSuccess));
            controller.AddInProgressItem(Item("now", ProgressItemType.AccountInProgress));
            ProgressItem item = Item("x", ProgressItemType.AccountIncomplete, "own");
            // The item gets two Information lines, the completion state and the source path,
            // placed before its own children and carrying the item's id.
            controller.AddIncompleteItem(item, @"C:\data");
            // "X" matches "x", so the count reaches only 2 with "y". The first item's children
            // still hold a single pair of lines, with the first path.
            controller.AddIncompleteItem(Item("X", ProgressItemType.AccountIncomplete), @"C:\other");
            controller.AddIncompleteItem(Item("y", ProgressItemType.AccountIncomplete), @"C:\y");

            // Root order is in progress, Incomplete, then Processed.
            Assert.Equal("now,Incomplete (2),Processed (1)", Captions(controller.RootProgressItem));
            Assert.Equal(@"Completion: Incomplete archive,Source: C:\data,own", Captions(item));
            Assert.True(item.ChildNodes.Cast<ProgressItem>().Take(2).All(info => info.Id == "x" && info.Type == ProgressItemType.Information));
        }

        [Fact]
        public void RemovingFromTodosAndProcessedUpdatesTheCaptions()
        {
            ProgressItemsController controller = NewController();
            controller.AddTodosItem(Item("a", ProgressItemType.AccountTodo));
            controller.AddTodosItem(Item("b", ProgressItemType.AccountTodo));
            // Removal matches "B" to "b", and the return value tells whether anything was removed.
            Assert.True(controller.RemoveFromTodosContainer("B"));
            Assert.False(controller.RemoveFromTodosContainer("missing"));
            Assert.Equal("Todos (1)", controller.ContainerTodos.Text);
            Assert.True(controller.RemoveFromTodosContainer("a"));
            Assert.Equal(Initializing, Captions(controller.RootProgressItem));

            // Failed accounts go under Processed just as successful ones do.
            controller.AddCompletedItem(Item("x", ProgressItemType.AccountSuccess));
            controller.AddCompletedItem(Item("y", ProgressItemType.AccountFailed));
            Assert.True(controller.RemoveFromCompletedContainer("X"));
            Assert.Equal("Processed (1)", controller.ContainerCompleted.Text);
            Assert.True(controller.RemoveFromCompletedContainer("y"));
            Assert.False(controller.RemoveFromCompletedContainer("y"));
            Assert.Equal("Processed", Captions(controller.RootProgressItem));
        }

        [Fact]
        public void FindsAnIdAnywhereInTheTree()
        {
            ProgressItemsController controller = NewController();
            controller.AddTodosItem(Item("a", ProgressItemType.AccountTodo, "deep"));
            ProgressItem found;

            // The search walks down to grandchildren and ignores case.
            Assert.True(controller.FindProgressItem("DEEP", controller.RootProgressItem, out found));
            Assert.Same(((ProgressItem)controller.ContainerTodos.ChildNodes[0]).ChildNodes[0], found);
            Assert.True(controller.FindProgressItem("id-todos", controller.RootProgressItem, out found));
            Assert.Same(controller.ContainerTodos, found);
            Assert.False(controller.FindProgressItem("none", controller.RootProgressItem, out found));
            // On a miss the out value is null rather than the earlier result.
            Assert.Null(found);
        }

        [Fact]
        public void ResetEmptiesTheTreeAndLetsItFillAgain()
        {
            ProgressItemsController controller = NewController();
            controller.AddTodosItem(Item("a", ProgressItemType.AccountTodo));
            controller.AddTodosItem(Item("b", ProgressItemType.AccountTodo));
            controller.AddCompletedItem(Item("c", ProgressItemType.AccountSuccess));
            controller.AddIncompleteItem(Item("d", ProgressItemType.AccountIncomplete), "path");
            controller.AddInProgressItem(Item("a", ProgressItemType.AccountInProgress));
            controller.InsertInformationItem("a", "step");

            // Reset empties every container and gives the in-progress container back its waiting
            // caption and ContainerInProgress type, leaving it alone on the root.
            controller.Reset();
            Assert.Equal(Initializing, Captions(controller.RootProgressItem));
            Assert.Empty(controller.ContainerInProgress.ChildNodes);
            Assert.Equal(ProgressItemType.ContainerInProgress, controller.ContainerInProgress.Type);

            // Containers that Reset removed come back as items are added.
            controller.AddTodosItem(Item("e", ProgressItemType.AccountTodo));
            controller.AddCompletedItem(Item("f", ProgressItemType.AccountSuccess));
            Assert.Equal("Todos (1),Processed (1)", Captions(controller.RootProgressItem));

            // Reset after AddCompletedItem has dropped the in-progress container.
            controller.Reset();
            controller.AddInProgressItem(Item("g", ProgressItemType.AccountInProgress));
            // Reset has put the in-progress container back on the root, and Processed does not
            // return.
            Assert.Equal("g", Captions(controller.RootProgressItem));
        }

        [Fact]
        public void CopyIsDeepWhileCloneSharesTheChildren()
        {
            ProgressItemsController controller = NewController();
            controller.AddTodosItem(Item("a", ProgressItemType.AccountTodo));
            controller.AddCompletedItem(Item("b", ProgressItemType.AccountSuccess));
            controller.AddIncompleteItem(Item("c", ProgressItemType.AccountIncomplete), "path");
            // The in-progress container takes over the account's child "info".
            controller.AddInProgressItem(Item("d", ProgressItemType.AccountInProgress, "info"));

            // CopyProgressItem copies the children as new objects.
            ProgressItem copy = controller.CopyProgressItem(controller.ContainerInProgress);
            Assert.Equal("info", Captions(copy));
            Assert.NotSame(controller.ContainerInProgress.ChildNodes[0], copy.ChildNodes[0]);

            // Clone makes a new root but fills it with the same container objects and children, so
            // a change made through one controller is visible through the other.
            ProgressItemsController clone = (ProgressItemsController)controller.Clone();
            Assert.NotSame(controller.RootProgressItem, clone.RootProgressItem);
            Assert.Same(controller.ContainerTodos, clone.RootProgressItem.ChildNodes[1]);
            Assert.Same(controller.ContainerInProgress.ChildNodes[0], clone.ContainerInProgress.ChildNodes[0]);
            Assert.False(clone.Initialized);

            // Only the in-progress group exists in a new tree.
            clone = (ProgressItemsController)NewController().Clone();
            // Containers absent from the root stay null in the clone, while the in-progress one
            // keeps its waiting caption.
            Assert.Null(clone.ContainerTodos);
            Assert.Equal(Initializing, clone.ContainerInProgress.Text);
        }

        [Fact]
        public void UpdatingTheSameItemMergesChildrenByText()
        {
            ProgressItemsController controller = NewController();
            controller.AddInProgressItem(Item("a", ProgressItemType.AccountInProgress, "Inbox"));
            // Same id: children merge by text, so "Inbox" is not added twice and "Sent" is
            // appended.
            controller.AddInProgressItem(Item("a", ProgressItemType.AccountInProgress, "Inbox", "Sent"));
            Assert.Equal("Inbox,Sent", Captions(controller.ContainerInProgress));

            // A new id replaces the container's children instead of merging them.
            controller.AddInProgressItem(Item("b", ProgressItemType.AccountInProgress, "Drafts"));
            Assert.Equal("Drafts", Captions(controller.ContainerInProgress));
        }

        [Fact]
        public void InitializeTakesEffectOnce()
        {
            ProgressItemsController controller = new ProgressItemsController();
            controller.Initialize("first.log");
            // The second call is ignored, so the log path stays that of the first.
            controller.Initialize("second.log");

            Assert.True(controller.Initialized);
            Assert.Equal("first.log", controller.LogFilePath);
        }

        [Fact]
        public void RowsUpdatedReachesItsHandlerUntilRemoved()
        {
            ProgressItemsController controller = NewController();
            int calls = 0;
            // Counting calls shows that, after removal, the second event reaches no handler.
            EventHandler handler = (sender, e) => calls++;
            controller.RowsUpdated += handler;
            controller.SendUpdateRowsEvent();
            controller.RowsUpdated -= handler;
            controller.SendUpdateRowsEvent();

            Assert.Equal(1, calls);
        }
    }

    public class ProgressTreeTests
    {
        /// <summary>
        /// Invokes a non-public instance method of ProgressTree by name; an exception it throws
        /// comes back wrapped in TargetInvocationException.
        /// </summary>
        private static object Call(ProgressTree tree, string method, params object[] args)
        {
            return typeof(ProgressTree).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, args);
        }

        /// <summary>
        /// Writes an item and its subtree as one string, e.g. Item("a", AccountTodo, "Inbox") gives
        /// "a|a|AccountTodo(Inbox|Inbox|Information())", so one comparison covers text, id, type
        /// and nesting.
        /// </summary>
        private static string Describe(ProgressItem item)
        {
            return string.Format("{0}|{1}|{2}({3})", item.Text, item.Id, item.Type,
                string.Join(",", item.ChildNodes.Cast<ProgressItem>().Select(Describe)));
        }

        [Fact]
        public void TreeShowsTheControllersItemsAndTheirText()
        {
            ProgressItemsController controller = ProgressItemsControllerTests.NewController();
            controller.AddTodosItem(ProgressItemsControllerTests.Item("a", ProgressItemType.AccountTodo));
            using (ProgressTree tree = new ProgressTree { DataSource = controller.RootProgressItem })
            {
                // For the root row the tree returns the root item's own ChildNodes list, the same
                // object.
                IList children = (IList)Call(tree, "GetChildrenForRow", new Row(tree.DataSource));
                CellData cellData = new CellData();
                Call(tree, "OnGetCellData", new Row(children[1]), tree.Columns[0], cellData);

                Assert.Same(controller.RootProgressItem.ChildNodes, children);
                Assert.Equal("Todos (1)", cellData.Value);
                // A row whose item is not a ProgressItem yields no children.
                Assert.Null(Call(tree, "GetChildrenForRow", new Row("not an item")));
            }
        }

        [Theory]
        [InlineData(ProgressItemType.ContainerCompleted, "IconContainerCompleted")]
        [InlineData(ProgressItemType.ContainerInProgress, "IconContainerInProgress")]
        [InlineData(ProgressItemType.ContainerTodos, "IconContainerTodos")]
        [InlineData(ProgressItemType.AccountSuccess, "IconSuccess")]
        [InlineData(ProgressItemType.AccountWarning, "IconWarning")]
        [InlineData(ProgressItemType.AccountFailed, "IconFailed")]
        [InlineData(ProgressItemType.Contact, "IconContacts")]
        [InlineData(ProgressItemType.Folder, "IconFolder2")]
        [InlineData(ProgressItemType.FolderCalendar, "IconFolderCalendar")]
        [InlineData(ProgressItemType.FolderContact, "IconFolderContact")]
        [InlineData(ProgressItemType.Root, "IconRoot")]
        [InlineData(ProgressItemType.AccountTodo, "IconItemWip")]
        [InlineData(ProgressItemType.AccountInProgress, "IconConverting")]
        [InlineData(ProgressItemType.Information, "IconInformation")]
        [InlineData(ProgressItemType.AccountIncomplete, "IconItem")]
        [InlineData(ProgressItemType.AccountStopped, "IconItem")]
        [InlineData(ProgressItemType.AccountCompleted, "IconItem")]
        [InlineData(ProgressItemType.ContainerAccount, "IconItem")]
        [InlineData(ProgressItemType.ContainerIncomplete, "IconItem")]
        [InlineData(ProgressItemType.Unknown, "IconItem")]
        public void RowIconFollowsTheItemType(ProgressItemType type, string icon)
        {
            // A default tree is enough because the icon depends only on the row item's Type. Types
            // without an icon of their own, Unknown included, get IconItem.
            using (ProgressTree tree = new ProgressTree())
            {
                RowData rowData = new RowData();
                Call(tree, "OnGetRowData", new Row(new ProgressItem { Type = type }), rowData);

                // Assert.Same passes only if each IconsUtility property hands out the same Icon
                // object on every read.
                Assert.Same(typeof(IconsUtility).GetProperty(icon).GetValue(null), rowData.Icon);
            }
        }

        [Fact]
        public void SaveToFileWritesXmlThatReadsBackIntoTheSameTree()
        {
            ProgressItemsController controller = ProgressItemsControllerTests.NewController();
            controller.AddTodosItem(ProgressItemsControllerTests.Item("a", ProgressItemType.AccountTodo, "Inbox"));
            controller.AddCompletedItem(ProgressItemsControllerTests.Item("b", ProgressItemType.AccountSuccess, "Sent"));
            // GetTempFileName creates an empty file, which the finally block deletes whether or
            // not the asserts pass.
            string path = Path.GetTempFileName();
            try
            {
                using (ProgressTree tree = new ProgressTree { DataSource = controller.RootProgressItem })
                {
                    tree.SaveToFile(path);
                    // Saving to an empty path must complete without throwing.
                    tree.SaveToFile(string.Empty);
                }
                ProgressItem read;
                using (StreamReader reader = new StreamReader(path))
                {
                    // XmlSerializer reads the file back as a ProgressItem, so the saved XML must
                    // follow ProgressItem's serialized form.
                    read = (ProgressItem)new XmlSerializer(typeof(ProgressItem)).Deserialize(reader);
                }

                // Equal Describe strings mean the whole tree, with its text, ids, types and
                // nesting, survived the round trip.
                Assert.Equal(Describe(controller.RootProgressItem), Describe(read));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
