/*
 * Shared tuning values for placed gimmicks and the in-game window.
 */
using UnityEngine;

namespace Constant
{
    public static class GIM
    {
        public const float FLO_ADD_LIMIT = 20f;
        /// <summary>
        /// World distance the cursor must move from the pivot before rotation starts during a
        /// right-drag with the left button held.
        /// </summary>
        public const float FLO_START_ANGLING = 3.3f;
        /// <summary>
        /// Frame window in which a second right press deletes a placed gimmick.
        /// </summary>
        public const int INT_DELETE_GIM_TIME = 11;
        public static readonly Color COL_DEFAULT
            = new Color(1f, 1f, 1f, 1f);
        public static readonly Color COL_OVER
            = new Color(1f, 0.8f, 0.7f, 1f);
        /// <summary>
        /// Translucent tint used while a gimmick is being moved or rotated.
        /// </summary>
        public static readonly Color COL_PUTTING
            = new Color(1f, 1f, 1f, 0.4f);
        public static readonly Color COL_INITIAL_SETTING
            = new Color(0.6f, 1f, 0.8f, 1f);
    }



    // ゲーム内ウィンドウ用
    public static class GUI
    {
        public const float FLO_CLEARTIME = 120f;
        /// <summary>
        /// GUIProcess swaps between these two colors on pointer enter and exit.
        /// </summary>
        public static readonly Color COL_DEFAULT
            = new Color(1f, .9f, .8f, .18f);
        public static readonly Color COL_MOUSEOVER
            = new Color(.8f, .6f, .7f, .7f);
    }


}
