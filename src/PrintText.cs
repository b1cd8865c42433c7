using UnityEngine;
using UnityEngine.UI;

public class PrintText : MonoBehaviour
{
    void ScrollCellIndex(int idx)
    {
        // idx indexes adminiManage.contents, so totalCount must match that list's length.
        GetComponent<Text>().text = UserManage.adminiManage.contents[idx];
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
