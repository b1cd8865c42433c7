/*
 * Fills one skill cell from Core.instanse.skills: title, passive marker, equip button label and
 * sprite, level, and a description with level-scaled numbers from sheet4. Start wires the equip
 * and upgrade buttons once, and they act on whichever skill the cell last displayed.
 */
using SG;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DORVONIX;

public class SkillItem : MonoBehaviour
{
    public List<Sprite> sprites;
    public Text title_txt, desc_init_txt, desc_txt, level_txt;
    public Button use_btn, up_btn;
    public Skill skill;
    public int index;
    void ScrollCellIndex(int idx)
    {
        skill = Core.instanse.skills[idx];
        index = skill.index;
        title_txt.text = skill.skillName;
        use_btn.gameObject.SetActive(true);
        // Type 1 skills are passive and cannot be equipped, so they show no equip button.
        if (skill.type == 1)
        {
            title_txt.text = string.Format("{0}<size=15>（被动技能）</size>", skill.skillName);
            use_btn.gameObject.SetActive(false);
        }
        title_txt.text = Util.toLanuage(title_txt.text);
        if (use_btn.gameObject.activeSelf)
        {
            use_btn.GetComponentInChildren<Text>().text = "装备";
            // A position above 0 means the skill is equipped, in slot 1 or slot 2.
            if (Core.instanse.getPostionBySkill(skill.index) > 0)
            {
                use_btn.GetComponentInChildren<Text>().text = Core.instanse.getPostionBySkill(skill.index) == 1 ? "技能一" : "技能二";
            }
            use_btn.GetComponent<Image>().sprite = sprites[(Core.instanse.isCurentSkill(skill)) ? 0 : 1];
            use_btn.GetComponentInChildren<Text>().text = Util.toLanuage(use_btn.GetComponentInChildren<Text>().text);
        }
        desc_init_txt.text = skill.desc;
        level_txt.text = string.Format("潜能级别：{0}", skill.level);
        up_btn.GetComponentInChildren<Text>().text = Util.toLanuage("升级");
        // setDesc runs before the template is translated, so it formats the untranslated
        // skill.desc.
        setDesc();
        desc_init_txt.text = Util.toLanuage(desc_init_txt.text);
    }
    // Use this for initialization
    void Start()
    {
        use_btn.onClick.AddListener(delegate
        {//装备或取消装备技能
            int pos = Core.instanse.getPostionBySkill(skill.index);
            if (pos > 0)//已装备的技能
            {
                // Equipped skills are removed by writing 0 into their position; otherwise Core
                // picks a position.
                Core.instanse.setCurentSkillByPostion(0, pos);
            }
            else
            {
                Core.instanse.setCurentSkillByPostion(skill.index);
            }
        });
        up_btn.onClick.AddListener(delegate 
        {//升级技能
            // Each upgrade costs one qianneng and is refused at 0.
            if (Core.instanse.qianneng <= 0)
            {
                return;
            }
            Core.instanse.qianneng--;
            Core.instanse.upSkill(skill);
        });
    }
    void setDesc()
    {
        List<int> arr1 = Util.arrayTolist(Util.stringArrayToIntArray(Excel.sheet4.instanse.datas[index-1].col_7));
        List<int> arr2 = Util.arrayTolist(Util.stringArrayToIntArray(Excel.sheet4.instanse.datas[index- 1].col_8));
        if (arr1.Count > 0 && arr2.Count > 0)
        {
            // Each value is base + step × (level - 1), which needs at least two numbers per
            // column; e.g. [10,5] at level 3 gives 20.
            desc_txt.text = string.Format(desc_init_txt.text, arr1[0]+arr1[1]*(skill.level-1),arr2[0]+arr2[1]*(skill.level-1));
        }
        else if (arr1.Count > 0)
        {
            desc_txt.text = string.Format(desc_init_txt.text, arr1[0] + arr1[1] * (skill.level - 1));
        }
        else if (arr2.Count > 0)
        {
            desc_txt.text = string.Format(desc_init_txt.text, arr2[0] + arr2[1] * (skill.level - 1));
        }
        desc_txt.text = Util.toLanuage(desc_txt.text);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
