/*
 * Holds one row for Button B's view: an id plus two string values that the grid's columns bind to
 * by property name.
 */
using System.Web;

namespace WHDG_1.model
{
    public class RecordB
    {
        private long _uniqueID;
        /// <summary>
        /// Page_Load and Button_B_Click set this name as the data key field, and a column binds to
        /// it by name.
        /// </summary>
        public long uniqueID
        {
            get { return _uniqueID; }
            set { _uniqueID = value; }
        }

        private string _valueB;
        public string valueB
        {
            get { return _valueB; }
            set { _valueB = value; }
        }

        private string _valueB1;
        public string valueB1
        {
            get { return _valueB1; }
            set { _valueB1 = value; }
        }
    }
}
