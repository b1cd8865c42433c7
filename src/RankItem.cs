/*
 * Fills one leaderboard row from RankManage.ranks[idx]. The same three-brace pattern goes to
 * Util.get with group 1, 2 and 3 for rank, name and score, so "{1}{Player}{900}" yields 1, Player
 * and 900.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankItem : MonoBehaviour
{
    public Text rank_txt;
    public Text playerName_txt;
    public Text score_txt;

    void ScrollCellIndex(int idx)
    {
        string content = FindObjectOfType<RankManage>().ranks[idx];
        rank_txt.text = DORVONIX.Util.get(content, @"\{(.+)\}\{(.+)\}\{(.+)\}",1);
        playerName_txt.text = DORVONIX.Util.get(content, @"\{(.+)\}\{(.+)\}\{(.+)\}", 2);
        score_txt.text = DORVONIX.Util.get(content, @"\{(.+)\}\{(.+)\}\{(.+)\}", 3);
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
