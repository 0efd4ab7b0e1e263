/*
 * Builds the high score table from TextMeshPro labels. For each non-null entry of DataManager's
 * 100-entry HighScoreList, a name label goes under NameTarget and a score label under ScoreTaget,
 * and both are kept in two arrays at the same index. Start registers this component with
 * DataManager and builds the table. UpdateScoreList rewrites those labels and adds pairs for
 * entries filled since. LateStart hides the high score screen once the first frame ends.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class CreateHighScoreList : MonoBehaviour
{

    [SerializeField]
    GameObject[] NameList = new GameObject[100];
    [SerializeField]
    GameObject[] ScoreList = new GameObject[100];

    [SerializeField]
    GameObject NameTarget;
    [SerializeField]
    GameObject ScoreTaget;
    // Start is called before the first frame update
    void Start()
    {
        DataManager.Instance.SetScoreGenerator(this);
        for(int i = 0; i < 100; i++)
        {
            if(DataManager.Instance.HighScoreList[i] != null)
            {
                // Entry 7 gives "Name7" here and "7" for its score label. Passing false to
                // SetParent keeps local values, so the label sits inside its parent's layout.
                NameList[i] = new GameObject("Name" + i.ToString());
                NameList[i].transform.SetParent(NameTarget.transform, false);
                TextMeshProUGUI currentName = NameList[i].AddComponent<TextMeshProUGUI>();
                currentName.text = DataManager.Instance.HighScoreList[i].Name;
                currentName.alignment = TextAlignmentOptions.Center;

                ScoreList[i] = new GameObject(i.ToString());
                ScoreList[i].transform.SetParent(ScoreTaget.transform,false);
                TextMeshProUGUI currentScore = ScoreList[i].AddComponent<TextMeshProUGUI>();
                currentScore.text = DataManager.Instance.HighScoreList[i].Score.ToString();
                currentScore.alignment = TextAlignmentOptions.Center;
            }
        }

        StartCoroutine(LateStart());
    }

    public void UpdateScoreList()
    {
        for(int i = 0; i < 100; i++)
        {
            if(DataManager.Instance.HighScoreList[i] != null)
            {
                // Both labels of a pair are made together, so a null name slot means the entry was
                // filled after the last build; the shared code below then fills in its text.
                if(NameList[i] == null)
                {
                    NameList[i] = new GameObject("Name" + i.ToString());
                    NameList[i].transform.SetParent(NameTarget.transform, false);
                    NameList[i].AddComponent<TextMeshProUGUI>();

                    ScoreList[i] = new GameObject(i.ToString());
                    ScoreList[i].transform.SetParent(ScoreTaget.transform, false);
                    ScoreList[i].AddComponent<TextMeshProUGUI>();
                }

                TextMeshProUGUI currentname = NameList[i].GetComponent<TextMeshProUGUI>();
                currentname.text = DataManager.Instance.HighScoreList[i].Name;
                currentname.alignment = TextAlignmentOptions.Center;

                TextMeshProUGUI currentScore = ScoreList[i].GetComponent<TextMeshProUGUI>();
                currentScore.text = DataManager.Instance.HighScoreList[i].Score.ToString();
                currentScore.alignment = TextAlignmentOptions.Center;
            }
        }
    }

    private IEnumerator LateStart()
    {
        // By the end of the frame, the Start methods of this frame have run, including the
        // screen's registration with UIManager.
        yield return new WaitForEndOfFrame();
        UIManager.Instance.GetHighScoreScreen().SetActive(false);
    }
}
