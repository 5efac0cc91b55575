// Stand-in for the Paravit object list view control, which no registry serves: a
// ListView in virtual mode over a list of model objects. A cell's text is the model's
// property or field named by its column's AspectName; a cell's image is the key (or
// index) that its column's ImageGetter returns, drawn from SmallImageList. Only the
// members that the project's forms call or set; those with no effect here hold their value.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Paravit
{
    public delegate object ImageGetterDelegate(object rowObject);

    /// <summary>
    /// Every list here, not only FastObjectListView, runs in virtual mode and builds its rows on
    /// demand, whereas the real plain ObjectListView holds ordinary ListViewItems.
    /// </summary>
    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum ColumnSelectBehaviour { None, InlineMenu, Submenu, ModelDialog }

        private readonly List<object> objects = new List<object>();

        public ObjectListView()
        {
            OwnerDraw = true;
        }

        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();
        public Color AlternateRowBackColor { get; set; }
        public bool CellEditTabChangesRows { get; set; }
        public bool CellEditUseWholeCell { get; set; }
        public bool HeaderUsesThemes { get; set; }
        public bool HeaderWordWrap { get; set; }
        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }
        public bool IncludeColumnHeadersInCopy { get; set; }
        public int RowHeight { get; set; }
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        public bool ShowImagesOnSubItems { get; set; }
        public Color UnfocusedSelectedBackColor { get; set; }
        public Color UnfocusedSelectedForeColor { get; set; }
        public bool UseExplorerTheme { get; set; }
        public bool UseFiltering { get; set; }
        public bool UseSubItemCheckBoxes { get; set; }

        public object SelectedObject
        {
            // With several rows selected this gives the first row's model, but the real
            // SelectedObject gives null unless exactly one row is selected.
            get { return SelectedIndices.Count == 0 ? null : objects[SelectedIndices[0]]; }
        }

        public void BeginInit() { }

        public void EndInit() { }

        public int GetItemCount()
        {
            return objects.Count;
        }

        public void AddObject(object modelObject)
        {
            AddObjects(new[] { modelObject });
        }

        public void AddObjects(ICollection modelObjects)
        {
            foreach (object model in modelObjects)
            {
                objects.Add(model);
            }
            VirtualListSize = objects.Count;
            Invalidate();
        }

        public void ClearObjects()
        {
            SelectedIndices.Clear();
            objects.Clear();
            VirtualListSize = 0;
            Invalidate();
        }

        /// <summary>
        /// Sizes each column to its widest cell (and header, if asked): Mono's ListView cannot
        /// size the columns of a list in virtual mode itself.
        /// </summary>
        public new void AutoResizeColumns(ColumnHeaderAutoResizeStyle headerAutoResize)
        {
            foreach (ColumnHeader column in Columns)
            {
                OLVColumn olvColumn = column as OLVColumn;
                int width = headerAutoResize == ColumnHeaderAutoResizeStyle.HeaderSize ? TextRenderer.MeasureText(column.Text, Font).Width : 0;
                foreach (object model in objects)
                {
                    string text = olvColumn == null ? "" : olvColumn.GetStringValue(model);
                    width = System.Math.Max(width, TextRenderer.MeasureText(text, Font).Width);
                }
                column.Width = width + 8;
            }
        }

        public void RefreshObject(object modelObject)
        {
            int index = objects.IndexOf(modelObject);
            if (index >= 0)
            {
                RedrawItems(index, index, false);
            }
        }

        protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
        {
            object model = objects[e.ItemIndex];
            ListViewItem item = new ListViewItem();
            for (int index = 0; index < Columns.Count; index++)
            {
                OLVColumn column = Columns[index] as OLVColumn;
                OLVListSubItem cell = new OLVListSubItem();
                if (column != null)
                {
                    cell.Text = column.GetStringValue(model);
                    cell.ImageSelector = column.GetImage(model);
                }
                if (index == 0)
                {
                    item.Text = cell.Text;
                    item.SubItems[0] = cell;
                }
                else
                {
                    item.SubItems.Add(cell);
                }
            }
            e.Item = item;
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            e.DrawDefault = View != View.Details;
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            OLVListSubItem cell = e.SubItem as OLVListSubItem;
            Image image = cell == null ? null : CellImage(cell.ImageSelector);
            if (image == null || (e.ColumnIndex > 0 && !ShowImagesOnSubItems))
            {
                e.DrawDefault = true;
                return;
            }
            e.DrawBackground();
            e.Graphics.DrawImage(image, e.Bounds.Left + 2, e.Bounds.Top + 1);
            Rectangle text = Rectangle.FromLTRB(e.Bounds.Left + image.Width + 4, e.Bounds.Top, e.Bounds.Right, e.Bounds.Bottom);
            TextRenderer.DrawText(e.Graphics, cell.Text, Font, text, ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }

        private Image CellImage(object selector)
        {
            if (SmallImageList == null)
            {
                return null;
            }
            if (selector is string && SmallImageList.Images.ContainsKey((string)selector))
            {
                return SmallImageList.Images[(string)selector];
            }
            if (selector is int && (int)selector >= 0 && (int)selector < SmallImageList.Images.Count)
            {
                return SmallImageList.Images[(int)selector];
            }
            return null;
        }
    }

    public class FastObjectListView : ObjectListView
    {
    }

    /// <summary>
    /// A cell of a row: its text and the image key or index its column's ImageGetter gave.
    /// </summary>
    public class OLVListSubItem : ListViewItem.ListViewSubItem
    {
        public object ImageSelector { get; set; }
    }

    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public int ButtonMaxWidth { get; set; }
        public bool FillsFreeSpace { get; set; }
        public bool HeaderCheckBox { get; set; }
        public bool HeaderCheckBoxUpdatesRowCheckBoxes { get; set; }
        public string HeaderImageKey { get; set; }
        public string ImageAspectName { get; set; }
        public ImageGetterDelegate ImageGetter { get; set; }
        public int MaximumWidth { get; set; }
        public string ToolTipText { get; set; }

        internal string GetStringValue(object model)
        {
            if (model == null || string.IsNullOrEmpty(AspectName))
            {
                return "";
            }
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            // AspectName is looked up as a single member name, so a dotted path such as
            // Address.City finds nothing and the cell stays empty. The real control follows such
            // paths.
            PropertyInfo property = model.GetType().GetProperty(AspectName, flags);
            FieldInfo field = model.GetType().GetField(AspectName, flags);
            object value = property != null ? property.GetValue(model, null) : field != null ? field.GetValue(model) : null;
            return value == null ? "" : value.ToString();
        }

        internal object GetImage(object model)
        {
            // ImageAspectName is never read, so without an ImageGetter the cell gets -1 and shows
            // no image. The real control takes the image from the member that ImageAspectName
            // names.
            return ImageGetter == null ? (object)(-1) : ImageGetter(model);
        }
    }
}
