/*
 * A table row of one int column and four string columns, with one factory that copies a row and
 * one that builds a row from values given in column order.
 */
namespace Excel
{
    public class sheet6_RowData
    {
        public int col_1;
        public string col_2;
        public string col_3;
        public string col_4;
        public string col_5;
        /// <summary>
        /// Builds a new row with each field copied from item; a null item throws
        /// NullReferenceException.
        /// </summary>
        public static sheet6_RowData clone(sheet6_RowData item)
        {
            sheet6_RowData res = new sheet6_RowData{
                col_1 = item.col_1,
                col_2 = item.col_2,
                col_3 = item.col_3,
                col_4 = item.col_4,
                col_5 = item.col_5,};
            return res;
        }
        public static sheet6_RowData init(int col_1,string col_2,string col_3,string col_4,string col_5)
        {
            sheet6_RowData res = new sheet6_RowData{
                col_1 = col_1,
                col_2 = col_2,
                col_3 = col_3,
                col_4 = col_4,
                col_5 = col_5,};
            return res;
        }
    }
}
