/*
 * Shows one hierarchical grid whose columns and rows are swapped by two buttons. Each click
 * handler rebuilds the column set, creates ten records of its own type, binds them and keeps the
 * array in session. On every later request Page_Load reads that session entry and rebinds it by
 * its runtime type, so the grid has data again after a postback.
 */
using Infragistics.Web.UI;
using Infragistics.Web.UI.GridControls;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace WHDG_1
{
    public class WebForm1 : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected UpdatePanel UpdatePanel1;
        /// <summary>
        /// The click handlers add this grid's columns in code, and which set it shows depends on
        /// the last button clicked.
        /// </summary>
        protected WebHierarchicalDataGrid WebHierarchicalDataGrid1;
        protected Button Button_A;
        protected Button Button_B;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The first request starts with nothing stored, so the rebinding below is skipped
                // and the grid stays empty until a button is clicked.
                Session["DataSource_Session"] = null;

                // Turned off so that the only columns shown are those the click handlers add.
                WebHierarchicalDataGrid1.AutoGenerateColumns = false;
            }

            // ASP.NET runs Page_Load on every request, postbacks included, and before a button's
            // click handler, so the last stored array is bound first and a handler then replaces
            // it.
            object session = Session["DataSource_Session"];
            if (session != null)
            {
                // The comparison is on the exact type, so an array of any other element type is
                // never bound.
                if (session.GetType() == typeof(model.RecordA[]))
                {
                    WebHierarchicalDataGrid1.DataKeyFields = "uniqueID";
                    WebHierarchicalDataGrid1.DataSource = session;
                    WebHierarchicalDataGrid1.DataBind();
                }
                else if (session.GetType() == typeof(model.RecordB[]))
                {
                    WebHierarchicalDataGrid1.DataKeyFields = "uniqueID";
                    WebHierarchicalDataGrid1.DataSource = session;
                    WebHierarchicalDataGrid1.DataBind();
                }
            }
        }

        protected void Button_A_Click(object sender, EventArgs e)
        {
            // Clean up existing data and columns.
            WebHierarchicalDataGrid1.GridView.Columns.Clear();
            WebHierarchicalDataGrid1.GridView.ClearDataSource();

            // Initialize new columns.
            BoundDataField column_uniqueID = new BoundDataField();
            column_uniqueID.Header.Text = "Unique ID";
            // Key and DataFieldName both use the RecordA property name, and DataFieldName must
            // match it for the cells to get their values.
            column_uniqueID.Key = "uniqueID";
            column_uniqueID.DataFieldName = "uniqueID";
            WebHierarchicalDataGrid1.GridView.Columns.Add(column_uniqueID);

            BoundDataField column_valueA = new BoundDataField();
            column_valueA.Header.Text = "Value A";
            column_valueA.Key = "valueA";
            column_valueA.DataFieldName = "valueA";
            WebHierarchicalDataGrid1.GridView.Columns.Add(column_valueA);

            BoundDataField column_valueA1 = new BoundDataField();
            column_valueA1.Header.Text = "Value A1";
            column_valueA1.Key = "valueA1";
            column_valueA1.DataFieldName = "valueA1";
            // This column is bound like the others but not displayed.
            column_valueA1.Hidden = true;
            WebHierarchicalDataGrid1.GridView.Columns.Add(column_valueA1);

            // Initialize new data source.
            model.RecordA[] data = new model.RecordA[10];
            // This fills uniqueID 0 to 9. For example, i = 3 gives uniqueID 3, valueA "Value A 3"
            // and valueA1 "Value A1 3".
            for (int i = 0; i < 10; i++)
            {
                model.RecordA item = new model.RecordA();
                item.uniqueID = i;
                item.valueA = "Value A " + i;
                item.valueA1 = "Value A1 " + i;

                data[i] = item;
            }

            // uniqueID differs for every record, so it serves as the row key, and it must name a
            // RecordA property.
            WebHierarchicalDataGrid1.GridView.DataKeyFields = "uniqueID";
            WebHierarchicalDataGrid1.DataSource = data;
            WebHierarchicalDataGrid1.DataBind();
            WebHierarchicalDataGrid1.RefreshBehaviors();

            // The array is stored so that the type check in Page_Load can rebind this same data on
            // the next postback.
            Session["DataSource_Session"] = data;
        }

        protected void Button_B_Click(object sender, EventArgs e)
        {
            // Clean up existing data and columns.
            WebHierarchicalDataGrid1.GridView.ClearDataSource();
            WebHierarchicalDataGrid1.GridView.Columns.Clear();

            // Initialize new columns.
            BoundDataField column_uniqueID = new BoundDataField();
            column_uniqueID.Header.Text = "Unique ID";
            column_uniqueID.Key = "uniqueID";
            column_uniqueID.DataFieldName = "uniqueID";
            WebHierarchicalDataGrid1.GridView.Columns.Add(column_uniqueID);

            BoundDataField column_valueB = new BoundDataField();
            column_valueB.Header.Text = "Value B";
            column_valueB.Key = "valueB";
            column_valueB.DataFieldName = "valueB";
            WebHierarchicalDataGrid1.GridView.Columns.Add(column_valueB);

            BoundDataField column_valueB1 = new BoundDataField();
            column_valueB1.Header.Text = "Value B1";
            column_valueB1.Key = "valueB1";
            column_valueB1.DataFieldName = "valueB1";
            column_valueB1.Hidden = true;
            WebHierarchicalDataGrid1.GridView.Columns.Add(column_valueB1);

            // Initialize new data source.
            model.RecordB[] data = new model.RecordB[10];
            for (int i = 0; i < 10; i++)
            {
                model.RecordB item = new model.RecordB();
                item.uniqueID = i;
                item.valueB = "Value B " + i;
                item.valueB1 = "Value B1 " + i;

                data[i] = item;
            }

            // The key is set on the grid itself here, the way Page_Load sets it, whereas
            // Button_A_Click sets it on GridView.
            WebHierarchicalDataGrid1.DataKeyFields = "uniqueID";
            WebHierarchicalDataGrid1.DataSource = data;
            WebHierarchicalDataGrid1.DataBind();
            WebHierarchicalDataGrid1.RefreshBehaviors();

            // Storing a RecordB array makes Page_Load take its second branch on the next postback.
            Session["DataSource_Session"] = data;
        }
    }
}
