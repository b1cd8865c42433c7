/*
 * Holds a fixed 25-row table as a lazily built singleton. The first read of instanse creates the
 * object, gives it an empty datas list and calls start. start appends one sheet2_RowData per row
 * through init, then copies each of the twenty fields into its own list. Every col_Ns list ends up
 * the same length as datas, with col_Ns[i] equal to datas[i].col_N, so callers can read either a
 * whole column or a whole row. The column lists are filled once, and nothing here refreshes them
 * if datas changes later.
 */
using System.Collections.Generic;
namespace Excel{
	public class sheet2{
		/// <summary>
		/// Column views of datas: col_Ns holds field col_N of every row in row order, so after
		/// start col_1s is 1 through 25. An object made with new sheet2() instead of through
		/// instanse keeps these and datas null, because only the getter calls the private start.
		/// </summary>
		public List<int> col_1s;
		public List<string> col_2s;
		public List<string> col_3s;
		public List<int> col_4s;
		public List<string> col_5s;
		public List<int> col_6s;
		public List<int> col_7s;
		public List<int> col_8s;
		public List<int> col_9s;
		public List<int> col_10s;
		public List<int> col_11s;
		public List<int> col_12s;
		public List<string> col_13s;
		public List<string> col_14s;
		public List<string> col_15s;
		public List<string> col_16s;
		public List<string> col_17s;
		public List<string> col_18s;
		public List<string> col_19s;
		public List<string> col_20s;
		/// <summary>
		/// Rows are kept in the order start appends them, so with this data datas[id - 1].col_1 ==
		/// id for ids 1 to 25.
		/// </summary>
		public List<sheet2_RowData> datas;
		private static sheet2 _instanse;
		/// <summary>
		/// The table is built on the first read and the same object is returned afterwards; the
		/// null check is what keeps the rows from being appended twice.
		/// </summary>
		public static sheet2 instanse{
			get{
				if(_instanse == null){
					_instanse = new sheet2();
					// datas must exist before start runs, because start appends to it at once;
					// swapping these two lines would throw NullReferenceException.
					_instanse.datas = new List<sheet2_RowData>();
					_instanse.start();
				}
				return _instanse;
			}
		}
        void start()
		{
			// Each init call passes the twenty fields in column order. Rows 1 to 3 are the only
			// ones with a non-empty col_5, and rows 4 to 9 give col_7 the values 1 to 6 in turn
			// while every other row leaves col_7 at 0.
			datas.Add(sheet2_RowData.init(1,"武力之果","增加武力经验100点",5,"1,100",1,0,0,0,0,0,0,"","","","","","","",""));
			datas.Add(sheet2_RowData.init(2,"智力之果","增加智力经验100点",5,"2,100",1,0,0,0,0,0,0,"","","","","","","",""));
			datas.Add(sheet2_RowData.init(3,"统率之果","增加统率经验100点",5,"3,100",1,0,0,0,0,0,0,"","","","","","","",""));
			datas.Add(sheet2_RowData.init(4,"火计书","我方智力越高造成的伤害越高",5,"",3,1,0,0,0,0,0,"","","","","","","",""));
			datas.Add(sheet2_RowData.init(5,"疗伤书","战斗中，可恢复我方兵力",5,"",3,2,0,0,0,0,0,"","","","","","","",""));
			datas.Add(sheet2_RowData.init(6,"拒马书","骑兵克星",5,"",3,3,0,0,0,0,0,"","","","","","","",""));
			datas.Add(sheet2_RowData.init(7,"妖术书","迷惑敌方行动",5,"",3,4,0,0,0,0,0,"","","","","","","",""));
			datas.Add(sheet2_RowData.init(8,"半月斩书","我方武力越高造成的伤害越高",5,"",3,5,0,0,0,0,0,"","","","","","","",""));
			datas.Add(sheet2_RowData.init(9,"鼓舞书","战斗结束后自动恢复我方兵力",5,"",3,6,0,0,0,0,0,"","","","","","","",""));
			// From here on, every row sets col_6 to 2 and col_8 to a non-zero value. Rows 10 to
			// 20, 23 and 24 put the same pair string into col_13 to col_16 and leave col_17 to
			// col_20 empty.
			datas.Add(sheet2_RowData.init(10,"木棍","据说从后面攻击效果更佳",5,"",2,0,1,0,0,10,0,"1,5","1,5","1,5","1,5","","","",""));
			datas.Add(sheet2_RowData.init(11,"菜刀","切菜时使用到的刀",10,"",2,0,1,0,0,30,0,"1,10","1,10","1,10","1,10","","","",""));
			datas.Add(sheet2_RowData.init(12,"长剑","战场上士兵经常用到武器",15,"",2,0,1,0,0,50,0,"1,15","1,15","1,15","1,15","","","",""));
			datas.Add(sheet2_RowData.init(13,"战斧","很沉的武器，有一定的破坏力",20,"",2,0,1,0,0,80,0,"1,20","1,20","1,20","1,20","","","",""));
			datas.Add(sheet2_RowData.init(14,"布衣","",10,"",2,0,3,0,0,0,6,"1,3","1,3","1,3","1,3","","","",""));
			datas.Add(sheet2_RowData.init(15,"兽皮衣","",20,"",2,0,3,0,0,0,12,"1,6","1,6","1,6","1,6","","","",""));
			datas.Add(sheet2_RowData.init(16,"布帽","",10,"",2,0,2,0,0,0,4,"1,2","1,2","1,2","1,2","","","",""));
			datas.Add(sheet2_RowData.init(17,"兽皮帽","",20,"",2,0,2,0,0,0,8,"1,4","1,4","1,4","1,4","","","",""));
			datas.Add(sheet2_RowData.init(18,"布鞋","",10,"",2,0,4,0,0,0,4,"1,2","1,2","1,2","1,2","","","",""));
			datas.Add(sheet2_RowData.init(19,"兽皮靴","",20,"",2,0,4,0,0,0,8,"1,4","1,4","1,4","1,4","","","",""));
			// Row 20 is the only row with non-zero col_9 and col_10 (300 and 20).
			datas.Add(sheet2_RowData.init(20,"兵符","",20,"",2,0,6,300,20,0,0,"1,6","1,6","1,6","1,6","","","",""));
			// Rows 21, 22 and 25 reverse the pattern: col_13 to col_16 are empty and col_17 to
			// col_20 carry the pair string.
			datas.Add(sheet2_RowData.init(21,"野马","",20,"",2,0,7,0,0,0,12,"","","","","1,6","1,6","1,6","1,6"));
			datas.Add(sheet2_RowData.init(22,"戒指","",20,"",2,0,5,0,0,10,0,"","","","","1,6","1,6","1,6","1,6"));
			datas.Add(sheet2_RowData.init(23,"损坏的剑","",3,"",2,0,1,0,0,5,0,"1,5","1,5","1,5","1,5","","","",""));
			datas.Add(sheet2_RowData.init(24,"损坏的刀","",3,"",2,0,1,0,0,5,0,"1,5","1,5","1,5","1,5","","","",""));
			datas.Add(sheet2_RowData.init(25,"瘸腿马","",5,"",2,0,7,0,0,0,3,"","","","","1,6","1,6","1,6","1,6"));


			// The copy loops run only after every row has been added, so each list gets exactly
			// datas.Count entries. A row added to datas after this point would leave datas and the
			// column lists out of step.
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
			col_5s = new List<string>();
			for(int i=0;i<datas.Count;i++){
				col_5s.Add(datas[i].col_5);
			}
			col_6s = new List<int>();
			for(int i=0;i<datas.Count;i++){
				col_6s.Add(datas[i].col_6);
			}
			col_7s = new List<int>();
			for(int i=0;i<datas.Count;i++){
				col_7s.Add(datas[i].col_7);
			}
			col_8s = new List<int>();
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
			col_12s = new List<int>();
			for(int i=0;i<datas.Count;i++){
				col_12s.Add(datas[i].col_12);
			}
			col_13s = new List<string>();
			for(int i=0;i<datas.Count;i++){
				col_13s.Add(datas[i].col_13);
			}
			col_14s = new List<string>();
			for(int i=0;i<datas.Count;i++){
				col_14s.Add(datas[i].col_14);
			}
			col_15s = new List<string>();
			for(int i=0;i<datas.Count;i++){
				col_15s.Add(datas[i].col_15);
			}
			col_16s = new List<string>();
			for(int i=0;i<datas.Count;i++){
				col_16s.Add(datas[i].col_16);
			}
			col_17s = new List<string>();
			for(int i=0;i<datas.Count;i++){
				col_17s.Add(datas[i].col_17);
			}
			col_18s = new List<string>();
			for(int i=0;i<datas.Count;i++){
				col_18s.Add(datas[i].col_18);
			}
			col_19s = new List<string>();
			for(int i=0;i<datas.Count;i++){
				col_19s.Add(datas[i].col_19);
			}
			col_20s = new List<string>();
			for(int i=0;i<datas.Count;i++){
				col_20s.Add(datas[i].col_20);
			}
		}
	 }

    /// <summary>
    /// Field types follow the init parameters: col_1, col_4 and col_6 to col_12 are ints, and the
    /// rest are strings.
    /// </summary>
    public class sheet2_RowData{
        public int col_1;
		public string col_2;
		public string col_3;
		public int col_4;
		public string col_5;
		public int col_6;
		public int col_7;
		public int col_8;
		public int col_9;
		public int col_10;
		public int col_11;
		public int col_12;
		public string col_13;
		public string col_14;
		public string col_15;
		public string col_16;
		public string col_17;
		public string col_18;
		public string col_19;
		public string col_20;
		/// <summary>
		/// Copies every field into a new object. All fields are ints or immutable strings, so later
		/// changes to the copy never reach item. A null item throws NullReferenceException on the
		/// first field read.
		/// </summary>
		public static sheet2_RowData clone(sheet2_RowData item){
			return new sheet2_RowData (){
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
				col_12=item.col_12,
				col_13=item.col_13,
				col_14=item.col_14,
				col_15=item.col_15,
				col_16=item.col_16,
				col_17=item.col_17,
				col_18=item.col_18,
				col_19=item.col_19,
				col_20=item.col_20,
			};
		}
		/// <summary>
		/// Builds a row from its twenty values in column order, so an argument's position in a
		/// start call is its column number.
		/// </summary>
		public static sheet2_RowData init( int col_1, string col_2, string col_3, int col_4, string col_5, int col_6, int col_7, int col_8, int col_9, int col_10, int col_11, int col_12, string col_13, string col_14, string col_15, string col_16, string col_17, string col_18, string col_19, string col_20){
			return new sheet2_RowData (){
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
				col_12=col_12,
				col_13=col_13,
				col_14=col_14,
				col_15=col_15,
				col_16=col_16,
				col_17=col_17,
				col_18=col_18,
				col_19=col_19,
				col_20=col_20,
			};
		}
	}
}
