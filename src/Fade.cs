/*
 * A full-screen image fades in when the scene starts and fades out before another scene loads.
 * TransitionScene starts the fade-out. Update raises alpha and loads the chosen build index once
 * the image is opaque. GetFadingOut tells callers that a transition is under way.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Fade : MonoBehaviour
{

    Image Img; // フェードに使用するImage
    float Alpha; // 透過値
    Color col; // Color
    bool FadeOut; // フェードアウトしているかのフラグ
    int SceneIdx; // フェード先のシーン


    // Use this for initialization
    void Start()
    {
        Img = GetComponent<Image>();
        FadeOut = false;
        SceneIdx = 0;
        Alpha = 1;
        col = Img.color;
        col.a = Alpha;
        Img.color = col;
    }


    // Update is called once per frame
    void Update()
    {

        if (!FadeOut)
        {
            // Alpha drops 0.6 per second, so fading in from opaque takes about 1.7 seconds.
            if (Alpha <= 1)
            {
                // フェードイン
                Alpha -= 0.01f * Time.deltaTime * 60f;
                col.a = Alpha;
                Img.color = col;
            }
        }
        else
        {
            // フェードアウト
            Alpha += 0.027f * Time.deltaTime * 60f;
            // Alpha rises 1.62 per second, so a fade-out from 0 reaches opaque in about 0.6
            // seconds.
            col.a = Alpha;
            Img.color = col;
            if (Alpha >= 1)
            {
                // フェードが暗転しきったら、指定のシーンに遷移する
                SceneManager.LoadScene(SceneIdx);
            }
        }
    }



    // フェード開始
    public void TransitionScene(int scene_num)
    {
        if(FadeOut)  // 二重呼び出し抑制
        {
            return;
        }
        // Restarting at 0 drops whatever fade-in remains and makes the image transparent before it
        // darkens.
        Alpha = 0;
        SceneIdx = scene_num;
        FadeOut = true;
    }


    public bool GetFadingOut()
    {
        return FadeOut;
    }
}
