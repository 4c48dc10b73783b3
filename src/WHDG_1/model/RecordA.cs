/*
 * Holds one row for Button A's view: an id plus two string values that the grid's columns bind to
 * by property name.
 */
using System.Web;

namespace WHDG_1.model
{
    public class RecordA
    {
        private long _uniqueID;
        /// <summary>
        /// The grid uses this name as its data key field and as a column's data field name, so
        /// renaming it breaks the binding.
        /// </summary>
        public long uniqueID
        {
            get { return _uniqueID; }
            set { _uniqueID = value; }
        }

        private string _valueA;
        public string valueA
        {
            get { return _valueA; }
            set { _valueA = value; }
        }

        private string _valueA1;
        public string valueA1
        {
            get { return _valueA1; }
            set { _valueA1 = value; }
        }
    }
}
