/*
 * Holds fixed game settings in one place. GIMS numbers the gimmick kinds, and StageMain uses those
 * numbers as array indices. The Constant classes group tuning values by screen or object.
 */
using UnityEngine;

enum GIMS{
	EG_NONE = 0,
	EG_BLOCK = 1,
	EG_BALL = 2,
	EG_ACC = 3,
	/// <summary>
	/// EG_MAX is the number of kinds, counting EG_NONE, so arrays sized by it have one slot for
	/// each value from 0 to 3.
	/// </summary>
	EG_MAX = 4,
}

namespace Constant{
	///共通処理
	public static class ALL{
		//定数
		public const int INT_STAGES =    30;   //ゲーム総ステージ数
		public const int INT_WINDOWSIZE_X =  1080;
		public const int INT_WINDOWSIZE_Y =   720;
	}

	///ボール
	public static class BALL{
		public const int INT_LIFETIME = 1600;

		//アニメ制御
		public const float FLO_ROT_SPEED = 0.61086524f;
	}

	///背景
	public static class BG{
		public const float FLO_BACK_SPEED = 0.75f;
	}

	///ステージ内のカメラ周り
	public static class CAMERA{
		public const float FLO_REDTARGET_SCALING = 3.3f;
	}

	///ドーナツ
	public static class CIRCLE{
		public const float FLO_THROUGHTIME = 4.0f;
	}

	///ゴール
	public static class GOAL{
		public const float FLO_GOALLINE = 7.5f;
	}

	///Title
	public static class TITLE{
		public const int INT_BUTTONGROUP_FADETIME = 80;
	}
}
