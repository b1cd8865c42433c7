/*
 * Fills one reusable shop cell from Core.instanse.shopBags and wires its buy button. A slot with
 * no item shows an unlock offer; an equipment item shows its quality, base stats and bonus stats.
 * A successful click changes Core's coins and shop contents. It then has Core.instanse.refesh_shop
 * and ShopManage.RefillCells rebuild every cell, which runs this code again for each one.
 */
using SG;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DORVONIX;

public class ShopItem : MonoBehaviour
{
    public int index;
    public Text title_txt, desc_txt, desc1_txt;
    public Button buy_btn;
    public Bag bag;

    int idx;
    void ScrollCellIndex(int idx)
    {
        // Cells are reused as the list scrolls, so stale listeners are dropped; otherwise one
        // click would also run handlers bound to earlier items.
        buy_btn.onClick.RemoveAllListeners();
        this.idx = idx;
        bag = Core.instanse.shopBags[idx];
        index = bag.index;
        if (bag.index <= 0)//空柜
        {
            initEmpty();
            return;
        }
        // Other item types keep the previous text, but their button has no listener.
        if (bag.type == 2)//装备
        {
            initZhuangbei();
            return;
        }
    }
    void initEmpty()
    {
        title_txt.text = "";
        desc_txt.text = Util.toLanuage("空柜位");
        // Unlock prices are indexed by idx - 4: cell 4 costs 5000, cell 5 costs 60000, up to cell
        // 7.
        int[] arr = { 5000, 60000, 700000, 8000000 };
        buy_btn.GetComponentInChildren<Text>().text = Util.toLanuage(string.Format("解锁\n{0}钱币", arr[idx - 4]));
        buy_btn.onClick.AddListener(delegate
        {
            if (Core.instanse.coin < arr[idx - 4])
            {
                FindObjectOfType<MSGManage>().show("钱币不足");
                return;
            }
            Core.instanse.coin -= arr[idx - 4];
            // Unlocking raises shopCount, then the shop and the list are rebuilt.
            Core.instanse.shopCount++;
            Core.instanse.refesh_shop();
            FindObjectOfType<ShopManage>().RefillCells();
            FindObjectOfType<MSGManage>().show("解锁成功");
        });
    }
    void initZhuangbei()
    {
        // Bag.pinzhiOf picks the quality colour and wording; type2 (1 to 7) picks the slot name.
        string[] pinzhis = { "<color=#414141>普通的{0}（{1}）</color>", "<color=#00FFFF>精良的{0}（{1}）</color>", "<color=#7FFFAA>优秀的{0}（{1}）</color>", "<color=#FFFF00>强劲的{0}（{1}）</color>", "<color=#FF4500>完美的{0}（{1}）</color>" };
        string content = pinzhis[Bag.pinzhiOf(bag)];
        title_txt.text = string.Format(content, bag.bagName, new string[] { "武器", "帽子", "衣服", "鞋子", "戒指", "兵符", "坐骑" }[bag.type2 - 1]);
        title_txt.text = Util.toLanuage(title_txt.text);
        // The first four entries are flat stats and the last four are percent bonuses.
        int[] arr = { bag.bingli, bag.moulu, bag.attack, bag.defend, bag.bingliPre, bag.mouluPre, bag.attackPre, bag.defendPre };
        content = "";
        // desc_txt shows the base stats from sheet2 row index - 1, because item indexes are
        // 1-based.
        content += (Excel.sheet2.instanse.datas[index - 1].col_9 > 0) ? string.Format("兵力+{0} ", Excel.sheet2.instanse.datas[index - 1].col_9) : "";
        content += (Excel.sheet2.instanse.datas[index - 1].col_10 > 0) ? string.Format("谋略+{0} ", Excel.sheet2.instanse.datas[index - 1].col_10) : "";
        content += (Excel.sheet2.instanse.datas[index - 1].col_11 > 0) ? string.Format("攻击+{0} ", Excel.sheet2.instanse.datas[index - 1].col_11) : "";
        content += (Excel.sheet2.instanse.datas[index - 1].col_12 > 0) ? string.Format("防御+{0} ", Excel.sheet2.instanse.datas[index - 1].col_12) : "";
        desc_txt.text = content;
        desc_txt.text = Util.toLanuage(desc_txt.text);
        content = "";
        // desc1_txt shows only what exceeds the base; e.g. bingli 30 against a base col_9 of 20
        // shows 兵力+10.
        content += (arr[0] - Excel.sheet2.instanse.datas[index - 1].col_9 > 0) ? string.Format("兵力+{0} ", arr[0] - Excel.sheet2.instanse.datas[index - 1].col_9) : "";
        content += (arr[1] - Excel.sheet2.instanse.datas[index - 1].col_10 > 0) ? string.Format("谋略+{0} ", arr[1] - Excel.sheet2.instanse.datas[index - 1].col_10) : "";
        content += (arr[2] - Excel.sheet2.instanse.datas[index - 1].col_11 > 0) ? string.Format("攻击+{0} ", arr[2] - Excel.sheet2.instanse.datas[index - 1].col_11) : "";
        content += (arr[3] - Excel.sheet2.instanse.datas[index - 1].col_12 > 0) ? string.Format("防御+{0} ", arr[3] - Excel.sheet2.instanse.datas[index - 1].col_12) : "";
        content += (arr[4] > 0) ? string.Format("兵力%+{0} ", arr[4]) : "";
        content += (arr[5] > 0) ? string.Format("谋略%+{0} ", arr[5]) : "";
        content += (arr[6] > 0) ? string.Format("攻击%+{0} ", arr[6]) : "";
        content += (arr[7] > 0) ? string.Format("防御%+{0} ", arr[7]) : "";
        desc1_txt.text = content;
        desc1_txt.text = Util.toLanuage(desc1_txt.text);
        // The price is Util.countOf of the eight stats times 100, computed the same way here and
        // in the click handler.
        buy_btn.GetComponentInChildren<Text>().text = Util.toLanuage(string.Format("购买\n{0}钱币", Util.countOf(arr) * 100));
        buy_btn.onClick.AddListener(delegate
        {
            // Coins and bag space are both checked before anything is paid.
            if (Core.instanse.coin < Util.countOf(arr) * 100)
            {
                FindObjectOfType<MSGManage>().show("钱币不足");
                return;
            }
            if (Core.instanse.isBagMax)
            {
                FindObjectOfType<MSGManage>().show("背包已满");
                return;
            }
            Core.instanse.coin -= Util.countOf(arr) * 100;
            // Quality 0 items are added by index with a count of 1; higher qualities go through
            // addZB with the whole Bag.
            if (Bag.pinzhiOf(bag) == 0)
            {
                Core.instanse.addBag(bag.index, 1);
            }
            else
            {
                Core.instanse.addZB(bag);
            }
            // The bought item leaves the shop list before the rebuild.
            Core.instanse.shopBags.Remove(bag);
            Core.instanse.refesh_shop();
            FindObjectOfType<ShopManage>().RefillCells();
            FindObjectOfType<MSGManage>().show("购买成功");
        });
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
