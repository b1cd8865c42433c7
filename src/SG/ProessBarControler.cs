/*
 * Holds inspector-set fields for a progress bar's total and current text, their patterns and a
 * fill Image; Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;
using DORVONIX;

namespace SG { 
public class ProessBarControler : MonoBehaviour
{
    public int totalFix;

    public Text total_txt;
    public string total_pattern;
 
    public int total_i;
    public Text current_txt;
    public string current_pattern;

    public int current_i;
    public Image imageFill;

    void Start()
    {
    }

    void Update()
    {
    }
}
}
