/*
 * Stores which stages are cleared, stays alive across scenes, and loads its flags from PlayerPrefs
 * at startup. Each stage uses its zero-based index as the key, with value 1 meaning cleared.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class Data : MonoBehaviour
{

    public bool Created = false;
    public bool[] StageCleared = new bool[Constant.ALL.INT_STAGES];
    public int lastPlayStage;


    // Use this for initialization
    void Awake()
    {
        Created = false;

        if (GameObject.FindGameObjectWithTag("Data").GetComponent<Data>().Created)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        // Sets a windowed 840 by 560 resolution.
        Screen.SetResolution(840, 560, false);


        for (int i = 0; i < Constant.ALL.INT_STAGES; i++)
        {
            // A missing key reads as 0, so a stage that was never saved counts as not cleared.
            if (PlayerPrefs.GetInt(i.ToString(), 0) == 0)
            {
                StageCleared[i] = false;
            }
            else
            {
                StageCleared[i] = true;
            }
        }

        Created = true;
    }


    // Update is called once per frame
    void Update()
    {


    }



    /// <summary>
    /// Returns the live array, so changes made through it alter this object's flags.
    /// </summary>
    public bool[] GetStageClearData()
    {
        return StageCleared;
    }



    public void StageClear(int stage)
    {
        // Callers pass a one-based stage number, so stage 1 writes key "0". Numbers outside
        // 1..INT_STAGES are ignored.
        stage--;    // 0始まり
        if (stage < 0 || stage >= Constant.ALL.INT_STAGES)
        {
            return;
        }
        StageCleared[stage] = true;
        PlayerPrefs.SetInt(stage.ToString(), 1);
        PlayerPrefs.Save();
    }



    public void DeleteAll()
    {
        // Resets only the in-memory flags; saved PlayerPrefs values are left as they are.
        for (int i = 0; i < Constant.ALL.INT_STAGES; i++)
        {
            StageCleared[i] = false;
        }
    }

}
