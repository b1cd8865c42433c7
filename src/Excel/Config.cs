/*
 * Builds two read-only lookup tables whose rows are written as literals, each reached through a
 * static property that creates the table on first use. On that first access the property allocates
 * the row list and then calls start, which adds every row through the row type's init factory.
 * After the rows are in place, start copies each field into its own list so callers can read a
 * whole column by position. A row type's clone makes a field-by-field copy so a caller can change
 * it without touching the shared table.
 */
using System.Collections.Generic;

namespace Excel
{
    /// <summary>
    /// Table of 100 rows of two integers; col_1 counts up from 1 to 100 and col_2 rises with every
    /// row, from 800 to 490100501, which still fits in an int.
    /// </summary>
    public class sheet0{

        /// <summary>
        /// Column snapshot filled at the end of start: col_1s[i] equals datas[i].col_1, so index 0
        /// holds 1 and index 99 holds 100.
        /// </summary>
        public List<int> col_1s;
        /// <summary>
        /// Same snapshot for col_2: col_2s[0] is 800, matching the first row; rows added to datas
        /// later do not appear here.
        /// </summary>
        public List<int> col_2s;
        private static sheet0 _instanse;
        /// <summary>
        /// Lazy accessor: the first read builds the table and every later read returns that same
        /// object with the same lists.
        /// </summary>
        public static sheet0 instanse
        {
            get
            {
                if (_instanse == null)
                {
                    _instanse = new sheet0();
                    // The list must exist before start runs, since start adds to datas straight
                    // away and would fail on a null list.
                    _instanse.datas = new List<sheet0_RowData>();
                    // Runs once, only on the call that created the instance, so the rows are not
                    // added a second time.
                    _instanse.start();
                }
                return _instanse;
            }
        }
        /// <summary>
        /// Rows in the order start adds them; list index i holds the row whose col_1 is i + 1.
        /// </summary>
        public List<sheet0_RowData> datas;
        /// <summary>
        /// Adds every row first and builds the column lists only afterwards, because the loops read
        /// datas.Count and each row's fields.
        /// </summary>
        private void start()
        {
            
            datas.Add(sheet0_RowData.init(1,800));
            datas.Add(sheet0_RowData.init(2,1031));
            datas.Add(sheet0_RowData.init(3,1211));
            datas.Add(sheet0_RowData.init(4,1781));
            datas.Add(sheet0_RowData.init(5,3101));
            datas.Add(sheet0_RowData.init(6,5651));
            datas.Add(sheet0_RowData.init(7,10031));
            datas.Add(sheet0_RowData.init(8,16961));
            datas.Add(sheet0_RowData.init(9,27281));
            datas.Add(sheet0_RowData.init(10,41951));
            datas.Add(sheet0_RowData.init(11,62051));
            datas.Add(sheet0_RowData.init(12,88781));
            datas.Add(sheet0_RowData.init(13,123461));
            datas.Add(sheet0_RowData.init(14,167531));
            datas.Add(sheet0_RowData.init(15,222551));
            datas.Add(sheet0_RowData.init(16,290201));
            datas.Add(sheet0_RowData.init(17,372281));
            datas.Add(sheet0_RowData.init(18,470711));
            datas.Add(sheet0_RowData.init(19,587531));
            datas.Add(sheet0_RowData.init(20,724901));
            datas.Add(sheet0_RowData.init(21,885101));
            datas.Add(sheet0_RowData.init(22,1070531));
            datas.Add(sheet0_RowData.init(23,1283711));
            datas.Add(sheet0_RowData.init(24,1527281));
            datas.Add(sheet0_RowData.init(25,1804001));
            datas.Add(sheet0_RowData.init(26,2116751));
            datas.Add(sheet0_RowData.init(27,2468531));
            datas.Add(sheet0_RowData.init(28,2862461));
            datas.Add(sheet0_RowData.init(29,3301781));
            datas.Add(sheet0_RowData.init(30,3789851));
            datas.Add(sheet0_RowData.init(31,4330151));
            datas.Add(sheet0_RowData.init(32,4926281));
            datas.Add(sheet0_RowData.init(33,5581961));
            datas.Add(sheet0_RowData.init(34,6301031));
            datas.Add(sheet0_RowData.init(35,7087451));
            datas.Add(sheet0_RowData.init(36,7945301));
            datas.Add(sheet0_RowData.init(37,8878781));
            datas.Add(sheet0_RowData.init(38,9892211));
            datas.Add(sheet0_RowData.init(39,10990031));
            datas.Add(sheet0_RowData.init(40,12176801));
            datas.Add(sheet0_RowData.init(41,13457201));
            datas.Add(sheet0_RowData.init(42,14836031));
            datas.Add(sheet0_RowData.init(43,16318211));
            datas.Add(sheet0_RowData.init(44,17908781));
            datas.Add(sheet0_RowData.init(45,19612901));
            datas.Add(sheet0_RowData.init(46,21435851));
            datas.Add(sheet0_RowData.init(47,23383031));
            datas.Add(sheet0_RowData.init(48,25459961));
            datas.Add(sheet0_RowData.init(49,27672281));
            datas.Add(sheet0_RowData.init(50,30025751));
            datas.Add(sheet0_RowData.init(51,32526251));
            datas.Add(sheet0_RowData.init(52,35179781));
            datas.Add(sheet0_RowData.init(53,37992461));
            datas.Add(sheet0_RowData.init(54,40970531));
            datas.Add(sheet0_RowData.init(55,44120351));
            datas.Add(sheet0_RowData.init(56,47448401));
            datas.Add(sheet0_RowData.init(57,50961281));
            datas.Add(sheet0_RowData.init(58,54665711));
            datas.Add(sheet0_RowData.init(59,58568531));
            datas.Add(sheet0_RowData.init(60,62676701));
            datas.Add(sheet0_RowData.init(61,66997301));
            datas.Add(sheet0_RowData.init(62,71537531));
            datas.Add(sheet0_RowData.init(63,76304711));
            datas.Add(sheet0_RowData.init(64,81306281));
            datas.Add(sheet0_RowData.init(65,86549801));
            datas.Add(sheet0_RowData.init(66,92042951));
            datas.Add(sheet0_RowData.init(67,97793531));
            datas.Add(sheet0_RowData.init(68,103809461));
            datas.Add(sheet0_RowData.init(69,110098781));
            datas.Add(sheet0_RowData.init(70,116669651));
            datas.Add(sheet0_RowData.init(71,123530351));
            datas.Add(sheet0_RowData.init(72,130689281));
            datas.Add(sheet0_RowData.init(73,138154961));
            datas.Add(sheet0_RowData.init(74,145936031));
            datas.Add(sheet0_RowData.init(75,154041251));
            datas.Add(sheet0_RowData.init(76,162479501));
            datas.Add(sheet0_RowData.init(77,171259781));
            datas.Add(sheet0_RowData.init(78,180391211));
            datas.Add(sheet0_RowData.init(79,189883031));
            datas.Add(sheet0_RowData.init(80,199744601));
            datas.Add(sheet0_RowData.init(81,209985401));
            datas.Add(sheet0_RowData.init(82,220615031));
            datas.Add(sheet0_RowData.init(83,231643211));
            datas.Add(sheet0_RowData.init(84,243079781));
            datas.Add(sheet0_RowData.init(85,254934701));
            datas.Add(sheet0_RowData.init(86,267218051));
            datas.Add(sheet0_RowData.init(87,279940031));
            datas.Add(sheet0_RowData.init(88,293110961));
            datas.Add(sheet0_RowData.init(89,306741281));
            datas.Add(sheet0_RowData.init(90,320841551));
            datas.Add(sheet0_RowData.init(91,335422451));
            datas.Add(sheet0_RowData.init(92,350494781));
            datas.Add(sheet0_RowData.init(93,366069461));
            datas.Add(sheet0_RowData.init(94,382157531));
            datas.Add(sheet0_RowData.init(95,398770151));
            datas.Add(sheet0_RowData.init(96,415918601));
            datas.Add(sheet0_RowData.init(97,433614281));
            datas.Add(sheet0_RowData.init(98,451868711));
            datas.Add(sheet0_RowData.init(99,470693531));
            datas.Add(sheet0_RowData.init(100,490100501));
            // Copies col_1 from each row in order, so a caller can look up a position with IndexOf
            // on col_1s and read col_2s at that same index.
            col_1s = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                col_1s.Add(datas[i].col_1);
            }
            // A second pass over the same rows; both lists end up with 100 entries in the same
            // order as datas.
            col_2s = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                col_2s.Add(datas[i].col_2);
            }
        }
    }
    /// <summary>
    /// One row of sheet0, holding two public integer fields that start fills through init.
    /// </summary>
    public class sheet0_RowData{

        public int col_1;
        public int col_2;
        /// <summary>
        /// Returns a new row with the same two values; changing the copy leaves the table's row
        /// unchanged, and a null item throws when its fields are read.
        /// </summary>
        public static sheet0_RowData clone(sheet0_RowData item)
        {
            sheet0_RowData res = new sheet0_RowData{
                col_1 = item.col_1,
                col_2 = item.col_2,};
            return res;
        }
        /// <summary>
        /// Factory used by start for each literal row; init(1, 800) yields a row with col_1 = 1 and
        /// col_2 = 800.
        /// </summary>
        public static sheet0_RowData init(int col_1,int col_2)
        {
            sheet0_RowData res = new sheet0_RowData{
                col_1 = col_1,
                col_2 = col_2,};
            return res;
        }
    }
    /// <summary>
    /// Table of 25 rows of nine fields; col_1 counts up from 1 to 25, while col_3 repeats values
    /// such as 10, 15 and 20 and is not sorted.
    /// </summary>
    public class sheet1{

        /// <summary>
        /// Nine column lists, one for each row field and typed to match it: two hold strings and
        /// seven hold ints, all index-aligned with datas.
        /// </summary>
        public List<int> col_1s;
        public List<string> col_2s;
        public List<int> col_3s;
        public List<int> col_4s;
        public List<int> col_5s;
        public List<int> col_6s;
        /// <summary>
        /// Strings of comma-separated integers; some rows hold the empty string, and a value can
        /// repeat inside one string, as in "23,23,23,24,24,25".
        /// </summary>
        public List<string> col_7s;
        public List<int> col_8s;
        public List<int> col_9s;
        private static sheet1 _instanse;
        /// <summary>
        /// Same lazy build as sheet0: allocate datas, run start once, then hand back the cached
        /// instance.
        /// </summary>
        public static sheet1 instanse
        {
            get
            {
                if (_instanse == null)
                {
                    _instanse = new sheet1();
                    // Must come before start, which adds to this list.
                    _instanse.datas = new List<sheet1_RowData>();
                    _instanse.start();
                }
                return _instanse;
            }
        }
        /// <summary>
        /// Rows in insertion order; list index i holds the row whose col_1 is i + 1.
        /// </summary>
        public List<sheet1_RowData> datas;
        private void start()
        {
            
            // Arguments follow init's parameter order, col_1 through col_9; the empty string here
            // is the col_7 value for this row.
            datas.Add(sheet1_RowData.init(1,"暴民军",1,100,10,5,"",3,1));
            datas.Add(sheet1_RowData.init(2,"山贼军",2,200,20,5,"",3,2));
            datas.Add(sheet1_RowData.init(3,"黄巾贼军",3,300,25,5,"23,23,23,24,24,25",5,1));
            datas.Add(sheet1_RowData.init(4,"强盗军",4,150,10,5,"",3,4));
            datas.Add(sheet1_RowData.init(5,"韩忠",5,400,20,5,"1,23,24,25",5,3));
            datas.Add(sheet1_RowData.init(6,"赵弘",6,500,30,5,"1,23,24,25",5,1));
            datas.Add(sheet1_RowData.init(7,"波才",7,800,40,5,"2,23,24,25",5,1));
            datas.Add(sheet1_RowData.init(8,"张曼成",8,1000,50,5,"2,23,24,25",5,4));
            datas.Add(sheet1_RowData.init(9,"马元义",9,1000,60,5,"3,11,12",5,4));
            datas.Add(sheet1_RowData.init(10,"张梁",10,2000,70,10,"1,2,3,3,4,14,16",6,2));
            datas.Add(sheet1_RowData.init(11,"张宝",10,2000,80,20,"1,1,1,2,4,11,12",7,1));
            datas.Add(sheet1_RowData.init(12,"张角",10,3000,100,30,"1,1,2,2,3,4,5,6,7,8,10,11,12,14,16,18",8,2));
            datas.Add(sheet1_RowData.init(13,"董旻",15,2500,110,30,"1,2,3",1,1));
            datas.Add(sheet1_RowData.init(14,"牛辅",15,4000,100,30,"1,2,3",1,4));
            datas.Add(sheet1_RowData.init(15,"胡 轸",15,3200,110,30,"1,2,3",1,4));
            datas.Add(sheet1_RowData.init(16,"徐荣",16,3300,140,30,"1,2,3,11",1,3));
            datas.Add(sheet1_RowData.init(17,"李 傕",17,3350,130,30,"1,2,3,12",1,1));
            datas.Add(sheet1_RowData.init(18,"郭 汜",18,3800,150,30,"1,2,3",1,3));
            datas.Add(sheet1_RowData.init(19,"华 雄",20,4500,160,30,"1,2,3,19",1,4));
            datas.Add(sheet1_RowData.init(20,"王方",15,3200,130,30,"1,2,3",1,2));
            datas.Add(sheet1_RowData.init(21,"樊稠",16,3300,120,30,"1,2,3",1,3));
            datas.Add(sheet1_RowData.init(22,"贾 诩",20,4000,170,30,"1,2,3",1,2));
            datas.Add(sheet1_RowData.init(23,"张 济",17,3800,170,30,"1,2,3",6,1));
            datas.Add(sheet1_RowData.init(24,"吕布",20,4600,200,50,"1,2,3,20,21,22,19,3",7,4));
            datas.Add(sheet1_RowData.init(25,"董卓",20,5000,250,60,"1,2,3,13,15,17,19,20,21,22,19",8,3));
            // Each of the nine loops below walks datas from index 0, so every column list ends
            // with 25 entries and position i in any list refers to the same row.
            col_1s = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                col_1s.Add(datas[i].col_1);
            }
            col_2s = new List<string>();
            for (int i = 0; i < datas.Count; i++)
            {
                col_2s.Add(datas[i].col_2);
            }
            col_3s = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                col_3s.Add(datas[i].col_3);
            }
            col_4s = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                col_4s.Add(datas[i].col_4);
            }
            col_5s = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                col_5s.Add(datas[i].col_5);
            }
            col_6s = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                col_6s.Add(datas[i].col_6);
            }
            // col_7s keeps the raw strings; nothing here splits them into numbers, so an empty
            // entry stays an empty string.
            col_7s = new List<string>();
            for (int i = 0; i < datas.Count; i++)
            {
                col_7s.Add(datas[i].col_7);
            }
            col_8s = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                col_8s.Add(datas[i].col_8);
            }
            col_9s = new List<int>();
            for (int i = 0; i < datas.Count; i++)
            {
                col_9s.Add(datas[i].col_9);
            }
        }
    }
    /// <summary>
    /// One row of sheet1: seven int fields and two string fields, col_2 and col_7.
    /// </summary>
    public class sheet1_RowData{

        public int col_1;
        public string col_2;
        public int col_3;
        public int col_4;
        public int col_5;
        public int col_6;
        public string col_7;
        public int col_8;
        public int col_9;
        /// <summary>
        /// Copies all nine fields into a new row; the string fields share the same immutable string
        /// objects, so edits to the copy's ints or reassigned strings do not reach the table.
        /// </summary>
        public static sheet1_RowData clone(sheet1_RowData item)
        {
            sheet1_RowData res = new sheet1_RowData{
                col_1 = item.col_1,
                col_2 = item.col_2,
                col_3 = item.col_3,
                col_4 = item.col_4,
                col_5 = item.col_5,
                col_6 = item.col_6,
                col_7 = item.col_7,
                col_8 = item.col_8,
                col_9 = item.col_9,};
            return res;
        }
        /// <summary>
        /// Builds a row from nine positional arguments; passing them in a different order would put
        /// values into the wrong fields, since several of them are ints.
        /// </summary>
        public static sheet1_RowData init(int col_1,string col_2,int col_3,int col_4,int col_5,int col_6,string col_7,int col_8,int col_9)
        {
            sheet1_RowData res = new sheet1_RowData{
                col_1 = col_1,
                col_2 = col_2,
                col_3 = col_3,
                col_4 = col_4,
                col_5 = col_5,
                col_6 = col_6,
                col_7 = col_7,
                col_8 = col_8,
                col_9 = col_9,};
            return res;
        }
    }
}
