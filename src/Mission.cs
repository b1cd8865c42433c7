/*
 * Represents a mission whose definition is read from sheet5, plus a progress counter num that is
 * saved to PlayerPrefs. Missions are stored as two parallel integer lists, indexes and nums, under
 * keys prefixed by an optional key string. On load they are rebuilt by position through create.
 * isComplete either compares num with a kill target or checks the Core's inventory for an item
 * count.
 */
using UnityEngine;

public class Mission  {

	public int index;
	public string missionName;
	public int type;
	public System.Collections.Generic.List<int> type2;
	public System.Collections.Generic.List<int> effect;
	public int type3;
	public int num;

	/// <summary>
	/// Rows are 1-based, so missionindex 1 reads datas[0].
	/// </summary>
	public static Excel.sheet5_RowData rowData(int missionindex)
	{
		return Excel.sheet5.instanse.datas [missionindex - 1];
	}

	/// <summary>
	/// Runs callback once per mission in the scene's Core, collecting integers into one list, then
	/// stores the list as a single string under key.
	/// </summary>
	private static void savePro(string key,System.Action<Mission,System.Collections.Generic.List<int>> callback)
	{
		Core core= GameObject.FindObjectOfType<Core> ();
		System.Collections.Generic.List<int> ints = new System.Collections.Generic.List<int> ();
		foreach(var item in core.missions)
		{
			callback.Invoke (item, ints);
		}
		PlayerPrefs.SetString (key, DORVONIX.Util.ListtoString<int> (ints));
	}
	public static void saveMissions(System.Collections.Generic.List<Mission> missions,string key="")
	{
		// Both keys get the same prefix and the same order, so position i in each list belongs to
		// the same mission.
		savePro ( key+"missionindexs", (item, ints) => {
			ints.Add( item.index);
		});
		savePro (key + "missionnums", (item, ints) => {
			ints.Add(item.num);
		});
	}
	public static System.Collections.Generic.List<Mission> getMissions(string key="")
	{
		// Missing keys default to an empty string, which getMissions treats as no saved missions.
		var indexs = DORVONIX.Util.arrayTolist<int> (DORVONIX.Util.stringArrayToIntArray (PlayerPrefs.GetString(key + "missionindexs","")));
		var nums=  DORVONIX.Util.arrayTolist<int> (DORVONIX.Util.stringArrayToIntArray (PlayerPrefs.GetString(key + "missionnums","")));
		System.Collections.Generic.List<Mission> missions = new System.Collections.Generic.List<Mission> ();
		for (int i = 0; i < indexs.Count; i++) {
			int index = indexs [i];
			int num = nums [i];
			// create rebuilds the definition from the sheet, and only num comes from the save.
			Mission mission = create (index);
			mission.num = num;
			missions.Add (mission);
		}
		return missions;
	}

	/// <summary>
	/// type2 holds an item index followed by a required count. With fewer than two entries, both
	/// type2 accessors return 0.
	/// </summary>
	public int type2_index
	{
		get{ 
			if (type2.Count < 2) {
				return 0;
			}
			return type2 [0];
		}
	}
	public int type2_num
	{
		get{ 
			if (type2.Count < 2) {
				return 0;
			}
			return type2 [1];
		}
	}
	/// <summary>
	/// effect follows the same pair layout as type2, a type then a number.
	/// </summary>
	public int effect_type
	{
		get{ 
			if (effect.Count < 2) {
				return 0;
			}
			return effect [0];
		}
	}
	public int effect_num
	{
		get{ 
			if (effect.Count < 2) {
				return 0;
			}
			return effect [1];
		}
	}
	public bool isComplete
	{
		get{ 
			// A positive type is a count target. For example, type 10 completes once num reaches
			// 10. Otherwise the mission needs type2_index above 0 and at least type2_num of that
			// item in the Core.
			if (type > 0) {
				return num >= type;
			} else {
				return type2_index > 0 && !( Core.instanse.numBagOf (type2_index) < type2_num);
			}

		}
	}
	public static Mission create(int index)
	{
		Mission re = new Mission ();
		re.index = index;
		// An index of 0 or below yields a mission with only index set and its lists left null.
		if (index <= 0) {
			return re;}
		re.missionName = rowData (index).col_2;
		re.type = rowData (index).col_3;
		re.type2 = DORVONIX.Util.arrayTolist<int> (DORVONIX.Util.stringArrayToIntArray (rowData (index).col_4));
		re.effect = DORVONIX.Util.arrayTolist<int> (DORVONIX.Util.stringArrayToIntArray (rowData (index).col_5));
		re.type3 = rowData (index).col_6;
		return re;
	}
	/// <summary>
	/// Same loading as create but into an existing instance, so num is kept.
	/// </summary>
	public static Mission reset(Mission mission,int index)
	{
		mission.index = index;
		if (index <= 0) {
			return mission;}
		mission.missionName = rowData (index).col_2;
		mission.type = rowData (index).col_3;
		mission.type2 = DORVONIX.Util.arrayTolist<int> (DORVONIX.Util.stringArrayToIntArray (rowData (index).col_4));
		mission.effect = DORVONIX.Util.arrayTolist<int> (DORVONIX.Util.stringArrayToIntArray (rowData (index).col_5));
		mission.type3 = rowData (index).col_6;
		return mission;
	}

	public void onKill()
	{
		num++;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
