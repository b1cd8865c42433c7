/*
 * Keeps the skill scroll list in step with Core.instanse.skills. When the UI switches to the panel
 * named like this object, RefillCells sets the cell count from the skill list and redraws from the
 * first cell.
 */
using SG;
using UnityEngine;
using UnityEngine.Events;
using DORVONIX;

public class SkillManage : MonoBehaviour
{
    public LoopScrollRect scrollPlane;
    // Use this for initialization
    void Start()
    {
        FindObjectOfType<Canvas>().GetComponent<UIControle>().onSwitchUI.AddListener(delegate
        {
            if (FindObjectOfType<Canvas>().GetComponent<UIControle>().currentUIName == name)
            {
                RefillCells();
            }
        });
    }

    public void RefillCells()
    {
        scrollPlane.totalCount = Core.instanse.skills.Count;
        scrollPlane.RefillCells(0);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
