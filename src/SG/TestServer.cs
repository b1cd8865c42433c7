/*
 * Test panel. On start it labels each child of btns with that child's name. Its public actions
 * toggle the panel, advance the level, raise stats and coins, fill the bag with test items, or
 * wipe all PlayerPrefs.
 */
using UnityEngine;
using DORVONIX;

namespace SG { 
public class TestServer : MonoBehaviour
{
    public GameObject btns;
    public TextControl consol;

    void Start()
    {
        foreach (GameObject item in Util.getChilds(btns)) { 
            item.GetComponentInChildren<UnityEngine.UI.Text>().text = item.name ;
        }
    }
    public void toggle() {
        btns.gameObject.SetActive(!btns.gameObject.activeSelf);
    }
    public void nextLevel() { 
        Core.instanse.guanka++;
        // Clamps the level to the last row index of sheet3, so repeated calls stay at the final
        // level.
        Core.instanse.guanka = Mathf.Min(  Excel.sheet3.instanse.datas.Count-1,Core.instanse.guanka);
    }
    public void add() {
        Core.instanse.wuli_level+=10;
        Core.instanse.zhili_level+=10;
        Core.instanse.tonglu_level+=10;
        Core.instanse.coin+=10000;
        Core.instanse.qianneng+=100;
    }
    public void testbags() {
        // Items 1 to 9 get one addBag call each with 10; items 10 and 11 get ten calls each with
        // 1.
        for (int i = 1; i < 10; i++)
        {
            // Uses continue, not break, so once the bag is full the remaining iterations add
            // nothing.
            if (Core.instanse.isBagMax) continue;
                Core.instanse.addBag(i,10);
                Core.instanse.upgrade_zb(Core.instanse.getBagOf(i));
        }
        for (int i = 10; i < 12; i++)
        {
            
            for (int j = 0; j < 10; j++)
            {
                if (Core.instanse.isBagMax) continue;
                    Core.instanse.addBag(i, 1);
                    Core.instanse.upgrade_zb(Core.instanse.getBagOf(i));
               
            }
        }


        
    }
    public void clear() {
        // Removes every key, including the account LoginControl saved.
        PlayerPrefs.DeleteAll();
        
    }

    void Update()
    {
        
    }
}
}
