using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class RankManage : MonoBehaviour
{
    public string[] ranks;
    public LoopScrollRect scrollPlane;
    public static string host = "203.0.113.6";


    public static IEnumerator loadPatch(string fn,System.Action<string> callback)
    {
        using UnityWebRequest request = UnityWebRequest.Get(string.Format("{0}/{1}", host, fn));
        yield return request.SendWebRequest();
        if (request.isNetworkError || request.isHttpError)
        {
            Debug.Log(request.error);
            yield break;
        }
        byte[] data = request.downloadHandler.data;
        // On success the callback runs once with the response body decoded as UTF-8.
        callback(System.Text.Encoding.UTF8.GetString(data));
    }
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(loadPatch("newSanguoRank.txt",(string content)=> {
            // Splitting on '\n' keeps any '\r', and a trailing newline adds an empty last row.
            ranks = content.Split('\n');
            RefillCells();
        }));
    }

    public void RefillCells()
    {
        scrollPlane.totalCount = ranks.Length;
        scrollPlane.RefillCells();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
