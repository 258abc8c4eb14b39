/*
 * Holds compile-time settings and level data types: the analytics app ID and channel, ad unit IDs
 * per placement, Java class and method names for the Android side, and integer callback codes. A
 * LevelList asset holds Level entries, and each Level points to a separate MissionList asset of
 * Mission entries.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Every member is const, so each value is copied into the code that uses it at compile time, and a
/// changed value takes effect only once that code is rebuilt.
/// </summary>
public class Constants
{
	//以下为TalkingData参数配置
	public const string TD_APPID = "YOUR_TALKINGDATA_APP_ID";//游戏应用ID
	public const string TD_CHANNEL = "示例渠道";//渠道名

	/// <summary>
	/// Several names below share one ID string, for example REWARD_AD_POSTION and
	/// REWARDVIDEO_NextLevel both hold the _16 value, so these placements report under the same ad
	/// unit.
	/// </summary>
	public const string INTERTSTITAL_AD_RestartGame = "YOUR_AD_UNIT_ID_01";//重新游戏插屏广告
	public const string INTERTSTITAL_AD_Home = "YOUR_AD_UNIT_ID_02";//打开插屏广告
	public const string INTRESTITAL_AD_SoundOff = "YOUR_AD_UNIT_ID_03";//开关声音插屏广告
	public const string REWARDFULL_ShowGameOver = "YOUR_AD_UNIT_ID_04";//游戏失败广告
	public const string REWARDFULL_ShowGameWin = "YOUR_AD_UNIT_ID_05";//游戏成功弹出广告
	public const string REWARDFULL_GamePause = "YOUR_AD_UNIT_ID_06";
	//poly sdk
	public const string BANNER_AD_POSTION = "YOUR_AD_UNIT_ID_07";
	public const string INTERTSTITAL_AD_DAPAO = "YOUR_AD_UNIT_ID_08";//打炮插屏广告
	public const string INTERTSTITAL_AD_SHOPPING = "YOUR_AD_UNIT_ID_09";//关卡购买皮肤插屏广告
	public const string INTERTSTITAL_AD_ZUANSHISHOPING = "YOUR_AD_UNIT_ID_10";//钻石购买皮肤插屏广告
	public const string INTERTSTITAL_AD_SETING = "YOUR_AD_UNIT_ID_11";//点击设置插屏广告
	public const string INTERTSTITAL_AD_GITFS = "YOUR_AD_UNIT_ID_12";//结束奖励插屏广告
	public const string FULLVIDEO_AD_FAILED = "YOUR_AD_UNIT_ID_13";//失败全屏视频广告
	public const string FULLVIDEO_AD_SHENGJIANDSUCESS = "YOUR_AD_UNIT_ID_14";//升级全屏视频广告
	public const string FULLVIDEO_AD_PAUSE = "YOUR_AD_UNIT_ID_15";//停止全屏视频广告
	public const string REWARD_AD_POSTION = "YOUR_AD_UNIT_ID_16";//打开主界面激励视频广告位ID

	public const string SPALSH_AD_POSTION = "YOUR_AD_UNIT_ID_17";
	                                                                          //穿山甲SDK
	public const string TT_FULLVIDEO_AD_PAUSE = "YOUR_AD_UNIT_ID_15";//PAUSE时全屏视频
	public const string TT_FULLVIDEO_AD_FAILED = "YOUR_AD_UNIT_ID_13";//Failed播放全屏视频
	public const string TT_FULLVIDEO_AD_SUCESS = "YOUR_AD_UNIT_ID_18";//SUCESS全屏视频

	public const string INTERTSTITAL_AD_POSTION_PAUSE = "YOUR_AD_UNIT_ID_19";//开始界面插屏广告位ID
	public const string INTERSTITIAL_AD_POSTION_FAILED = "YOUR_AD_UNIT_ID_20";//失败界面插屏广告位ID
	public const string INTERTSTIAL_AD_POSTION_SUCCESS = "YOUR_AD_UNIT_ID_18";//穿山甲成功逻辑界面插屏广告位ID
	public const string INTERTSTITAL_AD_POSTION_AGIAN = "YOUR_AD_UNIT_ID_19";//Pause逻辑界面插屏广告位ID    开始游戏【重新开始】插屏广告
	public const string INTERTSTIAL_AD_POSTION_HOME = "YOUR_AD_UNIT_ID_21";//小游戏购买皮肤插屏广告
	public const string INTERTSTUAL_AD_POSTION_STORE = "YOUR_AD_UNIT_ID_22";//商店界面的插屏广告
	public const string INTERTSUAL_AD_POSTION_NEXTLEVEL = "YOUR_AD_UNIT_ID_23";//下一关 插屏广告
	public const string INTERTSUAL_AD_POSTION_RELOADING = "YOUR_AD_UNIT_ID_24";//重玩 插屏广告
	public const string REWARDVIDEO_NextLevel = "YOUR_AD_UNIT_ID_16";
	public const string REWARDS_AD_POSTION_NEXTLEVEL = "YOUR_AD_UNIT_ID_25";//next激励视频

	//以下为Java交互的参数
	public const string JAVA_CLASS = "com.iwolong.ads.unity.PolyProxy";//对接Android

	/// <summary>
	/// The callback names and the function names below are plain strings with no checks here, so a
	/// typo is not caught at compile time.
	/// </summary>
	public const string JAVA_CALLBAK_FUNCTION_ON_AD_FAILED = "onAdFailed";//广告加载失败回调
	public const string JAVA_CALLBAK_FUNCTION_ON_AD_SUCCESS = "onAdSuccess";//广告成功回调
	public const string JAVA_CALLBAK_FUNCTION_ON_AD_REWARD = "onReward";//奖励回调
	public const string JAVA_CALLBAK_FUNCTION_NO_AD_BANNERCLOSE = "BannerClose";

	public const string JAVA_FUNCTION_INIT_SDK = "initSDK";//对接SDK初始化
	public const string JAVA_FUNCTION_GAME_OBJECT = "";//Unity的gameObjcet，取名为PolySdk
	public const string JAVA_FUNCTION_ON_JAVA_CALL_BACK = "OnJavaCallback";
	public const string JAVA_FUNCTION_SHOW_BANNER = "showBannerAd";//展示banner的函数名
	public const string JAVA_FUNCTION_SHOW_INTERSTITIAL = "showInterstitialAd";//展示插屏的函数名
	public const string JAVA_FUNCTION_SHOW_REWARD = "showRewardAd";//展示激励视频的函数名
	public const string JAVA_FUNCTION_SHOW_FULLREWARD = "fullRewardAd";//展示激励视频的函数名
	public const string JAVA_FUNCTION_LOGIN = "login";//展示用户数据显示
	public const string JAVA_FUNCTION_EXIT_GAME = "exitGame";//退出函数
	public const string JAVA_FUNCTION_SHOW_XINXILIU = "showXinXiLiuAd";//展示信息流函数

	/// <summary>
	/// Each callback kind gets a distinct code from 0 to 5, so a new kind needs a new unused
	/// number.
	/// </summary>
	public const int CALLBACK_OBJ_BANNER = 0;
	public const int CALLBACK_OBJ_INTERSTITIAL = 1;
	public const int CALLBACK_OBJ_REWARD = 2;
	public const int CALLBACK_OBJ_SPLASH = 3;
	public const int CALLBACK_OBJ_PERMISSION = 4;
	public const int CALLBACK_OBJ_GAMECENTER = 5;
}


/// <summary>
/// Serializable lets Unity store Level entries inside the LevelList asset's list and edit them in
/// the Inspector.
/// </summary>
[Serializable]
public class Level
{
	public string levelNameText;
	public Sprite levelSprite;
	/// <summary>
	/// This holds a reference to a separate MissionList asset, not a copy, so several levels may
	/// point to the same list, and an edit to that list shows in all of them.
	/// </summary>
	public MissionList missionList;
}

/// <summary>
/// CreateAssetMenu adds Levels/LevelsList to the Create menu, and a new asset is named "Levels
/// List" by default.
/// </summary>
[CreateAssetMenu(fileName = "Levels List", menuName = "Levels/LevelsList")]
public class LevelList : ScriptableObject
{
	/// <summary>
	/// The list is created at declaration, so a new asset starts with an empty list and not with
	/// null.
	/// </summary>
	public List<Level> levels = new List<Level>();
	public Sprite       levelLockedSprite;
	public Sprite       missionLockedSprite;
}

/// <summary>
/// The missions of one level; a Level points at its MissionList.
/// </summary>
[CreateAssetMenu(fileName = "Mission List", menuName = "Levels/MissionList")]
public class MissionList : ScriptableObject
{
	public List<Mission> missions = new List<Mission>();
}

/// <summary>
/// Mission declares no fields, so each entry stores no data, and a MissionList records only how
/// many entries it has.
/// </summary>
[Serializable]
public class Mission
{
}
