/*
 * Shows the player's bag from Core in a recycling scroll view with a "count/max" label. It refills
 * whenever the UI controller switches to the panel whose name matches this object.
 */
using UnityEngine;
using UnityEngine.UI;
using Excel;
public class BagMange : MonoBehaviour
{
    public LoopScrollRect scrollPlane;
    public Text bagnum_txt;
    public GameObject content;
    // Start is called before the first frame update
    void Start()
    {
        FindObjectOfType<Canvas>().GetComponent<DORVONIX.UIControle>().onSwitchUI.AddListener(() => {
            if (FindObjectOfType<Canvas>().GetComponent<DORVONIX.UIControle>().currentUIName == name)
            {
                RefillCells();
            }
        });
    }

    public void RefillCells()
    {

        scrollPlane.totalCount = Core.instanse.bags.Count;
        scrollPlane.RefillCells();
        // With 7 items and a bagMax of 30 this reads "7/30".
        bagnum_txt.text = string.Format("{0}/{1}", Core.instanse.bags.Count, Core.instanse.bagMax);
    }

    public void ReScrollCellIndexS()
    {
        // A full refill happens only when the item count changed; otherwise each visible cell
        // redraws in place.
        if (scrollPlane.totalCount != Core.instanse.bags.Count)
        {
            RefillCells();
        }
        foreach (var item in scrollPlane.content.GetComponentsInChildren<BaiItem>())
        {
            item.REScrollCellIndex();
        }
        bagnum_txt.text = string.Format("{0}/{1}", Core.instanse.bags.Count, Core.instanse.bagMax);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
