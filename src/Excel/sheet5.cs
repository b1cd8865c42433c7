/*
 * Uses the same lazy singleton pattern for a twelve-row, six-field table. The first read of
 * instanse creates the object and its empty datas list, then calls start. start appends each row
 * through init and copies every field into a parallel list indexed like datas, so col_Ns[i] equals
 * datas[i].col_N.
 */
using System.Collections.Generic;
namespace Excel{
	public class sheet5{
		public List<int> col_1s;
		public List<string> col_2s;
		public List<int> col_3s;
		public List<string> col_4s;
		public List<string> col_5s;
		public List<int> col_6s;
		/// <summary>
		/// With this data, datas[id - 1] is the row whose col_1 is id, for ids 1 to 12.
		/// </summary>
		public List<sheet5_RowData> datas;
		private static sheet5 _instanse;
		public static sheet5 instanse{
			get{
				if(_instanse == null){
					_instanse = new sheet5();
					_instanse.datas = new List<sheet5_RowData>();
					_instanse.start();
				}
				return _instanse;
			}
		}
        void start()
		{
			// Rows 1 to 3 set col_6 to 1, give col_3 a non-zero count (100, 1000, 10000), leave
			// col_4 empty and put a pair in col_5.
			datas.Add(sheet5_RowData.init(1,"累积杀敌",100,"","1,80",1));
			datas.Add(sheet5_RowData.init(2,"累积杀敌",1000,"","1,800",1));
			datas.Add(sheet5_RowData.init(3,"累积杀敌",10000,"","1,8000",1));
			// Rows 4 to 12 set col_6 to 2 and col_3 to 0, and carry pairs in both col_4 and col_5;
			// row 10 is the only one whose col_5 is not 2,1.
			datas.Add(sheet5_RowData.init(4,"提交：",0,"1,5","2,1",2));
			datas.Add(sheet5_RowData.init(5,"提交：",0,"2,5","2,1",2));
			datas.Add(sheet5_RowData.init(6,"提交：",0,"3,5","2,1",2));
			datas.Add(sheet5_RowData.init(7,"提交：",0,"4,1","2,1",2));
			datas.Add(sheet5_RowData.init(8,"提交：",0,"5,1","2,1",2));
			datas.Add(sheet5_RowData.init(9,"提交：",0,"6,1","2,1",2));
			datas.Add(sheet5_RowData.init(10,"提交：",0,"7,1","2,2",2));
			datas.Add(sheet5_RowData.init(11,"提交：",0,"8,1","2,1",2));
			datas.Add(sheet5_RowData.init(12,"提交：",0,"9,1","2,1",2));


			// Built after all rows exist, so every column list holds twelve entries in row order.
			col_1s = new List<int>();
			for(int i=0;i<datas.Count;i++){
				col_1s.Add(datas[i].col_1);
			}
			col_2s = new List<string>();
			for(int i=0;i<datas.Count;i++){
				col_2s.Add(datas[i].col_2);
			}
			col_3s = new List<int>();
			for(int i=0;i<datas.Count;i++){
				col_3s.Add(datas[i].col_3);
			}
			col_4s = new List<string>();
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
		}
	 }

    public class sheet5_RowData{
        public int col_1;
		public string col_2;
		public int col_3;
		public string col_4;
		public string col_5;
		public int col_6;
		/// <summary>
		/// Copies all six fields; the ints and immutable strings make the result independent of
		/// item.
		/// </summary>
		public static sheet5_RowData clone(sheet5_RowData item){
			return new sheet5_RowData (){
				col_1=item.col_1,
				col_2=item.col_2,
				col_3=item.col_3,
				col_4=item.col_4,
				col_5=item.col_5,
				col_6=item.col_6,
			};
		}
		public static sheet5_RowData init( int col_1, string col_2, int col_3, string col_4, string col_5, int col_6){
			return new sheet5_RowData (){
				col_1=col_1,
				col_2=col_2,
				col_3=col_3,
				col_4=col_4,
				col_5=col_5,
				col_6=col_6,
			};
		}
	}
}
