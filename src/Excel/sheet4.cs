/*
 * Uses the same lazy singleton pattern for a six-row, eleven-field table. On the first read,
 * instanse creates the object, gives it an empty datas list and calls start. start appends each
 * row through init and then copies every field into a parallel list indexed like datas. Several
 * string fields hold comma-separated number pairs or text with composite-format placeholders, and
 * nothing here parses or fills them.
 */
using System.Collections.Generic;
namespace Excel{
	public class sheet4{
		public List<int> col_1s;
		public List<string> col_2s;
		public List<string> col_3s;
		public List<int> col_4s;
		public List<int> col_5s;
		public List<int> col_6s;
		public List<string> col_7s;
		public List<string> col_8s;
		public List<int> col_9s;
		public List<int> col_10s;
		public List<int> col_11s;
		/// <summary>
		/// Rows are kept in append order, so datas[id - 1] has col_1 == id for ids 1 to 6.
		/// </summary>
		public List<sheet4_RowData> datas;
		private static sheet4 _instanse;
		public static sheet4 instanse{
			get{
				if(_instanse == null){
					_instanse = new sheet4();
					_instanse.datas = new List<sheet4_RowData>();
					_instanse.start();
				}
				return _instanse;
			}
		}
        void start()
		{
			// col_3 texts carry {0} and {1} placeholders, and col_7 and col_8 are comma-separated
			// pairs of numbers.
			datas.Add(sheet4_RowData.init(1,"火计","直接给敌方造成{0}%智力+{1}点伤害",2,2,0,"120,1","10,10",2,0,0));
			datas.Add(sheet4_RowData.init(2,"疗伤","每次治疗我方{0}%智力+{1}点兵力",2,2,2,"100,1","10,10",4,0,0));
			// Row 3 is the only row with a non-zero col_11 (4).
			datas.Add(sheet4_RowData.init(3,"拒马","敌方是骑兵时，反弹敌方攻击的{0}%+{1}点伤害",0,1,1,"1,1","10,10",0,0,4));
			// Row 4 is the only row whose col_7 is empty, and its col_3 text has only a {0}
			// placeholder. It also sets col_10 to 3, which every other row leaves at 0.
			datas.Add(sheet4_RowData.init(4,"妖术","迷惑敌方，每次造成{0}点伤害，并且敌方无法行动3回合",0,2,3,"","20,10",4,3,0));
			datas.Add(sheet4_RowData.init(5,"半月斩","直接给敌方造成{0}%武力+{1}点伤害",1,2,0,"80,1","10,10",0,0,0));
			datas.Add(sheet4_RowData.init(6,"鼓舞","战斗结束后，治疗我方{0}%统率+{1}点兵力",3,1,2,"100,1","10,10",0,0,0));


			// Copied after every row is added, so each column list has exactly six entries in row
			// order.
			col_1s = new List<int>();
			for(int i=0;i<datas.Count;i++){
				col_1s.Add(datas[i].col_1);
			}
			col_2s = new List<string>();
			for(int i=0;i<datas.Count;i++){
				col_2s.Add(datas[i].col_2);
			}
			col_3s = new List<string>();
			for(int i=0;i<datas.Count;i++){
				col_3s.Add(datas[i].col_3);
			}
			col_4s = new List<int>();
			for(int i=0;i<datas.Count;i++){
				col_4s.Add(datas[i].col_4);
			}
			col_5s = new List<int>();
			for(int i=0;i<datas.Count;i++){
				col_5s.Add(datas[i].col_5);
			}
			col_6s = new List<int>();
			for(int i=0;i<datas.Count;i++){
				col_6s.Add(datas[i].col_6);
			}
			col_7s = new List<string>();
			for(int i=0;i<datas.Count;i++){
				col_7s.Add(datas[i].col_7);
			}
			col_8s = new List<string>();
			for(int i=0;i<datas.Count;i++){
				col_8s.Add(datas[i].col_8);
			}
			col_9s = new List<int>();
			for(int i=0;i<datas.Count;i++){
				col_9s.Add(datas[i].col_9);
			}
			col_10s = new List<int>();
			for(int i=0;i<datas.Count;i++){
				col_10s.Add(datas[i].col_10);
			}
			col_11s = new List<int>();
			for(int i=0;i<datas.Count;i++){
				col_11s.Add(datas[i].col_11);
			}
		}
	 }

    /// <summary>
    /// col_2, col_3, col_7 and col_8 are strings; the other seven fields are ints, matching init's
    /// parameter order.
    /// </summary>
    public class sheet4_RowData{
        public int col_1;
		public string col_2;
		public string col_3;
		public int col_4;
		public int col_5;
		public int col_6;
		public string col_7;
		public string col_8;
		public int col_9;
		public int col_10;
		public int col_11;
		/// <summary>
		/// All fields are ints or immutable strings, so the copy shares no mutable state with item.
		/// </summary>
		public static sheet4_RowData clone(sheet4_RowData item){
			return new sheet4_RowData (){
				col_1=item.col_1,
				col_2=item.col_2,
				col_3=item.col_3,
				col_4=item.col_4,
				col_5=item.col_5,
				col_6=item.col_6,
				col_7=item.col_7,
				col_8=item.col_8,
				col_9=item.col_9,
				col_10=item.col_10,
				col_11=item.col_11,
			};
		}
		public static sheet4_RowData init( int col_1, string col_2, string col_3, int col_4, int col_5, int col_6, string col_7, string col_8, int col_9, int col_10, int col_11){
			return new sheet4_RowData (){
				col_1=col_1,
				col_2=col_2,
				col_3=col_3,
				col_4=col_4,
				col_5=col_5,
				col_6=col_6,
				col_7=col_7,
				col_8=col_8,
				col_9=col_9,
				col_10=col_10,
				col_11=col_11,
			};
		}
	}
}
