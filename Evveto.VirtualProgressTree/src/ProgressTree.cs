/*
 * A single-column tree control that shows ProgressItem nodes. The base VirtualTree asks it for
 * each row's children, cell text and icon, and it answers by reading the ProgressItem behind that
 * row. It keeps no data of its own apart from its column: the object set as DataSource supplies
 * the rows. SaveToFile writes that DataSource to an XML file.
 */
using Infralution.Controls.VirtualTree;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Evveto.VirtualProgressTree
{
    /// <summary>
    /// Control to display progress using a tree structured control.
    /// </summary>
    public sealed class ProgressTree : VirtualTree
    {       
        /// <summary>
        /// The only column, which is set to fill the width and to be neither movable, resizable nor
        /// sortable, with its header hidden.
        /// </summary>
        private Infralution.Controls.VirtualTree.Column itemColumn;

        #region Methods

        /// <summary>
        /// Initialiazes the tree.
        /// </summary>
        private void InitializeComponent()
        {
            this.itemColumn = new Infralution.Controls.VirtualTree.Column();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            // 
            // itemColumn
            // 
            this.itemColumn.AutoSizePolicy = Infralution.Controls.VirtualTree.ColumnAutoSizePolicy.Fill;
            this.itemColumn.Caption = "Items";
            this.itemColumn.MinWidth = 80;
            this.itemColumn.Movable = false;
            this.itemColumn.Name = "_itemColumn";
            this.itemColumn.Resizable = false;
            this.itemColumn.Sortable = false;
            this.itemColumn.Width = 80;
            // 
            // ProgressTree
            // 
            this.AllowMultiSelect = false;
            this.Columns.Add(this.itemColumn);
            this.HeaderHeight = 0;
            this.SelectionMode = Infralution.Controls.VirtualTree.SelectionMode.ExplorerSelect;
            this.ShowColumnHeaders = false;
            this.StyleTemplate = Infralution.Controls.VirtualTree.StyleTemplate.Explorer;
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);

        }

        #endregion 

        #region Event Handlers

        /// <summary>
        /// Retrieves the child node row.
        /// </summary>
        protected override IList GetChildrenForRow(Row row)
        {
            // The children come straight from the item's live ChildNodes list, so a row's
            // expansion shows the additions and removals made to that list; a row whose item is
            // not a ProgressItem gets null instead of a list.
            if (row.Item is ProgressItem)
            {
                return (row.Item as ProgressItem).ChildNodes;
            }

            return null;
        }

        /// <summary>
        /// Required in the implementation of Column.GetCellData event.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="cellData"></param>
        protected override void OnGetCellData(Row row, Column column, CellData cellData)
        {
            // There is only one column, so the column argument is not checked; a row whose item is
            // not a ProgressItem leaves the cell value unset.
            ProgressItem progressItem = row.Item as ProgressItem;
            if (progressItem != null)
            {
                cellData.Value = progressItem.Text;
            }
        }

        /// <summary>
        /// Required. Displays the appropriate icon.
        /// </summary>
        protected override void OnGetRowData(Row row, RowData rowData)
        {
            ProgressItem progressItem = row.Item as ProgressItem;
            if (progressItem != null)
            {
                // The icon depends only on Type. For example, the in-progress container takes the
                // Type of the item passed to AddInProgressItem, so it shows that item's icon
                // rather than the group icon.
                switch (progressItem.Type)
                {
                    case ProgressItemType.ContainerCompleted:
                        rowData.Icon = IconsUtility.IconContainerCompleted;
                        break;

                    case ProgressItemType.ContainerInProgress:
                        rowData.Icon = IconsUtility.IconContainerInProgress;
                        break;

                    case ProgressItemType.ContainerTodos:
                        rowData.Icon = IconsUtility.IconContainerTodos;
                        break;

                    case ProgressItemType.AccountSuccess:
                        rowData.Icon = IconsUtility.IconSuccess;
                        break;

                    case ProgressItemType.AccountWarning:
                        rowData.Icon = IconsUtility.IconWarning;
                        break;

                    case ProgressItemType.AccountFailed:
                        rowData.Icon = IconsUtility.IconFailed;
                        break;

                    case ProgressItemType.Contact:
                        rowData.Icon = IconsUtility.IconContacts;
                        break;

                    case ProgressItemType.Folder:
                        // Plain Folder items use IconFolder2 rather than IconFolder.
                        rowData.Icon = IconsUtility.IconFolder2;
                        break;

                    case ProgressItemType.FolderCalendar:
                        rowData.Icon = IconsUtility.IconFolderCalendar;
                        break;

                    case ProgressItemType.FolderContact:
                        rowData.Icon = IconsUtility.IconFolderContact;
                        break;

                    case ProgressItemType.Root:
                        rowData.Icon = IconsUtility.IconRoot;
                        break;

                    case ProgressItemType.AccountTodo:
                        rowData.Icon = IconsUtility.IconItemWip;
                        break;

                    case ProgressItemType.AccountInProgress:
                        rowData.Icon = IconsUtility.IconConverting;
                        break;

                    case ProgressItemType.Information:
                        rowData.Icon = IconsUtility.IconInformation;
                        break;

                    // These types, and any value not listed, including Unknown, get the generic
                    // item icon, so ContainerIncomplete has no group icon of its own.
                    case ProgressItemType.AccountIncomplete:
                    case ProgressItemType.AccountStopped:
                    case ProgressItemType.AccountCompleted:
                    case ProgressItemType.ContainerAccount:
                    case ProgressItemType.ContainerIncomplete:
                    default:
                        rowData.Icon = IconsUtility.IconItem;
                        break;
                }
            }
        }

        #endregion

        /// <summary>
        /// Initialiazes the instance.
        /// </summary>
        public ProgressTree()
        {
            // The constructor only builds the column and the explorer-style settings; rows appear
            // once a DataSource is set.
            InitializeComponent();
        }

        /// <summary>
        /// Saves the data source to file.
        /// </summary>
        public void SaveToFile(string filePath)
        {
            // Nothing is written when the path is null or empty or when no DataSource is set.
            if (!string.IsNullOrEmpty(filePath) && DataSource != null)
            {
                // Serialize and save.
                try
                {
                    // The serializer is built for ProgressItem, so DataSource is expected to be a
                    // ProgressItem, such as the controller's RootProgressItem, and the file holds
                    // that node and its ChildNodes subtree.
                    System.Xml.Serialization.XmlSerializer xmlSerializer
                        = new System.Xml.Serialization.XmlSerializer(typeof(ProgressItem));
                    // StreamWriter creates the file or overwrites an existing one, and the using
                    // block closes it whether or not serialization succeeds.
                    using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(
                        filePath))
                    {
                        xmlSerializer.Serialize(streamWriter, DataSource);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, whether from opening the file or from serializing, is shown
                    // in a message box owned by this control and is not rethrown, so SaveToFile
                    // returns normally in both cases.
                    MessageBox.Show(this, string.Format("Unable to save to file: {0}\r\n\r\n{1}",
                        filePath,
                        ex.Message));
                }
            }
        }
    }
}
