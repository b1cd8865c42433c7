/*
 * Defines an enemy (Difang) that loads its stats from a spreadsheet row when dfIndex is set, then
 * fights the player's Core one blow at a time. attackDifang waits a second, skips the turn if the
 * enemy is under 妖术, or deals clamped damage to core.bingli. It then passes control to
 * core.onlost, core.onwin or back to core.autoGuaji.attack, so the two sides take turns through
 * coroutines.
 */
using UnityEngine;
using System.Collections;

public class Difang : MonoBehaviour {

	/// <summary>
	/// Setting dfIndex reloads all stats from sheet1 row dfIndex - 1, so indexes are 1-based. It
	/// also refills current bingli, attack and defend to their totals and replaces states, skills
	/// and bags with fresh containers. A value of 0 or below only clears isattacking and leaves the
	/// previous stats in place.
	/// </summary>
	int _index;public int dfIndex
	{
		get { return _index; }
		set{
			_index = value;
			if (_index<=0) {
				isattacking = false;
				return;
			}
			isattacking = false;
			dfName = Excel.sheet1.instanse.datas[dfIndex - 1].col_2;
			level = Excel.sheet1.instanse.datas[dfIndex - 1].col_3;
			bingli_total = Excel.sheet1.instanse.datas[dfIndex - 1].col_4;
			attack_total = Excel.sheet1.instanse.datas[dfIndex - 1].col_5;
			defend_total = Excel.sheet1.instanse.datas[dfIndex - 1].col_6;
			bagindexs = Excel.sheet1.instanse.datas[dfIndex - 1].col_7;
			isbags = Excel.sheet1.instanse.datas[dfIndex - 1].col_8;
			type = Excel.sheet1.instanse.datas[dfIndex - 1].col_9;
			bingli = bingli_total;
			attack = attack_total;
			defend = defend_total;
			states = new System.Collections.Generic.Dictionary<string, int> ();
			// The 妖术 counter starts at 0 and must exist, because attackDifang reads it by key.
			states.Add ("妖术", 0);
			skills = new System.Collections.Generic.List<Skill> ();
			bags = new System.Collections.Generic.List<Bag> ();
		}
	}
	public string dfName;
	public int level;
	public int bingli;
	public int bingli_total;
	public int attack;
	public int attack_total;
	public int defend;
	public int defend_total;
	public string bagindexs;
	public int isbags;
	public int type;
	public bool isattacking;
	public Core core;
	public System.Collections.Generic.Dictionary<string,int> states;
	public System.Collections.Generic.List<Bag> bags;
	public System.Collections.Generic.List<Skill> skills;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public IEnumerator attackDifang()
	{
		yield return new WaitForSeconds (1f);
		// Each pending 妖术 point costs the enemy one turn, and the turn is handed straight back to
		// the player's auto attack.
		if (states["妖术"] > 0) {
			states ["妖术"] -= 1;
			core.client.addBattleText (string.Format("{0}受到{1}妖术{2}影响无法行动",dfName, DORVONIX.AutoScale.blue_3, DORVONIX.AutoScale.colorEnd));
			isattacking = false;
			core.autoGuaji.attack ();
			yield break;
		}

		// Damage is attack minus the player's defend, at least 1, then capped at core.bingli. For
		// example, attack 30 against defend 50 gives 1, and attack 100 against defend 10 with 5
		// bingli left gives 5.
		int hurt = attack - core.defend;
		hurt = Mathf.Max (hurt, 1);
		hurt = Mathf.Min (hurt,core.bingli);
		core.client.addBattleText( string.Format("你受到来自{0}的{1}点伤害.",dfName, hurt));
		core.bingli -= hurt;
        core.tonglu += hurt;
		isattacking = false;
		core.afterByAttack (hurt);
		// A defeated enemy still gets this counterattack, and it leads to onwin instead of another
		// player turn.
		if (bingli > 0) {
			if (core.bingli <= 0) {
				core.StartCoroutine (core.onlost ());
			} else {
				core.autoGuaji.attack ();
			}

		} else {
			core.StartCoroutine (core.onwin ());
		}
	}

	public void afterByAttack(int hurt)
	{
		skills.ForEach (item => {
		});
	}
}
