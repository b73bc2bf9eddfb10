using System;
using UnityEngine;

/// <summary>
/// Callback type names and channel ids; the type strings are compared against the "type" field of
/// the SDK callback JSON.
/// </summary>
public class UnionSDKConstants
{
		/**SDK功能类型*/
		public const String INIT = "INIT";
		public const String LOGIN = "LOGIN";
		public const String PAYMENT = "PAYMENT";
		public const String SWITCH_ACCOUNT = "SWITCH_ACCOUNT";
		/// <summary>
		/// No branch in UnionSDKCallBack handles this type, so such callbacks are only displayed
		/// and logged.
		/// </summary>
		public const String REAL_NAME_REGISTER = "REAL_NAME_REGISTER";
		public const String ANTI_ADDICTION = "ANTI_ADDICTION";
		public const String EXIT = "EXIT";

		//聚合平台对接渠道列表
		public const int PL_CHID_360 = 1001;//360
		/// <summary>
		/// Channel ids mostly run from 1001 in steps of one; the operator-store ids follow a
		/// separate 12xx scheme.
		/// </summary>
		public const int PL_CHID_91 = 1002;//91
		public const int PL_CHID_XIAOMI = 1003;//小米
		public const int PL_CHID_GFAN = 1004;//机锋
		public const int PL_CHID_DUOKU = 1005;//多酷
		public const int PL_CHID_DANGLE = 1006;//当乐
		public const int PL_CHID_WANDOUJIA = 1007;//豌豆荚
		public const int PL_CHID_UC = 1008;//UC
		public const int PL_CHID_HUAWEI = 1009;//华为
		public const int PL_CHID_QQ = 1010;//应用宝
		public const int PL_CHID_YIYONGHUI = 1011;//易用汇
		public const int PL_CHID_ZTE = 1012;//中兴
		public const int PL_CHID_NDUO = 1013;//N多网
		public const int PL_CHID_ANZHI = 1014;//安智
		public const int PL_CHID_YINGYONGHUI = 1015;//应用汇
		public const int PL_CHID_YOUYI = 1016;//优亿
		public const int PL_CHID_MUMAYI = 1017;//木蚂蚁
		public const int PL_CHID_LENOVO = 1018;//乐商店（联想）
		public const int PL_CHID_NEARME = 1019;//NearMe（Oppo）
		public const int PL_CHID_37WAN = 1020;//37wan
		public const int PL_CHID_4399 = 1021;//4399
		public const int PL_CHID_WYX = 1022;//玩游戏
		/// <summary>
		/// This id sits in the 2xxx range, unlike its neighbours 1022 and 1024; keep it as written.
		/// </summary>
		public const int PL_CHID_BAIDUYUN = 2023;//百度移动游戏
		public const int PL_CHID_MPK = 1024;//mpk
		public const int PL_CHID_YAYAWAN = 1025;//呀呀玩
		public const int PL_CHID_TAOBAO = 1026;//淘宝
		public const int PL_CHID_FEILIU = 1027;//飞流
		public const int PL_CHID_LIQU = 1028;//力趣
		public const int PL_CHID_51VAPP = 1029;//51wApp
		public const int PL_CHID_FENGKU = 1030;//锋酷网
		public const int PL_CHID_SHIZIMAO = 1031;//十字猫
		public const int PL_CHID_YIYOU = 1032;//易友游戏
		public const int PL_CHID_OPEAR = 1033;//欧朋浏览器
		public const int PL_CHID_WANPUSHIJI = 1034;//玩葡世界
		public const int PL_CHID_NETEASE = 1035;//网易游戏
		public const int PL_CHID_SONY = 1036;//索尼
		public const int PL_CHID_COOLPAD = 1037;//酷派
		public const int PL_CHID_VIVO = 1038;//VIVO
		public const int PL_CHID_IAPPPAY = 1039;//爱贝UC
		public const int PL_CHID_UUC = 1040;//uuc
		public const int PL_CHID_MUZHIWAN = 1041;//拇指玩
		public const int PL_CHID_KUDONG = 1042;//酷动
		public const int PL_CHID_PIPAW = 1043;//啪啪玩
		public const int PL_CHID_49APP = 1044;//49应用
		public const int PL_CHID_DIANJIN = 1045;//点金网
		public const int PL_CHID_BAORUAN = 1046;//暴软网
		public const int PL_CHID_3GMENHU = 1047;//3G门户
		public const int PL_CHID_EWAN = 1048;//E玩网
		public const int PL_CHID_GGG = 1049;//GGG
		public const int PL_CHID_V5GAME = 1050;//V5GAME
		public const int PL_CHID_178 = 1051;//178
		public const int PL_CHID_17173 = 1052;//17173
		public const int PL_CHID_265G = 1053;//265g
		public const int PL_CHID_35I = 1054;//35i
		public const int PL_CHID_CHANGMENG = 1055;//长盟
		public const int PL_CHID_ANFAN = 1056;//安帆
		public const int PL_CHID_IDIAN = 1057;//iDian
		public const int PL_CHID_BUS = 1058;//掌上道聚城
		public const int PL_CHID_BAINA = 1059;//百纳
		public const int PL_CHID_IFENG = 1060;//凤凰网
		public const int PL_CHID_HTC = 1061;//HTC应用
		public const int PL_CHID_GOMO = 1062;//gomo
		public const int PL_CHID_KUWO = 1063;//酷我
		public const int PL_CHID_IDREAMSKY = 1064;//爱梦
		public const int PL_CHID_PPS = 1065;//pps
		public const int PL_CHID_PPTV = 1066;//pptv
		public const int PL_CHID_RENREN = 1067;//人人
		public const int PL_CHID_155 = 1068;//755
		public const int PL_CHID_SAMSUNG = 1069;//三星
		public const int PL_CHID_51MRP = 1070;//51移动市场
		public const int PL_CHID_SOGOU = 1071;//搜狗
		public const int PL_CHID_SOHU = 1072;//搜狐
		public const int PL_CHID_251WAN = 1073;//251玩
		public const int PL_CHID_POP18 = 1074;//POP18平台
		public const int PL_CHID_WONIU = 1075;//窝牛
		public const int PL_CHID_WUKONG = 1076;//悟空
		public const int PL_CHID_XUNLEI = 1077;//迅雷
		public const int PL_CHID_YOULONG = 1078;//优朋普乐
		public const int PL_CHID_YOUKU = 1079;//优酷
		public const int PL_CHID_LEYO = 1080;//乐游
		public const int PL_CHID_ANYU = 1081;//安娱
		public const int PL_CHID_QINGTIAN = 1082;//青田
		public const int PL_CHID_KUHU = 1083;//酷狐
		public const int PL_CHID_BILIBILI = 1084;//哔哔哩
		public const int PL_CHID_SCLOUDM = 1085;//SCloudM
		public const int PL_CHID_TYD = 1086;//天易端
		public const int PL_CHID_YXPAI = 1087;//游戏派
		public const int PL_CHID_JINSHAN = 1088;//金山
		public const int PL_CHID_FLYME = 1089;//魅族
		public const int PL_CHID_BAIDU = 1090;//百度
		public const int PL_CHID_XHB = 1091;//小黑板
		/// <summary>
		/// Operator entries pair a store id with its game-base id one higher, for example 1200 and
		/// 1201.
		/// </summary>
		public const int PL_CHID_CMMARKET = 1200;//移动MM
		public const int PL_CHID_CMGAME = 1201;//移动MM游戏基地
		public const int PL_CHID_CTSTORE = 1210;//电信MM
		public const int PL_CHID_CTGAME = 1211;//电信MM游戏基地
		public const int PL_CHID_CUSTORE = 1220;//联通MM
		public const int PL_CHID_CUGAME = 1221;//MM游戏基地

}

/// <summary>
/// Integer codes compared against the "code" field of the callback JSON; SUCCESS, FAIL and CANCEL
/// are shared by several callback types.
/// </summary>
public class UnionSDKStatusCode
{
		/**SDK登录成功code*/
		/**初始化成功*/
		public const int SUCCESS = 100000;

		/**不支持*/
		public const int NONSUPPORT = 100001;

		/**接口调用失败*/
		public const int FAIL = 100002;

		/**接口调用参数错误*/
		public const int PARAMS_ERROR = 100003;

		/**取消操作*/
		public const int CANCEL = 100004;
		
		/**SDK未初始化完成*/
		public const int NO_INIT = 100010;

		/**未登录*/
		public const int NO_LOGIN = 100011;

		/**切换账号登录成功-游戏立即弹出登录界面*/
		public const int SWITCH_ACCOUNT_SUCCESS_TO_LOGIN = 212001;

		/**切换账号登录成功-无需登录*/
		public const int SWITCH_ACCOUNT_SUCCESS_AND_LOGIN = 212002;

		/**防沉迷：没有查询到记录或过期*/
		public const int ANTI_ADDICTION_NO_DATA = 217001;

		/**防沉迷：未成年*/
		public const int ANTI_ADDICTION_UNDERAGE = 217002;

		/**防沉迷：非未成年*/
		public const int ANTI_ADDICTION_ADULT = 217003;

	
}
