/*
 * Renders one inventory cell from Core.instanse.bags and handles its use and sell buttons.
 * ScrollCellIndex picks the bag for the cell and fills the texts, sending equipment (type 2)
 * through initZhuangbei, which reads base stats from Excel.sheet2 and the worn item's id from
 * PlayerPrefs. The use button dispatches by name to use_btn_type_N, where N is the bag type. Equip
 * changes run through Core.instanse.refeshData and then redraw every cell through BagMange.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Excel;
using DORVONIX;

public class BaiItem : MonoBehaviour {
    public List<Sprite> sprites;
    public int index;
    public Text title_txt;
    public Text desc_txt;
    public Text desc1_txt;
    public Text num_txt;
    public Button use_btn;
    public Button sale_btn;
    public Bag bag;
    int idx;
    /// <summary>
    /// The index is kept in idx so REScrollCellIndex can redraw the same cell later, for example
    /// after an equip change alters which item is worn.
    /// </summary>
    void ScrollCellIndex(int idx) {
        this.idx = idx;
        bag = Core.instanse.bags[idx];
        index = bag.index;
        if (bag.type == 2) {
            initZhuangbei();
        } else {
            title_txt.text = Util.toLanuage(bag.bagName);
            desc_txt.text = Util.toLanuage(bag.desc);
            desc1_txt.text = "";
            num_txt.text = bag.num.ToString();
            sale_btn.gameObject.SetActive(true);
            use_btn.GetComponent<Image>().sprite = sprites[1];
            sale_btn.GetComponentInChildren<Text>().text = Util.toLanuage(string.Format("出售\n{0}", bag.price));
            // Type 1 and type 3 each set their own label; other non-equipment types keep whatever
            // label the button already had.
            if (bag.type == 1) {
                use_btn.GetComponentInChildren<Text>().text = Util.toLanuage("使用");
            }
            if(bag.type == 3) {
                use_btn.GetComponentInChildren<Text>().text = Util.toLanuage("学习");
            }
        }
    }
    public void REScrollCellIndex()
    {
        ScrollCellIndex(idx);
    }

    void initZhuangbei() {
        string[] pinzhis = { "<color=#414141>普通的{0}（{1}）</color>", "<color=#00FFFF>精良的{0}（{1}）</color>",
            "<color=#7FFFAA>优秀的{0}（{1}）</color>", "<color=#FFFF00>强劲的{0}（{1}）</color>",
            "<color=#FF4500>完美的{0}（{1}）</color>" };
        string[] zblss = { "武器", "帽子", "衣服", "鞋子", "戒指", "兵符" ,"坐骑"};
        // The result of pinzhiOf indexes the five quality formats, so it must be 0 to 4. Each
        // format takes the item name and then the slot name.
        int pinzhi = Bag.pinzhiOf(bag);
        string format = pinzhis[pinzhi];
        int zhuangbeitype = bag.type2;
        string pinzhi_txt = "";
        // Every case from 1 to 7 takes the bag name, and any other type2 leaves it empty. type2
        // also picks the slot name at type2 - 1 out of seven, so it must be 1 to 7.
        switch (zhuangbeitype)
        {
            case 1:
                pinzhi_txt = bag.bagName;
                break;
            case 2:
                pinzhi_txt = bag.bagName;
                break;
            case 3:
                pinzhi_txt = bag.bagName;
                break;
            case 4:
                pinzhi_txt = bag.bagName;
                break;
            case 5:
                pinzhi_txt = bag.bagName;
                break;
            case 6:
                pinzhi_txt = bag.bagName;
                break;
            case 7:
                pinzhi_txt = bag.bagName;
                break;
        }
        title_txt.text = string.Format(format, pinzhi_txt, zblss[zhuangbeitype - 1]);
        int[] ns = { bag.bingli, bag.moulu, bag.attack, bag.defend,
                bag.bingliPre, bag.mouluPre, bag.attackPre, bag.defendPre };
        string s = "";
        // Rows of sheet2 are read at index - 1 because bag.index counts from 1. desc_txt lists
        // only the positive base values from columns 9 to 12.
        s += Excel.sheet2.instanse.datas[index - 1].col_9 > 0 ? string.Format("兵力+{0} ", Excel.sheet2.instanse.datas[index - 1].col_9) : "";
        s += Excel.sheet2.instanse.datas[index - 1].col_10 > 0 ? string.Format("谋略+{0} ", Excel.sheet2.instanse.datas[index - 1].col_10) : "";
        s += Excel.sheet2.instanse.datas[index - 1].col_11 > 0 ? string.Format("攻击+{0} ", Excel.sheet2.instanse.datas[index - 1].col_11) : "";
        s += Excel.sheet2.instanse.datas[index - 1].col_12 > 0 ? string.Format("防御+{0} ", Excel.sheet2.instanse.datas[index - 1].col_12) : "";
        desc_txt.text = s;
        s = "";
        // desc1_txt shows what the bag carries beyond its base row. With bingli 120 and col_9 100,
        // the line above reads +100 and this one reads +20. The percent fields follow and appear
        // only when positive.
        s += ns[0] - Excel.sheet2.instanse.datas[index - 1].col_9 > 0 ? string.Format("兵力+{0} ", ns[0] - Excel.sheet2.instanse.datas[index - 1].col_9) : "";
        s += ns[1] - Excel.sheet2.instanse.datas[index - 1].col_10 > 0 ? string.Format("谋略+{0} ", ns[1] - Excel.sheet2.instanse.datas[index - 1].col_10) : "";
        s += ns[2] - Excel.sheet2.instanse.datas[index - 1].col_11 > 0 ? string.Format("攻击+{0} ", ns[2] - Excel.sheet2.instanse.datas[index - 1].col_11) : "";
        s += ns[3] - Excel.sheet2.instanse.datas[index - 1].col_12 > 0 ? string.Format("防御+{0} ", ns[3] - Excel.sheet2.instanse.datas[index - 1].col_12) : "";
        s += ns[4] > 0 ? string.Format("兵力%+{0} ", ns[4]) : "";
        s += ns[5] > 0 ? string.Format("谋略%+{0} ", ns[5]) : "";
        s += ns[6] > 0 ? string.Format("攻击%+{0} ", ns[6]) : "";
        s += ns[7] > 0 ? string.Format("防御%+{0} ", ns[7]) : "";
        desc1_txt.text = Util.toLanuage(s);
        num_txt.text = bag.num.ToString();
        sale_btn.gameObject.SetActive(true);
        sale_btn.GetComponentInChildren<Text>().text = Util.toLanuage(string.Format("出售\n{0}", bag.price));
        // One PlayerPrefs key per slot type holds the id of the worn item, or 0 when nothing is
        // worn. A match with bag.id marks this cell as worn: it switches to the worn label and
        // sprites[0] and hides the sell button.
        int defid = PlayerPrefs.GetInt(Core.instanse.getKeyOfZBType(bag.type2), 0);
        use_btn.GetComponentInChildren<Text>().text = Util.toLanuage(defid == bag.id ? "卸下" : "装备");
        use_btn.GetComponent<Image>().sprite = sprites[defid == bag.id ? 0 : 1];
        sale_btn.gameObject.SetActive(defid != bag.id);
    }

    void Start() {
        use_btn.onClick.AddListener(delegate ()
        {
            // Dispatch goes by method name, so a bag type only responds if a method named
            // use_btn_type_ followed by its number exists.
            Invoke(string.Format("use_btn_type_{0}", bag.type), 0f);
        });
        sale_btn.onClick.AddListener(delegate ()
        {
            Core.instanse.coin += bag.price;
            Core.instanse.removeBag(bag);
            FindObjectOfType<MSGManage>().show(string.Format("钱币 +{0}", bag.price));
        });
    }

    public void use_btn_type_1() {
        // bag.effect gives the stat kind (1 to 3) and then the amount. For example, 2 and 50 adds
        // 50 to zhili. Any other kind adds nothing, yet the bag is still removed below.
        int[] effect = Util.stringArrayToIntArray(bag.effect);
        int type = effect[0];
        int num = effect[1];
        switch (type) {
            case 1:
                Core.instanse.wuli += num;
                FindObjectOfType<MSGManage>().show(string.Format("武力经验 +{0}", num));
                break;
            case 2:
                Core.instanse.zhili += num;
                FindObjectOfType<MSGManage>().show(string.Format("智力经验 +{0}", num));
                break;
            case 3:
                Core.instanse.tonglu += num;
                FindObjectOfType<MSGManage>().show(string.Format("谋略经验 +{0}",num));
                break;
        }
        Core.instanse.removeBag(bag);
    }

    public void use_btn_type_3() {
        // When addSkill returns false, the bag stays in the inventory and the only effect is the
        // already-learned message.
        if(Core.instanse.addSkill(bag.skillid))
        { 
        Core.instanse.removeBag(bag);
        FindObjectOfType<MSGManage>().show(string.Format("获得技能：{0}{1}{2}", AutoScale.blue_1, bag.bagName,AutoScale.colorEnd));
        }
        else
        {
            FindObjectOfType<MSGManage>().show("已获得技能");
        }
    }

    public void use_btn_type_2() {
        string key =Core.instanse.getKeyOfZBType(bag.type2);
        // The current label decides the direction, so it must equal this literal. Unequipping
        // writes 0 to the slot key. Equipping writes bag.id, which replaces any item worn in that
        // slot because each slot type has a single key. Both paths then recompute data and redraw
        // all cells, so the previously worn cell loses its worn state.
        if (use_btn.GetComponentInChildren<Text>().text == "卸下")
        {
            use_btn.GetComponentInChildren<Text>().text = "装备";
            PlayerPrefs.SetInt(key, 0);
            use_btn.GetComponent<Image>().sprite = sprites[1];
            Core.instanse.refeshData();
            FindObjectOfType<BagMange>().ReScrollCellIndexS();
        }
        else{
            use_btn.GetComponentInChildren<Text>().text = "卸下";
            PlayerPrefs.SetInt(key, bag.id);
            use_btn.GetComponent<Image>().sprite = sprites[0];
            Core.instanse.refeshData();
            FindObjectOfType<BagMange>().ReScrollCellIndexS();
        }
    }
    // Update is called once per frame
    void Update () {
	
	}
}
