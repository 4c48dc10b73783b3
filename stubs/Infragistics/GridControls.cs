// Stand-in for Infragistics' commercial grid controls: only the members that WHDG_1 calls,
// rendering the bound rows as a plain HTML table.
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;

namespace Infragistics.Web.UI
{
    public class FieldHeader
    {
        public string Text { get; set; }
    }
}

namespace Infragistics.Web.UI.GridControls
{
    public class BoundDataField
    {
        private readonly FieldHeader _header = new FieldHeader();
        public FieldHeader Header
        {
            get { return _header; }
        }

        public string Key { get; set; }
        public string DataFieldName { get; set; }
        public bool Hidden { get; set; }
    }

    public class WebDataGrid : Control
    {
        private readonly List<BoundDataField> _columns = new List<BoundDataField>();
        public List<BoundDataField> Columns
        {
            get { return _columns; }
        }

        public string DataKeyFields { get; set; }
        public object DataSource { get; set; }
        private IEnumerable _rows;

        public override void DataBind()
        {
            _rows = DataSource as IEnumerable;
        }

        public void ClearDataSource()
        {
            DataSource = null;
            _rows = null;
        }

        /// <summary>
        /// Unlike the real grid, which emits its own richer markup and client script, this stub
        /// writes a bare table: one header row, then one row per bound item carrying a data-key
        /// attribute.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            RenderRow(writer, null);
            foreach (object item in _rows ?? new object[0])
            {
                RenderRow(writer, item);
            }
            writer.RenderEndTag();
        }

        private void RenderRow(HtmlTextWriter writer, object item)
        {
            if (item != null)
            {
                writer.AddAttribute("data-key", DataBinder.Eval(item, DataKeyFields, "{0}"));
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            foreach (BoundDataField column in _columns)
            {
                if (!column.Hidden)
                {
                    writer.RenderBeginTag(item == null ? HtmlTextWriterTag.Th : HtmlTextWriterTag.Td);
                    writer.WriteEncodedText(item == null ? column.Header.Text : DataBinder.Eval(item, column.DataFieldName, "{0}"));
                    writer.RenderEndTag();
                }
            }
            writer.RenderEndTag();
        }
    }

    public class WebHierarchicalDataGrid : Control
    {
        private readonly WebDataGrid _gridView = new WebDataGrid();
        public WebDataGrid GridView
        {
            get { return _gridView; }
        }

        /// <summary>
        /// This stub only stores AutoGenerateColumns and never builds columns from the data source,
        /// whereas the real grid generates columns when it is true.
        /// </summary>
        public bool AutoGenerateColumns { get; set; }

        public string DataKeyFields
        {
            get { return _gridView.DataKeyFields; }
            set { _gridView.DataKeyFields = value; }
        }

        public object DataSource
        {
            get { return _gridView.DataSource; }
            set { _gridView.DataSource = value; }
        }

        public override void DataBind()
        {
            _gridView.DataBind();
        }

        public void RefreshBehaviors()
        {
        }

        protected override void Render(HtmlTextWriter writer)
        {
            _gridView.RenderControl(writer);
        }
    }
}
