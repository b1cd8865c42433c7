using UnityEngine;
using UnityEngine.UI;

public class MissionManage : MonoBehaviour
{
    public LoopScrollRect scrollPlane;
    public Text refeshtime_txt;

    // Start is called before the first frame update
    void Start()
    {
        // Switching to a UI only refills when its name matches this GameObject's name.
        FindObjectOfType<Canvas>().GetComponent<DORVONIX.UIControle>().onSwitchUI.AddListener(()=> {
            if (FindObjectOfType<Canvas>().GetComponent<DORVONIX.UIControle>().currentUIName == name)
            {
                RefillCells();
            }
        });
        refeshtime_txt.text = "每天凌晨5时刷新";
    }

    public void RefillCells()
    {
        // Locked slots are counted too, since they are drawn as purchase cells.
        scrollPlane.totalCount = Core.instanse.missions.Count;
        scrollPlane.RefillCells();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
