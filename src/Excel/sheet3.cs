/*
 * Uses the same lazy singleton pattern for a 20-row, four-field table. The first read of instanse
 * creates the object and its empty datas list, then calls start. start appends each row through
 * init and copies col_1 to col_4 into parallel lists indexed like datas, so col_Ns[i] equals
 * datas[i].col_N.
 */
using System.Collections.Generic;
namespace Excel{
	public class sheet3{
		public List<int> col_1s;
		public List<string> col_2s;
		public List<string> col_3s;
		public List<int> col_4s;
		/// <summary>
		/// With this data, datas[id - 1] is the row whose col_1 is id, for ids 1 to 20.
		/// </summary>
		public List<sheet3_RowData> datas;
		private static sheet3 _instanse;
		public static sheet3 instanse{
			get{
				if(_instanse == null){
					_instanse = new sheet3();
					_instanse.datas = new List<sheet3_RowData>();
					// Runs only after datas is assigned, because start appends to it straight
					// away.
					_instanse.start();
				}
				return _instanse;
			}
		}
        void start()
		{
			// col_3 holds comma-separated integers, growing from two entries in row 1 to nine in
			// row 10. col_4 rises with every row, from 20 up to 77000 at row 20.
			datas.Add(sheet3_RowData.init(1,"黄巾之乱1","1,2",20));
			datas.Add(sheet3_RowData.init(2,"黄巾之乱2","2,3",50));
			datas.Add(sheet3_RowData.init(3,"黄巾之乱3","3,4",150));
			datas.Add(sheet3_RowData.init(4,"黄巾之乱4","3,4,5",300));
			datas.Add(sheet3_RowData.init(5,"黄巾之乱5","3,4,5,6",600));
			datas.Add(sheet3_RowData.init(6,"黄巾之乱6","3,5,6,7",1200));
			datas.Add(sheet3_RowData.init(7,"黄巾之乱7","3,5,6,7,8",2000));
			datas.Add(sheet3_RowData.init(8,"黄巾之乱8","3,5,6,7,9",3000));
			datas.Add(sheet3_RowData.init(9,"黄巾之乱9","3,5,6,7,8,9,10",4500));
			datas.Add(sheet3_RowData.init(10,"黄巾之乱10","3,5,6,7,8,9,10,11,12",6500));
			// Rows 11 to 20 share an identical col_3 list, 13 through 25, and differ only in
			// col_1, col_2 and col_4.
			datas.Add(sheet3_RowData.init(11,"董卓讨伐战1","13,14,15,16,17,18,19,20,21,22,23,24,25",9000));
			datas.Add(sheet3_RowData.init(12,"董卓讨伐战2","13,14,15,16,17,18,19,20,21,22,23,24,25",13000));
			datas.Add(sheet3_RowData.init(13,"董卓讨伐战3","13,14,15,16,17,18,19,20,21,22,23,24,25",17000));
			datas.Add(sheet3_RowData.init(14,"董卓讨伐战4","13,14,15,16,17,18,19,20,21,22,23,24,25",22000));
			datas.Add(sheet3_RowData.init(15,"董卓讨伐战5","13,14,15,16,17,18,19,20,21,22,23,24,25",28000));
			datas.Add(sheet3_RowData.init(16,"董卓讨伐战6","13,14,15,16,17,18,19,20,21,22,23,24,25",35000));
			datas.Add(sheet3_RowData.init(17,"董卓讨伐战7","13,14,15,16,17,18,19,20,21,22,23,24,25",44000));
			datas.Add(sheet3_RowData.init(18,"董卓讨伐战8","13,14,15,16,17,18,19,20,21,22,23,24,25",54000));
			datas.Add(sheet3_RowData.init(19,"董卓讨伐战9","13,14,15,16,17,18,19,20,21,22,23,24,25",65000));
			datas.Add(sheet3_RowData.init(20,"董卓讨伐战10","13,14,15,16,17,18,19,20,21,22,23,24,25",77000));


			// Filled after all rows exist, so col_1s is 1 to 20 and col_4s keeps the rising order
			// of col_4.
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
		}
	 }

    public class sheet3_RowData{
        public int col_1;
		public string col_2;
		public string col_3;
		public int col_4;
		/// <summary>
		/// Field-by-field copy; both field types are value types or immutable strings, so the copy
		/// is independent of item.
		/// </summary>
		public static sheet3_RowData clone(sheet3_RowData item){
			return new sheet3_RowData (){
				col_1=item.col_1,
				col_2=item.col_2,
				col_3=item.col_3,
				col_4=item.col_4,
			};
		}
		public static sheet3_RowData init( int col_1, string col_2, string col_3, int col_4){
			return new sheet3_RowData (){
				col_1=col_1,
				col_2=col_2,
				col_3=col_3,
				col_4=col_4,
			};
		}
	}
}
