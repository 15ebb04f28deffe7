/*
 * Keeps a single music player alive across scene loads and changes track only when the stage group
 * changes. Stages are grouped five build indices at a time, and each group maps to one of six
 * sources. A newly loaded player compares its group with the surviving player's group. It then
 * either destroys itself, leaving the current track playing, or replaces the old player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BGMMain : MonoBehaviour
{

    public AudioSource BGM_01;
    public AudioSource BGM_02;
    public AudioSource BGM_03;
    public AudioSource BGM_04;
    public AudioSource BGM_05;
    public AudioSource BGM_06;
    public int StageIndex;





    // Use this for initialization
    void Start()
    {
        // Set to -1 before the search so that, when no other player exists and Bmobj is this
        // object, currentIndex reads as negative and the first-time branch runs.
        StageIndex = -1;
        // Build index 7 gives gscene 6, which is group 1 and plays BGM_02.
        int gscene = SceneManager.GetActiveScene().buildIndex -1;
        DontDestroyOnLoad(gameObject);
        // A player kept alive from an earlier scene, or this same object when there is none.
        GameObject Bmobj = gameObject;
        foreach (GameObject other in GameObject.FindGameObjectsWithTag("BGMMain"))
        {
            if (other != gameObject) Bmobj = other;
        }
        int currentIndex = Bmobj.GetComponent<BGMMain>().StageIndex;

        if (currentIndex < 0)
        {
            StageIndex = gscene;
            PlayBGM();
        }
        else
        {
            // gscene 5 and 9 both give group 1, so the older player keeps playing without a
            // restart.
            if (gscene / 5 == currentIndex / 5)
            {
                Destroy(gameObject);
            }
            else
            {
                Destroy(Bmobj);
                StageIndex = gscene;
                PlayBGM();
            }
        }
    }




    void PlayBGM()
    {
        // Groups 0 to 5 map to BGM_01 to BGM_06; any other group plays nothing.
        int BGMNum = StageIndex / 5;
        switch (BGMNum)
        {
            case 0:
                BGM_01.Play();
                break;
            case 1:
                BGM_02.Play();
                break;
            case 2:
                BGM_03.Play();
                break;
            case 3:
                BGM_04.Play();
                break;
            case 4:
                BGM_05.Play();
                break;
            case 5:
                BGM_06.Play();
                break;
            default:
                break;

        }
    }
}
