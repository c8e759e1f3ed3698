/*
 * Seeds PlayerPrefs with defaults for money, level, tutorial and other flags, then copies money
 * and level into Common together with the level's title text.
 */
using UnityEngine;


public class ControlPrefabs : MonoBehaviour 
{
	void Awake () 
	{
        // Each key is set only when absent, so saved progress is kept on later launches.
        if (!PlayerPrefs.HasKey("CGCPBMoney"))
        {
            PlayerPrefs.SetInt("CGCPBMoney", 0);
        }
        if (!PlayerPrefs.HasKey("CGCPBLevel"))
        {
            PlayerPrefs.SetInt("CGCPBLevel", 1);
        }
        if (!PlayerPrefs.HasKey("CGCPBTutorial"))
        {
            PlayerPrefs.SetInt("CGCPBTutorial", 0);
        }
        if (!PlayerPrefs.HasKey("firtGameBonusMoney"))
        {
            PlayerPrefs.SetInt("firtGameBonusMoney", 0);
        }
        if (!PlayerPrefs.HasKey("coinWatchVideo"))
        {
            PlayerPrefs.SetInt("coinWatchVideo", 0);
        }
        if (!PlayerPrefs.HasKey("CGCPBHoiThoai"))
        {
            PlayerPrefs.SetInt("CGCPBHoiThoai", 0);
        }

        Common.money = PlayerPrefs.GetInt ("CGCPBMoney");
		Common.level = PlayerPrefs.GetInt ("CGCPBLevel");
        Common.str_level = SetLevel(Common.level);
	}

    /// <summary>
    /// Maps levels 1–16 to their title strings; any other level gives an empty string.
    /// </summary>
    protected string SetLevel(int _level)
    {
        string str_level = string.Empty;
        switch (_level)
        {
            case 1:
                str_level = "美部屋";
                break;
            case 2:
                str_level = "まだまだ";
                break;
            case 3:
                str_level = "普通";
                break;
            case 4:
                str_level = "まぁまぁ";
                break;
            case 5:
                str_level = "そこそこ";
                break;
            case 6:
                str_level = "あと少し";
                break;
            case 7:
                str_level = "プレ汚部屋";
                break;
            case 8:
                str_level = "汚部屋";
                break;
            case 9:
                str_level = "ハイアマチュア";
                break;
            case 10:
                str_level = "セミプロ";
                break;
            case 11:
                str_level = "プロ";
                break;
            case 12:
                str_level = "トッププロ";
                break;
            case 13:
                str_level = "カリスマ";
                break;
            case 14:
                str_level = "師範";
                break;
            case 15:
                str_level = "レジェンド";
                break;
            case 16:
                str_level = "神";
                break;
        }
        return str_level;
    }
	
	void Start () 
	{
       
	}
	
	void Update () 
	{
	}
}
