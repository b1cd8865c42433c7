/*
 * Bag models one item built from a 1-based row of the sheet2 table, and saves whole lists of bags
 * to PlayerPrefs as eleven parallel integer lists, one key per field. create copies the row's base
 * values and takes a unique id from a persisted counter. The two ramdon_pinzhi overloads add
 * random bonuses drawn from the row's eight range columns, and pinzhiOf turns the total bonus into
 * a tier from 0 to 4. The zb methods sum one stat over Core.instanse.zbBags. saveBags and getBags
 * must be called with the same key prefix.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DORVONIX;
using static Excel.sheet2;

public class Bag {
    /// <summary>
    /// Row numbers are 1-based: index 1 reads datas[0], so index 0 has no matching row.
    /// </summary>
    public static Excel.sheet2_RowData rowDataOf(int index) {
        return Excel.sheet2.instanse.datas[index - 1];
    }

    public int id;
    public int index;
    /// <summary>
    /// Persisted id counter stored under Core.key + "ID". It reads as 1 when nothing has been
    /// stored yet, and each set writes straight to PlayerPrefs.
    /// </summary>
    public static int ID {
        get {
            return PlayerPrefs.GetInt(Core.key + "ID", 1);
        }
        set {
            PlayerPrefs.SetInt(Core.key + "ID", value);
        }
    }

    public string bagName;
    public string desc;
    public int price;
    public string effect;
    public int type;
    public int skillid;
    public int type2;
    public int bingli;
    public int moulu;
    public int attack;
    public int defend;

    /// <summary>
    /// These bonus fields are 0 after create and change only through ramdon_pinzhi or values loaded
    /// by getBags, since the table has no base column for them.
    /// </summary>
    public int bingliPre;
    public int mouluPre;
    public int attackPre;
    public int defendPre;

    /// <summary>
    /// Stack count. create sets it to 1, and getBags also uses 1 when saved counts are missing.
    /// </summary>
    public int num;
    /// <summary>
    /// The callback appends one int per bag to the shared list in bag order, so position i in every
    /// saved list belongs to the same bag.
    /// </summary>
    static private void savePro(List<Bag> bags, string key, Action<Bag, List<int>> callback) {
        List<int> items = new List<int>();
        foreach (var item in bags) {
            callback(item, items);
        }
        PlayerPrefs.SetString(key, Util.ListtoString(items));
    }
    /// <summary>
    /// Name, desc, price, effect and the type fields are not saved; getBags rebuilds them from the
    /// table using the saved index. The prefix keeps separate collections apart under their own
    /// keys.
    /// </summary>
    public static void saveBags(List<Bag> bags, string key = "") {
        savePro(bags, key + "bagindexs", (item, ints) => {
            ints.Add(item.index);
        });
        savePro(bags, key + "bagnums", (item, ints) => {
            ints.Add(item.num);
        });
        savePro(bags, key + "bagids", (item, ints) => {
            ints.Add(item.id);
        });
        savePro(bags, key + "bagbinglis", (item, ints) => {
            ints.Add(item.bingli);
        });
        savePro(bags, key + "bagmoulus", (item, ints) => {
            ints.Add(item.moulu);
        });
        savePro(bags, key + "bagattacks", (item, ints) => {
            ints.Add(item.attack);
        });
        savePro(bags, key + "bagdefends", (item, ints) => {
            ints.Add(item.defend);
        });
        savePro(bags, key + "bagbingliPres", (item, ints) => {
            ints.Add(item.bingliPre);
        });
        savePro(bags, key + "bagmouluPres", (item, ints) => {
            ints.Add(item.mouluPre);
        });
        savePro(bags, key + "bagattackPres", (item, ints) => {
            ints.Add(item.attackPre);
        });
        savePro(bags, key + "bagdefendPres", (item, ints) => {
            ints.Add(item.defendPre);
        });
    }
    public static List<Bag> getBags(string key = "") {
        List<int> indexs = Util.arrayTolist(Util.stringArrayToIntArray(PlayerPrefs.GetString(key + "bagindexs", "")));
        List<int> nums = Util.arrayTolist(Util.stringArrayToIntArray(PlayerPrefs.GetString(key + "bagnums", "")));
        List<int> ids = Util.arrayTolist(Util.stringArrayToIntArray(PlayerPrefs.GetString(key + "bagids", "")));
        List<int> binglis = Util.arrayTolist(Util.stringArrayToIntArray(PlayerPrefs.GetString(key + "bagbinglis", "")));
        List<int> moulus = Util.arrayTolist(Util.stringArrayToIntArray(PlayerPrefs.GetString(key + "bagmoulus", "")));
        List<int> attacks = Util.arrayTolist(Util.stringArrayToIntArray(PlayerPrefs.GetString(key + "bagattacks", "")));
        List<int> defends = Util.arrayTolist(Util.stringArrayToIntArray(PlayerPrefs.GetString(key + "bagdefends", "")));
        List<int> bingliPres = Util.arrayTolist(Util.stringArrayToIntArray(PlayerPrefs.GetString(key + "bagbingliPres", "")));
        List<int> mouluPres = Util.arrayTolist(Util.stringArrayToIntArray(PlayerPrefs.GetString(key + "bagmouluPres", "")));
        List<int> attackPres = Util.arrayTolist(Util.stringArrayToIntArray(PlayerPrefs.GetString(key + "bagattackPres", "")));
        List<int> defendPres = Util.arrayTolist(Util.stringArrayToIntArray(PlayerPrefs.GetString(key + "bagdefendPres", "")));

        // This handles saves where the count list length does not match the index list. Each other
        // list gets one entry appended per index: a count of 1 and zeros elsewhere. For example,
        // indexes [3,5] with nothing else stored load as counts [1,1], ids [0,0] and stats [0,0].
        if (indexs.Count != nums.Count) {
            foreach (var item in indexs) {
                nums.Add(1);
                ids.Add(0);
                binglis.Add(0);
                moulus.Add(0);
                attacks.Add(0);
                defends.Add(0);
                bingliPres.Add(0);
                mouluPres.Add(0);
                attackPres.Add(0);
                defendPres.Add(0);
            }
        }
        List<Bag> bags = new List<Bag>();
        // create fills the table fields but also consumes a new ID. The saved id and saved stats
        // then overwrite what create set, so loaded values replace the table base values. Each
        // loaded bag still advances the ID counter.
        for (int i = 0; i < indexs.Count; i++) {
            var bag = create(indexs[i]);
            bag.num = nums[i];
            bag.id = ids[i];
            bag.bingli = binglis[i];
            bag.moulu = moulus[i];
            bag.attack = attacks[i];
            bag.defend = defends[i];

            bag.bingliPre = bingliPres[i];
            bag.mouluPre = mouluPres[i];
            bag.attackPre = attackPres[i];
            bag.defendPre = defendPres[i];
            bags.Add(bag);
        }

        return bags;
    }

    /// <summary>
    /// When index is 0 or less, the bag keeps only its index: no table data, num 0, id 0, and the
    /// ID counter is untouched.
    /// </summary>
    public static Bag create(int index) {
        var bag = new Bag();
        bag.index = index;
        if (index <= 0) return bag;
        bag.bagName = Excel.sheet2.instanse.datas[index - 1].col_2;
        bag.desc = Excel.sheet2.instanse.datas[index - 1].col_3;
        bag.price = Excel.sheet2.instanse.datas[index - 1].col_4;
        bag.effect = Excel.sheet2.instanse.datas[index - 1].col_5;
        bag.type = Excel.sheet2.instanse.datas[index - 1].col_6;
        bag.skillid = Excel.sheet2.instanse.datas[index - 1].col_7;
        bag.type2 = Excel.sheet2.instanse.datas[index - 1].col_8;
        bag.bingli = Excel.sheet2.instanse.datas[index - 1].col_9;
        bag.moulu = Excel.sheet2.instanse.datas[index - 1].col_10;
        bag.attack = Excel.sheet2.instanse.datas[index - 1].col_11;
        bag.defend = Excel.sheet2.instanse.datas[index - 1].col_12;

        bag.num = 1;
        bag.id = ID;
        // This reads and then writes ID through the property, so the increment is persisted at
        // once and the next create gets the following number.
        ID++;
        return bag;
    }

    /// <summary>
    /// Columns 13 to 20 each hold a range for one of eight stats, in the slot order that the other
    /// overload applies: bingli, moulu, attack, defend, then the four Pre fields. The method keeps
    /// drawing a slot until it lands on a non-empty cell. It reads the cell's first two numbers as
    /// min and max and puts one random value from that range into that slot. The other seven slots
    /// stay 0.
    /// </summary>
    public static int[] ramdon_pinzhi(Bag bag) {
        int[] datas = new int[8];
        string[] strs = new string[] {
        Excel.sheet2.instanse.datas[bag.index - 1].col_13,
        Excel.sheet2.instanse.datas[bag.index - 1].col_14,
        Excel.sheet2.instanse.datas[bag.index - 1].col_15,
        Excel.sheet2.instanse.datas[bag.index - 1].col_16,
        Excel.sheet2.instanse.datas[bag.index - 1].col_17,
        Excel.sheet2.instanse.datas[bag.index - 1].col_18,
        Excel.sheet2.instanse.datas[bag.index - 1].col_19,
        Excel.sheet2.instanse.datas[bag.index - 1].col_20,
        };
        int index = Util.ramdon(0, strs.Length);
        while (strs[index] == "") {
            index = Util.ramdon(0, strs.Length);
        }
        var content = Util.arrayTolist(Util.stringArrayToIntArray(strs[index]));
        int min = content[0];
        int max = content[1];
        datas[index] += Util.ramdon(min, max);

        return datas;
    }

    /// <summary>
    /// Only type 2 bags receive bonuses. Each of the pinzhi rolls adds to exactly one of the eight
    /// stats, and a pinzhi of 0 or less changes nothing.
    /// </summary>
    public static void ramdon_pinzhi(Bag bag, int pinzhi) {
        if (bag.type != 2)
            return;
        for (int i = 0; i < pinzhi; i++) {
            var pzData = ramdon_pinzhi(bag);
            bag.bingli += pzData[0];
            bag.moulu += pzData[1];
            bag.attack += pzData[2];
            bag.defend += pzData[3];
            bag.bingliPre += pzData[4];
            bag.mouluPre += pzData[5];
            bag.attackPre += pzData[6];
            bag.defendPre += pzData[7];
        }
    }

    /// <summary>
    /// value becomes the bonus total: all eight stats minus the table base of the four stats that
    /// have base columns. The Pre fields start at 0, so the whole of each one counts as bonus.
    /// </summary>
    public static int pinzhiOf(Bag bag) {
        if (bag.type != 2)
            return 0;
        int value = 0;
        value += bag.bingli;
        value += bag.moulu;
        value += bag.attack;
        value += bag.defend;
        value += bag.bingliPre;
        value += bag.mouluPre;
        value += bag.attackPre;
        value += bag.defendPre;

        value -= Excel.sheet2.instanse.datas[bag.index - 1].col_9;
        value -= Excel.sheet2.instanse.datas[bag.index - 1].col_10;
        value -= Excel.sheet2.instanse.datas[bag.index - 1].col_11;
        value -= Excel.sheet2.instanse.datas[bag.index - 1].col_12;

        // Returning here when there is no bonus gives a tier of 0 and also skips the division
        // below.
        if (value == 0)
            return 0;
        // This takes a range cell's maximum, its second number, and counts an empty cell as 0.
        Func<string, int> toInt = (content) => {
            return content != "" ? Util.arrayTolist(Util.stringArrayToIntArray(content))[1] : 0;
        };
        float maxValue = 0;
        maxValue += toInt(Excel.sheet2.instanse.datas[bag.index - 1].col_13);
        maxValue += toInt(Excel.sheet2.instanse.datas[bag.index - 1].col_14);
        maxValue += toInt(Excel.sheet2.instanse.datas[bag.index - 1].col_15);
        maxValue += toInt(Excel.sheet2.instanse.datas[bag.index - 1].col_16);
        maxValue += toInt(Excel.sheet2.instanse.datas[bag.index - 1].col_17);
        maxValue += toInt(Excel.sheet2.instanse.datas[bag.index - 1].col_18);
        maxValue += toInt(Excel.sheet2.instanse.datas[bag.index - 1].col_19);
        maxValue += toInt(Excel.sheet2.instanse.datas[bag.index - 1].col_20);
        // The tier is the bonus as a share of the summed range maxima, scaled by 4.5, plus 1,
        // truncated and capped at 4. For example, value 10 and maxValue 30 give 10*4.5/30 + 1 =
        // 2.5, so tier 2. Any value of at least two thirds of maxValue gives tier 4.
        return Mathf.Min((int)(value * 4.5 / maxValue + 1d), 4);
    }

    /// <summary>
    /// A null bag counts as 0, so zbAttackOf can sum lists that contain null entries.
    /// </summary>
    public static int attackOf(Bag bag) {
        if (bag == null)
            return 0;
        return bag.attack;
    }

    /// <summary>
    /// This sums attack over every entry in Core.instanse.zbBags, with null entries adding 0. The
    /// other zb methods below follow the same pattern for their own stat.
    /// </summary>
    public static int zbAttackOf() {
        int value = 0;
        foreach (var item in Core.instanse.zbBags) {
            value += attackOf(item);
        }
        return value;
    }

    public static int attackPreOf(Bag bag) {
        if (bag == null)
            return 0;
        return bag.attackPre;
    }

    /// <summary>
    /// This sums the attack bonuses rolled into the attackPre slot.
    /// </summary>
    public static int zbAttackPreOf() {
        int value = 0;
        foreach (var item in Core.instanse.zbBags) {
            value += attackPreOf(item);
        }
        return value;
    }

    public static int defendOf(Bag bag) {
        if (bag == null)
            return 0;
        return bag.defend;
    }

    /// <summary>
    /// Total defend over the zbBags list.
    /// </summary>
    public static int zbDefendOf() {
        int value = 0;
        foreach (var item in Core.instanse.zbBags) {
            value += defendOf(item);
        }
        return value;
    }

    public static int defendPreOf(Bag bag) {
        if (bag == null)
            return 0;
        return bag.defendPre;
    }
    /// <summary>
    /// Total defendPre over the zbBags list, with null entries adding 0.
    /// </summary>
    public static int zbDefendPreOf() {
        int value = 0;
        foreach (var item in Core.instanse.zbBags) {
            value += defendPreOf(item);
        }
        return value;
    }

    public static int bingliOf(Bag bag) {
        if (bag == null)
            return 0;
        return bag.bingli;
    }
    /// <summary>
    /// Total bingli over the zbBags list.
    /// </summary>
    public static int zbBingliOf() {
        int value = 0;
        foreach (var item in Core.instanse.zbBags) {
            value += bingliOf(item);
        }
        return value;
    }

    public static int bingliPreOf(Bag bag) {
        if (bag == null)
            return 0;
        return bag.bingliPre;
    }
    /// <summary>
    /// Total bingliPre over the zbBags list.
    /// </summary>
    public static int zbBingliPreOf() {
        int value = 0;
        foreach (var item in Core.instanse.zbBags) {
            value += bingliPreOf(item);
        }
        return value;
    }

    public static int mouluOf(Bag bag) {
        if (bag == null)
            return 0;
        return bag.moulu;
    }
    /// <summary>
    /// Total moulu over the zbBags list.
    /// </summary>
    public static int zbMouluOf() {
        int value = 0;
        foreach (var item in Core.instanse.zbBags) {
            value += mouluOf(item);
        }
        return value;
    }

    public static int mouluPreOf(Bag bag) {
        if (bag == null)
            return 0;
        return bag.mouluPre;
    }
    /// <summary>
    /// Total mouluPre over the zbBags list, which completes the eight zb sums that match the eight
    /// ramdon_pinzhi slots.
    /// </summary>
    public static int zbMouluPreOf() {
        int value = 0;
        foreach (var item in Core.instanse.zbBags) {
            value += mouluPreOf(item);
        }
        return value;
    }

    void Start() {

    }

    void Update() {

    }
}
