/*
 * Stands in for Infralution's commercial VirtualTree control, which no package registry serves. It
 * holds only the members that ProgressTree uses and draws a plain tree: at each paint it makes a
 * row for DataSource and, under each row, rows for the items that GetChildrenForRow returns, every
 * row expanded, one row a line, indented by depth, with the icon and cell text that the
 * OnGetRowData and OnGetCellData overrides give.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infralution.Controls.VirtualTree
{
    public enum ColumnAutoSizePolicy { Fill }

    public enum SelectionMode { ExplorerSelect }

    public enum StyleTemplate { Explorer }

    public class Column
    {
        public ColumnAutoSizePolicy AutoSizePolicy { get; set; }
        public string Caption { get; set; }
        public int MinWidth { get; set; }
        public bool Movable { get; set; }
        public string Name { get; set; }
        public bool Resizable { get; set; }
        public bool Sortable { get; set; }
        public int Width { get; set; }
    }

    public class Row
    {
        public Row(object item)
        {
            Item = item;
        }

        public object Item { get; private set; }
    }

    public class CellData
    {
        public object Value { get; set; }
    }

    public class RowData
    {
        public Icon Icon { get; set; }
    }

    public class VirtualTree : Control, ISupportInitialize
    {
        private const int RowHeight = 18;
        private const int Indent = 18;
        private object dataSource;

        public VirtualTree()
        {
            Columns = new List<Column>();
            BackColor = SystemColors.Window;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; Invalidate(); }
        }

        public List<Column> Columns { get; private set; }
        public bool AllowMultiSelect { get; set; }
        public int HeaderHeight { get; set; }
        public SelectionMode SelectionMode { get; set; }
        public bool ShowColumnHeaders { get; set; }
        public StyleTemplate StyleTemplate { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected virtual IList GetChildrenForRow(Row row)
        {
            return null;
        }

        protected virtual void OnGetCellData(Row row, Column column, CellData cellData)
        {
        }

        protected virtual void OnGetRowData(Row row, RowData rowData)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int line = 0;
            if (DataSource != null)
            {
                PaintRow(e.Graphics, new Row(DataSource), 0, ref line);
            }
        }

        private void PaintRow(Graphics graphics, Row row, int depth, ref int line)
        {
            int x = depth * Indent;
            int y = line++ * RowHeight;
            RowData rowData = new RowData();
            OnGetRowData(row, rowData);
            if (rowData.Icon != null)
            {
                graphics.DrawIcon(rowData.Icon, new Rectangle(x + 1, y + 1, 16, 16));
            }
            // Each column's cell follows the previous one, the first beside the icon.
            int cellX = x + Indent + 2;
            foreach (Column column in Columns)
            {
                CellData cellData = new CellData();
                OnGetCellData(row, column, cellData);
                TextRenderer.DrawText(graphics, Convert.ToString(cellData.Value), Font, new Point(cellX, y + 2), ForeColor);
                cellX += column.Width;
            }
            IList children = GetChildrenForRow(row);
            if (children != null)
            {
                foreach (object child in children)
                {
                    PaintRow(graphics, new Row(child), depth + 1, ref line);
                }
            }
        }
    }
}
