/*
 * Represents a player skill whose name, type and two effect pairs come from sheet4, with level and
 * exp saved to PlayerPrefs as three parallel lists. Each effect pair grows linearly with level
 * through growth. The skill's index selects which single property (attack, juMa, guWu, liaoshang
 * or yaoshu) returns a nonzero value. addExp levels up using thresholds from sheet0 and saves the
 * Core's whole skill list after each call.
 */
using UnityEngine;

public class Skill  {

	public int index;
	public string skillName;
	public string desc;
	public int type;
	public int level;
	public int exp;

	/// <summary>
	/// content7 and content8 are parsed into two-number lists: a base value and a per-level
	/// increase.
	/// </summary>
	string content7;
	System.Collections.Generic.List<int> effect7s;
	string content8;
	System.Collections.Generic.List<int> effect8s;

	public static Excel.sheet4_RowData rowData(int skillindex)
	{
		return Excel.sheet4.instanse.datas [skillindex - 1];
	}

	/// <summary>
	/// Saves the Core's skill list, not a list passed in, so the key prefix is the only thing
	/// callers choose.
	/// </summary>
	private static void savePro(string key,System.Action<Skill,System.Collections.Generic.List<int>> callback)
	{
		Core core= GameObject.FindObjectOfType<Core> ();
		System.Collections.Generic.List<int> ints = new System.Collections.Generic.List<int> ();
		foreach(var item in core.skills)
		{
			callback.Invoke (item, ints);
		}
		PlayerPrefs.SetString (key, DORVONIX.Util.ListtoString<int> (ints));
	}
	public static void saveSkills(string key="")
	{
		savePro ( key+"skillindexs", (item, ints) => {
			ints.Add( item.index);
		});
		savePro (key + "skilllevels", (item, ints) => {
			ints.Add(item.level);
		});
		savePro (key + "skillexps", (item, ints) => {
			ints.Add(item.exp);
		});
	}
	public static System.Collections.Generic.List<Skill> getSkills(string key="")
	{
		var indexs = DORVONIX.Util.arrayTolist<int> (DORVONIX.Util.stringArrayToIntArray (PlayerPrefs.GetString(key + "skillindexs","")));
		var levels =  DORVONIX.Util.arrayTolist<int> (DORVONIX.Util.stringArrayToIntArray (PlayerPrefs.GetString(key + "skilllevels","")));
		var exp=  DORVONIX.Util.arrayTolist<int> (DORVONIX.Util.stringArrayToIntArray (PlayerPrefs.GetString(key + "skillexps","")));
		System.Collections.Generic.List<Skill> skills = new System.Collections.Generic.List<Skill> ();
		for (int i = 0; i < indexs.Count; i++) {
			int index = indexs [i];
			int level = levels [i];
			Skill skill = create (index);
			skill.level = level;
			// An exp list shorter than the index list leaves the remaining skills at exp 0.
			if (i < exp.Count) {
				skill.exp = exp [i];
			}
			skills.Add (skill);
		}
		return skills;
	}
	public static Skill create(int index)
	{
		Skill re = new Skill ();
		re.index =index;
		// Rows are 1-based. Every new skill starts at level 1, and getSkills overwrites that from
		// the save.
		re.skillName = Excel.sheet4.instanse.datas [index - 1].col_2;
		re.desc = Excel.sheet4.instanse.datas [index - 1].col_3;
		re.type = Excel.sheet4.instanse.datas [index - 1].col_5;
		re.level = 1;
		re.content7 = rowData (index).col_7;
		re.effect7s = DORVONIX.Util.arrayTolist<int> (DORVONIX.Util.stringArrayToIntArray (re.content7));
		re.content8 = rowData (index).col_8;
		re.effect8s = DORVONIX.Util.arrayTolist<int> (DORVONIX.Util.stringArrayToIntArray (re.content8));
		
		return re;
	}

	public void addExp(int value)
	{
		exp += value;
		// The threshold comes from sheet0 row level - 1. For example, at level 1 with a threshold
		// of 100, exp 90 plus 30 makes 120. The skill rises to level 2, exp resets to 0, and the
		// surplus 20 is added again against the level 2 threshold.
		if (exp >= Excel.sheet0.instanse.datas [level - 1].col_2) {
			value = exp - Excel.sheet0.instanse.datas [level - 1].col_2;
			level++;
			exp = 0;
			addExp (value);
		}
		// Runs once per recursive call, so every level gained writes the save again.
		saveSkills ("");
	}

	int growth(System.Collections.Generic.List<int> values)
	{
		// base + step × (level - 1). For example, [10, 5] at level 3 gives 20.
		return values [0] + values [1] * (level - 1);
	}

	public int attack
	{
		get{
			if (index == 1) {
				// Integer division truncates. For example, growth7 of 20 with zhili_level 150
				// gives 30, plus the flat growth8.
				return growth (effect7s) * Core.instanse.zhili_level / 100 + growth (effect8s);
			}
			if (index == 5) {
				return growth (effect7s) * Core.instanse.wuli_level / 100 + growth (effect8s);
			}
			return 0;
		}
	}
	public int juMa(int hurt)
	{
		if (index != 3) {
			return 0;
		}
		// Scales the incoming hurt by a percentage, then adds a flat amount. Only skill 3 returns
		// a nonzero value.
		return growth (effect7s) * hurt / 100 + growth (effect8s);
	}
	public int guWu
	{
		get{
			if (index != 6) {
				return 0;
			}
			return growth (effect7s) * Core.instanse.tonglu_level / 100 + growth (effect8s);
		}
	}
	public int liaoshang
	{
		get{
			if (index != 2) {
				return 0;
			}
			return growth (effect7s) * Core.instanse.zhili_level / 100 + growth (effect8s);
		}
	}
	public int yaoshu
	{
		get{
			if (index != 4) {
				return 0;
			}
			// Only the flat effect8 growth counts here. effect7s is unused for this skill.
			return growth (effect8s);
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
